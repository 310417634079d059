namespace Models.Recruitment
{
    public class ApiForeignerUserAndCandidatesCustom
    {
    }
}
