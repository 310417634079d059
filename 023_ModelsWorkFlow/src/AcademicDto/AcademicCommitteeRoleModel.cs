/*
 * Holds only an optional committee role code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeRoleModel
    {
        public int? CommitteeRoleCode { get; set; }
    }
}
