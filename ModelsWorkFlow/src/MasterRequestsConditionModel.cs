/*
 * Links one condition to a master request, with its category, name, mandatory and selected flags,
 * and a position condition code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsConditionModel
    {
        public bool IsSelected { get; set; }
        public int MasterRequestCode { get; set; }
        public int ConditionCategoryCode { get; set; }
        public string ConditionName { get; set; }
        public bool IsMandatory { get; set; }
        public int PositionConditionCode { get; set; }
    }
}
