namespace Models.Recruitment
{
    public class CandidatesUndeclaredPositionSearch
    {
    }
}
