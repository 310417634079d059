/*
 * One employee's evaluation under an evaluation type and period, with the department, section and
 * division codes as text, audit fields, a status, an overall percentage and the per-category
 * records beneath it.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    public class EmployeeEvaluation
    {
        public int EmployeeEvaluationCode { get; set; }
        public int EmployeeCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string DivisionCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Hijri dates are kept as separate strings next to the DateTime values, so nothing in this
        /// type keeps the two in step.
        /// </summary>
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int Status { get; set; }
        public double? Percentage { get; set; }
        public bool NotEvaluated { get; set; }
        public bool BlockEvaluate { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }
        public virtual EvaluationPeriod EvaluationPeriod { get; set; }
        public virtual ICollection<EmployeeEvaluationCategory> EmployeeEvaluationCategories { get; set; }
    }
}
