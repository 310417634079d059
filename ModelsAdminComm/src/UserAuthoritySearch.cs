/*
 * Carries an optional location filter and the PagingRequest for a user authority search.
 */
using DALTATOArchitectureBase.Paging;

namespace Models.AdminComm
{
    public class UserAuthoritySearch
    {
        public int? SrcLocationCode { get; set; }
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
    }
}
