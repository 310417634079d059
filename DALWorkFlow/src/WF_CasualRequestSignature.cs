namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CasualRequestSignature
    {
        public int Approved { get; set; }
        public int CasualRequestCode { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserCode { get; set; }
        public virtual WF_CasualRequest WF_CasualRequest { get; set; } //#guess?object
        public int CasualRequestSignatureCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public int OldUserCode { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureCommentInverse { get; set; } //#guess
    }
}
