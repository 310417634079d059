/*
 * Holds one disclaimer request signature: request code and type, step, turn, signer and user type,
 * byte Approved with its name, comments, Gregorian and Hijri date with time as text, and attached
 * files. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class DisclaimerRequestSignatureModel : IAuditModel
    {
        public byte Approved { get; set; }
        /// <summary>
        /// No initializer, so null until set.
        /// </summary>
        public List<RequestSignaturesFileModel> RequestSignaturesFiles { get; set; }
        public int RequestTypeId { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public int UserCode { get; set; }
        public int UserTypeCode { get; set; }
        public long DisclaimerRequestSignatureCode { get; set; }
        public int RequestCode { get; set; }
        public string ApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureCommentInverse { get; set; }
        /// <summary>
        /// AmountRemaining is a string, not a number.
        /// </summary>
        public string AmountRemaining { get; set; }
        public string UserName { get; set; }
    }
}
