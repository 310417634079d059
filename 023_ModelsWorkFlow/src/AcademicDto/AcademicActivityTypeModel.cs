namespace Models.WorkFlow.AcademicDto
{
    public class AcademicActivityTypeModel
    {
    }
}
