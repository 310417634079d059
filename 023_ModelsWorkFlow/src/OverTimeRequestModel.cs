using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestModel
    {
        public int? FinalApprovalTrackCode { get; set; }
        public long OverTimeRequestId { get; set; }
        public double? Cost { get; set; }
        public int HoursCount { get; set; } //#guess
        public double? HoursCountAfterFactor { get; set; }
        public int MinutesCount { get; set; } //#guess
        public double? MinutesCountAfterFactor { get; set; }
        public int OvertimeEffectCode { get; set; } //#guess
        public int OvertimeTypeCode { get; set; } //#guess
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public string UpdatedFromFinal { get; set; } //#guess
        public string CostCenter { get; set; } //#guess
    }
}
