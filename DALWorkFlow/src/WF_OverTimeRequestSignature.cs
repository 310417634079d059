namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequestSignature
    {
        public int Approved { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
        public virtual WF_OverTimeRequest WF_OverTimeRequest { get; set; } //#guess?object
        public int OldUserCode { get; set; }
        public int OverTimeRequestSignatureId { get; set; }
        public string SignatureCommentInverse { get; set; } //#guess
        public int Turn { get; set; } //#lit
        public virtual DateTime? SignatureDate { get; set; }
    }
}
