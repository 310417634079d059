using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One day of the employee's attendance (the month's TimeAttend table) with the status the
    /// day is shown with.
    /// </summary>
    public class EmployeeAttendanceModel
    {
        public int EmployeeCode { get; set; }
        public DateTime MyDate { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public byte? VacationCode { get; set; }
        public byte? TimePermissionCode { get; set; }
        public int? ComeLateMinutes { get; set; }
        public int? OutEarlyMinutes { get; set; }
        public bool DayOff { get; set; }
        public bool Holiday { get; set; }
        public AttendanceDayStatus Status { get; set; }
    }
}
