/*
 * A professional development community service status: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProfDevCommServiceStatusModel
    {
        public int? ProfessionalDevelopmentCommunityServiceStatusCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
