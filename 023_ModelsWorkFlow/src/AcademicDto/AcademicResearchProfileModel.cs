namespace Models.WorkFlow.AcademicDto
{
    public class AcademicResearchProfileModel
    {
    }
}
