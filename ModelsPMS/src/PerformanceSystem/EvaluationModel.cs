/*
 * Plain record pairing a nullable evaluation code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class EvaluationModel
    {
        public int? EvaluationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
