/*
 * Records one approval step on a fingerprint request. It holds the signer, step number, optional
 * turn, approval value, comment and its inverse, signature date and time, and who last changed the
 * row and when.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintRequestSignature
    {
        public int Approved { get; set; }
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        /// <summary>
        /// Long, matching the long FingerPrintRequestId of its request.
        /// </summary>
        public long FingerPrintRequestId { get; set; }
        public int StepNumber { get; set; }
        public Nullable<int> Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_FingerPrintRequest WF_FingerPrintRequest { get; set; }
        public int FingerPrintRequestSignatureId { get; set; }
        public int OldUserCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public Nullable<System.DateTime> SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
    }
}
