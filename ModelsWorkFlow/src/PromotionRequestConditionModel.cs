/*
 * Describes one position condition for a promotion request: its code, its name, whether it is
 * mandatory, and its category code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestConditionModel
    {
        public int PositionConditionCode { get; set; }
        public string ConditionName { get; set; }
        public bool IsMandatory { get; set; }
        public int ConditionCategoryCode { get; set; }
    }
}
