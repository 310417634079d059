/*
 * Holds one employee's overtime row together with the requested window, the attendance times, the
 * shift and the minute counts. TimeFrom and TimeTo are TimeSpan values that read 00:00 when unset,
 * and IsNextDay is a separate flag beside them.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestCalculateEmpOvertimeView
    {
        public double? ActualMinutes { get; set; }
        public int DependOn { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public bool IsNextDay { get; set; }
        public double MinutesCount { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long? OverTimeRequestId { get; set; }
        public int OvertimeTypeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public string RequestReason { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public string CostCenter { get; set; }
        /// <summary>
        /// The morning and evening minute values are nullable. They sit beside the OvertimeType
        /// enum's morning (8) and evening (9) codes, though nothing in this class ties them to
        /// OvertimeTypeCode.
        /// </summary>
        public double? ActualMinutesMorning { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double OverMinutes { get; set; }
        public string OverTimeFromAttandance { get; set; }
        public string OverTimeToAttandance { get; set; }
        public string ShiftName { get; set; }
        public string ShiftFromTime { get; set; }
        public string ShiftToTime { get; set; }
        public string OvertimeTypeName { get; set; }
    }
}
