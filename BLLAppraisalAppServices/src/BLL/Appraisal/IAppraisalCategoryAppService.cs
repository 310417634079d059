/*
 * Contract of the appraisal category service: a single and a paged read, Save and Remove returning
 * the unit of work's count (Remove gives -1 for a category in use), filtered category lists, and
 * the category types linked to one or several categories.
 */
using System.Collections.Generic;
using DALTATOArchitectureBase.Paging;
using Models.Appraisal;
using Models.Base;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AppraisalCategoryAppService.
    /// </summary>
    public interface IAppraisalCategoryAppService
    {
        AppraisalCategoryModel GetById(int id);
        PagingResult<AppraisalCategoryModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        int Save(AppraisalCategoryModel model);
        int Remove(int id);
        IList<AppraisalCategoryModel> GetAppraisalCategories();
        IList<AppraisalCategoryModel> GetAppraisalCategories(bool isCalculated);
        IList<AppraisalCategoryModel> GetAppraisalCategoriesForManagers();
        IList<CategoryTypeModel> GetCategoryType(int appraisalCategoryCode);
        IList<CategoryTypeModel> GetCategoryType(List<int> appraisalCategoryCodes);
    }
}
