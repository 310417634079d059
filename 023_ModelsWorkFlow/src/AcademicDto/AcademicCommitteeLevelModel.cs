/*
 * Holds only an optional committee level code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeLevelModel
    {
        public int? CommitteeLevelCode { get; set; }
    }
}
