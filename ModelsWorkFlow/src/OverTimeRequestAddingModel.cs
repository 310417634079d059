/*
 * Carries an overtime request made for several people together: the track, the approval bytes, the
 * event details and one OvertimeRequestEmployeeModel line per row. OverTimeRequestAddModel derives
 * from it without adding members.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestAddingModel
    {
        public int TrackCode { get; set; }
        /// <summary>
        /// Employees, Sections, Positions and OverTimeTypes are each one string rather than a list.
        /// </summary>
        public string Employees { get; set; }
        public string Sections { get; set; }
        public string Positions { get; set; }
        public string OverTimeTypes { get; set; }
        /// <summary>
        /// This list has no initializer and is null until assigned.
        /// </summary>
        public List<OvertimeRequestEmployeeModel> OvertimeRequestEmployees { get; set; }
        public byte HRApproval { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public string EventLocation { get; set; }
        public string EventName { get; set; }
        public string SectionCodeRequest { get; set; }
        public string RequestReason { get; set; }
        public int EventTypeCode { get; set; }
        public string AddDateHijri { get; set; }
        public string ExpectedRevenue { get; set; }
        public string FileName { get; set; }
        public int? GuestCount { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public decimal? RequiredHours { get; set; }
        public int? RequiredStaffCount { get; set; }
        public double? TotalCost { get; set; }
    }
}
