namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequestSignature
    {
        public byte Approved { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int NewHireRequestCode { get; set; }
        public int NewHireRequestSignatureCode { get; set; }
        public string SignatureComment { get; set; }
        public string SignatureCommentInverse { get; set; }
        public string SignatureTime { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserCode { get; set; }
        public virtual WF_NewHireRequest WF_NewHireRequest { get; set; } //#guess?object
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public int OldUserCode { get; set; }
        public int UserTypeCode { get; set; } //#guess
    }
}
