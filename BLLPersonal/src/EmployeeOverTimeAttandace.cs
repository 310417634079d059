namespace BLL.Personal
{
    /// <summary>
    /// The overtime an employee's attendance shows on a day (EmployeeRepository.GetEmployeeOverTimeMinutes): the
    /// section's shift, the punch in, and the span from the end of the shift to the punch out (times as HH:mm).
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
    }
}
