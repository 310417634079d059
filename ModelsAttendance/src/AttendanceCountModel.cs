using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// A named count (days of a vacation type, uses of a permission type).
    /// </summary>
    public class AttendanceCountModel
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
