namespace Models.Recruitment
{
    public class QuestionTemplateSearchModel
    {
    }
}
