/*
 * Builds the category notes report from a report id such as "Rpt/Notes.trdx?x=3+1+5,7++".
 * AppraisalReportDefinition loads the definition and splits the values, and the repository's
 * result becomes the data source of the returned report instance.
 */
using BLL.Dashboard.Appraisal;
using ERPWeb.Helper;
using Models.Base;
using Telerik.Reporting.Services.Engine;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The category notes report: the evaluators' comments on the chosen categories. Values:
    /// period+type+categories (comma separated)+departments (comma separated)+employee.
    /// </summary>
    public class MyResolverEvaluationCategoryNotesService : IReportResolver
    {
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            var rpt = AppraisalReportDefinition.Load(report, out var values);
            // With values "3+1+5,7++" the parts are ["3","1","5,7","",""]: period 3, type 1,
            // categories "5,7", and departments and employee null. A missing period or type is
            // passed as 0, while a missing employee stays null.
            rpt.DataSource = new EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, Languages.Arabic)
                .GetEmployeeEvaluationCategoriesNotesReport(AppraisalReportDefinition.Number(values, 0) ?? 0, AppraisalReportDefinition.Number(values, 1) ?? 0,
                    AppraisalReportDefinition.Text(values, 2), AppraisalReportDefinition.Text(values, 3), AppraisalReportDefinition.Number(values, 4));
            return new Telerik.Reporting.InstanceReportSource { ReportDocument = rpt };
        }
    }
}
