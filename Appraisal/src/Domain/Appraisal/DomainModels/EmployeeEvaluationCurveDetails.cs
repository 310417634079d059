/*
 * One employee's row in an evaluation curve, giving the employee's organisational codes, an
 * evaluation percentage and an appraisal level code, with creation, modification and status
 * fields.
 */
using System;

namespace Domain.Appraisal.DomainModels
{
    public class EmployeeEvaluationCurveDetails
    {
        public int EmployeeEvaluationCurveDetailCode { get; set; }
        public int EmployeeEvaluationCurveCode { get; set; }
        public int EmployeeCode { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        /// <summary>
        /// EvaluationPercentage is not nullable, so an unset row reads 0 rather than null.
        /// </summary>
        public double EvaluationPercentage { get; set; }
        public int AppraisallevelCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int Status { get; set; }

        public virtual EmployeeEvaluationCurve EmployeeEvaluationCurve { get; set; }
    }
}
