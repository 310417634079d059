/*
 * Pairs a PagingRequest from the shared paging library with one job offer parameter group code.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.Recruitment
{
    public class SearchSortingJobOfferParameterGroup
    {
        public PagingRequest PagingRequest { get; set; }

        public int jobOfferParameterGroupCode { get; set; }
    }
}
