using System;

namespace Models.WorkFlow
{
    /// <summary>One vacation line of a combined vacations request, as the work-flow API takes it.</summary>
    public class ApiCombinedVacationsRequestDetailModel
    {
        public int VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int DaysCount { get; set; }
    }
}
