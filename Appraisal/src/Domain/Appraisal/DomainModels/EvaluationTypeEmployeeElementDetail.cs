/*
 * Records one element and its category proposed on an employee's element record, with an approval
 * flag and a free-text comment, pointing back through EvaluationTypeEmployeeElementCode.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// One element proposed for an employee.
    /// </summary>
    public class EvaluationTypeEmployeeElementDetail
    {
        public int EvaluationTypeEmployeeElementDetailCode { get; set; }
        public int EvaluationTypeEmployeeElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        /// <summary>
        /// Approval is held per element here, separate from the parent's ApprovedByTypeCode and
        /// ApprovedByUserCode.
        /// </summary>
        public bool IsApproved { get; set; }
        public string Comment { get; set; }

        public virtual EvaluationTypeEmployeeElement EvaluationTypeEmployeeElement { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
    }
}
