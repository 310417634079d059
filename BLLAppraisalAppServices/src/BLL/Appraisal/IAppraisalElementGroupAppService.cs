/*
 * Declares the calls for appraisal element groups: read by id, a paged search, an unpaged read of
 * every group, a read by a list of group codes in one language, and a save and a remove that each
 * return an int.
 */
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AppraisalElementGroupAppService.
    /// </summary>
    public interface IAppraisalElementGroupAppService
    {
        AppraisalElementGroupModel GetById(int id);
        /// <summary>
        /// Unlike GetAll, this read takes the language first, ahead of the code list.
        /// </summary>
        IList<AppraisalElementGroupModel> GetElementGroupByCodes(Languages languageId, List<int> appraisalElementGroupCodes);
        PagingResult<AppraisalElementGroupModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        int Save(AppraisalElementGroupModel model);
        int Remove(int id);
        IList<AppraisalElementGroupModel> GetAllAppraisalElementGroup();
    }
}
