using System;
using System.Collections.Generic;

namespace Models.Budget
{
    /// <summary>
    /// An employee's row of a budget item for a month, edited by hand (the amount before and after).
    /// </summary>
    public class BudgetEmployeeDetailModel
    {
        public int? BudgetItemCode { get; set; }
        public int? EmployeeId { get; set; }
        public int? SectionCode { get; set; }
        public int? PositionCode { get; set; }
        public int? Month { get; set; }
        public int? EndEffectMonth { get; set; }
        public int? EndEffectYear { get; set; }
        public decimal? OldAmount { get; set; }
        public decimal? NewAmount { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
