/*
 * Plain record pairing a nullable sub-evaluation code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class SubEvaluationModel
    {
        public int? SubEvaluationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
