using System.Collections.Generic;

namespace Models.Dashboard.Budget
{
    /// <summary>
    /// Criteria of the budget dashboard's two charts: planned against actual by item (one item,
    /// several months) and by month (one month, several items).
    /// </summary>
    public class SearchBudgetDashBoard
    {
        public int? SearchBudgetHeadCodeByItem { get; set; }
        public int? SearchBudgetItemCodeByItem { get; set; }
        public int? SearchCostYearByItem { get; set; }
        public List<int> SearchCostMonthByItem { get; set; } = new List<int>();
        public List<int> SearchSalaryTypeForCompareByItem { get; set; } = new List<int>();

        public int? SearchBudgetHeadCodeByMonth { get; set; }
        public List<int> SearchBudgetItemCodeByMonth { get; set; } = new List<int>();
        public int? SearchCostYearByMonth { get; set; }
        public int? SearchCostMonthByMonth { get; set; }
        public int? SearchSalaryTypeForCompareByMonth { get; set; }

        /// <summary>The by-item chart needs a budget head, an item, a year and at least one month.</summary>
        public bool IsSearchCriteriaByItemValid =>
            SearchBudgetHeadCodeByItem.HasValue && SearchBudgetItemCodeByItem.HasValue && SearchCostYearByItem.HasValue
            && SearchCostMonthByItem != null && SearchCostMonthByItem.Count > 0;

        /// <summary>The by-month chart needs a budget head, a year, a month and at least one item.</summary>
        public bool IsSearchCriteriaByMonthValid =>
            SearchBudgetHeadCodeByMonth.HasValue && SearchCostYearByMonth.HasValue && SearchCostMonthByMonth.HasValue
            && SearchBudgetItemCodeByMonth != null && SearchBudgetItemCodeByMonth.Count > 0;
    }
}
