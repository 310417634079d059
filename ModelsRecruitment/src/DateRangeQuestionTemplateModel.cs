namespace Models.Recruitment
{
    public class DateRangeQuestionTemplateModel
    {
    }
}
