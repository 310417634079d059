using System.Collections.Generic;
using Models.Appraisal;
using Models.Base;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AppraisalCategoryDepartmentAppService.
    /// </summary>
    public interface IAppraisalCategoryDepartmentAppService
    {
        IList<AppraisalCategoryDepartmentModel> GetAllByDepartment(Languages languageId, string departmentCode);
        IList<AppraisalCategoryDepartmentModel> GetAppraisalCategoryDepartmentLst(string departmentCode);
        int SaveRange(List<AppraisalCategoryDepartmentModel> lstAppraisalCategoryDepartment);
    }
}
