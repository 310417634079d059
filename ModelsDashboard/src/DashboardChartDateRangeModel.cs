using System;

namespace Models.Dashboard
{
    /// <summary>
    /// The period (year, month) a general dashboard chart shows and its first and last day. A
    /// period of a start day d above 1 runs from day d of the month before to the day before d in
    /// its month (d 21, March: 21 February to 20 March); with d 1 it is the calendar month.
    /// Without a year and month, a financial (payroll) chart shows the last closed payroll month,
    /// another chart the period that holds the close date of that month.
    /// </summary>
    public class DashboardChartDateRangeModel
    {
        public DashboardChartDateRangeModel(int year, int month, int startPeriodTransaction, int closingYear, int closingPeriod, DateTime closeDate, bool isFinancial)
        {
            int startDay = Math.Max(startPeriodTransaction, 1);
            if (year <= 0 || month <= 0)
            {
                if (isFinancial)
                {
                    year = closingYear;
                    month = closingPeriod;
                }
                else
                {
                    var periodMonth = startDay > 1 && closeDate.Day >= startDay ? closeDate.AddMonths(1) : closeDate;
                    year = periodMonth.Year;
                    month = periodMonth.Month;
                }
            }
            Year = year;
            Month = month;
            if (year < 1 || month < 1 || month > 12)
            {
                return;
            }
            var monthStart = new DateTime(year, month, 1);
            if (startDay > 1)
            {
                var periodEnd = monthStart.AddDays(Math.Min(startDay, DateTime.DaysInMonth(year, month)) - 1);
                var previousMonth = monthStart.AddMonths(-1);
                StartDate = previousMonth.AddDays(Math.Min(startDay, DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month)) - 1);
                EndDate = periodEnd.AddDays(-1);
            }
            else
            {
                StartDate = monthStart;
                EndDate = monthStart.AddMonths(1).AddDays(-1);
            }
        }

        public int Year { get; }
        public int Month { get; }
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }
    }
}
