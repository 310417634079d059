/*
 * Holds only an optional ScopusCategoryCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicScopusCategoryModel
    {
        public int? ScopusCategoryCode { get; set; }
    }
}
