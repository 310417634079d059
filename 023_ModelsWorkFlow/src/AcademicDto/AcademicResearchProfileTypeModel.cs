namespace Models.WorkFlow.AcademicDto
{
    public class AcademicResearchProfileTypeModel
    {
        public int? ResearchProfileTypeCode { get; set; }
    }
}
