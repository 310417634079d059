using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// The month's attendance in figures: days present, late, absent, minutes late and early, and
    /// the days of each vacation type and the count of each time permission type.
    /// </summary>
    public class EmployeeAttandanceProfile
    {
        public int PresentDays { get; set; }
        public int LateDays { get; set; }
        public int AbsentDays { get; set; }
        public int LateMinutes { get; set; }
        public int EarlyMinutes { get; set; }
        public List<AttendanceCountModel> Vacations { get; set; } = new List<AttendanceCountModel>();
        public List<AttendanceCountModel> Permissions { get; set; } = new List<AttendanceCountModel>();
    }
}
