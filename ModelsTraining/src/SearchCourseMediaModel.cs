/*
 * Adds an optional course code to what QuickSearchModel carries.
 */
using Models.Base;

namespace Models.Training
{
    public class SearchCourseMediaModel : QuickSearchModel
    {
        public int? CourseCode { get; set; }
    }
}
