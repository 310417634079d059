/*
 * Stores the appraisal categories a department evaluates with, as DepartmentEvaluationCategory
 * rows, for an evaluation type and period, optionally narrowed by section and position, with audit
 * stamps. It uses the same department, section, position, type and period keys as
 * DepartmentAppraisalElement, but navigates to EvaluationType instead of a single category.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// The appraisal categories a department evaluates with under an evaluation type.
    /// </summary>
    public class DepartmentEvaluation
    {
        public int DepartmentEvaluationCode { get; set; }
        public string DepartmentCode { get; set; }
        public string CreationDateHijri { get; set; }
        public string ModificationDateHijri { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }
        public virtual ICollection<DepartmentEvaluationCategory> DepartmentEvaluationCategories { get; set; }
    }
}
