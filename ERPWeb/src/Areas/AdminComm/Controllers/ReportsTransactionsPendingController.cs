/*
 * Hosts a Telerik report service whose report resolver builds the pending-transactions report. The
 * controller uses a single static configuration with file storage and MyResolver2. Resolve takes a
 * report string of the form "name?query", loads the named XML report from the application path,
 * reads a user code and transaction type code from the query, fetches pending transactions for the
 * current user from ACDashboardRepositoryNew, and returns the report with that data bound.
 */
using System;
using System.Linq;
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Models.AdminComm;
using BLL.Common;
using ERPWeb.Helper;
using Models.Common;
using System.Web.Http;
using Telerik.Reporting.Services;
using Telerik.Reporting.Cache.File;
using System.IO;
using Telerik.Reporting.XmlSerialization;



namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ReportsTransactionsPendingController : ReportsControllerBase
    {
        /// <summary>
        /// Static, so every controller instance shares one configuration, storage and resolver.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance =
            new ReportServiceConfiguration()
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolver2()
            };

        public ReportsTransactionsPendingController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }

       
    }

    public class MyResolver2 : IReportResolver
    {
        protected AppSettings AppSettings
        {
            // Reads the settings object from application state; the "as" cast yields null when the
            // entry is missing or of another type.
            get { return System.Web.HttpContext.Current.Application["AppSettings"] as AppSettings; }
        }
        /// <summary>
        /// Throws UnauthorizedAccessException unless the full path lies under the application path,
        /// or under the working directory when that path is empty. The trailing separator keeps a
        /// sibling such as "app2" from matching the prefix "app".
        /// </summary>
        private static void EnsureInsideApplicationPath(string filename)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(filename).StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
        }

        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            string[] repParts = report.Split('?');
            string reportName = repParts[0];
            string filename = Path.Combine(CommonHelper.ApplicationPath, reportName);
            EnsureInsideApplicationPath(filename);
            Report rep;
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                rep = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(fs);
            }
            var myDashboardScreenParams = report.Split('?')[1];
            string strUserCode = CommonHelper.CurrentUser.UserCode.ToString();
            // The query must hold at least two "&"-separated pairs, and the second pair's value is
            // a "+"-separated list. For "?p=1&q=5+a+b+2" this value is "5+a+b+2", giving user code
            // 5 and transaction type 2; a report string without "?" throws on the indexing.
            string strTransactionDashboardScreenParams = myDashboardScreenParams.Split('&')[1].Split('=')[1];
            
            // Arabic is chosen when the combined path contains "_AR", English otherwise.
            var langCode = filename.Contains("_AR") ? Models.Base.Languages.Arabic : Models.Base.Languages.English;
                
            int? srchUserCode = Convert.ToInt32(strTransactionDashboardScreenParams.Split('+')[0]);
            int srchAuthorityCode = CommonHelper.CurrentUser.ACAuthorityCode;
            int srchUserLocationCode = CommonHelper.CurrentUser.LocationCode.GetValueOrDefault();
            byte srchTransactionTypeCode = Convert.ToByte(strTransactionDashboardScreenParams.Split('+')[3]);
            // Reads the "ACPendingOnOneAuthority" configuration value as a boolean; a value that
            // is neither true nor false throws.
            bool addAuthorityFilter = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);

            // The user code is converted to Int16, so a code beyond that range throws an
            // OverflowException.
            var values = new ACDashboardRepositoryNew(CommonHelper.BranchAppConnection, langCode)
                .GetTransactionModelsPending(srchUserCode,
                                            Convert.ToInt32(srchAuthorityCode),
                                            Convert.ToInt32(srchUserLocationCode),
                                            AppSettings.ACMode,
                                            Convert.ToInt16(strUserCode),
                                            srchTransactionTypeCode,
                                            addAuthorityFilter
                                            );

            rep.DataSource = values;

            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = rep
            };
        }
    }
}
