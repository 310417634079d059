/*
 * Declares tag service operations: a paged tag grid search, a name-existence check, a batch add
 * returning codes, and a list of all tag names.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Services
{
    public interface ITageService : IArchiveService<TageModel>
    {
        PagingResult<ArcTageGridModel> GetTages(Languages languageId, QuickSearchModel search);

        bool ValidateNameIsExist(TageModel model);

        List<int> AddRangeTages(List<TageModel> tageList);

        List<string> GetAllTagsName();
    }
}
