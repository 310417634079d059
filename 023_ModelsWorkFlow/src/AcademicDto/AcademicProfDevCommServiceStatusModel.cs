/*
 * Holds only an optional service status code, which is null when unset.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProfDevCommServiceStatusModel
    {
        public int? ProfessionalDevelopmentCommunityServiceStatusCode { get; set; }
    }
}
