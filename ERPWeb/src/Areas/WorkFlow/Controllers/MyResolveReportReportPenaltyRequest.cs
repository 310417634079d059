/*
 * Builds the penalty-request report for the report service. Resolve loads an XML report definition
 * from a path that GetReportFullPath has checked against the application folder. It reads the
 * request code from the report id's query string, loads the report model in Arabic and adds logo
 * and cancelled-stamp images through GetReportImage. It then binds the model as the definition's
 * data source. GetReportImage reads the selected branch settings and HttpContext.Current, so
 * Resolve has to run inside a web request.
 */
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.WorkFlow;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MyResolveReportReportPenaltyRequest : IReportResolver
    {
        public ReportSource Resolve(string report)
        {
            // The report id is a file path followed by a query string, and the part before the
            // first '?' names the definition file.
            var reportPath = report.Split('?')[0];

            Telerik.Reporting.Report reportDefinition;
            using (var fs = new System.IO.FileStream(GetReportFullPath(reportPath), System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                var reportXmlSerializer = new ReportXmlSerializer();
                reportDefinition = (Report)reportXmlSerializer.Deserialize(fs);
            }

            // Takes the first query parameter's value up to any '+'. For example
            // "Penalty.xml?code=42+7&x=1" gives 42. An id without '?' or '=' throws
            // IndexOutOfRangeException, and a non-numeric value throws FormatException.
            var guidRequestCode = Convert.ToInt32(report.Split('?')[1]
                       .Split('&')[0].Split('=')[1].Split('+')[0]);


            var reportRepo = new ReportPenaltyRequestRepository(CommonHelper.BranchAppConnection, Languages.Arabic);
            var viewModel = reportRepo.GetReportDetails(guidRequestCode);

            GetReportImage(viewModel, Languages.Arabic); // GetLogo

            // EmployeeDepartment comes back from the details query holding the lookup value and is
            // overwritten here with the department name shown on the report.
            viewModel.EmployeeDepartment = reportRepo.GetDepartmentName(viewModel.EmployeeDepartment);


            reportDefinition.DataSource = viewModel;
            return new InstanceReportSource
            {
                ReportDocument = reportDefinition,
            };
        }

        /// <summary>
        /// Resolves '..' segments before the prefix test, so a relative path cannot climb out. With
        /// base C:\App, "..\Other\r.xml" becomes C:\Other\r.xml, which fails the test and throws
        /// UnauthorizedAccessException. An absolute reportPath replaces the base in Path.Combine
        /// and is caught by the same test.
        /// </summary>
        private static string GetReportFullPath(string reportPath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, reportPath));
            // The trailing separator keeps a sibling folder such as C:\App2 from passing as being
            // inside C:\App.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Report path is outside the application folder.");
            return fullPath;
        }

        private static void GetReportImage(PenaltyRequestReportModel viewModel, Languages currentLanguage)
        {
            // The location logo "<LocationCode>_logo.png" is tried first and the branch logo
            // second. If neither file exists, ImageLogo keeps whatever value it had.
            var imgName = viewModel.LocationCode.ToString() + "_logo.png";
            var imagePath = Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), imgName);
            if (!File.Exists(imagePath))
            {
                imagePath = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }

            if (File.Exists(imagePath))
            {
                var ms = new MemoryStream(File.ReadAllBytes(imagePath));
                // The logo is scaled to 150 by 70 pixels before it becomes the byte array the
                // report binds to.
                Bitmap bm = new Bitmap(Image.FromStream(ms), new Size(150, 70));
                using (var outMs = new MemoryStream()) bm.Save(outMs, ImageFormat.Png);
                ImageConverter _imageConverter = new ImageConverter();
                byte[] arrImage = (byte[])_imageConverter.ConvertTo(bm, typeof(byte[]));
                bm.Dispose();
                ms.Close();
                viewModel.ImageLogo = arrImage;
            }


            // For closed requests the cancelled stamp is picked by language, and any value other
            // than English takes the Arabic image. Its path is joined to ApplicationPath, not
            // mapped through the server, and ImageState is set only if that file exists.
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
