/*
 * Holds an employee's fingerprint request: its type, direction, request date and time, notes, and
 * when and by whom it was added, with Hijri copies of the dates. It follows a track with
 * department approval and collects signature rows. It can also be closed or point to a
 * cancellation number.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintRequest
    {
        public WF_FingerPrintRequest()
        {
            // Signatures start empty, so steps can be added to a new request without a null check.
            this.WF_FingerPrintRequestSignature = new HashSet<WF_FingerPrintRequestSignature>();
        }

        public Nullable<long> CancelRequestNumber { get; set; }
        public Nullable<bool> Closed { get; set; }
        public Nullable<int> RecordAddBy { get; set; }
        public string AddDateHijri { get; set; }
        public string RequestDateHijri { get; set; }
        public virtual ICollection<WF_FingerPrintRequestSignature> WF_FingerPrintRequestSignature { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int FingerPrintTypeCode { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no employee id.
        /// </summary>
        public Nullable<int> EmployeeId { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public string Direction { get; set; }
        public Nullable<System.DateTime> RequestTime { get; set; }
        public int TrackCode { get; set; }
    }
}
