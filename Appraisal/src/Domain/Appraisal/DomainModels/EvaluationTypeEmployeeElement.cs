/*
 * Tracks one employee's elements for an evaluation type and period through sending to the manager,
 * approval, final sending to the employee, evaluation and final evaluation. Each step is recorded
 * by a flag, a nullable date or nullable user and type codes. The element rows sit in two
 * collections, proposed details and final details, neither of which a constructor sets.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// The elements of one employee in an evaluation period and the state of their approval.
    /// </summary>
    public class EvaluationTypeEmployeeElement
    {
        public int EvaluationTypeEmployeeElementCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// A non-null int, so every row carries some approver type code, while the approving user
        /// code may be null.
        /// </summary>
        public int ApprovedByTypeCode { get; set; }
        public bool IsFinalSentToEmployee { get; set; }
        public bool IsEvaluated { get; set; }
        public bool IsFinalEvaluated { get; set; }
        /// <summary>
        /// Flags and dates are independent, so IsSentToManger is not kept in step with
        /// SendToMangerDate, nor IsFinalEvaluated with FinalEvaluateDate.
        /// </summary>
        public bool IsSentToManger { get; set; }
        public DateTime? SendToMangerDate { get; set; }
        public int? ApprovedByUserCode { get; set; }
        public DateTime? FinalSentToEmployeeDate { get; set; }
        public DateTime? EvaluatedDate { get; set; }
        public int? EvaluatedByUserCode { get; set; }
        public int? EvaluateApprovedByTypeCode { get; set; }
        public int? EvaluateApprovedByUserCode { get; set; }
        public DateTime? FinalEvaluateDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public virtual EvaluationPeriod EvaluationPeriod { get; set; }
        public virtual EvaluationType EvaluationType { get; set; }
        public virtual ICollection<EvaluationTypeEmployeeElementFinalDetail> EvaluationTypeEmployeeElementFinalDetails { get; set; }
        /// <summary>
        /// Both detail kinds point back through EvaluationTypeEmployeeElementCode, so one parent
        /// holds the proposed list and the final list side by side.
        /// </summary>
        public virtual ICollection<EvaluationTypeEmployeeElementDetail> EvaluationTypeEmployeeElementDetails { get; set; }
    }
}
