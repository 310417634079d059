/*
 * Plain record pairing a nullable goal type code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class GoalTypeModel
    {
        public int? GoalTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
