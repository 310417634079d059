/*
 * Gathers flags, whole-number counts and fractional hour limits into one object with no behavior
 * of its own.
 */
namespace Models.WorkFlow
{
    /// <summary>
    /// The overtime request settings (WF config parameters) that one request save reads once.
    /// </summary>
    public class OverTimeRequestParameter
    {
        public int MethodOfCalculateOvertime { get; set; }
        public bool DisplayOverTimeRequestToDate { get; set; }
        public bool OverTimeFinalRequired { get; set; }
        public bool NotAcceptOverTimeInDayOff { get; set; }
        public bool NotAcceptOverTimeInHoliday { get; set; }
        public bool ReplacementApprove { get; set; }
        public int MonthelyWorkingDays { get; set; }
        public int DailyWorkingHours { get; set; }
        /// <summary>
        /// WFMaxOverTimeHoursCount is a double and can hold 2.5, while WFMinOverTimeHoursCount is
        /// an int and holds whole hours only.
        /// </summary>
        public double WFMaxOverTimeHoursCount { get; set; }
        public int WFMinOverTimeHoursCount { get; set; }
        public double WFOverTimeNumberShiftHours { get; set; }
        /// <summary>
        /// WFChangeOvertimeTrack is paired with the double WFOverTimeHoursCountForChangeTrack.
        /// </summary>
        public bool WFChangeOvertimeTrack { get; set; }
        public double WFOverTimeHoursCountForChangeTrack { get; set; }
    }
}
