namespace Models.Attendance.Policy
{
    /// <summary>
    /// The early-arrival policy: per period, the minutes ignored before time-in, whether early time adds to overtime, and an optional daily maximum.
    /// </summary>
    public class PolicyComeEarlyModel : PolicyPeriodsModel
    {
        public bool SecondIgnoreMinutesBeforeTimeIn { get; set; }

        public bool SecondIsAddToOverTime { get; set; }

        public bool SecondThereIsAMaximum { get; set; }

        public int? SecondMaximumInDay { get; set; }

        public int? SecondMaximumInDayType { get; set; }

        public bool ThirdIgnoreMinutesBeforeTimeIn { get; set; }

        public bool ThirdIsAddToOverTime { get; set; }

        public bool ThirdThereIsAMaximum { get; set; }

        public int? ThirdMaximumInDay { get; set; }

        public int? ThirdMaximumInDayType { get; set; }
    }
}
