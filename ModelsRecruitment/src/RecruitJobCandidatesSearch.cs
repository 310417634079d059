namespace Models.Recruitment
{
    public class RecruitJobCandidatesSearch
    {
    }
}
