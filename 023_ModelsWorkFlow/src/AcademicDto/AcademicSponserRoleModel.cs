/*
 * Holds only an optional SponserRoleCode, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSponserRoleModel
    {
        public int? SponserRoleCode { get; set; }
    }
}
