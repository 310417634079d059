using System.Collections.Generic;
using Models.Appraisal;
using Models.Base;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on AppraisalLookupAppService.
    /// </summary>
    public interface IAppraisalLookupAppService
    {
        IList<CalculationMethodModel> GetCalculationMethods();
        IList<CategoryTypeModel> GetCategoryTypes();
        List<LookupModel> GetElementTypes();
        List<LookupModel> GetEmployeeEvaluationStatus();
    }
}
