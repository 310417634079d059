namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequest
    {
        public int FinalApproval { get; set; }
        public int FinalApprovalTrackCode { get; set; }
        public long OverTimeRequestId { get; set; }
        public bool? Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public virtual Employee Employee { get; set; } //#guess?object
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public int EmployeeId { get; set; }
        public DateTime? RequestDate { get; set; }
        public byte MainType { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public double? Cost { get; set; }
        public int HoursCount { get; set; } //#guess
        public double? HoursCountAfterFactor { get; set; }
        public int MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public string RequestDateTo { get; set; } //#guess
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public string UpdatedFromFinal { get; set; } //#guess
        public string CostCenter { get; set; } //#guess
        public string DependOn { get; set; }
        public DateTime? FinalApprovalDate { get; set; }
        public string FinalApprovalDateHijri { get; set; }
        public double? FinalMinutes { get; set; }
        public double? FinalMinutesAfterFactor { get; set; }
        public bool IsNextDay { get; set; }
        public double? FinalCost { get; set; }
    }
}
