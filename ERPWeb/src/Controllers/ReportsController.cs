/*
 * Hosts the report service endpoints with one shared configuration whose resolver loads report
 * definition files from the application folder. The resolver reads a report string of the form
 * path?filter$, loads the XML definition and points its SQL data source at the branch connection.
 * It appends the filter to the select command and sets the branch logo. When a $ is present, it
 * loads each subreport the same way and embeds it, then returns the finished report as an
 * in-memory instance.
 */
using ERPWeb.Helper;
using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;


namespace ERPWeb.Controllers
{
    public class ReportsController : ReportsControllerBase
    {
        /// <summary>
        /// Static, so every controller instance shares the same configuration, file storage and
        /// resolver.
        /// </summary>
        static readonly ReportServiceConfiguration configurationInstance =
                new ReportServiceConfiguration
                {
                    HostAppId = "Html5DemoApp",
                    Storage = new FileStorage(),
                    ReportResolver = new MyResolver()
                };

        public ReportsController()
        {
            ReportServiceConfiguration = configurationInstance;
        }

        
    }


    public class MyResolver : IReportResolver
    {
        /// <summary>
        /// Example: "Reports/Main.trdx? where Id = 5$" gives subReportName "Reports/Main.trdx",
        /// filterClause " where Id = 5" and hasSubReports true.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            string subReportName = report;
            string filterClause = string.Empty;
            bool hasSubReports = false;
            // Only the text between the first and second ? is kept as the filter.
            if (subReportName.Contains("?"))
            {
                subReportName = report.Split('?')[0];
                filterClause = report.Split('?')[1];
            }

            // Anything after the $ is dropped, because the marker only switches on subreport
            // handling.
            if (filterClause.Contains("$"))
            {
                filterClause = filterClause.Split('$')[0]; ;
                hasSubReports = true;
            }
            Report reportDoc;
            // GetFullPath resolves ".." before the comparison. The trailing separator on appRoot
            // stops a sibling folder that shares the prefix, such as C:\AppOld against C:\App\,
            // from matching.
            var reportFileName = Path.GetFullPath(Path.Combine(CommonHelper.ApplicationPath, subReportName));
            var appRoot = Path.GetFullPath(CommonHelper.ApplicationPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!reportFileName.StartsWith(appRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Report path is outside the application folder.");
            }
            using (var fs = new FileStream(reportFileName, FileMode.Open, FileAccess.Read))
            {
                var xmlSerializer = new ReportXmlSerializer();
                reportDoc = (Report)xmlSerializer.Deserialize(fs);
            }

            (reportDoc.DataSource as SqlDataSource).ConnectionString = CommonHelper.BranchAppConnection;
            // The filter is appended with no separator, so it must carry its own leading space.
            if (!string.IsNullOrEmpty(filterClause))
            {
                var strSelectCommand = (reportDoc.DataSource as SqlDataSource).SelectCommand;
                (reportDoc.DataSource as SqlDataSource).SelectCommand = strSelectCommand + filterClause;
            }

            try
            {
                // Searches the items of every section for one named pictureBox1; any error here is
                // ignored and the report keeps its stored image.
                var pictureBox = reportDoc.Items.SelectMany(section => section.Items).FirstOrDefault(x => x.Name == "pictureBox1") as PictureBox;
                if (pictureBox != null)
                {
                    pictureBox.Value = GetReportLogo();
                }
            }
            catch (Exception ex)
            {

            }

            if (hasSubReports)
            {
                try
                {
                    for (int i = 0; i < reportDoc.Items.Count; i++)
                    {
                        if (reportDoc.Items[i].Items.Count > 0)
                        {                            
                            for (int j = 0; j < reportDoc.Items[i].Items.Count; j++)
                            {
                                // Subreports are recognised by runtime type name, checked only one
                                // level inside each section.
                                if (reportDoc.Items[i].Items[j].GetType().Name == "SubReport")
                                {
                                    var strSubReport = ((UriReportSource)(((SubReport)reportDoc.Items[i].Items[j]).ReportSource)).Uri;
                                    // Example: with subReportName "Reports/Sales/Main.trdx" and a
                                    // subreport Uri of "Detail.trdx", the new Uri is
                                    // "Reports/Sales/Detail.trdx". Replace affects every
                                    // occurrence of the file name in the path.
                                    var reportName = subReportName.Split('/')[subReportName.Split('/').Length - 1].ToString();
                                    ((UriReportSource)(((SubReport)reportDoc.Items[i].Items[j]).ReportSource)).Uri = subReportName.Replace(reportName, strSubReport);

                                    Report reportDocSub;
                                    // The subreport path is combined with the application path,
                                    // just as the main report path is.
                                    var subReportFileName = Path.Combine(CommonHelper.ApplicationPath, ((UriReportSource)(((SubReport)reportDoc.Items[i].Items[j]).ReportSource)).Uri);
                                    using (var fs = new FileStream(subReportFileName, FileMode.Open, FileAccess.Read))
                                    {
                                        var xmlSerializer = new ReportXmlSerializer();
                                        reportDocSub = (Report)xmlSerializer.Deserialize(fs);
                                    }

                                    (reportDocSub.DataSource as SqlDataSource).ConnectionString = CommonHelper.BranchAppConnection;
                                    // The subreport query gets the same filter text as the main
                                    // report.
                                    if (!string.IsNullOrEmpty(filterClause))
                                    {
                                        var strSelectCommand = (reportDocSub.DataSource as SqlDataSource).SelectCommand;
                                        (reportDocSub.DataSource as SqlDataSource).SelectCommand = strSelectCommand + filterClause;
                                    }                                  
                                    ((SubReport)reportDoc.Items[i].Items[j]).ReportSource = reportDocSub;
                                }                                
                            }
                        }
                    }
                }
                catch(Exception ex)
                {

                }
            }


            return new InstanceReportSource
            {
                ReportDocument = reportDoc
            };
        }
        /// <summary>
        /// Returns the physical path of "&lt;LocationCode&gt;_logo.png" (for example "12_logo.png")
        /// in the branch logo folder, or else the branch default logo path, which is not checked
        /// for existence.
        /// </summary>
        static string GetReportLogo()
        {
            var logoName = CommonHelper.CurrentUser.LocationCode.ToString() + "_logo.png";
            string logoFolder = Path.Combine(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), logoName);
            if (!System.IO.File.Exists(logoFolder))
            {
                logoFolder = HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
            }
            return logoFolder;
        }
    }

}
