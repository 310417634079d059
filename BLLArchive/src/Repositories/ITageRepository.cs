/*
 * Extends the archive repository for tags with a paged grid search, a name-existence check, a
 * batch add that returns codes, and a list of all tag names.
 */
using System.Collections.Generic;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive.Repositories
{
    public interface ITageRepository : IArchiveRepository<TageModel>
    {
        PagingResult<ArcTageGridModel> GetTage(Languages languageId, QuickSearchModel search);

        bool ValidateNameIsExist(TageModel model);

        /// <summary>
        /// TageService.AddRangeTages returns this list to its caller after committing.
        /// </summary>
        List<int> AddRange(IEnumerable<TageModel> entities);

        List<string> GetAllTagsName();


    }
}
