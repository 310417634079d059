/*
 * Hosts a Telerik report service whose resolver builds each report from an XML definition file and
 * fills it with budget comparison data. One static configuration, with file-based storage, is
 * shared by every controller instance. The resolver takes the definition path from before the '?'
 * and reads the year, month, salary type and optional item from the first query value. It then
 * loads the data from BudgetReportRepository and returns it as an instance report source.
 */
using BLL.Dashboard.Budget;
using ERPWeb.Helper;
using Models.Dashboard.Budget;
using System;
using System.Web;
using System.Web.Mvc;
using System.IO;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;

namespace ERPWeb.Areas.Budget.Controllers
{
	public class ReportCompareByMonthServiceController : ReportsControllerBase
	{
        /// <summary>
        /// Created once and assigned in every constructor, so all requests use the same storage and
        /// resolver.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance =
                new ReportServiceConfiguration
                {
                    HostAppId = "Html5DemoApp",
                    Storage = new FileStorage(),
                    ReportResolver = new MyResolverReportCompareByMonth()
                };

        public ReportCompareByMonthServiceController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;          
        }
    }

    public class MyResolverReportCompareByMonth : IReportResolver
    {
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            // The part before '?' is the definition file's path relative to the application
            // folder.
            string pathAndQuery = report.Split('?')[0];

            Telerik.Reporting.Report rpt;
            using (FileStream fs = new FileStream(GetReportFilePath(pathAndQuery), FileMode.Open, FileAccess.Read))
            {
                Telerik.Reporting.XmlSerialization.ReportXmlSerializer xmlSerializer =
                    new Telerik.Reporting.XmlSerialization.ReportXmlSerializer();
                rpt = (Telerik.Reporting.Report)xmlSerializer.Deserialize(fs);
            }
            
            // Only the first query parameter's value is read, split on '+' into year, month,
            // salary type and item; for example "...=Y+M+T+7" gives item 7 and "...=Y+M+T+" leaves
            // it null. A missing '?', '=' or '+' part throws when it is indexed.
            string stringParameters = report.Split('?')[1].Split('&')[0].Split('=')[1];
            int year = Convert.ToInt32(stringParameters.Split('+')[0]);
            int month = Convert.ToInt32(stringParameters.Split('+')[1]);
            string compareSalaryType = stringParameters.Split('+')[2];
            // A zero year or month, or an empty salary type, returns the layout with no data
            // source.
            if (year == 0 || month == 0 || string.IsNullOrEmpty(compareSalaryType))
            {
               
                return new Telerik.Reporting.InstanceReportSource { ReportDocument = rpt };
            }

            int? budgetItem = null;
            if(stringParameters.Split('+')[3] != "")
            {
                budgetItem = Convert.ToInt32(stringParameters.Split('+')[3]);
            }

            // Data is read through the branch connection with Languages.bg, whatever the request.
            var contracts = new BudgetReportRepository(CommonHelper.BranchAppConnection, global::Models.Base.Languages.bg)
                .GetBudgetCompareByItem(year, month, compareSalaryType, budgetItem);

            rpt.DataSource = contracts;

            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = rpt
            };
        }

        /// <summary>
        /// Resolves relativePath against ApplicationPath, or against the current directory when
        /// that is empty, and throws FileNotFoundException if the result lies outside that folder.
        /// The separator is appended before the prefix test so that a base of C:\app does not
        /// accept C:\app2\r.trdx, and the test ignores case.
        /// </summary>
        private static string GetReportFilePath(string relativePath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            string baseWithSeparator = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(baseWithSeparator, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report file not found.", relativePath);
            return fullPath;
        }
    }
}
