/*
 * Serves three workflow request reports (loan, permission and vacation) through Telerik web-API
 * report controllers, each paired with its own resolver. Every controller reuses one static
 * configuration, and the report engine hands that configuration's resolver a string shaped like
 * '<relative .trdx path>?<name>=<value>&...'. The resolver keeps the path inside the application
 * folder and deserializes the layout. It then reads the request code from the first query value
 * and loads the request model from a repository. Finally it adds a resized logo and, for closed or
 * canceled requests, a stamp image, and returns the layout with that model bound as its data
 * source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ReportLoanRequestDetailsController : ReportsControllerBase
    {
        /// <summary>
        /// Built once per process and shared by every instance of this controller: file storage
        /// keeps the report engine's state on disk, and the resolver turns each requested report
        /// string into a bound loan request report.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolveReportLoanRequest()
        };

        public ReportLoanRequestDetailsController()
        {
            // Assigns the shared configuration instead of building a new one, so all requests use
            // the same storage and resolver.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolveReportLoanRequest : IReportResolver
    {
        /// <summary>
        /// Expects a string such as 'Reports/Loan_AR.trdx?id=15+2', which gives reportName
        /// 'Reports/Loan_AR.trdx', loan code 15 and salary advance type 2. A missing '?', '=' or
        /// '+' makes an index lookup throw IndexOutOfRangeException, and non-numeric parts make
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            // Everything before the first '?' is the layout path; without a '?' the whole string
            // is taken.
            string reportName = report.Split('?')[0];
            string ApplicationPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(CommonHelper.ApplicationPath, reportName));
            // GetFullPath resolves '..' segments before the check, and the trailing separator
            // added to the root makes a sibling folder whose name only starts with the same text
            // fail the StartsWith test.
            string reportsRoot = System.IO.Path.GetFullPath(CommonHelper.ApplicationPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            if (!ApplicationPath.StartsWith(reportsRoot, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid report name.", "report");

            Telerik.Reporting.Report reportTrdx;
            // The layout is read and deserialized before the query is parsed, so a missing file
            // fails with FileNotFoundException even when the parameters are valid.
            using (FileStream stream = new FileStream(ApplicationPath, FileMode.Open, FileAccess.Read))
            {
                reportTrdx = (Report)new ReportXmlSerializer().Deserialize(stream);
            }
            // Only the value of the first '&' pair is used, and later pairs are ignored; that
            // value holds two numbers joined by '+', e.g. '15+2'.
            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];
            var LoanRequestCode = Convert.ToInt32(parameters.Split('+')[0]);
            int lon_SalaryAdvanceType = Convert.ToInt32(parameters.Split('+')[1]);
            LoanRequestReportModel viewModel;
            // The language comes from the resolved file path: any path containing '_AR'
            // (case-sensitive ordinal match, folders included) gets Arabic, every other path
            // English, and the same test chooses the stamp image below.
            ReportLoanRequestRepository LoanRequestReportRepository = new ReportLoanRequestRepository(CommonHelper.BranchAppConnection,
 ApplicationPath.Contains("_AR") ? Languages.Arabic : Languages.English);

            var ConfigParameterModelKey = CommonHelper.GetConfigParameter("WFLoanTemplate");
            var companyPhoto = CommonHelper.SelectedBranch.GetAppSettingByKey(ClientKeySetting.CompanyPhoto);

            // When the 'WFLoanTemplate' config value is exactly "50", the report binds to the list
            // from the signature query, and only its first element gets the logo and stamp; an
            // empty list makes viewModellist[0] throw. Any other value binds a single details
            // model.
            if (ConfigParameterModelKey.ConfigValue == "50")
            {
                var viewModellist = LoanRequestReportRepository.GetLoanRequestReportWithSignature(LoanRequestCode, companyPhoto);

                GetReportImage(viewModellist[0], ApplicationPath.Contains("_AR") ? Languages.Arabic : Languages.English);

                reportTrdx.DataSource = viewModellist;
            }
            else
            {
                viewModel = LoanRequestReportRepository.GetLoanRequestReportDetails(LoanRequestCode, companyPhoto);

                GetReportImage(viewModel, ApplicationPath.Contains("_AR") ? Languages.Arabic : Languages.English);

                reportTrdx.DataSource = viewModel;
            }

            // InstanceReportSource gives the engine the already built document, so the data source
            // set here replaces whatever the layout declared.
            return new InstanceReportSource { ReportDocument = reportTrdx };
        }

        /// <summary>
        /// Sets ImageLogo and ImageState on the given model in place. The logo is looked up as
        /// '&lt;LocationCode&gt;_logo.png' in the branch's location logo folder (location 7 gives
        /// '7_logo.png'), and the branch logo is the fallback; when neither file exists ImageLogo
        /// stays as it was. MapPath goes through HttpContext.Current, so this only works during a
        /// web request.
        /// </summary>
        private static void GetReportImage(LoanRequestReportModel viewModel, Languages currentLanguage)
        {
            var logoFileName = viewModel.LocationCode.ToString() + "_logo.png";
            var Imageurl = System.IO.Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), logoFileName);
            if (!File.Exists(Imageurl))
            {
                Imageurl = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }
            if (File.Exists(Imageurl))
            {
                MemoryStream Ms = new MemoryStream();
                // The source image is scaled to exactly 150 by 70 pixels, whatever its aspect
                // ratio.
                Bitmap B = new Bitmap(Image.FromStream(new MemoryStream(File.ReadAllBytes(Imageurl))), new Size(150, 70));
                B.Save(Ms, ImageFormat.Png);
                ImageConverter IC = new ImageConverter();
                // ImageConverter turns the resized bitmap into the byte array the report binds as
                // the logo.
                byte[] xByte = (byte[])IC.ConvertTo(B, typeof(byte[]));
                B.Dispose();
                Ms.Close();
                viewModel.ImageLogo = xByte;

            }
            // The stamp is added only when Closed converts to true. Its path is chosen by language
            // and joined to the application folder instead of going through MapPath, and a missing
            // stamp file leaves ImageState unset.
            if (Convert.ToBoolean(viewModel.Closed))
            {
                var strimgpath = currentLanguage == Languages.English ? CommonHelper.SelectedBranch.CancelledImageEn : CommonHelper.SelectedBranch.CancelledImageAr;
                var strpath = System.IO.Path.Combine(CommonHelper.ApplicationPath, strimgpath);
                if (File.Exists(strpath))
                {
                    var _imageB = System.IO.File.ReadAllBytes(strpath);
                    viewModel.ImageState = _imageB;
                }
            }

        }

    }

    /// <summary>
    /// Controller for the permission request report, with its own shared configuration built once
    /// and reused by every instance.
    /// </summary>
    public class ReportPermissionRequestDetailsController : ReportsControllerBase
    {
        static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolvReporPermissionRequest()
        };

        public ReportPermissionRequestDetailsController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolvReporPermissionRequest : IReportResolver
    {
        /// <summary>
        /// Reads only the number before any '+' in the first query value, so '?code=42' and
        /// '?code=42+1' both give permission code 42. The repository and the stamp image are always
        /// Arabic, whatever the file name.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string reportName = report.Split('?')[0];
            string ApplicationPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(CommonHelper.ApplicationPath, reportName));
            string reportsRoot = System.IO.Path.GetFullPath(CommonHelper.ApplicationPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            if (!ApplicationPath.StartsWith(reportsRoot, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid report name.", "report");

            Telerik.Reporting.Report reportTrdx;
            using (FileStream stream = new FileStream(ApplicationPath, FileMode.Open, FileAccess.Read))
            {
                reportTrdx = (Report)new ReportXmlSerializer().Deserialize(stream);
            }
            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];
            var PermissionCode = Convert.ToInt32(parameters.Split('+')[0]);

            ReportPermissionRequestRepository PermissionReportRepository = new ReportPermissionRequestRepository(CommonHelper.BranchAppConnection, Languages.Arabic);
            PermissionRequestReportMode viewModel = PermissionReportRepository.GetPermissionReportDetails(PermissionCode);

            GetReportImage(viewModel, Languages.Arabic);

            reportTrdx.DataSource = viewModel;

            return new InstanceReportSource { ReportDocument = reportTrdx };
        }

        private static void GetReportImage(PermissionRequestReportMode viewModel, Languages currentLanguage)
        {
            var logoFileName = viewModel.LocationCode.ToString() + "_logo.png";
            var Imageurl = System.IO.Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), logoFileName);
            if (!File.Exists(Imageurl))
            {
                Imageurl = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }
            if (File.Exists(Imageurl))
            {
                MemoryStream Ms = new MemoryStream(File.ReadAllBytes(Imageurl));
                // Same 150 by 70 resize as the loan logo; here the source stream is built from the
                // file bytes before decoding.
                Bitmap B = new Bitmap(Image.FromStream(Ms), new Size(150, 70));
                using (var outMs = new MemoryStream()) B.Save(outMs, ImageFormat.Png);
                ImageConverter IC = new ImageConverter();
                byte[] xByte = (byte[])IC.ConvertTo(B, typeof(byte[]));
                B.Dispose();
                Ms.Close();
                viewModel.ImageLogo = xByte;
            }

            // Closed triggers the stamp, and since the caller always passes Arabic,
            // CancelledImageAr is the path read.
            if (Convert.ToBoolean(viewModel.Closed))
            {
                var strimgpath = currentLanguage == Languages.English ? CommonHelper.SelectedBranch.CancelledImageEn : CommonHelper.SelectedBranch.CancelledImageAr;
                var strpath = System.IO.Path.Combine(CommonHelper.ApplicationPath, strimgpath);
                if (File.Exists(strpath))
                {
                    var _imageB = System.IO.File.ReadAllBytes(strpath);
                    viewModel.ImageState = _imageB;
                }
            }

        }

    }

    /// <summary>
    /// Controller for the vacation request report, sharing one configuration built once per
    /// process.
    /// </summary>
    public class ReportVacationRequestDetailsController : ReportsControllerBase
    {
        static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolvReportVacationRequest()
        };

        public ReportVacationRequestDetailsController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolvReportVacationRequest : IReportResolver
    {
        /// <summary>
        /// The language comes from CommonHelper.CurrentLanguage, not from the file name. The
        /// repository returns a list for the vacation code, and only its first element gets the
        /// logo and stamp while the whole list is bound, so an empty list throws at
        /// viewModelList[0].
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string reportName = report.Split('?')[0];
            string ApplicationPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(CommonHelper.ApplicationPath, reportName));
            string reportsRoot = System.IO.Path.GetFullPath(CommonHelper.ApplicationPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            if (!ApplicationPath.StartsWith(reportsRoot, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid report name.", "report");

            Telerik.Reporting.Report reportTrdx;
            using (FileStream stream = new FileStream(ApplicationPath, FileMode.Open, FileAccess.Read))
            {
                reportTrdx = (Report)new ReportXmlSerializer().Deserialize(stream);
            }
            var parameters = report.Split('?')[1].Split('&')[0].Split('=')[1];
            var vacationCode = Convert.ToInt32(parameters.Split('+')[0]);

            ReportCombinedVacationsRequestRepository ReportCombinedRequestRepository = new ReportCombinedVacationsRequestRepository(CommonHelper.BranchAppConnection,
                CommonHelper.CurrentLanguage);

            List<VacationRequestReportModel> viewModelList;
            viewModelList = ReportCombinedRequestRepository.GetVacationRequestReportDetails(vacationCode);

            GetReportImage(viewModelList[0], CommonHelper.CurrentLanguage);
            reportTrdx.DataSource = viewModelList;

            return new InstanceReportSource { ReportDocument = reportTrdx };
        }

        private static void GetReportImage(VacationRequestReportModel viewModel, Languages currentLanguage)
        {
            var logoFileName = viewModel.LocationCode.ToString() + "_logo.png";
            var Imageurl = System.IO.Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), logoFileName);
            if (!File.Exists(Imageurl))
            {
                Imageurl = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }
            if (File.Exists(Imageurl))
            {
                MemoryStream Ms = new MemoryStream(File.ReadAllBytes(Imageurl));
                Bitmap B = new Bitmap(Image.FromStream(Ms), new Size(150, 70));
                using (var outMs = new MemoryStream()) B.Save(outMs, ImageFormat.Png);
                ImageConverter IC = new ImageConverter();
                byte[] xByte = (byte[])IC.ConvertTo(B, typeof(byte[]));
                B.Dispose();
                Ms.Close();
                viewModel.ImageLogo = xByte;

            }

            // Vacation models use Canceled, not Closed, to decide whether the stamp is added.
            if (Convert.ToBoolean(viewModel.Canceled))
            {
                var strimgpath = currentLanguage == Languages.English ? CommonHelper.SelectedBranch.CancelledImageEn : CommonHelper.SelectedBranch.CancelledImageAr;
                var strpath = System.IO.Path.Combine(CommonHelper.ApplicationPath, strimgpath);
                if (File.Exists(strpath))
                {
                    var _imageB = System.IO.File.ReadAllBytes(strpath);
                    viewModel.ImageState = _imageB;
                }

            }
        }

    }
}
