/*
 * Holds one signature step of a new hire request, linked to it by NewHireRequestCode, with the
 * signer, approval byte, step, turn and comments. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestSignatureModel : IAuditModel
    {
        public string ApprovalName { get; set; }
        public byte Approved { get; set; }
        public int NewHireRequestCode { get; set; }
        public int NewHireRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        /// <summary>
        /// SignatureDate is nullable, and the Hijri date and time beside it are separate strings.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public int UserCode { get; set; }
        public string UserName { get; set; }
        public int UserTypeCode { get; set; }
    }
}
