/*
 * Records one element finally set on an employee's element record, repeating the detail row's
 * keys, approval flag and comment, and adding a target, an actual value, a new actual value and an
 * evaluation comment.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// One element finally set for an employee, with its target, actual value and comments.
    /// </summary>
    public class EvaluationTypeEmployeeElementFinalDetail
    {
        public int FinalDetailCode { get; set; }
        public int EvaluationTypeEmployeeElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsApproved { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// The actual values are double? while TargetValue is int?, so an actual of 6.5 can be
        /// stored against a target of 7, but a target of 7.5 cannot be stored.
        /// </summary>
        public double? ActualValue { get; set; }
        public double? NewActualValue { get; set; }
        public string EvaluateComment { get; set; }
        public int? TargetValue { get; set; }

        public virtual EvaluationTypeEmployeeElement EvaluationTypeEmployeeElement { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
    }
}
