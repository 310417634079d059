/*
 * Joins a new job request to a Condition through MasterRequestCode and ConditionCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewJobRequestCondition
    {
        public int MasterRequestCode { get; set; }
        public virtual Condition Condition { get; set; }
        public int ConditionCode { get; set; }
    }
}
