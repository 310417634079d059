namespace Models.Recruitment
{
    public class JobOfferModel
    {
    }
}
