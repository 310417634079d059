/*
 * Holds one final-approval signature of an overtime request, keyed by
 * OverTimeRequestFinalSignatureId and linked by OverTimeRequestId. It also carries the request's
 * date, reason, cost center, type and minute counts. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestFinalSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        public int FinalApproval { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
        public string ApprovalName { get; set; }
        public bool Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// Turn is nullable here, while OverTimeRequestSignatureModel holds it as a plain int.
        /// </summary>
        public int? Turn { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public byte MainType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string RequestReason { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// The three actual-minute values are nullable, so an unset one stays null rather than 0,
        /// while OvertimeTypeCode is a plain int.
        /// </summary>
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double? ActualMinutesMorning { get; set; }
        /// <summary>
        /// OvertimeEffectCode is nullable here; the OvertimeEffect enum names 0 Money and 1
        /// Balance.
        /// </summary>
        public int? OvertimeEffectCode { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public string CostCenter { get; set; }
        public int OvertimeTypeCode { get; set; }
        public string OverTimeFromAttandance { get; set; }
        public string OverTimeToAttandance { get; set; }
        public bool CantEdit { get; set; }
    }
}
