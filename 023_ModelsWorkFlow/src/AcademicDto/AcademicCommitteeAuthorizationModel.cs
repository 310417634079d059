namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeAuthorizationModel
    {
        public int? CommitteeAuthorizationCode { get; set; }
    }
}
