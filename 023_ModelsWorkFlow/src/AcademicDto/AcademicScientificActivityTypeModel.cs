namespace Models.WorkFlow.AcademicDto
{
    public class AcademicScientificActivityTypeModel
    {
        public int? ScientificActivityTypeCode { get; set; }
    }
}
