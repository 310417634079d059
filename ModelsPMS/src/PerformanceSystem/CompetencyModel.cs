/*
 * Lookup record with a nullable CompetencyCode, a Name and an Arabic_Name.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyModel
    {
        public int? CompetencyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
