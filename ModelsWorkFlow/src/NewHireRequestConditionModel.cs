/*
 * Links one condition to a new hire request, with its category, name, mandatory and selected
 * flags, and a position condition code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestConditionModel
    {
        public int ConditionCategoryCode { get; set; }
        public string ConditionName { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsSelected { get; set; }
        public int NewHireRequestCode { get; set; }
        public int PositionConditionCode { get; set; }
    }
}
