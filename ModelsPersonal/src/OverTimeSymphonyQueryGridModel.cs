/*
 * Holds one overtime request row as a flat query result, with identifiers, request and record
 * dates paired with Hijri strings, approval and status values, event details, hour and cost
 * figures, and display names. Every field is nullable, so a query can leave any column empty.
 * Nothing in the class derives or checks one value against another, so Cost and the after-factor
 * hour and minute counts are taken exactly as supplied.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class OverTimeSymphonyQueryGridModel
    {
        /// <summary>
        /// The request, cancel-request and signature ids are long, while the employee, track and
        /// type codes are int.
        /// </summary>
        public long? OverTimeRequestId { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public string RequestDateHijri { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int? GenderCode { get; set; }
        public string GenderName { get; set; }
        public int? PYear { get; set; }
        /// <summary>
        /// Period is a byte, so it can hold only 0 through 255, while PYear is an int.
        /// </summary>
        public byte? Period { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string EventLocation { get; set; }
        public string Comment { get; set; }
        public string FileName { get; set; }
        public int? RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public bool? CantEdit { get; set; }
        public string TrackName { get; set; }
        public int? RequestTypeCode { get; set; }
        public string RequestTypeName { get; set; }
        public double? SalaryForHour { get; set; }
        public double? Factor { get; set; }
        public string OverTimeTypeName { get; set; }
        /// <summary>
        /// RequesStatus, DepartmentApproval, HRApproval, MainType and Approved are byte codes
        /// rather than booleans, and their meanings are not defined in this class.
        /// </summary>
        public byte? RequesStatus { get; set; }
        public int? RecordAddBy { get; set; }
        public byte? DepartmentApproval { get; set; }
        public bool? Closed { get; set; }
        public byte? HRApproval { get; set; }
        public byte? MainType { get; set; }
        public string AddDateHijri { get; set; }
        public string EventName { get; set; }
        public string SectionCodeRequest { get; set; }
        public string RequestReason { get; set; }
        public int? EventTypeCode { get; set; }
        public string EventTypeName { get; set; }
        public string ExpectedRevenue { get; set; }
        public int? GuestCount { get; set; }
        /// <summary>
        /// RequiredHours is a decimal, unlike the int and double hour counts further down.
        /// </summary>
        public decimal? RequiredHours { get; set; }
        public int? RequiredStaffCount { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are plain strings, so this class enforces no time format.
        /// </summary>
        public string TimeFrom { get; set; }
        public double? Cost { get; set; }
        public bool? IsNextDay { get; set; }
        public int? HoursCount { get; set; }
        public double? HoursCountAfterFactor { get; set; }
        public int? MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public string TimeTo { get; set; }
        public string PositionCode { get; set; }
        public double? UnitNumber { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentApprovalName { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public long? OverTimeRequestSignatureId { get; set; }
        public byte? Approved { get; set; }
    }
}
