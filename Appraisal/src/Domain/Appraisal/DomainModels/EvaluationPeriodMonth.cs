/*
 * One month and year in an evaluation period; nothing in the int fields limits Month to 1 through
 * 12.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// evaluation time month 
    /// </summary>
    public class EvaluationPeriodMonth
    {

        public int EvaluationPeriodMonthCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public virtual EvaluationPeriod EvaluationPeriod { get; set; }
    }
}
