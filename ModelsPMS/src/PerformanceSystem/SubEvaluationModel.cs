/*
 * Carries one nullable sub evaluation code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class SubEvaluationModel
    {
        public int? SubEvaluationCode { get; set; }
    }
}
