using System;
using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on PromotionStatusAppService.
    /// </summary>
    public interface IPromotionStatusAppService
    {
        PagingResult<PromotionStatusModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        IList<PromotionStatusModel> GetAllPromotionStatus();
        PromotionStatusModel GetById(int id);
        int Remove(int id);
        int Save(PromotionStatusModel model);
    }
}
