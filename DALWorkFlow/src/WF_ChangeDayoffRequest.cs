namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ChangeDayoffRequest
    {
        public long ChangeDayoffRequestId { get; set; }
        public bool? Closed { get; set; }
        public byte DepartmentApproval { get; set; }
        public int EmployeeId { get; set; }
        public virtual Employee Employees { get; set; } //#guess?object
        public byte MainType { get; set; }
        public DateTime RequestDate { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_ChangeDayoffRequestSignature> WF_ChangeDayoffRequestSignature { get; set; } //#guess?collection
        public virtual WF_RequestStatus WF_RequestStatus { get; set; } //#guess?object
        public int? CancelRequestNumber { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public DateTime RecordAddDate { get; set; }
        public string Notes { get; set; }
        public DateTime? NewRestDate { get; set; } //#guess
        public string RecordAddBy { get; set; } //#guess
        public string RequestDateHijri { get; set; }
        public virtual SecurityUser SecurityUser { get; set; } //#guess?nav
    }
}
