/*
 * Serves a transaction tracking report whose rows match search criteria taken from the request.
 * The controller's shared static configuration sends every request to
 * MyResolverReportTransactionTracking.Resolve. Resolve checks that the report file lies under the
 * application path, deserializes it, and picks the language from the file name. It then reads
 * eight '+'-separated query tokens and converts them into lists, nullable numbers and nullable
 * dates. It fills a TransactionSearch together with the current user's code, and binds the rows
 * from TransactionAuthoritiesReportRepositoryNew.GetTransactionsTrackingReport to the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Models.Base;
using Telerik.Reporting;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Models.AdminComm;
using BLL.Common;
using ERPWeb.Helper;
using System.Web.Http;
using Telerik.Reporting.Services;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ReportTransactionTrackingServiceController : ReportsControllerBase
    {
        /// <summary>
        /// One configuration instance is shared by all controller instances, so the resolver and
        /// file cache storage are shared across requests.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance =
            new ReportServiceConfiguration()
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverReportTransactionTracking()
            };

        public ReportTransactionTrackingServiceController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverReportTransactionTracking : IReportResolver
    {
        /// <summary>
        /// Compares full paths case-insensitively against the application path, or the current
        /// directory when that is empty, plus a trailing separator. Anything outside it throws
        /// UnauthorizedAccessException before the file is opened.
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
            var langCode = filename.Contains("_AR") ? Languages.Arabic : Languages.English;
            // Only the first query pair's value is read, and it must contain at least eight '+'
            // tokens. Example "1,2,+5,+++0+0+++7," yields locations "1,2,", pending "5,", empty
            // serial, status 0, external 0, empty dates and authorities "7,".
            var allParams = report.Split('?')[1].Split('&')[0].Split('=')[1];
            string strPendingUserLocationsCode = allParams.Split('+')[0];
            string strPendingAuthorityCode = allParams.Split('+')[1];
            string strTransactionSerial = allParams.Split('+')[2];
            int TransactionStatus = Convert.ToInt32(allParams.Split('+')[3]);
            int IsExternal = Convert.ToInt32(allParams.Split('+')[4]);
            string strDateFrom = allParams.Split('+')[5];
            string strDateTo = allParams.Split('+')[6];
            string strSelAuthorityCodeList = allParams.Split('+')[7];
            // The search is also limited by the logged-in user's code, taken from CommonHelper
            // rather than from the request.
            int SecurityUserCode = CommonHelper.CurrentUser.UserCode;

            string[] userLocationCodes = strPendingUserLocationsCode.Split(',');
            List<int> srchUserLocations = new List<int>();
            // Skips the final split element, so each list must end with a comma: "1,2," gives 1
            // and 2, and an empty token gives an empty list.
            for (int i = 0; i < userLocationCodes.Length - 1; i++)
            {
                srchUserLocations.Add(Convert.ToInt32(userLocationCodes[i]));
            }

            string[] pendingAuthorityCodes = strPendingAuthorityCode.Split(',');
            List<int?> SrchOnAuthorityPending = new List<int?>();
            for (int i = 0; i < pendingAuthorityCodes.Length - 1; i++)
            {
                SrchOnAuthorityPending.Add(Convert.ToInt32(pendingAuthorityCodes[i]));
            }

            long? srchTransactionSerial = null;
            // An empty serial token leaves the filter null, and any other text must parse as a
            // long or Convert throws.
            if (!string.IsNullOrEmpty(strTransactionSerial))
            {
                srchTransactionSerial = Convert.ToInt64(strTransactionSerial);
            }

            int? srchTransactionStatusCode = null;
            // Zero or negative status and external values are treated as "no filter" and become
            // null.
            if (TransactionStatus > 0)
            {
                srchTransactionStatusCode = TransactionStatus;
            }

            int? srchIsExternal = null;
            if (IsExternal > 0)
            {
                srchIsExternal = IsExternal;
            }

            string[] selAuthorityCodes = strSelAuthorityCodeList.Split(',');
            List<int?> srchAuthorityCodeList = new List<int?>();
            for (int i = 0; i < selAuthorityCodes.Length - 1; i++)
            {
                srchAuthorityCodeList.Add(Convert.ToInt32(selAuthorityCodes[i]));
            }

            DateTime? srchTransactionDate = null;
            if (!string.IsNullOrEmpty(strDateFrom))
            {
                // Convert.ToDateTime parses with the current culture, so the date text must match
                // the server's culture format.
                srchTransactionDate = Convert.ToDateTime(strDateFrom);
            }

            DateTime? srchToTransactionDate = null;
            if (!string.IsNullOrEmpty(strDateTo))
            {
                srchToTransactionDate = Convert.ToDateTime(strDateTo);
            }

            TransactionSearch trDatesArchSearch = new TransactionSearch();
            trDatesArchSearch.srchUserLocations = srchUserLocations;
            trDatesArchSearch.SrchTransactionSerial = srchTransactionSerial;
            trDatesArchSearch.SrchTransactionStatusCode = srchTransactionStatusCode;
            trDatesArchSearch.SrchIsExternal = srchIsExternal;
            trDatesArchSearch.SrchTransactionDate = srchTransactionDate;
            trDatesArchSearch.SrchToTransactionDate = srchToTransactionDate;
            trDatesArchSearch.SrchOnAuthorityPending = srchAuthorityCodeList;
            trDatesArchSearch.SrchAuthorityCodeList = SrchOnAuthorityPending;
            trDatesArchSearch.SrchSecurityUserCode = SecurityUserCode;

            // Runs the search against the branch connection in the chosen language and returns the
            // tracking rows.
            var transactions = new TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, langCode).GetTransactionsTrackingReport(trDatesArchSearch);

            rep.DataSource = transactions;

            // Returns the loaded report instance with its data source bound to the search results.
            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = rep
            };
        }
    }
}
