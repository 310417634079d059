/*
 * Stores one department's choice of appraisal elements for an appraisal category, evaluation type
 * and evaluation period, optionally narrowed by section and position codes, with audit stamps. The
 * chosen elements are the DepartmentAppraisalElementDetail rows, each pointing back by
 * DepartmentAppraisalElementCode.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// The appraisal elements a department chose for one appraisal category.
    /// </summary>
    public class DepartmentAppraisalElement
    {
        public int DepartmentAppraisalElementCode { get; set; }
        public string DepartmentCode { get; set; }
        /// <summary>
        /// Section and position are plain strings that may be null, with no navigation to Section
        /// or Position, so only their codes are held.
        /// </summary>
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public string CreationDateHijri { get; set; }
        public string ModificationDateHijri { get; set; }
        public int AppraisalCategoryCode { get; set; }
        /// <summary>
        /// Unlike AppraisalCategoryCode, neither the type nor the period code has a navigation
        /// property here.
        /// </summary>
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public virtual AppraisalCategory AppraisalCategory { get; set; }
        public virtual ICollection<DepartmentAppraisalElementDetail> DepartmentAppraisalElementDetails { get; set; }
    }
}
