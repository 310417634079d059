/*
 * Lookup record with a nullable CompetencyTypeCode, a Name and an Arabic_Name.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyTypeModel
    {
        public int? CompetencyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
