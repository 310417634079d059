namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProfDevCommServiceTypeModel
    {
        public int? ProfessionalDevelopmentCommunityServiceTypeCode { get; set; }
    }
}
