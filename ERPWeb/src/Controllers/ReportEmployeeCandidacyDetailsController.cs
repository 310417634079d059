/*
 * Hosts the report REST service for the employee candidacy details report. One static
 * configuration, shared by every controller instance, keeps its cache in file storage and builds
 * reports through MyResolveEmployeeCandidacy. The resolver receives a string of the form
 * path?query and loads the report definition from a file under the application path. It then reads
 * the candidacy code from the query and sets the report's data source to that candidacy's details.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using System;
using System.IO;
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.XmlSerialization;
using Telerik.Reporting.Services.WebApi;

namespace ERPWeb.Controllers
{
    public class ReportEmployeeCandidacyDetailsController : ReportsControllerBase
    {
        /// <summary>
        /// Static, so each request's controller reuses the same configuration and storage instead
        /// of building new ones.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance =
    new ReportServiceConfiguration
    {
        HostAppId = "Html5DemoApp",
        Storage = new Telerik.Reporting.Cache.File.FileStorage(),
        ReportResolver = new MyResolveEmployeeCandidacy()
    };
        public ReportEmployeeCandidacyDetailsController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolveEmployeeCandidacy : IReportResolver
    {
        /// <summary>
        /// Loads the report definition and binds it to the employee candidacy details
        /// </summary>
        /// <param name="report">The report file name.</param>
        /// <returns>ReportSource.</returns>
        /// <exception cref="System.IO.FileNotFoundException">Error when the the report file is not found.</exception>
        public ReportSource Resolve( string report )
        {
            // Everything before the first '?' is the report file path; the query part is parsed
            // separately below.
            string reportToResolve = report.Split( '?' )[0];

            Telerik.Reporting.Report rdl;
            using (FileStream fs = new System.IO.FileStream(GetReportPath(reportToResolve), FileMode.Open, FileAccess.Read))
            {
                // The file holds an XML-serialized report definition, which is deserialized into a
                // Report object.
                rdl = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(fs);
            }

            // The code is the value of the first query parameter, cut at any '+', e.g.
            // Cand.trdx?code=15+x gives 15; a string without '?' or '=' throws
            // IndexOutOfRangeException, and a non-numeric value throws FormatException.
            int EmployeeCandidacyCode = Convert.ToInt32(report.Split('?')[1].Split('&')[0].Split('=')[1].Split('+')[0]);

            // Details are loaded through the branch connection, with the language fixed to
            // English.
            var detailsVlist = new BLL.Common.EmployeeCandidacyRepository(ERPWeb.Helper.CommonHelper.BranchAppConnection, global::Models.Base.Languages.English).GetEmployeeCandidacyDetails(EmployeeCandidacyCode);
        

            rdl.DataSource = detailsVlist;

            return new InstanceReportSource
            {
                ReportDocument = rdl,
            };

        }

        private static string GetReportPath(string reportToResolve)
        {
            string basePath = ERPWeb.Helper.CommonHelper.ApplicationPath;
            // The base is normalized to exactly one trailing separator so that a base ending in
            // App does not accept a path under AppData; an empty base means the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseFull, reportToResolve));
            // A requested path that resolves outside the base, such as ..\other.trdx, is rejected
            // with FileNotFoundException instead of being opened.
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report file not found.", reportToResolve);
            return fullPath;
        }
    }
}
