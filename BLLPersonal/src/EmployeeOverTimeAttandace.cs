namespace BLL.Personal
{
    /// <summary>
    /// The overtime an employee's attendance shows on a day (EmployeeRepository.GetEmployeeOverTimeMinutes): the
    /// section's shift (flexible or not, its working hours), the punch in, the minutes worked, and the span from the end of the shift to the punch out (times as HH:mm).
    /// </summary>
    public class EmployeeOverTimeAttandace
    {
        public int ShiftCode { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public string AcTimeIn { get; set; }
        public string overTimeFrom { get; set; }
        public string overTimeTo { get; set; }
        public double overMinutes { get; set; }
        public bool ShifFlexible { get; set; }
        public double ShiftWorkingHours { get; set; }
        public bool IgnoreMinutesBeforeTimeIn { get; set; }
        public double WorkMinutes { get; set; }
    }
}
