/*
 * Serves a Telerik report of monthly salary costs across all branches for one year and period. The
 * resolver confirms the report file lies under the application folder, loads its XML definition
 * and chooses the language from the path. It then reads year, period and vacation centre code from
 * the first query value. Finally it fills the report's data source from the monthly cost
 * repository using every branch code. All controller instances share one static configuration
 * holding the file cache and this resolver.
 */
using System;
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;
using Models.Base;
using System.IO;
using BLL.ConsolidatedDashboard;
using Models.ConsolidatedDashboard;
using ERPWeb.Helper;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ReportMonthlyCostTotalSalariesController : ReportsControllerBase
    {

        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverMonthlyCostTotalSalaries()
        };

        public ReportMonthlyCostTotalSalariesController()
        {
            ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverMonthlyCostTotalSalaries : IReportResolver
    {
        /// <summary>
        /// Throws FileNotFoundException when the absolute report path does not begin with the
        /// application folder plus a trailing separator, compared without regard to case.
        /// </summary>
        private static void EnsureUnderApplicationPath(string fileName, string reportName)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(fileName).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report file not found.", reportName);
        }

        public ReportSource Resolve(string report)
        {
            string reportName = report.Split(new char[] { '?' })[0];

            string fileName = Path.Combine(CommonHelper.ApplicationPath, reportName);
            EnsureUnderApplicationPath(fileName, reportName);

            Telerik.Reporting.Report reportReturn;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var reportPackager = new ReportXmlSerializer();
                reportReturn = (Telerik.Reporting.Report)reportPackager.Deserialize(fs);
            }
            // Arabic whenever _AR appears anywhere in the combined path; otherwise English.
            var language = fileName.Contains("_AR") ? Languages.Arabic : Languages.English;

            // The value holds three '+'-separated integers in the order year, period, vacation
            // centre code. For example, a value ending in +6+4 gives period 6 and code 4. A
            // missing part throws IndexOutOfRangeException, and a non-numeric one throws
            // FormatException.
            var urlParameters = report.Split(new char[] { '?' })[1].Split(new char[] { '&' })[0].Split(new char[] { '=' })[1];
            var pYear = Convert.ToInt32(urlParameters.Split(new char[] { '+' })[0]);
            var period = Convert.ToInt32(urlParameters.Split(new char[] { '+' })[1]);
            var vacationCenterCode = Convert.ToInt32(urlParameters.Split(new char[] { '+' })[2]);

            // Branches are not read from the request; the report always spans every code the
            // branch repository returns.
            var allBranches = new BranchRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, language).GetBranchCodes();

            var modelData = new EmployeeMonthlyCostReportRepository(CommonHelper.AppConnectionString, CommonHelper.BranchAppConnection,
                                                                    CommonHelper.ClientCode, language).GetEmployeeMonthlyCostReport
                                                                                                (pYear, period, allBranches, vacationCenterCode);

            reportReturn.DataSource = modelData;

           
            // The filled document is handed back as an instance source, so the service renders
            // this object instead of reloading the file.
            return new InstanceReportSource
            {
                ReportDocument = reportReturn,
            };

        }
    }
}
