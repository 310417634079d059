namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CasualRequest
    {
        public int CasualRequestCode { get; set; }
        public bool? Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public string EventLocation { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public int TrackCode { get; set; }
        public virtual ICollection<WF_CasualRequestSignature> WF_CasualRequestSignature { get; set; } //#guess?collection
        public int CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public byte MainType { get; set; }
        public virtual ICollection<WF_CasualRequestSection> WF_CasualRequestSection { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public DateTime CreationDate { get; set; }
        public DateTime? EventDateFrom { get; set; }
        public int AttendeesCount { get; set; } //#guess
        public int CreatedBy { get; set; }
        public DateTime? EventDateTo { get; set; }
    }
}
