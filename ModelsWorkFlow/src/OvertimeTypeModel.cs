/*
 * Describes one overtime type: its code, a required Factor and an optional BalanceFactor, an
 * optional time window, two names and two flags.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OvertimeTypeModel
    {
        public double? BalanceFactor { get; set; }
        public double Factor { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public TimeSpan? FromTime { get; set; }
        public TimeSpan? ToTime { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool? IsClose { get; set; }
        public bool CanEditCostCenter { get; set; }
    }
}
