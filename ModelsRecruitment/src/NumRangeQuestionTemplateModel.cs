namespace Models.Recruitment
{
    public class NumRangeQuestionTemplateModel
    {
    }
}
