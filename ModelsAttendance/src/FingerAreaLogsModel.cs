using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// A finger area check-point log (FingerAreaCheckPointLogs): the punch of an employee at a finger area, moved to
    /// a project's finger area and position by the fingerprints-outside-project screen.
    /// </summary>
    public class FingerAreaLogsModel
    {
        public int? FingerAreaCheckPointLogCode { get; set; }
        public int? FingerAreaCode { get; set; }
        public string PositionCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? CheckDateTime { get; set; }
    }
}
