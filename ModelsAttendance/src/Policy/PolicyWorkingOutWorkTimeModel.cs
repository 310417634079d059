namespace Models.Attendance.Policy
{
    /// <summary>
    /// The policy for work outside working time: whether it adds to overtime, and the morning and evening rates of normal days, holidays and days off.
    /// </summary>
    public class PolicyWorkingOutWorkTimeModel : PolicyPeriodsModel
    {
        public bool IsAddToOverTime { get; set; }

        public decimal? NormalMorningRate { get; set; }

        public decimal? NormalEveningRate { get; set; }

        public decimal? HolidayMorningRate { get; set; }

        public decimal? HolidayEveningRate { get; set; }

        public decimal? DayOffMorningRate { get; set; }

        public decimal? DayOffEveningRate { get; set; }
    }
}
