/*
 * Maps an employee's evaluation for one type and period, with the send, approval and evaluation
 * flags and their dates, plus lists of detail and final-detail rows. Read-only properties work out
 * whether the employee may still give an opinion and build a localised period caption. None of the
 * lists are created in this class.
 */
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("EvaluationTypeEmployeeElement", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeEmployeeElementCode")]
    public class EvaluationTypeEmployeeElementModel : IAuditModel
    {

        public int? EvaluationTypeEmployeeElementCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Each stage flag from here down is paired with a nullable date that stays null until that
        /// stage is recorded.
        /// </summary>
        public bool IsSentToManger { get; set; }
        public DateTime? SendToMangerDate { get; set; }
        public int ApprovedByTypeCode { get; set; }
        public int? ApprovedByUserCode { get; set; }
        public bool IsFinalSentToEmployee { get; set; }
        public DateTime? FinalSentToEmployeeDate { get; set; }
        public bool IsEvaluated { get; set; }
        public DateTime? EvaluatedDate { get; set; }
        public int? EvaluatedByUserCode { get; set; }
        public int? EvaluateApprovedByTypeCode { get; set; }
        public int? EvaluateApprovedByUserCode { get; set; }
        public bool IsFinalEvaluated { get; set; }
        public DateTime? FinalEvaluateDate { get; set; }


        // for view only (non persistent)
        public string EvaluationTypeName { get; set; }
        public DateTime? PeriodToDate { get; set; }
        public DateTime? PeriodFromDate { get; set; }
        public int? NumDaysAllowedForEmpOpinionEvaluation { get; set; }
        /// <summary>
        /// True only when both the allowed-days value and EvaluatedDate are set, and the evaluated
        /// date plus that many days, taken as a calendar date, is today or later by local time. For
        /// example, an evaluation 3 days ago with 5 allowed days gives a deadline 2 days ahead, so
        /// the result is true; with 2 allowed days the deadline was yesterday, so it is false; with
        /// 0 days it is true only on the evaluation day.
        /// </summary>
        public bool EmpCanOpinionEvaluation {
            get {
                return NumDaysAllowedForEmpOpinionEvaluation!=null && EvaluatedDate!=null
                    ?
                    EvaluatedDate.Value.AddDays(NumDaysAllowedForEmpOpinionEvaluation.Value).Date >= DateTime.Now.Date 
                    :
                    false;
            } 
        }
        /// <summary>
        /// The same From/To caption as in the element-category model; a null period date leaves an
        /// empty gap.
        /// </summary>
        public string EvaluationPeriodName {
            get { return CommonRes.From + " " + string.Format("{0:yyyy-MM-dd}", PeriodFromDate) + " " + CommonRes.To + " " + string.Format("{0:yyyy-MM-dd}", PeriodToDate); }
        }
        public string EmployeeName { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        /// <summary>
        /// Both lists are null until assigned, so callers must check before looping over them.
        /// </summary>
        public List<EvaluationTypeEmployeeElementDetailModel> EvaluationTypeEmployeeElementDetails { get; set; }
        public List<EvaluationTypeEmployeeElementFinalDetailModel> EvaluationTypeEmployeeElementFinalDetails { get; set; }
       
    }
}
