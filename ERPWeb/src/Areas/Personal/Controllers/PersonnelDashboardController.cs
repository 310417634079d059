/*
 * Supplies the personnel dashboard page with chart data and one approvals grid. Each action builds
 * a search object from request parameters and calls one repository, then returns the list as JSON.
 * Most actions add the current user's section and employee codes as comma lists, which limits
 * results to what the user may see. The penalty-type, department vacation, department penalty and
 * qualification actions send no user scope. Several actions catch every exception and return an
 * empty ChartModel list, so a failing chart gets an empty list instead of an error response.
 */
using BLL.Common;
using BLL.Dashboard.Personnel;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using static ERPWeb.Helper.ExtentionMethods;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class PersonnelDashboardController : BaseController
    {
        #region Views
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(7002))
            {
                return View(UnAuthorized);
            }

            // The view receives the user's location code to use as its starting location.
            ViewBag.LocationCode = CurrentUser.LocationCode;
            return View();
        }
        #endregion

        #region Charts

        #region Actions
        [HttpPost]
        public ActionResult GetExpiryNotificationsStatistics(DateTime fromDate, DateTime toDate, int searchType)
        {
            // SearchType is stored in the search and also picks the repository call below.
            var srch = new ExpiryNotificationSearch
            {
                FromDate = fromDate,
                ToDate = toDate,
                SectionCodes = string.Join(",", CurrentUser.UserSections),
                EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                SearchType = searchType
            };

            var repo = new ExpiryNotificationsRepository(ConnectionString, CurrentLanguage);

            List<ChartModel> lst;

            // Only Missed and Expired produce data, and Missed also receives the current country.
            // Any other searchType returns JSON null.
            switch (searchType)
            {
                case (int)ExpiryNotificationType.Missed:
                    lst = repo.GetExpiryNotificationsMissedStatistics(srch, CurrentCountry);
                    break;
                case (int)ExpiryNotificationType.Expired:
                    lst = repo.GetExpiryNotificationsExpiredStatistics(srch);
                    break;
                default:
                    lst = null;
                    break;
            }

            return Json(lst);
        }

        [HttpPost]
        public ActionResult GetEmployeeStatistics(DateTime fromDate, DateTime toDate, List<string> listDepartmentCodes)
        {
            var repo = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage);

            // The user's scope is joined into comma strings, while the department codes go to the
            // repository as the list received, including null.
            var lst = repo.GetEmployeeStatistics(string.Join(",", CurrentUser.UserSections),
                                                string.Join(",", CurrentUser.UserEmployees),
                                                CurrentCountry, fromDate, toDate, listDepartmentCodes);

            return Json(lst);
        }

        [HttpPost]
        public ActionResult GetEmployeesCities()
        {
            var repo = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage);

            // The scope here is the user's employees and the user's own location; sections are not
            // sent.
            var lst = repo.GetEmployeesCities(string.Join(",", CurrentUser.UserEmployees), CurrentUser.LocationCode);

            return Json(lst);
        }

        [HttpPost]
        public ActionResult GetSelfServiceStatistics(DateTime fromDate, DateTime toDate, bool deptPending, bool deptAccepted, bool deptRefused, bool haveEmployee)
        {
            // The three department status flags and haveEmployee are copied straight into the
            // search, together with the user's code and scope.
            DashboardModelSearch srch = new DashboardModelSearch();
            srch.FromDate = fromDate;
            srch.ToDate = toDate;
            srch.DeptPending = deptPending;
            srch.DeptAccepted = deptAccepted;
            srch.DeptRefused = deptRefused;
            srch.SectionCodes = string.Join(",", CurrentUser.UserSections);
            srch.UserCode = CurrentUser.UserCode;
            srch.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            srch.HaveEmployee = haveEmployee;

            var repo = new SelfServiceRequestsRepository(ConnectionString, CurrentLanguage);

            var lst = repo.GetSelfServiceRequests(srch);

            return Json(lst);
        }
        [HttpPost]
        public ActionResult GetDailyAttandance(DateTime fromAttandanceDate, DateTime toAttandanceDate
                                             ,List<int> srchVacationTypes
                                             ,int? careerLevelCode)
        {
            // Any failure returns an empty chart list and is not logged.
            try
            {
                DailyAttandanceSearch srch = new DailyAttandanceSearch();
                srch.FromAttandanceDate = fromAttandanceDate;
                srch.ToAttandanceDate = toAttandanceDate;
                srch.CareerLevelCode = careerLevelCode;
                // Null vacation types leave VacationTypeCodes unset; a list such as 1 and 4
                // becomes "1,4".
                if (srchVacationTypes != null)
                {
                    srch.VacationTypeCodes = string.Join(",", srchVacationTypes);
                }
                srch.SectionCodes = string.Join(",", CurrentUser.UserSections);
                srch.EmployeeCodes = string.Join(",",CurrentUser.UserEmployees);
                srch.EmployeeCodesFullOption = string.Join(",",CurrentUser.UserEmployeesFullOption);
 
                var repo = new DailyAttandanceRepository(ConnectionString, CurrentLanguage);

                var lst = repo.GetDailyAttandance(srch);

                return Json(lst);
            }
            catch (Exception )
            {
                return Json(new List<ChartModel>());
            }

        }

        [HttpPost]
        public ActionResult GetEmployeeDistributionStatistics(int distributionLevel, int? drillDownFlag, int? fieldCode, string code, byte? locationCode)
        {
            // A null or 0 location both fall back to the current user's location before the byte
            // cast below.
            if (locationCode == null || locationCode == 0)
            {
                locationCode = CurrentUser.LocationCode;
            }

            var repo = new EmployeeDistributionRepository(ConnectionString, CurrentLanguage);

            List<ChartModel> lst;
            // With a drill-down flag, the longer overload also gets the field code (null becomes
            // 0) and the code string. Without the flag, only the level and location are sent.
            if (drillDownFlag != null)
            {
                lst = repo.GetEmployeeDistributionStatistics(string.Join(",", CurrentUser.UserEmployees),
                                                                  distributionLevel, (byte)locationCode, (int)drillDownFlag,
                                                                  fieldCode.GetValueOrDefault(), code);
            }
            else
            {
                lst = repo.GetEmployeeDistributionStatistics(string.Join(",", CurrentUser.UserEmployees),
                                                                 distributionLevel, (byte)locationCode);
            }

            return Json(lst);
        }

        [HttpPost]
        public ActionResult GetEmployeeBirthDate(DateTime fromDate, DateTime toDate)
        {
            DashboardModelSearch srch = new DashboardModelSearch();
            srch.FromDate = fromDate;
            srch.ToDate = toDate;
            srch.SectionCodes = string.Join(",", CurrentUser.UserSections);
            srch.EmployeeCodes = string.Join(",",CurrentUser.UserEmployees);

            var repo = new EmployeeBirthDateRepository(ConnectionString, CurrentLanguage);

            var lst = repo.GetBirthDatesEmpSections(srch);

            return Json(lst);
        }
        #endregion Actions
        #endregion
        #region Grid Actions

        public ActionResult GetSectionsApproval([DataSourceRequest]DataSourceRequest request,
           SectionsApprovalModel search)
        {
            // An empty section filter means every section of the current user.
            if (string.IsNullOrEmpty(search.SectionCode))
            {
                search.SectionCode = string.Join(",", CurrentUser.UserSections);
            }
            else
            {
                // A supplied list is trimmed and kept only where it matches a user section. For
                // example, user sections 3 and 7 with request " 7, 9" give "7". If nothing
                // remains, an empty grid result is returned without calling the repository.
                var allowedSections = CurrentUser.UserSections.Select(s => s.ToString()).ToList();
                search.SectionCode = string.Join(",", search.SectionCode.Split(',')
                    .Select(c => c.Trim())
                    .Where(c => allowedSections.Contains(c)));
                if (string.IsNullOrEmpty(search.SectionCode))
                {
                    return Json(new List<SectionsApprovalModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
            }

            var lst = new SectionsApprovalRepository(ConnectionString, CurrentLanguage).GetSectionsApproval(search);

            return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion Charts
        #region Actions
        [HttpPost]
        public ActionResult GetRequiredDocument()
        {
            // Required-document types are counted within the user's section and employee scope; no
            // date range is sent.
            var search = new DashboardModelSearch();
            search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            search.EmployeeCodes = string.Join(",",CurrentUser.UserEmployees);

            var repo = new RequiredDocumentsRepository(ConnectionString, CurrentLanguage);

            var lst = repo.GetRequiredDocumentsTypes(search);

            return Json(lst);
        }
        [HttpPost]
        public ActionResult Get_AcademicRequestsChartStatistics(DateTime fromDate, DateTime toDate, bool deptPendingAcademic, bool deptAcceptedAcademic, bool deptRefusedAcademic)
        {
            // This follows the self-service chart, with the academic status flags in the same
            // three fields and the same user scope, but it calls GetAcademicRequests.
            DashboardModelSearch srch = new DashboardModelSearch();
            srch.FromDate = fromDate;
            srch.ToDate = toDate;
            srch.DeptPending = deptPendingAcademic;
            srch.DeptAccepted = deptAcceptedAcademic;
            srch.DeptRefused = deptRefusedAcademic;
            srch.SectionCodes = string.Join(",", CurrentUser.UserSections);
            srch.UserCode = CurrentUser.UserCode;
            srch.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            var repo = new SelfServiceRequestsRepository(ConnectionString, CurrentLanguage);

            var lst = repo.GetAcademicRequests(srch);

            return Json(lst);
        }

        [HttpPost]
        public ActionResult GetPenaltyType(DateTime fromPenaltyTypeDate, DateTime toPenaltyTypeDate
                                             , List<int> srchDepartment)
        {
            // No user scope is sent, and any failure returns an empty chart list.
            try
            {
                PenaltiesTypesSearch srch = new PenaltiesTypesSearch();
                srch.FromPenaltyTypeDate = fromPenaltyTypeDate;
                srch.ToPenaltyTypeDate = toPenaltyTypeDate;
                // Null departments leave SrchDepartment unset; otherwise the codes are joined, for
                // example "2,5".
                if (srchDepartment != null)
                {
                    srch.SrchDepartment = string.Join(",", srchDepartment);
                }
                var repo = new DepartmentStatisticsRepository(ConnectionString, CurrentLanguage);

                var lst = repo.GetPenaltyTypeForDepartment(srch);

                return Json(lst);
            }
            catch (Exception )
            {
                return Json(new List<ChartModel>());
            }

        }
        /// <summary>
        /// This action has no HttpPost attribute. Its scope is the user's employees, plus a
        /// location list when one is given.
        /// </summary>
        public ActionResult GetNumberMaleAndFemale(List<string> srchLocations)
        {
            DashboardModelSearch search = new DashboardModelSearch();
         
            var repo = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage);
            search.EmployeeCodes =string.Join(",", CurrentUser.UserEmployees);
            if (srchLocations != null)
            {
                search.SrchLocations = string.Join(",", srchLocations);
            }
            var lst = repo.GetNumberMaleAndFemaleBranch(search);
            
            return Json(lst);
        }
        /// <summary>
        /// The vacation codes are joined only when supplied, no user scope is sent, and failures
        /// give an empty chart list.
        /// </summary>
        [HttpPost]

        public ActionResult GetCountOfDepartmentVaction(DateTime fromDate, DateTime toDate,List<string> VacationTypes)
        {
            try
            {
                DashboardModelSearch srch = new DashboardModelSearch();
                srch.FromDate = fromDate;
                srch.ToDate = toDate;
                if (VacationTypes != null)
                {
                    srch.SrcVacationCode = string.Join(",", VacationTypes);
                }
                var repo = new DepartmentStatisticsRepository(ConnectionString, CurrentLanguage);

                var lst = repo.GetCountOfDepartmentVaction(srch);

                return Json(lst);
            }
            catch (Exception )
            {
                return Json(new List<ChartModel>());
            }

        }

        /// <summary>
        /// The penalty codes are joined only when supplied, no user scope is sent, and failures
        /// give an empty chart list.
        /// </summary>
        [HttpPost]
        public ActionResult GetDepartmentPenaltiesStatistics(DateTime fromDate, DateTime toDate,List<string> penaltyCodes)
        {
            try
            {
                DashboardModelSearch srch = new DashboardModelSearch();
                srch.FromDate = fromDate;
                srch.ToDate = toDate;
                if (penaltyCodes != null)
                {
                    srch.SrcPenaltyCode = string.Join(",", penaltyCodes);
                }
                var repo = new DepartmentStatisticsRepository(ConnectionString, CurrentLanguage);

                var lst = repo.GetDepartmentPenaltiesStatistics(srch);

                return Json(lst);
            }
            catch (Exception )
            {
                return Json(new List<ChartModel>());
            }

        }
         /// <summary>
         /// No parameters and no user scope are sent, and failures give an empty chart list.
         /// </summary>
         [HttpPost]
        public ActionResult GetQualification()
        {
            try
            {

                var repo = new QualificationRepository(ConnectionString, CurrentLanguage);

                var lst = repo.GetCountOfQualification();

                return Json(lst);
            }
            catch (Exception )
            {
                return Json(new List<ChartModel>());
            }

        }

        #endregion
    }
}
