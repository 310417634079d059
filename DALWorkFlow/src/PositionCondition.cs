/*
 * Links a condition to a position by their codes, with a mandatory flag and a reference to the
 * condition.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class PositionCondition
    {
        public int ConditionCode { get; set; }
        public string PositionCode { get; set; }
        public int PositionConditionCode { get; set; }
        public bool IsMandatory { get; set; }
        public virtual Condition Condition { get; set; }
    }
}
