using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// A line of a combined vacation request: one vacation type over a span of days.
    /// </summary>
    public class CombinedVacationsRequestDetailModel
    {
        public int VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int DaysCount { get; set; }
    }
}
