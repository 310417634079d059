/*
 * Checks the two validity flags on SearchBudgetDashBoard that decide whether the dashboard's
 * charts request data.
 */
using System.Collections.Generic;
using Models.Dashboard.Budget;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// The budget dashboard's charts call the back end only when their criteria are complete;
    /// otherwise the dashboard answers with an empty chart.
    /// </summary>
    public class BudgetDashboardCriteriaTests
    {
        [Fact]
        public void CompareByItem_needs_at_least_one_month()
        {
            // Head, item and year are set but there is no month list, so the by-item criteria stay
            // incomplete until months are added.
            var search = new SearchBudgetDashBoard { SearchBudgetHeadCodeByItem = 1, SearchBudgetItemCodeByItem = 4, SearchCostYearByItem = 2026 };
            Assert.False(search.IsSearchCriteriaByItemValid);

            search.SearchCostMonthByItem = new List<int> { 1, 2, 3 };
            Assert.True(search.IsSearchCriteriaByItemValid);
        }

        [Fact]
        public void CompareByMonth_needs_a_month_and_at_least_one_item()
        {
            // By month, the single month is set but there is no item list. Adding two items
            // completes the criteria, and clearing the month makes them invalid again.
            var search = new SearchBudgetDashBoard { SearchBudgetHeadCodeByMonth = 1, SearchCostYearByMonth = 2026, SearchCostMonthByMonth = 5 };
            Assert.False(search.IsSearchCriteriaByMonthValid);

            search.SearchBudgetItemCodeByMonth = new List<int> { 4, 7 };
            Assert.True(search.IsSearchCriteriaByMonthValid);

            search.SearchCostMonthByMonth = null;
            Assert.False(search.IsSearchCriteriaByMonthValid);
        }
    }
}
