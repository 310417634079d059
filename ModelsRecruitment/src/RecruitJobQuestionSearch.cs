namespace Models.Recruitment
{
    public class RecruitJobQuestionSearch
    {
    }
}
