/*
 * One dated session of a course plan: start and end times of day, its hours held as a separate
 * TimeSpan, an edit flag and a numeric status.
 */
using System;

namespace Models.Training
{
    public class CoursePlanSessionModel
    {
        public int? CoursePlanSessionCode { get; set; }
        public int? CoursePlanCode { get; set; }
        public DateTime SessionDate { get; set; }
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        public TimeSpan SessionHours { get; set; }
        public bool IsAllowedEdit { get; set; }
        public int Status { get; set; }
    }
}
