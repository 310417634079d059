/*
 * Shapes one qualification row: its name, specialization, university, graduation year and grade.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One qualification of the employee.
    /// </summary>
    public class EmployeesQualificationsView
    {
        public int EmployeeCode { get; set; }
        public string QualificationName { get; set; }
        public string Specialization { get; set; }
        public string University { get; set; }
        /// <summary>
        /// Nullable, so a qualification may have no graduation year.
        /// </summary>
        public int? GraduationYear { get; set; }
        public string Grade { get; set; }
    }
}
