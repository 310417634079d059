using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestCalculateEmpOvertimeView
    {
        public double? ActualMinutes { get; set; }
        public string DependOn { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public bool IsNextDay { get; set; }
        public int MinutesCount { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int OvertimeTypeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public string RequestDateTo { get; set; }
        public string RequestReason { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public string CostCenter { get; set; }
    }
}
