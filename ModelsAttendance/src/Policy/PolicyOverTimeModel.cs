namespace Models.Attendance.Policy
{
    /// <summary>
    /// The overtime policy: per period, after how many minutes overtime counts, whether it is ignored, and its minimum and maximum.
    /// </summary>
    public class PolicyOverTimeModel : PolicyPeriodsModel
    {
        public int? SecondCalcOverTimeAfterMinute { get; set; }

        public bool SecondIgnoreOverTime { get; set; }

        public int? SecondMinimumTimeCount { get; set; }

        public int? SecondMaximumTimeCount { get; set; }

        public int? ThirdCalcOverTimeAfterMinute { get; set; }

        public bool ThirdIgnoreOverTime { get; set; }

        public int? ThirdMinimumTimeCount { get; set; }

        public int? ThirdMaximumTimeCount { get; set; }
    }
}
