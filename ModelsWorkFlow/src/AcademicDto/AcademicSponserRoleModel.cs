/*
 * Holds one sponsor role entry: an optional code with English and Arabic names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicSponserRoleModel
    {
        public int? SponserRoleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
