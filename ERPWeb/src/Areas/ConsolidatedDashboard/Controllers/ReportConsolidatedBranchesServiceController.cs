/*
 * Hosts a Telerik report service whose resolver builds consolidated multi-branch report documents
 * on request. The viewer sends a string shaped like path?name=value. The resolver first confirms
 * the path lies under the application folder and loads the XML report definition from it. It then
 * reads the branch list, a language marker and a report type from the '+'-separated value. Finally
 * it asks the branch report repository for the matching data and sets that as the report's data
 * source. The configuration, with its file cache and resolver, is created once and shared by every
 * controller instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using BLL.ConsolidatedDashboard;
using ERPWeb.Helper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ReportConsolidatedBranchesServiceController : ReportsControllerBase
    {

        /// <summary>
        /// Because this is static, all requests share one FileStorage cache and one resolver
        /// object. The resolver therefore keeps no per-request fields and takes everything from the
        /// report string and CommonHelper.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverConsolidatedBranchesReport()
        };

        /// <summary>
        /// The Telerik base controller reads its settings from ReportServiceConfiguration, so the
        /// shared instance is assigned before any action runs.
        /// </summary>
        public ReportConsolidatedBranchesServiceController()
        {
            ReportServiceConfiguration = ConfigurationInstance;
        }
    }
    public class MyResolverConsolidatedBranchesReport : IReportResolver
    {
        /// <summary>
        /// Rejects report paths that resolve outside the application folder, using the current
        /// directory when ApplicationPath is empty. Both paths are made absolute, and the base gets
        /// a trailing separator so a sibling folder such as app2 does not count as inside app. The
        /// prefix test ignores case. For example, a name like ../x.trdx resolves above the base and
        /// raises FileNotFoundException carrying only the requested name.
        /// </summary>
        private static void EnsureUnderApplicationPath(string fileName, string reportName)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(fileName).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report file not found.", reportName);
        }

        /// <summary>
        /// Expects report as path?key=value&amp;..., where only the first pair's value is read.
        /// That value holds three '+'-separated parts: comma-joined branch codes, a language marker
        /// and a ReportType number. A string without '?', '=' or all three parts makes the array
        /// indexing throw IndexOutOfRangeException.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string reportName = report.Split(new char[] { '?' })[0];
            var fileName = System.IO.Path.Combine(CommonHelper.ApplicationPath, reportName);
            EnsureUnderApplicationPath(fileName, reportName);
            Telerik.Reporting.Report reportReturn;
            // The file is opened read-only and closed before any database work. Its XML must
            // deserialize to a Telerik Report, or the cast throws.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var reportPackager = new ReportXmlSerializer();
                reportReturn = (Telerik.Reporting.Report)reportPackager.Deserialize(fs);
            }

            // For Reports/Basic.trdx?p=3,7,+_AR+1 this yields 3,7,+_AR+1, and brancheCodes becomes
            // 3,7, (with its trailing comma).
            var urlParameters = report.Split(new char[]{'?'})[1].Split(new char[] { '&' })[0].Split(new char[]{'='})[1];
            var brancheCodes = urlParameters.Split(new char[] { '+' })[0];

            var branches = new List<int>();
            // An empty branch part selects every branch, and that full code list is always loaded
            // with Arabic as the repository language.
            if (string.IsNullOrEmpty(brancheCodes))
            {
                branches = new BranchRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, Languages.Arabic).GetBranchCodes();
            }
            else
            {
                var branchIds = brancheCodes.Split(new char[] { ',' });
                // The loop stops one short of the last piece: 3,7, splits into 3, 7 and an empty
                // piece, so 3 and 7 are added, while 3,7 would add only 3. A non-numeric piece
                // before the last makes Convert.ToInt32 throw.
                for (int i = 0; i < branchIds.Length - 1; i++)
                {
                    branches.Add(Convert.ToInt32(branchIds[i]));
                }
            }


            var language = urlParameters.Split(new char[] { '+' })[1];
            var reportType = Convert.ToInt32(urlParameters.Split(new char[] { '+' })[2]);

            // Only the exact marker _AR selects Arabic; any other text, including a different
            // letter case, gives English.
            var reportLanguage = language == "_AR" ? Languages.Arabic : Languages.English;
            var branchReportRepository = new ConsolidatedBranchesReportRepository(CommonHelper.AppConnectionString, CommonHelper.BranchAppConnection, CommonHelper.ClientCode,
                                                                                  reportLanguage);

            // Each matched ReportType loads its model for the parsed branches. A type matching
            // none of these branches leaves DataSource as it came from the file.
            if (reportType == (int)ReportType.EmployeesBasicData)
            {
                var basicDataReportModel = branchReportRepository.GetEmployeesBasicDataReport(branches);
                reportReturn.DataSource = basicDataReportModel;

            }
            else if (reportType == (int)ReportType.BudgetAfterTaskForce)
            {
                var model = branchReportRepository.GetBudgetAfterTaskForceReport(branches);
                reportReturn.DataSource = model;
            }
            // معدل رواتب الموظفين حسب المنصب
            else if (reportType == (int)ReportType.TotalSalariesForEachPosition)
            {
                var model = branchReportRepository.GetTotalSalariesForEachPositionReport(branches);
                reportReturn.DataSource = model;
            }

            // معدل رواتب الموظفين حسب الدرجة
            else if (reportType == (int)ReportType.TotalSalariesForEachPositionLevel)
            {
                var model = branchReportRepository.GetTotalSalariesForEachPositionReport(branches);
                reportReturn.DataSource = model;
            }
            else if (reportType == (int)ReportType.BudgetWithTaskForce)
            {
                var model = branchReportRepository.GetBudgetWithTaskForceReport(branches);
                reportReturn.DataSource = model;
            }


            // The filled document is returned as an instance source, so the service renders this
            // object rather than reading the file again.
            return new InstanceReportSource
            {
                ReportDocument = reportReturn,
            };
        }

        private static void GetReportImage(BranchConsolidatedReportModel viewModel)
        {
            string imageName = viewModel.LocationCode + "_logo.png";
            string outputPath = Path.Combine(System.Web.HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder),
                                              imageName);

            if (!System.IO.File.Exists(outputPath))
            {
                outputPath = System.Web.HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }

            if (System.IO.File.Exists(outputPath))
            {
                MemoryStream imgStream = new MemoryStream();
                byte[] fileBytes = System.IO.File.ReadAllBytes(outputPath);
                imgStream.Write(fileBytes, 0, fileBytes.Length);
                imgStream.Position = 0;
                Bitmap branchLogo = new Bitmap(Image.FromStream(imgStream), new Size(150, 70));
                branchLogo.Save(imgStream, ImageFormat.Png);
                ImageConverter converter = new ImageConverter();
                byte[] imageBytes = (byte[])converter.ConvertTo(branchLogo, typeof(byte[]));
                branchLogo.Dispose();
                imgStream.Close();
                viewModel.ImageLogo = imageBytes;
            }
        }

    }
}
