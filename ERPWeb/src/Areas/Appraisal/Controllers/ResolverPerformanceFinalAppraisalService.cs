/*
 * Resolves the final appraisal sheet. The definition named by the report id is loaded, its data is
 * fetched in the chosen language, and the definition is returned as an instance report source.
 */
using BLL.Dashboard.Appraisal;
using ERPWeb.Helper;
using Models.Base;
using Telerik.Reporting.Services.Engine;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The final appraisal sheet of one employee. Values: period+type+language+evaluator
    /// (empty: every evaluator)+employee.
    /// </summary>
    public class ResolverPerformanceFinalAppraisalService : IReportResolver
    {
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            var rpt = AppraisalReportDefinition.Load(report, out var values);
            // The language is used both for the repository and for the query. An empty or missing
            // third value falls back to Arabic. The number is cast to Languages without any check.
            var languageId = (Languages)(AppraisalReportDefinition.Number(values, 2) ?? (int)Languages.Arabic);
            // With values "4+1+2++88" the report gets period 4, type 1, language 2, evaluator 0
            // (the empty part) and employee 88. Any other missing number also becomes 0.
            rpt.DataSource = new EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, languageId)
                .GetPerformanceFinalAppraisalReport(AppraisalReportDefinition.Number(values, 0) ?? 0, AppraisalReportDefinition.Number(values, 1) ?? 0,
                    languageId, AppraisalReportDefinition.Number(values, 3) ?? 0, AppraisalReportDefinition.Number(values, 4) ?? 0);
            return new Telerik.Reporting.InstanceReportSource { ReportDocument = rpt };
        }
    }
}
