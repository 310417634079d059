/*
 * Assigns a track to an employee or a user for one request type. The employee, user and track ids
 * are all nullable, so any of them may be left unset.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_EmployeeTrack
    {
        public Nullable<int> EmployeeId { get; set; }
        public virtual Employee Employees { get; set; }
        public int EmployeeTrackId { get; set; }
        public int RequestTypeId { get; set; }
        public Nullable<int> UserId { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public Nullable<int> TrackId { get; set; }
        public virtual WF_RequestType WF_RequestType { get; set; }
    }
}
