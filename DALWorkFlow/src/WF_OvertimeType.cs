namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OvertimeType
    {
        public double? BalanceFactor { get; set; }
        public double Factor { get; set; }
        public TimeSpan? FromTime { get; set; }
        public int OvertimeTypeCode { get; set; }
        public TimeSpan? ToTime { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
