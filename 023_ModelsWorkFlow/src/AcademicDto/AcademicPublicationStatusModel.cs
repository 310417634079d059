namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPublicationStatusModel
    {
        public int? PublicationStatusCode { get; set; }
    }
}
