/*
 * Plain record pairing a nullable objective code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class ObjectiveModel
    {
        public int? ObjectiveCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
