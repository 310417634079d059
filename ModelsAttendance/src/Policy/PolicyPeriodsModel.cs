namespace Models.Attendance.Policy
{
    /// <summary>
    /// A policy whose rules are set per shift period: the Select flags tell which of the three
    /// periods the form shows, and follow the policy's SplitShiftsCount.
    /// </summary>
    public abstract class PolicyPeriodsModel
    {
        public int? PolicyCode { get; set; }

        public PolicyModel Policy { get; set; } = new PolicyModel();

        public bool SelectFirstTimeAttendance { get; set; }

        public bool SelectSecondTimeAttendance { get; set; }

        public bool SelectThirdTimeAttendance { get; set; }

        /// <summary>
        /// Selects every period up to splitShiftsCount (none when it is missing or 0).
        /// </summary>
        public void SetSelectedProps(int? splitShiftsCount)
        {
            SelectFirstTimeAttendance = splitShiftsCount >= 1;
            SelectSecondTimeAttendance = splitShiftsCount >= 2;
            SelectThirdTimeAttendance = splitShiftsCount >= 3;
        }
    }
}
