using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EmployeeEvaluationCurveAppService.
    /// </summary>
    public interface IEmployeeEvaluationCurveAppService
    {
        EmployeeEvaluationCurveModel GetById(int id);
        EmployeeEvaluationCurveModel GetEmployeeEvaluationCurve(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        IList<EmployeeEvaluationCurveDetailsModel> GetEmployeeEvaluationCurveDetails(int employeeEvaluationCurveCode);
        int Save(EmployeeEvaluationCurveModel model);
    }
}
