/*
 * Holds only an optional curricular activity category code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCurricularActivityCategoryModel
    {
        public int? CurricularActivityCategoryCode { get; set; }
    }
}
