namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeSymphonyRequestSignature
    {
        public System.DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int UserId { get; set; }
        public int OldUserCode { get; set; }
        public int OverTimeRequestSignatureId { get; set; }
        public int Approved { get; set; }
        public int OverTimeRequestId { get; set; }
        public int Turn { get; set; }
    }
}
