/*
 * Holds one signature row of a change-day-off request: the request and signature it belongs to,
 * the signer, the step and turn, the approval value, and when it was signed and with what comment.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ChangeDayoffRequestSignatureGridModel
    {
        public int? Approved { get; set; }
        public long? ChangeDayoffRequestId { get; set; }
        public long? ChangeDayoffRequestSignatureId { get; set; }
        public int? UserId { get; set; }
        public int? StepNumber { get; set; }
        public string ApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int? Turn { get; set; }
        /// <summary>
        /// SignatureCommentInverse is a second string beside SignatureComment, and the class sets
        /// no rule between them.
        /// </summary>
        public string SignatureCommentInverse { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
    }
}
