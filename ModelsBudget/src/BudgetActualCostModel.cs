/*
 * Records one actual cost entry of the budget: its date, its entry type and the year and month it
 * counts toward. Audit data is created with each instance.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetActualCostModel
    {
        public int? BudgetActualCostCode { get; set; }
        public DateTime? CostDate { get; set; }
        public int? CostEntryTypeCode { get; set; }
        public int? CostYear { get; set; }
        public int? CostMonth { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; } = new global::Models.Base.CreateModifyModel();
    }
}
