namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintRequest
    {
        public long FingerPrintRequestId { get; set; }
        public int FingerPrintTypeCode { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public int? EmployeeId { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public string Direction { get; set; } //#guess
        public DateTime? RequestTime { get; set; } //#guess
    }
}
