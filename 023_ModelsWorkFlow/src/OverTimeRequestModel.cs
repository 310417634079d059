using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestModel : Models.Base.IAuditModel
    {
        public int? FinalApprovalTrackCode { get; set; }
        public long? OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime? RequestDate { get; set; }
        public int TrackCode { get; set; }
        public bool TrackIsOrdered { get; set; }
        public byte DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        public string FileName { get; set; }
        public string CostCenterName { get; set; }
        public List<OverTimeRequestSignatureModel> OvertimeRequestSignatures { get; set; } = new List<OverTimeRequestSignatureModel>();
        public List<OverTimeRequestDetailsModel> OverTimeRequestDetails { get; set; } = new List<OverTimeRequestDetailsModel>();
        public double? Cost { get; set; }
        public int HoursCount { get; set; }
        public int TotalHours => HoursCount;
        public double? HoursCountAfterFactor { get; set; }
        public int MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public int OvertimeEffectCode { get; set; }
        public int OvertimeTypeCode { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public string UpdatedFromFinal { get; set; }
        public string CostCenter { get; set; }
    }
}
