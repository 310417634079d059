/*
 * Describes one signature step on a loan request and implements IAuditModel. It records the signer
 * by id, user type, names and email, along with the approval byte, the turn, and the signing date,
 * time and comment.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        public long LoanRequestId { get; set; }
        public long LoanRequestSignatureId { get; set; }
        public int StepNumber { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int UserId { get; set; }
        public string ApprovalName { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// SignatureDate is nullable while RecordAddDate is not, so a step can exist without a
        /// signature date.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public byte? Turn { get; set; }
        public int? UserTypeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
    }
}
