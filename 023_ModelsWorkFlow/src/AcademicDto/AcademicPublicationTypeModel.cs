namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPublicationTypeModel
    {
        public int? PublicationTypeCode { get; set; }
    }
}
