/*
 * Turns Telerik report requests into report instances filled with HR report data, and serves the
 * page that starts the total salaries report. Each of the three resolvers does the same steps. It
 * takes the text before '?' as a path under the application folder and loads the XML report
 * definition from it. It then reads a '+'-separated parameter string from the first query value
 * and passes the parsed values to a repository. The result becomes the report's DataSource,
 * wrapped in an InstanceReportSource. The two service controllers each build one static
 * ReportServiceConfiguration with file storage and their resolver, and every instance reuses it.
 */
namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    using BLL.ConsolidatedDashboard;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using Models.Base;
    using Models.ConsolidatedDashboard;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using Telerik.Reporting;
    using Telerik.Reporting.Cache.File;
    using Telerik.Reporting.Services;
    using Telerik.Reporting.Services.Engine;
    using Telerik.Reporting.Services.WebApi;
    using Telerik.Reporting.XmlSerialization;

    /// <summary>
    /// Resolver for the consolidated report; its parameter string has sixteen '+'-separated fields,
    /// all read by position.
    /// </summary>
    public class MyResolverConsolidatedReport : IReportResolver
    {
        public ReportSource Resolve(string report)
        {
            var reportName = report.Split('?')[0];

            Report repTurnOver;
            // FileMode.Open throws if the definition file is missing. The using block closes the
            // file before any database work starts.
            using (FileStream fs = new FileStream(GetReportFilePath(reportName), FileMode.Open, FileAccess.Read))
            {
                repTurnOver = (Report)new ReportXmlSerializer().Deserialize(fs);
            }


            var _branchRepository = new BranchRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, Languages.English);
            // The parameter string is the value of the first '&'-separated pair after '?'. For
            // "R.trdx?p=3,7,+12+..." it is "3,7,+12+...". If the request has no '?' or '=',
            // indexing past the split throws IndexOutOfRangeException.
            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];


            var branchCode = parameters.Split('+')[0];
            var branchCodeList = new List<int>();

            // An empty first field means no branch filter, so every branch code from the
            // repository is used.
            if (string.IsNullOrEmpty(branchCode))
            {
                branchCodeList = _branchRepository.GetBranchCodes();
            }
            else
            {
                var branchCodeArray = branchCode.Split(',');

                // The loop stops at Length - 1, so the list must end with a comma. "3,7," splits
                // into "3", "7" and "" and gives 3 and 7. "3,7" would give only 3.
                for (int i = 0; i < branchCodeArray.Length - 1; i++)
                {
                    branchCodeList.Add(Convert.ToInt32(branchCodeArray[i]));
                }
            }

            // Fields 1 to 3 are required integers. An empty or non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            var reportCode = Convert.ToInt32(parameters.Split('+')[1]);
            var fromEmployeeCode = Convert.ToInt32(parameters.Split('+')[2]);
            var toEmployeeCode = Convert.ToInt32(parameters.Split('+')[3]);
            // An empty date field becomes null, meaning no bound. A non-empty one is parsed with
            // the current culture's date rules.
            var hiringFromDate = string.IsNullOrEmpty(parameters.Split('+')[4]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[4]);
            var hiringToDate = string.IsNullOrEmpty(parameters.Split('+')[5]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[5]);
            var resignationFromDate = string.IsNullOrEmpty(parameters.Split('+')[6]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[6]);
            var resignationToDate = string.IsNullOrEmpty(parameters.Split('+')[7]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[7]);


            // Fields 8, 9 and 10 use the same trailing-comma rule as the branch list but stay as
            // strings. An empty field splits to one "" and gives an empty list.
            var divisionCentralCodesString = parameters.Split('+')[8].Split(',');
            var divisionCentralCodeList = new List<string>();

            for (int i = 0; i < divisionCentralCodesString.Length - 1; i++)
            {
                divisionCentralCodeList.Add(divisionCentralCodesString[i]);
            }


            var departmentCentralCodesString = parameters.Split('+')[9].Split(',');
            var departmentCentralCodeList = new List<string>();

            for (int i = 0; i < departmentCentralCodesString.Length - 1; i++)
            {
                departmentCentralCodeList.Add(departmentCentralCodesString[i]);
            }


            var sectionCentralCodesString = parameters.Split('+')[10].Split(',');
            var sectionCentralCodeList = new List<string>();

            for (int i = 0; i < sectionCentralCodesString.Length - 1; i++)
            {
                sectionCentralCodeList.Add(sectionCentralCodesString[i]);
            }


            // Month and year (fields 11 and 12) are required. The two attendance dates (13 and 14)
            // and the byte flag (15) may be empty. A string with fewer than sixteen fields throws
            // IndexOutOfRangeException.
            var month = Convert.ToInt32(parameters.Split('+')[11]);
            var year = Convert.ToInt32(parameters.Split('+')[12]);
            var firstAttendaceDate = string.IsNullOrEmpty(parameters.Split('+')[13]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[13]);
            var secondAttendaceDate = string.IsNullOrEmpty(parameters.Split('+')[14]) ? (DateTime?)null : Convert.ToDateTime(parameters.Split('+')[14]);

            var isActive = string.IsNullOrEmpty(parameters.Split('+')[15]) ? (byte?)null : Convert.ToByte(parameters.Split('+')[15]);

            var search = new ConsolidatedReportSearch();
            search.BranchCodeList = branchCodeList;
            search.ReportCode = reportCode;
            search.FromEmployeeCode = fromEmployeeCode;
            search.ToEmployeeCode = toEmployeeCode;
            search.HiringFromDate = hiringFromDate;
            search.HiringToDate = hiringToDate;
            search.ResignationFromDate = resignationFromDate;
            search.ResignationToDate = resignationToDate;
            search.DivisionCentralCodeList = divisionCentralCodeList;
            search.DepartmentCentralCodeList = departmentCentralCodeList;
            search.SectionCentralCodeList = sectionCentralCodeList;
            search.Month = month;
            search.Year = year;
            search.FirstAttendaceDate = firstAttendaceDate;
            search.SecondAttendaceDate = secondAttendaceDate;
            search.IsActive = isActive;

            // This resolver always queries in English. It has no language switch from the file
            // name, unlike the other two.
            var _Repository = new ConsolidatedReportRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, Languages.English);

            var viewModel = _Repository.GetConsolidatedReport(search);
            // Only the first row gets the logo bytes. An empty result skips the image lookup and
            // binds an empty list.
            if (viewModel.Count > 0)
            {
                GetReportImage(viewModel[0]);
            }

            repTurnOver.DataSource = viewModel;
            var source = new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = repTurnOver
            };

            return source;
        }

        /// <summary>
        /// Resolves the report name against ApplicationPath, or against the working directory when
        /// that is empty. GetFullPath collapses ".." segments, and the result must start with the
        /// base folder plus a separator, compared case-insensitively. With base "C:\app",
        /// "..\x.trdx" becomes "C:\x.trdx" and throws FileNotFoundException. The added separator
        /// also stops "C:\app2\x.trdx" from matching.
        /// </summary>
        private static string GetReportFilePath(string reportName)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            var filePath = Path.GetFullPath(Path.Combine(baseFolder, reportName));
            var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report not found.", reportName);
            return filePath;
        }

        /// <summary>
        /// First looks for "&lt;LocationCode&gt;_logo.png" in the selected branch's location logo
        /// folder, then falls back to the branch logo path. If neither file exists, ImageLogo is
        /// left unchanged. This needs HttpContext.Current, so it only works on a request thread.
        /// </summary>
        private static void GetReportImage(BranchConsolidatedReportModel viewModel)
        {
            var imageFileName = viewModel.LocationCode.ToString() + "_logo.png";
            var filePath = Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), imageFileName);

            if (!File.Exists(filePath))
            {
                filePath = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }

            if (File.Exists(filePath))
            {
                MemoryStream memStream = new MemoryStream();
                byte[] fileBytes = File.ReadAllBytes(filePath);
                memStream.Write(fileBytes, 0, fileBytes.Length);
                memStream.Position = 0;
                // The logo is scaled to a fixed 150 by 70 pixels whatever its original aspect
                // ratio.
                var bitmap = new Bitmap(System.Drawing.Image.FromStream(memStream), new Size(150, 70));
                bitmap.Save(memStream, ImageFormat.Png);

                ImageConverter converter = new ImageConverter();
                // The bytes stored on the model come from ImageConverter applied to the scaled
                // bitmap. The bitmap is disposed only after the conversion.
                byte[] PrescImage = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
                bitmap.Dispose();
                memStream.Close();

                viewModel.ImageLogo = PrescImage;
            }
        }
    }

    public class ReportTurnOverServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Built once by the static constructor and shared by every instance of this controller, so
        /// all requests use the same storage and resolver object.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance;

        static ReportTurnOverServiceController()
        {
            ConfigurationInstance = new ReportServiceConfiguration
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverReportTurnOver()
            };
        }

        public ReportTurnOverServiceController()
        {
            // Each instance must set the inherited configuration before the base class handles a
            // request.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverReportTurnOver : IReportResolver
    {
        /// <summary>
        /// Parses exactly two required integers from the parameter string, for example "p=A+B"
        /// gives fromYear A and toYear B. It reports over every branch code, with no branch filter.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string path = report.Split('?')[0];
            string fileTmp = GetReportFilePath(path);

            Report repTurnOver;
            using (FileStream fs = new FileStream(fileTmp, FileMode.Open, FileAccess.Read))
            {
                repTurnOver = (Report)new ReportXmlSerializer().Deserialize(fs);
            }

            // The match is case-sensitive and checks the whole resolved path, including folder
            // names. "Turnover_AR.trdx" selects Arabic, "turnover_ar.trdx" does not.
            Languages language = fileTmp.Contains("_AR") ? Languages.Arabic : Languages.English;

            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];

            var fromYear = Convert.ToInt32(parameters.Split('+')[0]);
            var toYear = Convert.ToInt32(parameters.Split('+')[1]);

            // The language chosen from the file name reaches both repositories, so lookup text and
            // report rows share one language.
            var _branchRepository = new BranchRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, language);
            var branchCodeList = _branchRepository.GetBranchCodes();

            var _Repository = new TurnOverReportRepository(CommonHelper.AppConnectionString, CommonHelper.BranchAppConnection, CommonHelper.ClientCode, language);

            // The repository gets both the application and branch connection strings. Its result
            // is bound to the report as returned.
            var totalTuenOver = _Repository.GetTurnOverReport(fromYear, toYear, branchCodeList);

            repTurnOver.DataSource = totalTuenOver;

            var source = new InstanceReportSource
            {
                ReportDocument = repTurnOver
            };

            return source;
        }

        /// <summary>
        /// Same base-folder containment check as in the consolidated resolver. Any path that
        /// normalizes outside the application folder throws FileNotFoundException.
        /// </summary>
        private static string GetReportFilePath(string reportName)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            var filePath = Path.GetFullPath(Path.Combine(baseFolder, reportName));
            var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report not found.", reportName);
            return filePath;
        }
    }

    public class ReportTotalSalariesServiceController : ReportsControllerBase
    {
        /// <summary>
        /// One configuration for all instances, created in the static constructor with this
        /// report's resolver.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance;

        static ReportTotalSalariesServiceController()
        {
            ConfigurationInstance = new ReportServiceConfiguration
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverReportTotalSalaries()
            };
        }

        public ReportTotalSalariesServiceController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverReportTotalSalaries : IReportResolver
    {
        /// <summary>
        /// Expects three required integer fields in this order: month, year, financial year code. A
        /// missing field throws IndexOutOfRangeException, and an empty one throws FormatException.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string path = report.Split('?')[0];
            string fileTmp = GetReportFilePath(path);

            Report repTotalSalaries;
            using (FileStream fs = new FileStream(fileTmp, FileMode.Open, FileAccess.Read))
            {
                repTotalSalaries = (Report)new ReportXmlSerializer().Deserialize(fs);
            }

            // The "_AR" test on the resolved path picks the language, exactly as in the turnover
            // resolver.
            Languages language = fileTmp.Contains("_AR") ? Languages.Arabic : Languages.English;

            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];

            var month = Convert.ToInt32(parameters.Split('+')[0]);
            var year = Convert.ToInt32(parameters.Split('+')[1]);

            var financialYearCode = Convert.ToInt32(parameters.Split('+')[2]);

            var _branchRepository = new BranchRepository(CommonHelper.AppConnectionString, CommonHelper.ClientCode, language);
            var branchCodeList = _branchRepository.GetBranchCodes();

            var _Repository = new TotalSalariesReportRepository(CommonHelper.AppConnectionString, CommonHelper.BranchAppConnection, CommonHelper.ClientCode, language);

            // All branches are passed together with the financial year code, so one call returns
            // the totals across branches.
            var totalSalaries = _Repository.GetAllDepartmentTotalSalariesReport(month, year, branchCodeList, financialYearCode);

            repTotalSalaries.DataSource = totalSalaries;

            var source = new InstanceReportSource
            {
                ReportDocument = repTotalSalaries
            };

            return source;
        }

        /// <summary>
        /// Keeps report loading inside the application folder. The containment rule is the same as
        /// in the other resolvers.
        /// </summary>
        private static string GetReportFilePath(string reportName)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            var filePath = Path.GetFullPath(Path.Combine(baseFolder, reportName));
            var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report not found.", reportName);
            return filePath;
        }
    }

    public class TotalSalariesReportController : BaseController
    {
        [Audit]
        [HttpGet]
        public ActionResult Index()
        {
            // Users without permission 11021 get the UnAuthorized view, and no date values are
            // set.
            if (!CheckAuthorization(11021))
                return View(UnAuthorized);

            // The current UTC time passes through GetClientDateTime before month and year are
            // taken. Near a month boundary, that converted value decides which month the page
            // preselects.
            DateTime dateTimeNow = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Month = dateTimeNow.Month;
            ViewBag.Year = dateTimeNow.Year;

            return View();
        }
    }
}
