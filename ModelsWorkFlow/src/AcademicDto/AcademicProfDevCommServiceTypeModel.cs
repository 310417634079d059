/*
 * A professional development community service type: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProfDevCommServiceTypeModel
    {
        public int? ProfessionalDevelopmentCommunityServiceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
