/*
 * Joins a new-hire request to a position condition through NewHireRequestCode and
 * PositionConditionCode, the same way WF_MasterRequestsCondition does for master requests.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewHireRequestCondition
    {
        public int NewHireRequestCode { get; set; }
        public virtual PositionCondition PositionCondition { get; set; }
        public int PositionConditionCode { get; set; }
    }
}
