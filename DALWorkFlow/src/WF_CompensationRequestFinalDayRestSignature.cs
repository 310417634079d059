namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationRequestFinalDayRestSignature
    {
        public int Approved { get; set; }
        public long CompensationRequestForADayOfRestId { get; set; }
        public int StepNumber { get; set; }
        public int? Turn { get; set; }
        public int UserId { get; set; }
        public virtual WF_CompensationRequestForADayOfRest WF_CompensationRequestForADayOfRest { get; set; } //#guess?object
        public int CompensationRequestFinalDayRestSignatureId { get; set; }
        public DateTime ChangeDate { get; set; }
        public int ChangedBy { get; set; }
        public int OldUserCode { get; set; }
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public string SignatureComment { get; set; }
        public virtual DateTime? SignatureDate { get; set; }
    }
}
