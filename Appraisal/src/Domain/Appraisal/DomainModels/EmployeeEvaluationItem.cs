/*
 * One scored element inside an employee evaluation category, with target and actual values, the
 * evaluating employee's code, an optional element weight and audit fields.
 */
using System;

namespace Domain.Appraisal.DomainModels
{
    public class EmployeeEvaluationItem
    {
        public int EmployeeEvaluationItemCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public double TargetValue { get; set; }
        /// <summary>
        /// ActualValue is a plain double, so it reads 0 until set, unlike the nullable
        /// ActualPercentage on the category.
        /// </summary>
        public double ActualValue { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public double? ElementWeight { get; set; }

        public virtual EmployeeEvaluationCategory EmployeeEvaluationCategory { get; set; }
        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
