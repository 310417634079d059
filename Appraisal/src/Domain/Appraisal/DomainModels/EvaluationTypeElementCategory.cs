/*
 * Holds the elements set for one evaluation type and period, whether and when they were sent to
 * employees, audit stamps, and the detail rows that name each element with its category.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// The elements set for employees in one evaluation period, and when they were sent to them.
    /// </summary>
    public class EvaluationTypeElementCategory
    {
        public int EvaluationTypeElementCategoryCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        /// <summary>
        /// The nullable date and the flag are set separately, so nothing here keeps
        /// IsSentToEmployees true exactly when SendToEmployeeDate has a value.
        /// </summary>
        public DateTime? SendToEmployeeDate { get; set; }
        public bool IsSentToEmployees { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public virtual EvaluationPeriod EvaluationPeriod { get; set; }
        public virtual EvaluationType EvaluationType { get; set; }
        public virtual ICollection<EvaluationTypeElementCategoryDetail> EvaluationTypeElementCategoryDetails { get; set; }
    }
}
