namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TrackDetail
    {
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public bool Skippable { get; set; }
        public int StepNumber { get; set; }
        public int TrackDetailId { get; set; }
        public int TrackId { get; set; }
        public int? UserId { get; set; }
        public virtual UserType UserType { get; set; } //#guess?object
        public int UserTypeId { get; set; }
        public bool IsRecommandOnly { get; set; } //#guess
    }
}
