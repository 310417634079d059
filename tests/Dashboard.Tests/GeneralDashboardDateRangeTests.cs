/*
 * Checks how DashboardChartDateRangeModel turns a chosen year and month, the period start day and
 * the last closing into the period a chart reads. The cases cover a start in mid-month, a start on
 * the 1st, a start day the month lacks, and a year and month of zero. In that last case the period
 * comes from the closing, and payroll charts resolve it differently from other charts. A final
 * test fills a chart's options from its resource keys.
 */
using System;
using Models.Dashboard;
using Models.WorkFlow;
using Xunit;

namespace Dashboard.Tests
{
    /// <summary>
    /// The period the general dashboard's charts read (GeneralDashboardController.GetDateRange: the
    /// last closing, its close date filled, then DashboardChartDateRangeModel).
    /// </summary>
    public class GeneralDashboardDateRangeTests
    {
        /// <summary>
        /// Sets the start day on the closing before FillCloseDate is called, then passes the
        /// closing's year, period and close date to the model.
        /// </summary>
        private static DashboardChartDateRangeModel Range(int year, int month, int startDay, ClosingModel closing, bool isFinancial)
        {
            closing.StartPeriodTransaction = startDay;
            closing.FillCloseDate();
            // GetValueOrDefault passes DateTime.MinValue if the close date is still null.
            return new DashboardChartDateRangeModel(year, month, startDay, closing.PYear, closing.Period, closing.CloseDate.GetValueOrDefault(), isFinancial);
        }

        [Fact]
        public void A_period_starting_on_the_21st_runs_from_the_21st_of_the_month_before_to_the_20th()
        {
            var range = Range(2024, 3, 21, new ClosingModel { PYear = 2024, Period = 1 }, false);

            Assert.Equal(new DateTime(2024, 2, 21), range.StartDate);
            Assert.Equal(new DateTime(2024, 3, 20), range.EndDate);
        }

        [Fact]
        public void With_periods_starting_on_the_1st_a_period_is_the_calendar_month()
        {
            var range = Range(2024, 2, 1, new ClosingModel { PYear = 2024, Period = 1 }, false);

            Assert.Equal(new DateTime(2024, 2, 1), range.StartDate);
            // The year is a leap year, so the calendar month ends on the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), range.EndDate);
        }

        [Fact]
        public void A_start_day_the_month_lacks_falls_on_its_last_day()
        {
            var range = Range(2023, 3, 31, new ClosingModel { PYear = 2023, Period = 1 }, false);

            // With a start day of 31, February has only 28 days, so the period starts on the 28th.
            // It ends the day before the 31st, on the 30th of March.
            Assert.Equal(new DateTime(2023, 2, 28), range.StartDate);
            Assert.Equal(new DateTime(2023, 3, 30), range.EndDate);
        }

        [Fact]
        public void Without_a_chosen_month_a_payroll_chart_shows_the_last_closed_month()
        {
            // A year and month of 0 mean none was chosen; true marks a payroll chart.
            var range = Range(0, 0, 21, new ClosingModel { PYear = 2024, Period = 12 }, true);

            Assert.Equal(2024, range.Year);
            Assert.Equal(12, range.Month);
            // The closed month is 12, and its period starts on the 21st of the month before.
            Assert.Equal(new DateTime(2024, 11, 21), range.StartDate);
        }

        [Fact]
        public void Without_a_chosen_month_another_chart_shows_the_period_that_opens_at_the_close_date()
        {
            // December 2024 closed on the 21st: the open period is January 2025 (21 Dec - 20 Jan).
            var range = Range(0, 0, 21, new ClosingModel { PYear = 2024, Period = 12 }, false);

            Assert.Equal(2025, range.Year);
            Assert.Equal(1, range.Month);
            Assert.Equal(new DateTime(2024, 12, 21), range.StartDate);
            Assert.Equal(new DateTime(2025, 1, 20), range.EndDate);
        }

        [Fact]
        public void A_charts_resource_keys_fill_its_options_in_order_and_an_unknown_key_stays_as_it_is()
        {
            // Doubled braces are literal braces for string.Format. ResourcesArray takes the keys
            // split on commas, with the space before Resignation trimmed, and fills {0} to {2} in
            // that order.
            var chart = new DashboardChartModel { Options = "{{\"title\":\"{0} / {1} / {2}\"}}", ResourceKeys = "NewHire, Resignation,NoSuchKey" };

            Assert.Equal("{\"title\":\"New hire / Resignation / NoSuchKey\"}", string.Format(chart.Options, chart.ResourcesArray));
        }
    }
}
