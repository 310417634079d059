/*
 * Gives a budget's span from FromYear and FromMonth to ToYear and ToMonth. MonthsCount is a
 * separate stored field and is not computed from these bounds.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetHeadModel
    {
        public int? BudgetHeadCode { get; set; }
        public int? FromYear { get; set; }
        public int? ToYear { get; set; }
        public int? FromMonth { get; set; }
        public int? ToMonth { get; set; }
        public int? MonthsCount { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; } = new global::Models.Base.CreateModifyModel();
    }
}
