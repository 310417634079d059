/*
 * Pairs a user-authority search filter with the paging request for its results.
 */
using Models.AdminComm;

using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Helper
{
    public class UserAuthoritiesParameters
    {
        public UserAuthoritySearch searchModel;
        public PagingRequest PagingRequest;
    }
}
