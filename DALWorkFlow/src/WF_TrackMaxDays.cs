namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackMaxDays
    {
        public int TrackId { get; set; }
        public int TrackMaxDaysId { get; set; }
        public virtual ICollection<WF_TrackMaxDaysDetail> WF_TrackMaxDaysDetail { get; set; } //#guess?collection
        public int? MaxDaysCount { get; set; }
    }
}
