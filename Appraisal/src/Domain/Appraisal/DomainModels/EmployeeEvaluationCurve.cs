/*
 * Records a curve applied to one evaluation type and period, with an integer status, audit stamps
 * and the detail rows under it. CurveCode is a bare code with no navigation to Curve.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A curve applied to the final ratings of one evaluation period.
    /// </summary>
    public class EmployeeEvaluationCurve
    {
        public int EmployeeEvaluationCurveCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int CurveCode { get; set; }
        /// <summary>
        /// A plain int; this class gives no names to its values.
        /// </summary>
        public int CurveStatus { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }

        public virtual ICollection<EmployeeEvaluationCurveDetails> EmployeeEvaluationCurveDetails { get; set; }
    }
}
