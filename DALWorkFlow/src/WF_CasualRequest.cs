/*
 * Holds a request for an event: where and when it takes place, how many attend, who created it,
 * and the sections involved. Department and HR approvals are stored as integer codes, each with
 * its own status navigation. Signature rows record the approval steps along the request's track.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CasualRequest
    {
        public int HRApproval { get; set; }
        public WF_CasualRequest()
        {
            // Both collections start empty, so signatures and sections can be added to a new
            // request without null checks.
            this.WF_CasualRequestSignature = new HashSet<WF_CasualRequestSignature>();
            this.WF_CasualRequestSection = new HashSet<WF_CasualRequestSection>();
        }

        public int CasualRequestCode { get; set; }
        /// <summary>
        /// Closed is nullable here, so a request can be neither open nor closed until it is set.
        /// </summary>
        public Nullable<bool> Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public string EventLocation { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_CasualRequestSignature> WF_CasualRequestSignature { get; set; }
        public int CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public byte MainType { get; set; }
        public virtual ICollection<WF_CasualRequestSection> WF_CasualRequestSection { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> EventDateFrom { get; set; }
        public int AttendeesCount { get; set; }
        public int CreatedBy { get; set; }
        public Nullable<System.DateTime> EventDateTo { get; set; }
    }
}
