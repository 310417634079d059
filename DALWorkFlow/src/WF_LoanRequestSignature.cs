namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanRequestSignature
    {
        public byte Approved { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public long LoanRequestId { get; set; }
        public long LoanRequestSignatureId { get; set; }
        public int StepNumber { get; set; }
        public byte? Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_LoanRequest WF_LoanRequest { get; set; } //#guess?object
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public int OldUserCode { get; set; }
        public string SignatureCommentInverse { get; set; }
    }
}
