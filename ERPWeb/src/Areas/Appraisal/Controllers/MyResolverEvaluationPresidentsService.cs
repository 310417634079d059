using BLL.Dashboard.Appraisal;
using ERPWeb.Helper;
using Models.Base;
using Telerik.Reporting.Services.Engine;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The presidents report: for each manager, the category rows he has evaluated and those
    /// still without items. Values: period+type+categories (comma separated)+department+group.
    /// </summary>
    public class MyResolverEvaluationPresidentsService : IReportResolver
    {
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            var rpt = AppraisalReportDefinition.Load(report, out var values);
            rpt.DataSource = new EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, Languages.Arabic)
                .GetEmployeeEvaluationPresidentsCategoryReport(AppraisalReportDefinition.Number(values, 0) ?? 0, AppraisalReportDefinition.Number(values, 1) ?? 0,
                    AppraisalReportDefinition.Text(values, 2), AppraisalReportDefinition.Text(values, 3), AppraisalReportDefinition.Number(values, 4) ?? 0);
            return new Telerik.Reporting.InstanceReportSource { ReportDocument = rpt };
        }
    }
}
