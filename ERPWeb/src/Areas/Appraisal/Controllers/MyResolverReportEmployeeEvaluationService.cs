using System;
using System.Linq;
using BLL.Dashboard.Appraisal;
using ERPWeb.Helper;
using Models.Base;
using Telerik.Reporting.Services.Engine;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The employee evaluation report: each evaluated employee's categories with their target and
    /// actual percentages. Values: period+type+language+department+employee+location+employees
    /// the user may see (comma separated, used when no single employee is asked for).
    /// </summary>
    public class MyResolverReportEmployeeEvaluationService : IReportResolver
    {
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            var rpt = AppraisalReportDefinition.Load(report, out var values);
            var userEmployees = (AppraisalReportDefinition.Text(values, 6) ?? "")
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => Convert.ToInt32(p)).ToList();
            var languageId = (Languages)(AppraisalReportDefinition.Number(values, 2) ?? (int)Languages.Arabic);
            rpt.DataSource = new EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, languageId)
                .GetEmployeeEvaluationCategoryReport(AppraisalReportDefinition.Number(values, 0) ?? 0, AppraisalReportDefinition.Number(values, 1) ?? 0,
                    languageId, AppraisalReportDefinition.Text(values, 3), AppraisalReportDefinition.Number(values, 4), userEmployees,
                    (byte?)AppraisalReportDefinition.Number(values, 5));
            return new Telerik.Reporting.InstanceReportSource { ReportDocument = rpt };
        }
    }
}
