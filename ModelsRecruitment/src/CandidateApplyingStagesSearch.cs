namespace Models.Recruitment
{
    public class CandidateApplyingStagesSearch
    {
    }
}
