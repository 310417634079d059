using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ClosingModel
    {
        public DateTime? CloseDate { get; set; }
        public byte Period { get; set; }
        public int PYear { get; set; }
        public int StartPeriodTransaction { get; set; }

        /// <summary>
        /// Gives the closed month its close date where it has none: the start day of the
        /// transaction period (StartPeriodTransaction, at least 1) of that month, the last day of
        /// the month where the month is shorter. No closed month (year or period 0): none.
        /// </summary>
        public void FillCloseDate()
        {
            if (CloseDate.HasValue || PYear < 1 || Period < 1 || Period > 12)
            {
                return;
            }
            CloseDate = new DateTime(PYear, Period, Math.Min(Math.Max(StartPeriodTransaction, 1), DateTime.DaysInMonth(PYear, Period)));
        }
    }
}
