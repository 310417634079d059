/*
 * Names an optional course and course category together with lists of section and position codes
 * as text and employee codes as ints.
 */
using System.Collections.Generic;

namespace Models.Training
{
    public class RequiredPositionCourseItemModel
    {
        public int? CourseCategoryCode { get; set; }
        public int? CourseCode { get; set; }
        public List<string> SectionCodes { get; set; }
        public List<string> PositionCodes { get; set; }
        public List<int> EmployeeCodes { get; set; }
    }
}
