/*
 * Builds the admin-communications dashboard and its chart feeds synchronously, with a new
 * repository created in each action from ConnectionString and CurrentLanguage. Index checks the
 * user's authority setup, then runs a separate count query for each section the user is authorized
 * for and stores the result in ViewBag. It also fills the half-year period, location and authority
 * lists that the statistics charts use. Each POST action builds its filters from the posted
 * values, using the current user's locations or authority when nothing is posted, and returns the
 * repository result as JSON. Any exception in a POST action becomes an empty JSON list.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BLL.AdminComm;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Models.AdminComm;
using Models.Base;
using Models.Common;

#endregion

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class xxAdminCommDashboardController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            // Checks the dashboard permission and the user's authority, CEO and AC setup in a set
            // order; UserAuthorities must be non-null before the Select calls below.
            if (!CheckAuthorization((int) CustomAuthorizationGroups.ACDashboardView))
                return View(UnAuthorized);
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage
                {
                    Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });

            if (CurrentUser.CEOAuthorityCode == 0)
                return View("_ShowMessage", new WindowMessage
                {
                    Message = global::Models.Base.Resources.ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation
                });

            // An AC authority code is required only when ACMode equals ACMultiForACM.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int) ACModes.ACMultiForACM)
                return View("_ShowMessage", new WindowMessage
                {
                    Message = global::Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation
                });

            //Outgoing
            if (CheckAuthorization((int) DefaultAuthorizationGroups.OutgoingTransactions))
            {
                // Outgoing counts are filtered only by the user's authorities, with no location or
                // mode.
                var srch = new TransactionSearch {MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?) p.AuthorityCode)};

                var modelRep = new TransactionRepository(ConnectionString, CurrentLanguage);
                ViewBag.OutgoingTransactionCount = modelRep.GetOutgoingTransactionsCount(srch);
            }

            //Incoming
            if (CheckAuthorization((int) DefaultAuthorizationGroups.IncomingTransactions))
            {
                // Incoming counts add the user's location and the configured AC mode to the
                // authority filter.
                var srch = new TransactionSearch
                {
                    MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?) p.AuthorityCode),
                    LocationCode = CurrentUser.LocationCode,
                    SrchACMode = AppSettings.ACMode
                };

                var modelRep = new TransactionRepository(ConnectionString, CurrentLanguage);
                ViewBag.IncomingTransactionCount = modelRep.GetIncomingTransactionsCount(srch);
            }

            //Emp
            if (CheckAuthorization((int) CustomAuthorizationGroups.MyTransactions))
            {
                // Employee transactions are counted for the user's own code at the user's
                // location.
                var srch = new EmpTransactionSearch
                {
                    SrchLocationCode = CurrentUser.LocationCode,
                    SrchUserCode = CurrentUser.UserCode
                };

                var modelRep = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
                ViewBag.EmpTransactionsCount = modelRep.GetEmpTransactionsCount(srch);
            }

            //Decisions
            if (CheckAuthorization((int) DefaultAuthorizationGroups.Decisions))
            {
                // Decisions take the authority codes as a materialized non-nullable list, unlike
                // the nullable lazy sequence the transaction searches use.
                var srch = new DecisionSearch
                {
                    MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList(),
                    SrchLocationCode = CurrentUser.LocationCode
                };

                var modelRep = new DecisionRepository(ConnectionString, CurrentLanguage);
                ViewBag.DecisionsCount = modelRep.GetDecisionsCount(srch);
            }

            if (CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsBIReportOutgoing)
                || CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsBIReportIncoming)
                || CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsAllReportOutgoing)
                || CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsAllReportIncoming))
            {
                // Picks the half-year containing the client's date: month 8 gives months 7 to 12,
                // and month 6 gives 1 to 6.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                ViewBag.Year = clientDateTime.Year;
                if (clientDateTime.Month > 6)
                {
                    ViewBag.FromMonth = 7;
                    ViewBag.ToMonth = 12;
                }
                else
                {
                    ViewBag.FromMonth = 1;
                    ViewBag.ToMonth = 6;
                }

                var lstLocationCodes = new List<int>();
                lstLocationCodes.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int) dummy));

                // Turns the user's location codes into the location list the view's filter offers.
                var lstUserLocations = new LocationRepository(ConnectionString, CurrentLanguage).GetLocationsAccess(lstLocationCodes);

                ViewBag.UserLocations = lstUserLocations;
                ViewBag.LocationCode = CurrentUser.LocationCode;
            }

            // The user's authorities at the current location are loaded only for the two authority
            // statistics permissions.
            if (CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsUserAuthorityOutgoing) || CheckAuthorization((int) CustomAuthorizationGroups.TransStatisticsAuthorityOutgoing))
                ViewBag.UserAuthorities = new AuthorityRepository(ConnectionString, CurrentLanguage).GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode);

            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorityCode;

            return View();
        }

        [HttpPost]
        public ActionResult GetTransactionsStatistics(int? authorityCode)
        {
            try
            {
                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionsStatistics(authorityCode, AppSettings.ACMode, CurrentUser.LocationCode);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionsPendingStatistics(int? authorityCode)
        {
            try
            {
                // A configuration value that Convert.ToBoolean cannot parse throws here, and the
                // catch returns an empty list.
                var onlyUser = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionsPending(
                    authorityCode, CurrentUser.ACAuthorityCode, CurrentUser.CEOAuthorityCode, AppSettings.ACMode,
                    CurrentUser.LocationCode, onlyUser);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionAuthoritiesStatistics(int? srcAuthorityCode, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                // Each bound is the first day of its month, and a month outside 1 to 12 throws
                // into the catch.
                var srchFromDate = new DateTime(srchPYear, srchFromMonth, 1);
                var srchToDate = new DateTime(srchPYear, srchToMonth, 1);
                // srchAuthorityCode ends up equal to srcAuthorityCode, so a missing code stays
                // null and the statistics are not filtered by authority.
                var srchAuthorityCode = default(int?);
                if (srcAuthorityCode != null)
                    srchAuthorityCode = srcAuthorityCode ?? 0;
                // A null list, as bound when the client sends no locations, is replaced by all the
                // user's location codes.
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int) dummy));
                }

                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionAuthoritiesStatistics(srchAuthorityCode, srchFromDate, srchToDate, srchUserLocations);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionAuthoritiesPercentage(List<int?> SrchAuthorityCodes, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                // With no authority codes posted, the percentage covers only the user's own
                // UserAuthorityCode.
                if (SrchAuthorityCodes == null)
                    SrchAuthorityCodes = new List<int?> {CurrentUser.UserAuthorityCode};
                var srchFromDate = new DateTime(srchPYear, srchFromMonth, 1);
                var srchToDate = new DateTime(srchPYear, srchToMonth, 1);
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int) dummy));
                }

                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionsAuthoritiesPercentageDashboard(SrchAuthorityCodes, srchFromDate,
                    srchToDate, srchUserLocations);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionAuthoritiesAllStatistics(int? srcAuthorityCode, int srchFromMonth, int srchToMonth, int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                // Builds the same filters as GetTransactionAuthoritiesStatistics and passes them
                // to the "all" statistics query.
                var srchFromDate = new DateTime(srchPYear, srchFromMonth, 1);
                var srchToDate = new DateTime(srchPYear, srchToMonth, 1);
                var srchAuthorityCode = default(int?);
                if (srcAuthorityCode != null)
                    srchAuthorityCode = srcAuthorityCode ?? 0;
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int) dummy));
                }

                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionAuthoritiesAllStatistics(srchAuthorityCode, srchFromDate, srchToDate, srchUserLocations);
                return Json(result);
            }
            catch (Exception)
            {
                // The empty list's element type differs from the success path, but both serialize
                // to an empty JSON array.
                return Json(new List<TransactionAuthoritiesReportModel>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionAuthoritiesStatisticsPerMonth(int srchPYear, List<int> srchUserLocations)
        {
            try
            {
                if (srchUserLocations == null)
                {
                    srchUserLocations = new List<int>();
                    srchUserLocations.AddRange(CurrentUser.UserLocations.Select(t => t.LocationCode).Select(dummy => (int) dummy));
                }

                // Per-month figures use only the year and the location list.
                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransactionAuthStatisticsPerMonth(srchPYear, srchUserLocations);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<global::Models.Dashboard.ChartModel>());
            }
        }

        [HttpPost]
        public ActionResult GetTransactionsEnquiryStatistics(int? srcAuthorityCode)
        {
            try
            {
                var srch = new TransactionSearch();
                // The search keeps a null authority inside MyAuthoritiesIdz, while the kind and
                // user lookups below use 0 in its place.
                var ceoUserCode = new TransactionRepository(ConnectionString, CurrentLanguage).GetCeoUserCode();
                srch.MyAuthoritiesIdz = new List<int?> {srcAuthorityCode};
                var rep = new AuthorityRepository(ConnectionString, CurrentLanguage);
                // IsAcAuthority is true only when GetAuthorityKind returns 2 for the authority.
                srch.IsAcAuthority = rep.GetAuthorityKind(srcAuthorityCode ?? 0) == 2;
                srch.LocationCode = CurrentUser.LocationCode;
                var getAuthUsers = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthorityUsers(srcAuthorityCode ?? 0);

                // Uses the first user of the authority; an authority with no users makes the
                // indexing throw, and the catch returns an empty list.
                var result = new ACDashboardRepository(ConnectionString, CurrentLanguage).GetTransEnquiryForReply(srch, ceoUserCode, getAuthUsers[0].SecurityUserCode);
                return Json(result);
            }
            catch (Exception)
            {
                return Json(new List<TransactionStatistic>());
            }
        }
    }
}
