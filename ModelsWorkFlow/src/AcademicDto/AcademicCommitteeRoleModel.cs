/*
 * A committee role: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeRoleModel
    {
        public int? CommitteeRoleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
