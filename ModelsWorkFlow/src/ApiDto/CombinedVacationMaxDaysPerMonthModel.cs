using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// Whether a vacation type is limited to a number of days a month, and the bounds of the month a vacation
    /// starting on a given day falls in.
    /// </summary>
    public class CombinedVacationMaxDaysPerMonthModel
    {
        public bool HaveMaxDaysPerMonth { get; set; }
        public DateTime? MonthStartDate { get; set; }
        public DateTime? MonthEndDate { get; set; }
    }
}
