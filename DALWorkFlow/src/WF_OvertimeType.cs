/*
 * Defines an overtime type by OvertimeTypeCode, with a required Factor, an optional BalanceFactor,
 * an optional FromTime to ToTime window, names, an IsClose flag and whether the cost center may be
 * edited.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OvertimeType
    {
        public Nullable<double> BalanceFactor { get; set; }
        public double Factor { get; set; }
        public Nullable<System.TimeSpan> FromTime { get; set; }
        public int OvertimeTypeCode { get; set; }
        public Nullable<System.TimeSpan> ToTime { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsClose { get; set; }
        public bool CanEditCostCenter { get; set; }
    }
}
