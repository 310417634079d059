namespace Models.Recruitment
{
    public class RecruitJobModel
    {
    }
}
