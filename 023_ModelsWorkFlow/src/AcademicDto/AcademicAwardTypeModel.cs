namespace Models.WorkFlow.AcademicDto
{
    public class AcademicAwardTypeModel
    {
        public int? AwardTypeCode { get; set; }
    }
}
