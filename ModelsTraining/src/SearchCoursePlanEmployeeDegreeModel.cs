/*
 * Adds an optional course plan code to what QuickSearchModel carries.
 */
using Models.Base;

namespace Models.Training
{
    public class SearchCoursePlanEmployeeDegreeModel : QuickSearchModel
    {
        public int? CoursePlanCode { get; set; }
    }
}
