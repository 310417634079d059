namespace Models.Recruitment
{
    public class RecruitJobQuestionModel
    {
    }
}
