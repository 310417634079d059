/*
 * Records a keeping entry on a new hire request: its type, start date, count, description and
 * value, with the value held as text.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_Keeping
    {
        public int KeepingTypeCode { get; set; }
        public int NewHireRequestCode { get; set; }
        public System.DateTime FromDate { get; set; }
        public int KeepingCount { get; set; }
        public string KeepingDeception { get; set; }
        public string KeepingValue { get; set; }
        public virtual WF_KeepingTypes WF_KeepingTypes { get; set; }
    }
}
