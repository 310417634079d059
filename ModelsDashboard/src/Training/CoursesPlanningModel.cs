/*
 * Holds one planned course group as plain settable properties; the dates, hours and counts are
 * nullable, so they stay null when not filled.
 */
using System;

namespace Models.Dashboard.Training
{
    /// <summary>
    /// A planned group of a course (table CoursesPlanning).
    /// </summary>
    public class CoursesPlanningModel
    {
        public int CourseCode { get; set; }
        public string CourseName { get; set; }
        public string TrainingPlace { get; set; }
        public DateTime? Datafrom { get; set; }
        public DateTime? DataTo { get; set; }
        public double? TotalHours { get; set; }
        public int? DaysCount { get; set; }
        public int? EmployeesCount { get; set; }
    }
}
