namespace Models.Recruitment
{
    public class JobQuestionAnswerModel
    {
    }
}
