/*
 * Records one signature step of a penalty request. It holds who signs (UserCode, UserTypeCode), at
 * which StepNumber and Turn, the Approved byte, the comment and date, and the discount amounts in
 * force. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestSignatureModel : IAuditModel
    {
        /// <summary>
        /// Byte approval state. RequestApprovalTypes.NotApproved (0) marks a signature not decided
        /// yet.
        /// </summary>
        public byte Approved { get; set; }
        public int PenaltyRequestCode { get; set; }
        public int PenaltyRequestSignatureCode { get; set; }
        public int UserCode { get; set; }
        public string ApprovalName { get; set; }
        public decimal? DiscountByDay { get; set; }
        public decimal? DiscountByValue { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// Nullable DateTime. The Hijri date and the time of day are held as separate strings that
        /// are filled independently.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string UserName { get; set; }
        public int DiscountByValueNextMonth { get; set; }
        public int? PenaltyCode { get; set; }
        public int? PenaltyRepeat { get; set; }
        public int StepNumber { get; set; }
        public int? UserTypeCode { get; set; }
    }
}
