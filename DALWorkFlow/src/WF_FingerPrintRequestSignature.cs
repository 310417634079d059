namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintRequestSignature
    {
        public int Approved { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_FingerPrintRequest WF_FingerPrintRequest { get; set; } //#guess?object
        public int FingerPrintRequestSignatureId { get; set; }
        public int OldUserCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; } //#guess
        public virtual DateTime? SignatureDate { get; set; }
    }
}
