/*
 * Carries one nullable evaluation code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class EvaluationModel
    {
        public int? EvaluationCode { get; set; }
    }
}
