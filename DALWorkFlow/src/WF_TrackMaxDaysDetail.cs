/*
 * A step of a max-days entry, with the same StepNumber, UserTypeId, optional UserId and Skippable
 * fields as WF_TrackDetail.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackMaxDaysDetail
    {
        public bool Skippable { get; set; }
        public int StepNumber { get; set; }
        public int TrackMaxDaysId { get; set; }
        public Nullable<int> UserId { get; set; }
        public int UserTypeId { get; set; }
    }
}
