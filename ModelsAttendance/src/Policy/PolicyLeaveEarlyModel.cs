namespace Models.Attendance.Policy
{
    /// <summary>
    /// The early-leaving policy: per period, the allowed time and whether leaving counts after it.
    /// </summary>
    public class PolicyLeaveEarlyModel : PolicyPeriodsModel
    {
        public int? SecondAllowedTime { get; set; }

        public bool SecondAfterAllowedTime { get; set; }

        public int? ThirdAllowedTime { get; set; }

        public bool ThirdAfterAllowedTime { get; set; }
    }
}
