using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// A line of a combined vacation request: one vacation type over a span of days.
    /// </summary>
    public class CombinedVacationsRequestDetailModel
    {
        public long? VacationRequestId { get; set; }
        public byte VacationTypeId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public int DaysCount { get; set; }
        public int? EffectDaysCount { get; set; }
        public int? MissionPlaceCode { get; set; }
        public string MissionPlaceCodeStr { get; set; }
        public string MissionPlace { get; set; }
        public byte? Period { get; set; }
        public string Periodstr { get; set; }
        public int? PYear { get; set; }
    }
}
