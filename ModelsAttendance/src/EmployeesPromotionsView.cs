using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One promotion of the employee: date, old and new position and level, and the salaries when
    /// the viewer may see them.
    /// </summary>
    public class EmployeesPromotionsView
    {
        public int EmployeeCode { get; set; }
        public DateTime? PromotionDate { get; set; }
        public string OldPosition { get; set; }
        public string NewPosition { get; set; }
        public string OldLevel { get; set; }
        public string NewLevel { get; set; }
        public double? OldSalary { get; set; }
        public double? NewSalary { get; set; }
    }
}
