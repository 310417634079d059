/*
 * Declares the calls for curve levels, all returned as AppraisallevelModel: read by id, reads by
 * language and by a list of codes, a paged search, save, remove, and an int check over a list of
 * level codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Appraisal;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on CurvelevelAppService.
    /// </summary>
    public interface ICurvelevelAppService
    {
        AppraisallevelModel GetById(int id);
        /// <summary>
        /// Overloaded by parameter list: a call with only a Languages value binds here and gets a
        /// List, while the three-argument call gets a PagingResult.
        /// </summary>
        List<AppraisallevelModel> GetAll(Languages languageId);
        List<AppraisallevelModel> GetAllByCodes(List<int> appraisallevelCodes);
        PagingResult<AppraisallevelModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        int Save(AppraisallevelModel model);
        int Remove(int id);
        int CheckOverlapAndPercentage(List<int> appraisallevelCodes);
    }
}
