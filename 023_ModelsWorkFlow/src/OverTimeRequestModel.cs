using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestModel
    {
        public int? FinalApprovalTrackCode { get; set; }
        public long OverTimeRequestId { get; set; }
        public double? Cost { get; set; }
        public int HoursCount { get; set; }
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
