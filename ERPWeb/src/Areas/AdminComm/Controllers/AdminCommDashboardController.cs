/*
 * Serves the admin-communications dashboard page and the JSON feeds its charts call. Index checks
 * the user's authority setup, makes a single service call for a prepared model, and copies into
 * ViewBag only the counts and lists the user is authorized for. Each POST action builds a search
 * from its arguments, using the current user's locations or authority when the client sent none,
 * awaits the matching IApiAdminCommService method and returns its Response as JSON. Every POST
 * wraps its work in a catch-all that answers with an empty JSON list, so a chart receives an empty
 * array instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using Models.AdminComm;
using Models.Common;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using ERPWeb.Areas.AdminComm.IServices;
using Models.Base.Resources;
using Models.Dashboard;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class AdminCommDashboardController : BaseController
    {

        /// <summary>
        /// Injected service that all of this controller's data reads go through; the controller
        /// queries no repository itself.
        /// </summary>
        private readonly IApiAdminCommService _apiService;

        public AdminCommDashboardController(IApiAdminCommService adminCommService)
        { _apiService = adminCommService; }

        [Audit]
        public async Task<ActionResult> Index()
        {
            // The order of these checks matters: authorization comes first, and the null test on
            // UserAuthorities must come before the search below, which calls Select on it.
            if (!CheckAuthorization((int)CommAuthorityIds.DashBoard))
                return View(UnAuthorized);
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
            // A CEO authority code of 0 stops the page with a message, whatever mode is
            // configured.
            if (CurrentUser.CEOAuthorityCode == 0)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation });
            // An AC authority code is required only when the configured ACMode is OnLocation; in
            // other modes a code of 0 is accepted.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACMode.OnLocation)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });
            List<int> lstLocs = new List<int>();
            // Collects the user's location codes as ints for the search's location list.
            lstLocs.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));
            // A user with no LocationCode is searched with location 0, through GetValueOrDefault.
            TransactionSearch srch = new TransactionSearch()
            {
                MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode),
                LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                SrchACMode = AppSettings.ACMode,
                srchUserLocations = lstLocs
            };

            // One round trip returns every count and list the page can show; the authorization
            // checks below only decide which of them reach the view.
            AdminCommDashboardPrepareIndexModel res = (await _apiService.GetAdminCommDashboardPrepareIndex(srch)).Response;
            // ViewBag entries are set only for permitted sections, so the view gets nothing at all
            // for a section the user cannot see.
            if (CheckAuthorization((int)CommAuthorityIds.OutgoingTransactions))
                ViewBag.OutgoingTransactionCount = res.OutgoingTransactionCount;
            if (CheckAuthorization((int)CommAuthorityIds.IncomingTransactions))
                ViewBag.IncomingTransactionCount = res.IncomingTransactionCount;
            if (CheckAuthorization((int)CommAuthorityIds.TransactionPending))
                ViewBag.EmpTransactionsCount = res.EmpTransactionsCount;
            if (CheckAuthorization((int)CommAuthorityIds.DecisionRegistration))
                ViewBag.DecisionsCount = res.DecisionsCount;
            // Holding any one of the four statistics permissions sets up the shared period and
            // location filters those charts use.
            if (CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionStatistics) ||
                CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionsAuthoritiesAllStatistics) ||
                CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionsAuthoritiesPerMonthStatistics) ||
                CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionsAuthoritiesPercentage)
                )
            {
                // Picks the half-year containing the client's local date: month 8 gives FromMonth
                // 7 and ToMonth 12, while month 6 gives 1 and 6.
                DateTime dtCurDate = GetClientDateTime(DateTime.UtcNow);
                ViewBag.Year = dtCurDate.Year;
                if (dtCurDate.Month > 6)
                {
                    ViewBag.FromMonth = 7;
                    ViewBag.ToMonth = 12;
                }
                else
                {
                    ViewBag.FromMonth = 1;
                    ViewBag.ToMonth = 6;
                }
                ViewBag.UserLocations = res.UserLocations;
                ViewBag.LocationCode = CurrentUser.LocationCode;
            }
            // The authority list is sent to the view only for the pending and per-authority
            // statistics charts.
            if (CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionsPendingStatistics) || CheckAuthorization((int)DashBoardPagesAuthorityIds.TransactionsAuthoritiesStatistics))
                ViewBag.UserAuthorities = res.UserAuthorities;
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorityCode;
            return View();
        }

        [HttpPost]
        public async Task<ActionResult> GetTransactionsStatistics(int? authorityCode)
        {
            try
            {
                // The configured AC mode and the user's location, or 0 when there is none, scope
                // the statistics to the requested authority.
                List<TransactionStatistic> res = (await _apiService.GetTransactionsStatistics(authorityCode, AppSettings.ACMode, CurrentUser.LocationCode.GetValueOrDefault())).Response;
                return Json(res);
            }
            catch (Exception)
            {
                // Any failure, including in the service call, produces an empty list rather than
                // an error response.
                return Json(new List<TransactionStatistic>());
            }
        }


        [HttpPost]
        public async Task<ActionResult> GetTransactionsPendingStatistics(int? authorityCode)
        {
            try
            {
                // Pending counts also depend on the user's AC and CEO authority codes, which the
                // client cannot override.
                List<TransactionStatistic> res = (await _apiService.GetDashboardTransactionsPending(authorityCode, CurrentUser.ACAuthorityCode, CurrentUser.CEOAuthorityCode, AppSettings.ACMode, CurrentUser.LocationCode.GetValueOrDefault())).Response;
                return Json(res);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }


        [HttpPost]
        public async Task<ActionResult> GetTransactionAuthoritiesStatistics(int? srcAuthorityCode, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                // Both bounds are the first day of their month: months 7 to 12 give the first day
                // of month 7 and the first day of month 12. A month outside 1 to 12 throws, and
                // the catch turns that into an empty list.
                var dateFrom = new DateTime(srchPYear, srchFromMonth, 1);
                var dateTo = new DateTime(srchPYear, srchToMonth, 1);
                // srcAuthCode ends up equal to srcAuthorityCode, so null still means no authority
                // filter.
                int? srcAuthCode = null;
                if (srcAuthorityCode != null)
                    srcAuthCode = srcAuthorityCode;

                // Model binding leaves the list null when the client sends no locations; it then
                // covers every location the user has.
                if (srchUserLocations== null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));
                }
                TransactionAuthoritiesStatisticsSearch srch = new TransactionAuthoritiesStatisticsSearch()
                {
                    AuthorityCode = srcAuthCode,
                    DtFromDate = dateFrom,
                    DtToDate = dateTo,
                    SrchUserLocations =  srchUserLocations
                };

                // The service receives the search with its date range, optional authority and
                // location list.
                List<TransactionStatistic> res = (await _apiService.GetTransactionAuthoritiesStatistics(srch)).Response;
                return Json(res);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }


        [HttpPost]
        public async Task<ActionResult> GetTransactionAuthoritiesPercentage(List<int?> SrchAuthorityCodes, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                // With no authority codes posted, the percentage covers only the user's own
                // UserAuthorityCode.
                if (SrchAuthorityCodes == null)
                    SrchAuthorityCodes = new List<int?> { CurrentUser.UserAuthorityCode };
                var dateFrom = new DateTime(srchPYear, srchFromMonth, 1);
                var dateTo = new DateTime(srchPYear, srchToMonth, 1);
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));
                }
                TransactionAuthoritiesPercentageSearch srch = new TransactionAuthoritiesPercentageSearch()
                {
                    SrchAuthorityCodes = SrchAuthorityCodes,
                    DtFromDate = dateFrom,
                    DtToDate = dateTo,
                    SrchUserLocations = srchUserLocations
                };

                List<TransactionStatistic> res = (await _apiService.GetTransactionAuthoritiesPercentage(srch)).Response;
                return Json(res);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

        /// <summary>
        /// Builds the same search as GetTransactionAuthoritiesStatistics but calls the service's
        /// "all" statistics method.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> GetTransactionAuthoritiesAllStatistics(int? srcAuthorityCode, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                var dateFrom = new DateTime(srchPYear, srchFromMonth, 1);
                var dateTo = new DateTime(srchPYear, srchToMonth, 1);
                int? srcAuthCode = null;
                if (srcAuthorityCode != null)
                    srcAuthCode = srcAuthorityCode;

                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));
                }
                TransactionAuthoritiesStatisticsSearch srch = new TransactionAuthoritiesStatisticsSearch()
                {
                    AuthorityCode = srcAuthCode,
                    DtFromDate = dateFrom,
                    DtToDate = dateTo,
                    SrchUserLocations = srchUserLocations
                };

                List<TransactionStatistic> res = (await _apiService.GetTransactionAuthoritiesAllStatistics(srch)).Response;
                return Json(res);
            }
            catch (Exception)
            {
                // The empty list's element type differs from the success path, but an empty list
                // serializes as an empty JSON array either way.
                return Json(new List<TransactionAuthoritiesReportModel>());
            }
        }


        /// <summary>
        /// Per-month figures are filtered only by year and locations; no month range or authority
        /// is posted.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> GetTransactionAuthoritiesStatisticsPerMonth(int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int)dummy));
                }
                List<ChartModel> res = (await _apiService.GetTransactionAuthStatisticsPerMonth(srchPYear, srchUserLocations)).Response;
                return Json(res);
            }
            catch (Exception)
            {
                return Json(new List<ChartModel>());
            }
        }

        [HttpPost]
        public async Task<ActionResult> GetTransactionsEnquiryStatistics(int? srcAuthorityCode)
        {
            try
            {
                // The user's location is passed as a nullable byte, holding 0 when the user has
                // none.
                List<TransactionStatistic> res = (await _apiService.GetTransactionsEnquiryStatistics(srcAuthorityCode, new byte?(CurrentUser.LocationCode.GetValueOrDefault()))).Response;
                return Json(res);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

    }
}
