/*
 * Shapes one permission row with its type, date, from and to times as text, and its year and
 * period.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One approved time permission of the employee.
    /// </summary>
    public class EmployeesPermissionsView
    {
        public int EmployeeCode { get; set; }
        /// <summary>
        /// A byte, like EmployeeAttendanceModel.TimePermissionCode, so the two codes compare
        /// directly.
        /// </summary>
        public byte? TimePermissionCode { get; set; }
        public string PermissionTypeName { get; set; }
        public DateTime? PermissionDate { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public int? PYear { get; set; }
        public int? Period { get; set; }
    }
}
