using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestCalculateEmpOvertimeView
    {
        public double? ActualMinutes { get; set; }
        public string DependOn { get; set; } //#guess
        public int EmployeeId { get; set; } //#guess
        public string EmployeeName { get; set; } //#guess
        public bool IsNextDay { get; set; } //#guess
        public int MinutesCount { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int OvertimeTypeCode { get; set; } //#guess
        public DateTime? RequestDate { get; set; } //#guess
        public string RequestDateTo { get; set; } //#guess
        public string RequestReason { get; set; } //#guess
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public string CostCenter { get; set; } //#guess
    }
}
