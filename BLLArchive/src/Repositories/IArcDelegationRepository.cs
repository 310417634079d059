/*
 * Extends the archive repository for delegation records with a paged search by language, a bool
 * model check that can block saving, and a check on delegator user codes.
 */
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Repositories
{
    public interface IArcDelegationRepository : IArchiveRepository<Arc_DelegationModel>
    {
        PagingResult<Arc_DelegationModel> GetArcDelegation(Languages languageId, ArcDelegationSearch search);
        bool ValidateModel(Arc_DelegationModel model);

        bool checkIsDelegator(int userCode, int delegatorUserCode);
    }
}
