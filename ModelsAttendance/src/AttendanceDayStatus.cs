using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// How a day of attendance counts.
    /// </summary>
    public enum AttendanceDayStatus
    {
        Present = 1,
        Late = 2,
        Absent = 3,
        Vacation = 4,
        DayOff = 5,
        Holiday = 6
    }
}
