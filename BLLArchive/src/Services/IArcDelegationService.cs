/*
 * Declares delegation service operations beyond the base archive service: a paged delegation
 * search and a delegator check by user codes.
 */
using Models.Archive;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Services
{
    public interface IArcDelegationService : IArchiveService<Arc_DelegationModel>
    {
        PagingResult<Arc_DelegationModel> GetArcDelegation(Models.Base.Languages languageId, ArcDelegationSearch search);

        bool checkIsDelegator(int userCode, int delegatorUserCode);
    }
}
