/*
 * One signing step of a track. StepNumber orders it, UserTypeId names the signer type, and the
 * nullable UserId can name a specific user; Skippable and IsRecommandOnly mark how the step is
 * treated.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackDetail
    {
        public virtual SecurityUser SecurityUser { get; set; }
        public bool Skippable { get; set; }
        public int StepNumber { get; set; }
        public int TrackDetailId { get; set; }
        public int TrackId { get; set; }
        public Nullable<int> UserId { get; set; }
        public virtual UserType UserType { get; set; }
        public int UserTypeId { get; set; }
        public bool IsRecommandOnly { get; set; }
    }
}
