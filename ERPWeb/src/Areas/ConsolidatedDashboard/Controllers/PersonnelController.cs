/*
 * Serves the personnel part of the consolidated dashboard: a permission-gated page, POST actions
 * that return chart data as JSON, and GET actions that feed the filter drop-downs. Each data
 * action turns posted form fields into repository arguments. Three of the four data actions also
 * add the signed-in user's sections and employees as comma-joined strings, and some add the
 * current country. A data action returns an empty list when no branches were posted. Every action
 * builds a fresh repository from the base controller's connection strings, client code and
 * language, so nothing is kept between requests.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BLL.ConsolidatedDashboard.Personnel;
using ERPWeb.Controllers;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Personnel;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class PersonnelController : BaseController
    {
        #region Actions
        [Audit]
        public ActionResult Index()
        {
            // When the base controller's check fails for this permission code, the UnAuthorized
            // view is rendered and the dashboard page itself is never served.
            if (!CheckAuthorization(11008))
                return View(UnAuthorized);
            return View();
        }

        [HttpPost]
        public ActionResult GetEmployeeDistributionBranchesStatistics(List<int> srchBranches,
            string divisionCode, string departmentCode, string sectionCode,
            string positionCode)
        {
            // No branch selected reaches the action as a null list. An empty JSON array is
            // returned so the chart has nothing to draw, and the repository is never queried.
            if (srchBranches == null)
                return Json(new List<ChartModel>());

            // Unlike the other data actions, this one passes no user section or employee filter.
            // The four organisation codes go through exactly as posted, so any of them may be null
            // when the field was absent.
            var data = new EmployeeDistributionRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetEmployeeDistributionStatistics(
                srchBranches, divisionCode, departmentCode,
                sectionCode, positionCode, CurrentCountry);
            return Json(data);
        }

        [HttpPost]
        public ActionResult GetDailyAttandance(List<int> srchBranches,
            System.DateTime fromAttandanceDate, System.DateTime toAttandanceDate,
            int vacationTypeCode, int? careerLevelCode)
        {
            if (srchBranches == null)
                return Json(new List<ChartModel>());

            // The user's visible sections and employees are flattened into comma lists for the
            // repository; for example, sections 4 and 9 become "4,9".
            var search = new DailyAttandanceSearch
            {
                FromAttandanceDate = fromAttandanceDate,
                ToAttandanceDate = toAttandanceDate,
                CentralCareerLevelCode = careerLevelCode,
                CentralVacationCode = vacationTypeCode,
                SrchBranches = srchBranches,
                SectionCodes = string.Join(",", CurrentUser.UserSections),
                EmployeeCodes = string.Join(",", CurrentUser.UserEmployees)
            };
            var data = new DailyAttandanceRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetDailyAttandance(search);
            return Json(data);
        }

        /// <summary>
        /// employeeStatusId may be missing. period and year are non-nullable ints, so a request
        /// without them is rejected by MVC before the body runs.
        /// </summary>
        [HttpPost]
        public ActionResult GetEmployeeStatistics(List<int> srchBranches,
            int? employeeStatusId, int period, int year)
        {
            if (srchBranches == null)
                return Json(new List<ChartModel>());

            var data = new EmployeeStatisticsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage).GetEmployeeStatistics(
                srchBranches, string.Join(",", CurrentUser.UserSections),
                string.Join(",", CurrentUser.UserEmployees), employeeStatusId, period, year, CurrentCountry);
            return Json(data);
        }

        [HttpPost]
        public ActionResult GetExpiryNotificationBranches(List<int> srchBranches,
            int? expiryNotificationId,
            System.DateTime fromDate, System.DateTime toDate,
            int searchType)
        {
            // A missing notification type is treated like a missing branch list, and the chart
            // receives an empty array.
            if (srchBranches == null || expiryNotificationId == null)
                return Json(new List<ChartModel>());

            var search = new ExpiryNotificationSearch
            {
                FromDate = fromDate,
                ToDate = toDate,
                SectionCodes = string.Join(",", CurrentUser.UserSections),
                EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                SrchBranches = srchBranches,
                ExpiryNotificationCode = expiryNotificationId,
                SearchType = searchType
            };
            var repo = new ExpiryNotificationsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage);
            // searchType chooses the query: 1 asks for expired items and 2 for missed ones, and
            // only the missed query also takes the country. Any other value leaves data null,
            // which is handed to Json unchanged instead of an empty list.
            var data = searchType == 1 ? repo.GetExpiryNotificationsExpiredStatistics(search) :
                searchType == 2 ? repo.GetExpiryNotificationsMissedStatistics(search, CurrentCountry) :
                null;

            return Json(data);
        }

        /// <summary>
        /// The lookup actions answer GET requests, and AllowGet is required because MVC refuses a
        /// JSON result on GET otherwise. The browser may reuse each response for 60 seconds, so a
        /// change to a lookup table can take up to a minute to appear. These lookups use
        /// ConnectionString only, not AppConnectionString.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralDivisions()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralDivisions();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralDepartments()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralDepartments();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralSections()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralSections();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralPositions()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralPositions();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralVacationType()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralVacationType();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralLevels()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralLevels();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCentralContracts()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetCentralContracts();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Unlike the lookups above, this action has no OutputCache attribute, so every request
        /// reaches the repository.
        /// </summary>
        public JsonResult GetRelatedRequestId()
        {
            var lookupList = new LookupRepository(ConnectionString, CurrentLanguage).GetRelatedRequestId();
            return Json(lookupList, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
