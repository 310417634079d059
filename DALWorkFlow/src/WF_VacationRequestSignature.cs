namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationRequestSignature
    {
        public int Approved { get; set; }
        public int StepNumber { get; set; }
        public int UserId { get; set; }
        public long VacationRequestId { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public virtual WF_VacationRequest WF_VacationRequest { get; set; } //#guess?object
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureComment { get; set; } //#guess
        public string SignatureCommentInverse { get; set; } //#guess
        public string SignatureDateHijri { get; set; } //#guess
        public string SignatureTime { get; set; }
        public int Turn { get; set; } //#lit
    }
}
