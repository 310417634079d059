/*
 * Serves resignation-request reports through the Telerik report service. Here the report id's
 * first query value carries two codes joined by '+': the request code and the resignation request
 * code. Both are passed to the repository, which is created with English. GetReportImage, however,
 * receives CommonHelper.CurrentLanguage, so the stamp language follows the current user setting.
 * The definition path goes through the same folder check before the file is opened.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.ApiDto;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;
using Models.WorkFlow.Enums;
using DALTATO.Integration.Dto;
using System.IO;
using System;
using Models;
using Models.WorkFlow;
using System.Web;
using System.Drawing;
using System.Web.UI;
using System.Drawing.Imaging;
using Models.Common;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Each instance uses the single configuration built in the static constructor, which pairs
    /// file storage with the resignation resolver.
    /// </summary>
    public class ReportResignationRequestDetailsController : ReportsControllerBase
    {
        static ReportResignationRequestDetailsController()
        {
            ConfigurationInstance = new ReportServiceConfiguration()
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolvReportResignationRequest()
            };

        }
        public ReportResignationRequestDetailsController()
        {
            ReportServiceConfiguration = ConfigurationInstance;
        }

        private static readonly ReportServiceConfiguration ConfigurationInstance;
    }

    public class MyResolvReportResignationRequest : IReportResolver
    {
        public ReportSource Resolve(string report)
        {
            // The part before '?' is the definition file, and the query supplies the codes.
            var reportPath = report.Split('?')[0];

            Telerik.Reporting.Report reportDefinition;
            using (var fs = new FileStream(GetReportFullPath(reportPath), FileMode.Open, FileAccess.Read))
            {
                var reportXmlSerializer = new ReportXmlSerializer();
                reportDefinition = (Report)reportXmlSerializer.Deserialize(fs);
            }

            // Keeps the first query parameter's value, such as "123+456" from
            // "Resign.xml?ids=123+456&x=1".
            var ids = report.Split('?')[1]
                       .Split('&')[0].Split('=')[1];

            // "123+456" yields 123 and 456. A value without '+' throws IndexOutOfRangeException on
            // the second index, and non-numeric parts throw FormatException.
            var guidRequestCode = Convert.ToInt32(ids.Split('+')[0]);
            var resignationRequestCode = Convert.ToInt32(ids.Split('+')[1]);

            var reportRepo = new ReportResignationRequestRepository(CommonHelper.BranchAppConnection, currentLanguage: Languages.English);
            var viewModelList = reportRepo.GetResignationRequestReportDetails(guidRequestCode, resignationRequestCode);

            // Images are attached to the first row only. An empty list throws
            // ArgumentOutOfRangeException here.
            GetReportImage(viewModelList[0], CommonHelper.CurrentLanguage); // GetLogo

            reportDefinition.DataSource = viewModelList;
            return new InstanceReportSource
            {
                ReportDocument = reportDefinition,
            };
        }

        /// <summary>
        /// Reports may only load from inside the application folder. A path that normalizes
        /// elsewhere, through '..' or by being absolute, throws UnauthorizedAccessException.
        /// </summary>
        private static string GetReportFullPath(string reportPath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, reportPath));
            // Without the trailing separator, a folder such as C:\App2 would pass the prefix test
            // for C:\App.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Report path is outside the application folder.");
            return fullPath;
        }

        private static void GetReportImage(ResignationRequestReportModel viewModel, Languages currentLanguage)
        {
            // Looks for the location logo "<LocationCode>_logo.png" first and falls back to the
            // branch logo. With no file found, ImageLogo is not set.
            var imgName = viewModel.LocationCode.ToString() + "_logo.png";
            var imagePath = Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), imgName);
            if (!File.Exists(imagePath))
            {
                imagePath = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }

            if (File.Exists(imagePath))
            {
                var ms = new MemoryStream(File.ReadAllBytes(imagePath));
                // Fixes the logo at 150 by 70 pixels before converting it to bytes.
                Bitmap bm = new Bitmap(Image.FromStream(ms), new Size(150, 70));
                using (var outMs = new MemoryStream()) bm.Save(outMs, ImageFormat.Png);
                ImageConverter _imageConverter = new ImageConverter();
                byte[] arrImage = (byte[])_imageConverter.ConvertTo(bm, typeof(byte[]));
                bm.Dispose();
                ms.Close();
                viewModel.ImageLogo = arrImage;
            }


            // A closed request shows the cancelled stamp in English or, for any other language,
            // Arabic. The stamp is read only if the file under ApplicationPath exists.
            if (Convert.ToBoolean(viewModel.Closed))
            {
                var filePath = currentLanguage == Languages.English ? CommonHelper.SelectedBranch.CancelledImageEn : CommonHelper.SelectedBranch.CancelledImageAr;
                var finalPath = System.IO.Path.Combine(CommonHelper.ApplicationPath, filePath);
                if (File.Exists(finalPath))
                {
                    var stateImage = File.ReadAllBytes(finalPath);
                    viewModel.ImageState = stateImage;
                }
            }
        }
    }
}
