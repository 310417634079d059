/*
 * Lookup record with a nullable CompanyGoalCode, a Name and an Arabic_Name.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompanyGoalModel
    {
        public int? CompanyGoalCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
