/*
 * Records one element in a department's choice, linking its parent DepartmentAppraisalElement to
 * an AppraisalElement with an optional whole-number target.
 */
namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// One appraisal element a department chose.
    /// </summary>
    public class DepartmentAppraisalElementDetail
    {
        public int DepartmentAppraisalElementDetailCode { get; set; }
        public int DepartmentAppraisalElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        /// <summary>
        /// Nullable, so the target can be left unset; it is kept apart from
        /// AppraisalElement.TargetValue.
        /// </summary>
        public int? TargetValue { get; set; }

        public virtual DepartmentAppraisalElement DepartmentAppraisalElement { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
