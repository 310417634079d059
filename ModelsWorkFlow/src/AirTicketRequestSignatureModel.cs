/*
 * Holds one signer's step on an air ticket request: who signs (UserCode and names), the decision
 * in Approved, and the comment and its inverse. It also holds the signature date in Gregorian and
 * Hijri form plus the time as text, and the order through Turn and StepNumber. The consumed ticket
 * and amounts come with it.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketRequestSignatureModel : IAuditModel
    {
        public int AirTicketRequestCode { get; set; }
        public int AirTicketRequestSignatureCode { get; set; }
        public int UserCode { get; set; }
        public string ApprovalName { get; set; }
        public int Approved { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public int AirTicketConditionCode { get; set; }
        public int StepNumber { get; set; }
        public SaveAirTicketModel ConsumedAirTicket { get; set; }
        /// <summary>
        /// AmountBalance is non-nullable and reads 0 when unset, while AmountAgreement stays null.
        /// </summary>
        public decimal AmountBalance { get; set; }
        public decimal? AmountAgreement { get; set; }
    }
}
