/*
 * Holds an employee's request concerning a day off, with an optional new rest date, notes, and the
 * request date in Gregorian and Hijri form. It tracks department approval and status, follows a
 * track whose signature rows record each step, and can be closed or point to a cancellation
 * number. The identifier is a long and the creator is kept as a string.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ChangeDayoffRequest
    {
        public WF_ChangeDayoffRequest()
        {
            // Signatures start empty, so steps can be added to a new request without a null check.
            this.WF_ChangeDayoffRequestSignature = new HashSet<WF_ChangeDayoffRequestSignature>();
        }

        public long ChangeDayoffRequestId { get; set; }
        public Nullable<bool> Closed { get; set; }
        public byte DepartmentApproval { get; set; }
        public int EmployeeId { get; set; }
        public virtual Employee Employees { get; set; }
        public byte MainType { get; set; }
        public System.DateTime RequestDate { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_ChangeDayoffRequestSignature> WF_ChangeDayoffRequestSignature { get; set; }
        public virtual WF_RequestStatus WF_RequestStatus { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public string Notes { get; set; }
        public Nullable<System.DateTime> NewRestDate { get; set; }
        public string RecordAddBy { get; set; }
        public string RequestDateHijri { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
