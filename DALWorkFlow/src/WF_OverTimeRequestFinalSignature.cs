namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequestFinalSignature
    {
        public int Approved { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_OverTimeRequest WF_OverTimeRequest { get; set; } //#guess?object
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public string SignatureComment { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public DateTime? SignatureDate { get; set; } //#guess
        public string SignatureDateHijri { get; set; } //#guess
        public string SignatureTime { get; set; }
    }
}
