/*
 * Overtime request for an event, keyed by an int OverTimeRequestId. It carries the event name,
 * type and location, guest count, required staff and hours, expected revenue, section and
 * position, a time window, counts, cost and approval values. TimeFrom and TimeTo are strings
 * rather than TimeSpan, and HoursCount and MinutesCount are ints, unlike in WF_OverTimeRequest.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeSymphonyRequest
    {
        public int DepartmentApproval { get; set; }
        /// <summary>
        /// This OverTimeRequestId is an int, while WF_OverTimeRequest uses a long under the same
        /// name, so the two keys do not share a type.
        /// </summary>
        public int OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public int OvertimeTypeCode { get; set; }
        public int TrackCode { get; set; }
        public string RequestDateHijri { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public Nullable<int> GenderCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public Nullable<System.DateTime> RecordAddDate { get; set; }
        public string EventLocation { get; set; }
        public string Comment { get; set; }
        public string FileName { get; set; }
        public Nullable<int> RecordLastChangeBy { get; set; }
        public Nullable<System.DateTime> RecordChangeDate { get; set; }
        public int RequestTypeCode { get; set; }
        /// <summary>
        /// RequesStatus is a byte, so its codes fit in 0 to 255.
        /// </summary>
        public byte RequesStatus { get; set; }
        public int RecordAddBy { get; set; }
        public bool Closed { get; set; }
        public int HRApproval { get; set; }
        public byte MainType { get; set; }
        public string AddDateHijri { get; set; }
        public string EventName { get; set; }
        public string SectionCodeRequest { get; set; }
        public string RequestReason { get; set; }
        public Nullable<int> EventTypeCode { get; set; }
        /// <summary>
        /// ExpectedRevenue is stored as text, so any arithmetic on it needs parsing first.
        /// </summary>
        public string ExpectedRevenue { get; set; }
        public Nullable<int> GuestCount { get; set; }
        public Nullable<decimal> RequiredHours { get; set; }
        public Nullable<int> RequiredStaffCount { get; set; }
        public string SectionCode { get; set; }
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public Nullable<double> Cost { get; set; }
        public bool IsNextDay { get; set; }
        /// <summary>
        /// HoursCount and MinutesCount default to 0, while their after-factor values may be null.
        /// </summary>
        public int HoursCount { get; set; }
        public Nullable<double> HoursCountAfterFactor { get; set; }
        public int MinutesCount { get; set; }
        public Nullable<double> MinutesCountAfterFactor { get; set; }
        public string PositionCode { get; set; }
        public double UnitNumber { get; set; }
    }
}
