namespace Models.WorkFlow.AcademicDto
{
    public class AcademicExpansionItemModel
    {
    }
}
