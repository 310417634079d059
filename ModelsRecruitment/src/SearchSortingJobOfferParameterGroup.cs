namespace Models.Recruitment
{
    public class SearchSortingJobOfferParameterGroup
    {
    }
}
