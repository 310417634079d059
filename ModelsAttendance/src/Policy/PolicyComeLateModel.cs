namespace Models.Attendance.Policy
{
    /// <summary>
    /// The late-arrival policy: per period, the allowed delay, whether the delay counts after it, whether it is deducted from overtime and the maximum deducted.
    /// </summary>
    public class PolicyComeLateModel : PolicyPeriodsModel
    {
        public int? SecondAllowedDelayTime { get; set; }

        public bool SecondIsAfterAllowedDelay { get; set; }

        public bool SecondIsDeductedFromOverTime { get; set; }

        public int? SecondMaximumAllowanceDeducted { get; set; }

        public int? ThirdAllowedDelayTime { get; set; }

        public bool ThirdIsAfterAllowedDelay { get; set; }

        public bool ThirdIsDeductedFromOverTime { get; set; }

        public int? ThirdMaximumAllowanceDeducted { get; set; }
    }
}
