namespace Models.Recruitment
{
    public class CandidateJobOfferDataDto
    {
    }
}
