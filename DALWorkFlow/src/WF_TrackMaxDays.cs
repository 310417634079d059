/*
 * A day-limit entry for a track with a nullable MaxDaysCount and WF_TrackMaxDaysDetail steps
 * joined by TrackMaxDaysId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackMaxDays
    {
        /// <summary>
        /// Starts the step set empty.
        /// </summary>
        public WF_TrackMaxDays()
        {
            this.WF_TrackMaxDaysDetail = new HashSet<WF_TrackMaxDaysDetail>();
        }

        public int TrackId { get; set; }
        public int TrackMaxDaysId { get; set; }
        public virtual ICollection<WF_TrackMaxDaysDetail> WF_TrackMaxDaysDetail { get; set; }
        public Nullable<int> MaxDaysCount { get; set; }
    }
}
