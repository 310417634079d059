/*
 * Checks CommonFunctions' period dates, where a start day splits months, and its quick-search date
 * parsing.
 */
using System;
using BLL.Base;
using Xunit;

namespace Base.Tests
{
    public class CommonFunctionsTests
    {
        [Fact]
        public void A_month_period_with_a_start_day_runs_from_that_day_of_the_month_before()
        {
            // With start day 21, month 3 of 2024 runs from 21 February to 20 March.
            var from = CommonFunctions.GetFromToDateByYearAndPeriod(2024, 3, 21, out var to);

            Assert.Equal(new DateTime(2024, 2, 21), from);
            Assert.Equal(new DateTime(2024, 3, 20), to);
        }

        [Fact]
        public void A_month_period_starting_on_day_one_is_the_calendar_month()
        {
            // Start day 1 gives the calendar month, and February 2024 ends on day 29 because it is
            // a leap year.
            var from = CommonFunctions.GetFromToDateByYearAndPeriod(2024, 2, 1, out var to);

            Assert.Equal(new DateTime(2024, 2, 1), from);
            Assert.Equal(new DateTime(2024, 2, 29), to);
        }

        /// <summary>
        /// A date on or after day 21 belongs to the period that starts that month. Any earlier date
        /// belongs to the period that started in the month before, which for 5 January reaches back
        /// into December of 2023.
        /// </summary>
        [Theory]
        [InlineData(2024, 3, 25, 2024, 3, 21, 2024, 4, 20)]
        [InlineData(2024, 3, 10, 2024, 2, 21, 2024, 3, 20)]
        [InlineData(2024, 1, 5, 2023, 12, 21, 2024, 1, 20)]
        public void The_period_of_a_date_is_the_one_that_holds_it(int y, int m, int d, int fy, int fm, int fd, int ty, int tm, int td)
        {
            var from = CommonFunctions.GetFromToDateByPeriod(new DateTime(y, m, d), 21, out var to);

            Assert.Equal(new DateTime(fy, fm, fd), from);
            Assert.Equal(new DateTime(ty, tm, td), to);
        }

        [Fact]
        public void Quick_search_text_is_a_date_only_when_it_reads_as_one()
        {
            // Both a day-first slash form and a year-first dash form parse; text that is not a
            // date gives null.
            Assert.Equal(new DateTime(2024, 3, 5), CommonFunctions.TryParseStringToDate("05/03/2024"));
            Assert.Equal(new DateTime(2024, 3, 5), CommonFunctions.TryParseStringToDate("2024-03-05"));
            Assert.Null(CommonFunctions.TryParseStringToDate("Ahmed"));
        }
    }
}
