/*
 * Holds only an optional committee category code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeCategoryModel
    {
        public int? CommitteeCategoryCode { get; set; }
    }
}
