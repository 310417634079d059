/*
 * Serves a Telerik report of new hire request details. The controller only attaches one static
 * report service configuration, built once, which uses file storage and the custom resolver below.
 * The resolver turns the requested report string into a report. It loads the report definition
 * from a file under the application path and reads a request id from the query part. It then
 * fetches the report model in Arabic or English, adds logo and state images, and returns the
 * report with that model as its data source.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ReportNewHireRequestDetailsController : ReportsControllerBase
    {
        /// <summary>
        /// Built once in the static constructor and shared by every controller instance.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance;

        static ReportNewHireRequestDetailsController()
        {
            // Specify report source and storage.
            ConfigurationInstance = new ReportServiceConfiguration
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolveReportNewHireRequest()
            };
        }

        public ReportNewHireRequestDetailsController()
        {
            // Each instance uses the shared configuration, so storage and resolver are not rebuilt
            // per request.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolveReportNewHireRequest : IReportResolver
    {
        public ReportSource Resolve(string report)
        {
            // The part before '?' is the report file name, relative to the application path.
            string reportName = report.Split('?')[0];
            string all = Path.Combine(CommonHelper.ApplicationPath, reportName);
            string fullReportPath = Path.GetFullPath(all);
            // Paths that resolve outside the application folder, for example through "..\"
            // segments, make the resolver return null instead of opening a file.
            if (!IsInsideFolder(CommonHelper.ApplicationPath, fullReportPath))
            {
                return null;
            }

            //By Name from the folder Report 
            Telerik.Reporting.Report rpt;
            using (FileStream fs = new FileStream(fullReportPath, FileMode.Open, FileAccess.Read))
            {
                rpt = (Report)new ReportXmlSerializer().Deserialize(fs);
            }

            // Takes the value of the first query parameter up to any '+'; for example
            // "Rpt.trdx?id=12+x&y=3" gives "12", then 12.
            int id = Convert.ToInt32(report.Split('?')[1].Split('&')[0].Split('=')[1].Split('+')[0]);

            // The language is chosen from the file path: a name containing "_AR" gives Arabic,
            // anything else English.
            Languages language = all.Contains("_AR") ? Languages.Arabic : Languages.English;

            ReportNewHireRequestModel viewModel =
                new ReportNewHireRequestRepository(CommonHelper.BranchAppConnection, language).GetNewHireReportDetails(id);

            // Fills the image fields of the model before the model becomes the report's data
            // source.
            GetReportImage(viewModel, language);

            rpt.DataSource = viewModel;

            return new InstanceReportSource
            {
                ReportDocument = rpt
            };
        }

        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            // An empty base folder means the current directory. A separator is added so that
            // "C:\App" does not also match "C:\AppOther\r.trdx".
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private static void GetReportImage(ReportNewHireRequestModel viewModel, Languages currentLanguage)
        {
            // The logo file is named after the request's location code; if it does not exist, the
            // branch logo is used instead.
            string fileName = viewModel.LocationCode + "_logo.png";

            string fullFilePath = Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), fileName);

            if (!File.Exists(fullFilePath))
            {
                fullFilePath = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }
            if (File.Exists(fullFilePath))
            {
                var imageStream = new MemoryStream(File.ReadAllBytes(fullFilePath));
                // The logo is scaled to 150 by 70 pixels whatever its original size.
                var bmp = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(imageStream), new System.Drawing.Size(150, 70));
                using (var pngStream = new MemoryStream()) { bmp.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png); }
                var converter = new System.Drawing.ImageConverter();
                // ImageConverter turns the scaled bitmap into the byte array that the report binds
                // to.
                byte[] bytes = (byte[])converter.ConvertTo(bmp, typeof(byte[]));
                bmp.Dispose();
                imageStream.Close();

                viewModel.ImageLogo = bytes;
            }

            // For closed requests, the branch's cancelled image in the report language is attached
            // as the state image, if that file exists.
            if (Convert.ToBoolean(viewModel.Closed))
            {
                string closedImage = currentLanguage == Languages.English ? CommonHelper.SelectedBranch.CancelledImageEn : CommonHelper.SelectedBranch.CancelledImageAr;
                string fullImagPath = Path.Combine(CommonHelper.ApplicationPath, closedImage);
                if (File.Exists(fullImagPath))
                {
                    byte[] stateBytes = File.ReadAllBytes(fullImagPath);
                    viewModel.ImageState = stateBytes;
                }
            }
        }
    }
}
