namespace Models.WorkFlow.AcademicDto
{
    public class AcademicOutcomeTypeModel
    {
        public int? OutcomeTypeCode { get; set; }
    }
}
