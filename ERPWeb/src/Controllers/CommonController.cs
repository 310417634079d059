/*
 * Answers the browser's AJAX calls for drop-down data, employee pickers, date conversion and
 * stored attachments, returning each answer as JSON or as a file. Most lookup actions do one of
 * three things: build a repository from the base controller's ConnectionString and
 * CurrentLanguage, await one of the injected API services and read its Response, or take a ready
 * list from CommonHelper. The result then goes to Json with GET allowed. Employee actions take the
 * signed-in user's sections, locations and employee lists from CurrentUser, and several reuse
 * per-user employee lists that are held for one to four hours in the process-wide
 * MemoryCache.Default. File actions build a folder path from a record code, a request type and an
 * optional step. They pass that path through EnsureInsideFolder before reading bytes, and on any
 * exception they log it and return empty content.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.Base45;
using Dapper;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.Ajax.Utilities;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;

using HealthInsuranceTypeModel = Models.WorkFlow.HealthInsuranceTypeModel;
using SectionModel = Models.BasicData.SectionModel;
using VacationTypeModel = Models.WorkFlow.VacationTypeModel;

#endregion

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Derives from BaseController, which supplies ConnectionString, AppConnectionString,
    /// CurrentLanguage, CurrentUser, CurrentCountry, ClientCode and the paging converters used by
    /// the grid actions; each action creates its own repositories and does not keep them between
    /// calls.
    /// </summary>
    public class CommonController : BaseController
    {
        /// <summary>
        /// Workflow API client; most async lookups and all of the cached employee lists further
        /// down are loaded through it, always by reading the Response property of the awaited
        /// result.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Administrative-communications API client, used here for confidentiality degrees,
        /// transaction kinds and exceeded durations.
        /// </summary>
        private readonly IApiAdminCommService _adminCommService;
        private readonly IApiPersonalService _apiServicePersonal;

        /// <summary>
        /// All three services come through constructor injection, so the dependency container must
        /// be able to resolve each interface before MVC can create this controller for a request.
        /// </summary>
        public CommonController(IApiWorkFlowService apiWorkFlowService, IApiAdminCommService adminCommService, IApiPersonalService apiServicePersonal)
        {
            _apiWorkFlowService = apiWorkFlowService;
            _adminCommService = adminCommService;
            _apiServicePersonal = apiServicePersonal;
        }

        #region DateManagement

        /// <summary>
        /// Reads the incoming text with the "en" culture so an English-formatted Gregorian date
        /// parses the same way whatever culture the server thread uses, then hands the DateTime to
        /// DateUtilities for the Hijri string; a non-empty value that cannot be parsed makes
        /// DateTime.Parse throw a FormatException.
        /// </summary>
        public JsonResult ConvertGregorainToHijriDate(string date)
        {
            // Null or empty input returns an empty JSON string straight away, so a page that
            // clears one date field gets an empty partner value instead of a parse error.
            if (String.IsNullOrEmpty(date))
            {
                return Json(string.Empty, JsonRequestBehavior.AllowGet);
            }

            string toHijri = DateUtilities.ConvertDateToHijri(DateTime.Parse(date, CultureInfo.GetCultureInfoByIetfLanguageTag("en")));
            return Json(toHijri, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Inverse of the action above: the Hijri text goes unparsed to
        /// DateUtilities.ConvertDateToGregorianJS, and the string it returns is sent back as is,
        /// with the same empty-input shortcut.
        /// </summary>
        public JsonResult ConvertHijriToGregorainDate(string date)
        {
            if (String.IsNullOrEmpty(date))
            {
                return Json(string.Empty, JsonRequestBehavior.AllowGet);
            }

            string toGregorian = DateUtilities.ConvertDateToGregorianJS(date);
            return Json(toGregorian, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region DropDowns

        /// <summary>
        /// Reads a pending message from HttpContext.Cache under the key
        /// "&lt;cacheKey&gt;_&lt;sessionId&gt;", so two browser sessions that poll with the same
        /// cacheKey see separate entries; a missing entry returns JSON null.
        /// </summary>
        public JsonResult ShowNotification(string cacheKey)
        {
            string session = HttpContext.Session.SessionID;
            var result = HttpContext.Cache[cacheKey + "_" + session];
            if (HttpContext.Cache[cacheKey + "_" + session] == null)
            {
                result = null;
            }
            else
            {
                // A stored value of "-99" is left in place, so every later poll returns it again;
                // any other value is removed after this read, which makes it a one-time message.
                // For example, if the cache holds "Saved", the first call returns "Saved" and the
                // second returns null.
                if (result.ToString() != "-99")
                    HttpContext.Cache.Remove(cacheKey + "_" + session);
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This action and the next several return CommonHelper lists without passing any user or
        /// request data, so every user gets the same list for the current request language.
        /// </summary>
        public JsonResult GetBooleanTypes()
        {
            List<LookupModel> Types = CommonHelper.GetBooleanTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetDisclaimerDecisionStatus()
        {
            List<LookupModel> Types = CommonHelper.GetDisclaimerDecisionStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetKillerQuestionStatus()
        {
            List<LookupModel> Types = CommonHelper.GetKillerQuestionStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetResultStatus()
        {
            List<LookupModel> Types = CommonHelper.GetResultStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEvaluationStatus()
        {
            List<LookupModel> Types = CommonHelper.GetEvaluationStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Route name and helper name differ (GetPerioStatus calls GetPeriodStatus), so client
        /// scripts must keep using the action name as spelled here.
        /// </summary>
        public JsonResult GetPerioStatus()
        {
            List<LookupModel> Types = CommonHelper.GetPeriodStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeStatus()
        {
            List<LookupModel> Types = CommonHelper.GetEmployeeStatusType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Calls CommonHelper.GetEmployeeStatus, while GetEmployeeStatus above calls
        /// GetEmployeeStatusType; the action names are crossed relative to the helpers, so check
        /// the helper before switching a page from one to the other.
        /// </summary>
        public JsonResult GetEmployeeStatusActiveOrNot()
        {
            List<LookupModel> Types = CommonHelper.GetEmployeeStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeActiveStatus()
        {
            List<LookupModel> Types = CommonHelper.GetEmployeeActiveStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeType()
        {
            List<LookupModel> Types = CommonHelper.GetEmployeeType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetScholarshipFor()
        {
            List<LookupModel> scholarshipFor = CommonHelper.GetScholarshipFor();
            return Json(scholarshipFor, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// isShortName is forwarded unchanged, so the same action serves both the short and the
        /// full day-name lists depending on the query string.
        /// </summary>
        public JsonResult GetDaysOfWeekNames(bool isShortName)
        {
            List<LookupModel> Names = CommonHelper.GetDayOfWeekName(isShortName);
            return Json(Names, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetExpiryNotificationsType()
        {
            List<LookupModel> Types = CommonHelper.GetExpiryNotificationsType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetDurationTypes()
        {
            List<LookupModel> Types = CommonHelper.GetDurationTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEvaluationStageTypes()
        {
            List<LookupModel> Types = CommonHelper.GetEvaluationStageTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetStagesApplyForJobTypes()
        {
            List<LookupModel> Types = CommonHelper.GetStagesApplyForJobTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidateOfferTypes()
        {
            List<LookupModel> Types = CommonHelper.GetCandidateOfferTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidateHireTypes()
        {
            List<LookupModel> Types = CommonHelper.GetCandidateHireTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Awaits the admin-communications API and serialises only the Response property of its
        /// result.
        /// </summary>
        public async Task<JsonResult> GetConfidentialityDegrees()
        {
            var confidentialityDegreess = (await _adminCommService.GetConfidentialityDegrees()).Response;
            return Json(confidentialityDegreess, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// OutputCache with Location Client lets the browser reuse this JSON for 60 seconds without
        /// calling the server; the repository is asked only for the user-type codes listed in the
        /// array, so adding a type to the drop-down means adding its code there.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetUserTypesAvailable()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var userTypes = new int[] { 10, 11, 12, 13 };
            var list = repository.GetUserTypesAvailable(userTypes);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same 60-second browser cache, but the list comes from SecurityRepository.GetAllUserType
        /// with no code filter.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetUserTypes()
        {
            SecurityRepository repository = new SecurityRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetAllUserType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllUserTypesAndOrg()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetAllUserTypesAndOrg();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same data as GetAllUserTypesAndOrg, with entries whose UserTypeCode is 15 removed in
        /// memory after the repository returns them.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllUserTypesAndOrgWithoutSpecifiedUser()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetAllUserTypesAndOrg().Where(p => p.UserTypeCode != 15).ToList();// الموظف في الطلب
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The repository lookups from here to GetLevelsWithCodes share the 60-second browser
        /// cache; because the cache is keyed by URL, a language change within that window can be
        /// served from the browser's copy.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEducationStatus()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetEducationStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetContracts()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetContracts();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLevels()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            // GetLevels receives CurrentLanguage both through the repository constructor and as an
            // argument.
            var list = repository.GetLevels(CurrentLanguage);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetGrades()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetGrades();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The action name ends in a doubled "s" while the repository method is GetPromotionResons;
        /// routes use the action name exactly as written.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPromotionReasonss()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetPromotionResons();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Client-cached for 60 seconds like the repository lookups, but the grade list is fetched
        /// from the workflow API instead of a local repository.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEmployeeGrade()
        {
            var list = (await _apiWorkFlowService.GetEmployeeGradeLookUp()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same levels as GetLevels, requested with DropDownTextKinds.WithCode so each display text
        /// carries the level code as well as its name.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLevelsWithCodes()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetLevels(CurrentLanguage, DropDownTextKinds.WithCode);
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        #endregion

        /// <summary>
        /// Returns every section SectionRepository holds, with no per-user privilege applied,
        /// unlike GetSectionUsers further down.
        /// </summary>
        public JsonResult GetAllSections()
        {
            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var allSections = repo.GetAllSections();
            return Json(allSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The typed text is passed to the repository, so narrowing happens in the query rather
        /// than in this controller.
        /// </summary>
        public JsonResult GetFilterAllSections(string filter)
        {
            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var allSections = repo.GetFilterAllSections(filter);
            return Json(allSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wraps the single section found by code in a one-element list because a multi-select
        /// widget binds to an array; an empty code returns an empty array without opening a
        /// repository.
        /// </summary>
        public JsonResult GetSectionByCodeForMulSelect(string code)
        {
            if (string.IsNullOrEmpty(code))
                return Json(new List<SectionModel>(), JsonRequestBehavior.AllowGet);

            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var item = repo.GetSectionByCode(code, DropDownTextKinds.WithCode);
            return Json(new List<SectionModel> { item }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the users attached to one section; an empty code returns an empty list without a
        /// query.
        /// </summary>
        public JsonResult GetSectionUsersByCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return Json(new List<SectionModel>(), JsonRequestBehavior.AllowGet);

            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var items = repo.GetSectionUsersByCode(code);
            return Json(items, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sections the current user is privileged to see at his own location, with codes in the
        /// display text; the three empty strings leave the text, division and department arguments
        /// unset.
        /// </summary>
        public JsonResult GetSectionUsers()
        {
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.WithCode, "", "", "");
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same privilege-based section query as GetSectionUsers, with the typed text and optional
        /// division and department codes passed through; the defaults are the same empty strings
        /// GetSectionUsers sends.
        /// </summary>
        public JsonResult GetFilterSectionUsersForMultiSelect(string text, string divisionCode = "", string departmentCode = "")
        {
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.WithCode, text, divisionCode, departmentCode);
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sections belonging to the current user's location, read from SectionRepository rather
        /// than from the per-user section privileges.
        /// </summary>
        public JsonResult GetSectionUsersByLocation()
        {
            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var result = repo.GetSections(CurrentUser.LocationCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the repository's full employee list; no privilege or location filter is applied
        /// here.
        /// </summary>
        public JsonResult GetAllEmployees()
        {
            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = employeeRepo.GetAll();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds one flat summary of an employee for a page: dates formatted dd-MM-yyyy, the
        /// manager's name in the current language, an active or not-active label and the employee
        /// image; the anonymous object's JSON keys are exactly the local variable names listed on
        /// the data line.
        /// </summary>
        public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
        {
            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepo.GetById(employeeCode);
            string manageName = "";
            if (employee != null)
            {
                // A manager name is looked up only when ManagerCode has a positive value and the
                // lookup returns a record; otherwise managerName stays the empty string.
                if (employee.ManagerCode != null && employee.ManagerCode.Value > 0)
                {
                    var mngEmp = employeeRepo.GetEmployeeName(employee.ManagerCode.Value);
                    if (mngEmp != null)
                        manageName = CurrentLanguage == Languages.English ? mngEmp.Name : (mngEmp.Arabic_Name);
                }
            }

            var position = employee.PositionName;
            // GetValueOrDefault turns a missing hiring or contract date into DateTime.MinValue,
            // which formats as "01-01-0001", whereas the contract-expiry and resignation dates
            // become empty strings when absent.
            var hiringDate = employee.HiringDate.GetValueOrDefault().ToString("dd-MM-yyyy");
            var contractExpireDate = !employee.ContractExpireDate.HasValue ? "" : employee.ContractExpireDate.GetValueOrDefault().ToString("dd-MM-yyyy");
            var contractDate = employee.ContractDate.GetValueOrDefault().ToString("dd-MM-yyyy");
            var contractName = employee.ContractName;
            var hiringDateHijri = employee.HiringDateHijri;
            var nationalityName = employee.NationalityName;
            var divisionCode = employee.DivisionCode;
            var contractCode = employee.ContractCode;
            var managerName = manageName;
            var sectionName = employee.SectionName;
            var locationName = employee.LocationName;
            var divisionName = employee.DivisionName;
            var departmentName = employee.DepartmentName;
            var resignationDate = employee.ResignationDate.HasValue ? employee.ResignationDate.GetValueOrDefault().ToString("dd-MM-yyyy") : "";
            // Any Active value other than 1, including null, gets the not-active label from
            // CommonRes; only exactly 1 shows as active.
            var isNotActiveEmployee = (employee.Active == null || employee.Active != 1) ? CommonRes.NotActiveLabel : CommonRes.IsActiveLabel;
            var active = employee.Active;
            // The image comes from the base controller's GetEmployeeImage; this await is the only
            // asynchronous step in the action.
            string img = await GetEmployeeImage(employee.EmployeeCode);
            var data = new { position, hiringDate, contractExpireDate, contractDate, contractName, hiringDateHijri, nationalityName, divisionCode, contractCode, managerName, sectionName, locationName, divisionName, departmentName, resignationDate, isNotActiveEmployee, active, img };

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Variant of GetEmployeeInfo that formats dates with slashes and adds total salary plus
        /// the salary band of the employee's position from PositionRepository.
        /// </summary>
        public JsonResult GetEmployeeInfoWithNames(int employeeCode)
        {
            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepo.GetById(employeeCode);
            string manageName = "";
            // The manager's record is fetched by GetEmployeeName on either branch of the language
            // test, and the Name or Arabic_Name field is chosen by CurrentLanguage.
            if (employee.ManagerCode != null && employee.ManagerCode.GetValueOrDefault() > 0)
            {
                manageName = CurrentLanguage == Languages.English ? employeeRepo.GetEmployeeName(employee.ManagerCode.GetValueOrDefault()).Name : employeeRepo.GetEmployeeName(employee.ManagerCode.GetValueOrDefault()).Arabic_Name;
            }
            PositionRepository positionsRepo = new PositionRepository(ConnectionString, CurrentLanguage);
            var position = positionsRepo.GetById(employee.PositionCode);
            // middleSalary is the midpoint of the position band rounded to two decimals; for
            // example, a minimum of 3000 and a maximum of 4500 give (4500 + 3000) / 2 = 3750.
            var data = new
            {
                position = employee.PositionName,
                hiringDate = employee.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                contractExpireDate = employee.ContractExpireDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                hiringDateHijri = employee.HiringDateHijri,
                nationalityName = employee.NationalityName,
                divisionCode = employee.DivisionCode,
                divisionName = employee.DivisionName,
                departmentName = employee.DepartmentName,
                sectionName = employee.SectionName,
                totalSalary = employee.TotalSalary,
                managerName = manageName,
                minSalary = position.MinimumSalary,
                maxSalary = position.MaximumSalary,
                middleSalary = Math.Round(((position.MaximumSalary + position.MinimumSalary) / 2), 2)
            };

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Short employee card from a nationality-specific repository query: position, Gregorian
        /// and Hijri hiring dates and nationality, with a null or empty position name sent as "".
        /// </summary>
        public JsonResult GetEmpInfoBasedOnNationality(int employeeCode)
        {
            var employee = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmpInfoBasedOnNationality(employeeCode);
            var data = new
            {
                position = !string.IsNullOrEmpty(employee.PositionName) ? employee.PositionName : "",
                hiringDate = employee.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                hiringDateHijri = employee.HiringDateHijri,
                nationalityName = employee.NationalityName,
            };

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same location-scoped section list as GetSectionUsersByLocation, narrowed by the filter
        /// text in the repository.
        /// </summary>
        public JsonResult GetSectionUsersByLocationFilter(string filter)
        {
            SectionRepository repo = new SectionRepository(ConnectionString, CurrentLanguage);
            var result = repo.GetSectionsFilter(CurrentUser.LocationCode, filter);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns one employee for a picker, defaulting to the caller's own employee. The target
        /// must be the caller or appear in CurrentUser.UserEmployees, and for anyone other than the
        /// caller CheckEmployeePrivilageRequest must also pass. Every refusal returns an empty list
        /// instead of an error, so the page shows an empty picker.
        /// </summary>
        public JsonResult GetCurrentEmployee(int? employeeCode)
        {
            var currentEmpCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            // A positive requested code replaces the default; null, zero or a negative value keep
            // the caller's own employee code.
            if (employeeCode != null && employeeCode.GetValueOrDefault() > 0)
                currentEmpCode = employeeCode.GetValueOrDefault();

            if (!CurrentUser.UserEmployees.Contains(currentEmpCode) && currentEmpCode != CurrentUser.EmployeeCode)
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);

            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // عدم إطلاع الموظف العادي على بيانات زملائه
            if (currentEmpCode != CurrentUser.EmployeeCode.GetValueOrDefault() && !repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, currentEmpCode, CurrentUser.UserEmployees, CurrentCountry, true))
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }

            var employees = repo.GetCurrentEmployees(currentEmpCode);
            // isFinancial is set on the returned rows when the code sent in the request is in
            // UserEmployeesFullOption; when no code was sent, the test is made with 0.
            if (CurrentUser.UserEmployeesFullOption.Contains(employeeCode.GetValueOrDefault()))
            {
                employees.ForEach(p => p.isFinancial = true);
            }
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses the same privilege check as GetCurrentEmployee but has no fallback to the caller:
        /// without a positive employeeCode the answer is an empty list.
        /// </summary>
        public JsonResult GetEmployeeRequest(int? employeeCode)
        {
            if (employeeCode != null && employeeCode.GetValueOrDefault() > 0)
            {
                // عدم تحديد  موظف لايتبعه
                EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                if (!repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, employeeCode.GetValueOrDefault(), CurrentUser.UserEmployees, CurrentCountry, true))
                {
                    return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
                }

                var employees = repo.GetCurrentEmployees(employeeCode.GetValueOrDefault());
                return Json(employees, JsonRequestBehavior.AllowGet);
            }

            return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the employees linked to a user code, defaulting to the current user's code, and
        /// returns them only if each one passes the privilege check. A single failing employee
        /// empties the whole answer. The repository is queried twice, once for the check and once
        /// for the result.
        /// </summary>
        public JsonResult GetCurrentUser(int? userCode)
        {
            int currentEmpCode = CurrentUser.UserCode;
            if (userCode != null && userCode.GetValueOrDefault() > 0)
                currentEmpCode = userCode.GetValueOrDefault();

            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // عدم إطلاع الموظف العادي على بيانات زملائه
            if (repo.GetCurrentUser(currentEmpCode).Any(e => !repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, e.EmployeeCode, CurrentUser.UserEmployees, CurrentCountry, true)))
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }
            var employees = repo.GetCurrentUser(currentEmpCode);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike GetCurrentUser, no privilege check runs here: a positive code loads that user
        /// through SecurityUserRepository, and anything else returns an empty list.
        /// </summary>
        public JsonResult GetUserByCode(int? userCode)
        {
            if (userCode != null && userCode.GetValueOrDefault() > 0)
            {
                var userRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                var userList = userRepo.GetCurrentUser(userCode.GetValueOrDefault());
                return Json(userList, JsonRequestBehavior.AllowGet);
            }

            return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Lists employees who may act as guarantor for the given employee, or for the caller when
        /// none is given. The repository returns one organisational code for that employee, based
        /// on the WFGuarantor configuration value. The same configuration value then decides which
        /// filter list that code goes into, or switches the search to the employee's locations.
        /// </summary>
        public JsonResult GetEmployeesGuarantor(int? employeeCode, int? guarantorCode)
        {
            var srch = new EmployeeSearch(true)
            {
                EmpCode = employeeCode ?? CurrentUser.EmployeeCode,
                LocationCode = CurrentUser.LocationCode
            };

            // تحديد الضامن  - موظف أو مدير أو رئيس قسم
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            string guarantorWho = CommonHelper.GetConfigParameter("WFGuarantor").ConfigValue;
            // Convert.ToByte throws for a configuration value that is not a whole number from 0 to
            // 255, so a bad WFGuarantor setting fails the request before any employee search runs.
            var employeeGuarantor = empRepo.GetEmpInfoByWFGuarantor(srch.EmpCode, Convert.ToByte(guarantorWho));
            // The three lists are created empty first, so they exist on the search object even
            // when the configured value matches none of the branches below.
            srch.DivisionCode = new List<string>();
            srch.DepartmentCode = new List<string>();
            srch.SectionCode = new List<string>();
            bool isAdminForMultiLocation = false;
            // Only one list receives the code: the value 56 adds it to the division filter, 57 to
            // the department filter and 58 to the section filter.
            if (Convert.ToByte(guarantorWho) == 56)
            {
                srch.DivisionCode.Add(employeeGuarantor);
            }
            else if (Convert.ToByte(guarantorWho) == 57)
            {
                srch.DepartmentCode.Add(employeeGuarantor);
            }
            else if (Convert.ToByte(guarantorWho) == 58)
            {
                srch.SectionCode.Add(employeeGuarantor);
            }
            else if (Convert.ToByte(guarantorWho) == 67)
            {
                // For the value 67, the search gets the employee's locations from GetEmpLocations
                // instead of a unit code, and the repository is told to search across several
                // locations.
                srch.SrchUserLocations = new List<byte>();
                isAdminForMultiLocation = true;
                List<byte> userLocations = empRepo.GetEmpLocations(srch.EmpCode.GetValueOrDefault(), srch.LocationCode.GetValueOrDefault());
                srch.SrchUserLocations.AddRange(userLocations);
            }

            var employees = empRepo.GetEmployeesGuarantor(srch, CurrentCountry, isAdminForMultiLocation);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetEmployeesBySection(string section)
        {
            // With a section given, the search is limited to that section and EmpCode is null.
            // Without one, the search covers all of the caller's sections and also carries the
            // caller's own employee code. Locations come from every location in
            // CurrentUser.UserLocations.
            EmployeeSearch srch = new EmployeeSearch(true);
            srch.SectionCode = !string.IsNullOrEmpty(section) ? (new List<string>() { section }) : CurrentUser.UserSections;
            srch.EmpCode = !string.IsNullOrEmpty(section) ? (int?)null : CurrentUser.EmployeeCode;
            srch.UserEmployees = CurrentUser.UserEmployees;
            srch.LocationCode = CurrentUser.LocationCode;
            srch.SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList();
            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // عدم إطلاع الموظف العادي على بيانات زملائه
            if (!repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, CurrentUser.EmployeeCode.GetValueOrDefault(), CurrentUser.UserEmployees, CurrentCountry, true))
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }

            var employees = repo.GetEmployees(srch, CurrentCountry);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        // يجلب جميع الموظفين المسموح لهم من الأقسام التي له صلاحية عليها
        public JsonResult GetEmployeesBySectionX(string section)
        {
            // Builds the same section search as GetEmployeesBySection, but with the parameterless
            // EmployeeSearch constructor, without the user-location list and without the privilege
            // check, before calling GetEmployeesBySection in the repository.
            EmployeeSearch srch = new EmployeeSearch();
            srch.SectionCode = !string.IsNullOrEmpty(section) ? (new List<string>() { section }) : CurrentUser.UserSections;
            srch.EmpCode = !string.IsNullOrEmpty(section) ? (int?)null : CurrentUser.EmployeeCode;
            srch.UserEmployees = CurrentUser.UserEmployees;
            srch.LocationCode = CurrentUser.LocationCode;
            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = repo.GetEmployeesBySection(srch);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Takes a comma-separated list such as "S1,S2", which Split turns into two section codes;
        /// an empty string falls back to the user's sections. EmpCode is null here in both cases,
        /// so only the section, user-employee and location limits narrow the search.
        /// </summary>
        public JsonResult GetEmployeesBySectionLst(string sectionCodes)
        {
            EmployeeSearch srch = new EmployeeSearch(true);
            srch.SectionCode = string.IsNullOrEmpty(sectionCodes) ? CurrentUser.UserSections : sectionCodes.Split(',').ToList();
            srch.EmpCode = null;
            srch.UserEmployees = CurrentUser.UserEmployees;
            srch.LocationCode = CurrentUser.LocationCode;
            srch.SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList();
            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // عدم إطلاع الموظف العادي على بيانات زملائه
            if (!repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, CurrentUser.EmployeeCode.GetValueOrDefault(), CurrentUser.UserEmployees, CurrentCountry, true))
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }

            var employees = repo.GetEmployees(srch, CurrentCountry);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeesByCandidacySetup(string section, int candidacySetupCode)
        {
            // Reads the candidacy setup first and then its candidacy type, because the type record
            // is passed together with the section search to EmployeeCandidacyRepository to pick
            // eligible employees.
            CandidacySetupRepository candidacyRepo = new CandidacySetupRepository(ConnectionString, CurrentLanguage);

            CandidacyTypeRepository candidacyTypeRepo = new CandidacyTypeRepository(ConnectionString, CurrentLanguage);

            var candidacySetup = candidacyRepo.GetById(candidacySetupCode);
            var candidacyType = candidacyTypeRepo.GetById(candidacySetup.CandidacyTypeCode);

            EmployeeSearch srch = new EmployeeSearch(true);
            srch.SectionCode = !string.IsNullOrEmpty(section) ? (new List<string>() { section }) : CurrentUser.UserSections;
            srch.EmpCode = !string.IsNullOrEmpty(section) ? (int?)null : CurrentUser.EmployeeCode;
            srch.UserEmployees = CurrentUser.UserEmployees;
            srch.LocationCode = CurrentUser.LocationCode;

            var repo = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);
            var employees = repo.GetEmployeeForCandidacy(srch, candidacyType, candidacySetupCode, section, CurrentCountry);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Model binding fills sections from repeated query values; null or an empty list falls
        /// back to CurrentUser.UserSections, and EmpCode is the caller's own code in both cases.
        /// </summary>
        public JsonResult GetEmployeesBySections(List<string> sections)
        {
            var srch = new EmployeeSearch(true)
            {
                SectionCode = sections != null && sections.Any() ? sections : CurrentUser.UserSections,
                EmpCode = CurrentUser.EmployeeCode,
                UserEmployees = CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode,
                SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList()
            };

            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // عدم إطلاع الموظف العادي على بيانات زملائه
            if (!repo.CheckEmployeePrivilageRequest(CurrentUser.UserCode, CurrentUser.EmployeeCode.GetValueOrDefault(), CurrentUser.UserEmployees, CurrentCountry, true))
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }

            var employees = repo.GetEmployees(srch, CurrentCountry);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns whatever the repository holds for the section code, with no privilege check and
        /// no user or location limits.
        /// </summary>
        public JsonResult GetEmployeesBySectionCode(string sectionCode)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = repo.GetEmployeesBySectionCode(sectionCode);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The only section search here that copies UserEmployeesFullOption onto the EmployeeSearch
        /// before calling GetEmployeesBySearch.
        /// </summary>
        public JsonResult GetEmployeesBySectionAndSecLevel(string section)
        {
            EmployeeSearch srch = new EmployeeSearch(true);
            srch.SectionCode = !string.IsNullOrEmpty(section) ? (new List<string>() { section }) : CurrentUser.UserSections;
            srch.EmpCode = !string.IsNullOrEmpty(section) ? (int?)null : CurrentUser.EmployeeCode;
            srch.UserEmployees = CurrentUser.UserEmployees;
            srch.UserEmployeesFullOption = CurrentUser.UserEmployeesFullOption;
            srch.LocationCode = CurrentUser.LocationCode;
            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = repo.GetEmployeesBySearch(srch, CurrentCountry);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// No Location is set, so the attribute's default location applies, which lets the server
        /// and proxies cache the response for 60 seconds as well as the browser.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetYearsToCurrent(bool isDescending = false)
        {
            List<LookupModel> Years = CommonHelper.GetYearsToCurrent(isDescending);
            return Json(Years, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Browser-cached year list; GetYearIfWorkBySeason below returns this same list when season
        /// mode is off.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetYears()
        {
            List<LookupModel> Years = CommonHelper.GetYears();
            return Json(Years, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetYearIfWorkBySeason()
        {
            // WorkBySeason is parsed with Convert.ToBoolean, so it must read "True" or "False" in
            // any letter case; other text throws a FormatException.
            bool IsWorkBySeason = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkBySeason").ConfigValue);
            List<LookupModel> Years = !IsWorkBySeason ? CommonHelper.GetYears() : CommonHelper.GetYearForWorkBySeason();
            return Json(Years, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetBirthYears()
        {
            List<LookupModel> Years = CommonHelper.GetBirthYears();
            return Json(Years, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Keeps the years whose LookupCode is at least minYearReturn, so asking with a given year
        /// returns that year and every later one from CommonHelper.GetYears.
        /// </summary>
        public JsonResult GetYearsWithFilter(int minYearReturn)
        {
            var Years = CommonHelper.GetYears().Where(p => p.LookupCode >= minYearReturn);
            return Json(Years, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetExpiryNotificationsSearchTypes()
        {
            var Types = CommonHelper.GetExpiryNotificationsSearchType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetMonths()
        {
            var Months = CommonHelper.GetMonths();
            return Json(Months, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSeasonsYear()
        {
            var Seasons = CommonHelper.GetSeasonsYear();
            return Json(Seasons, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetHoursDay()
        {
            var HoursDay = CommonHelper.GetHoursDay();
            return Json(HoursDay, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The actions from here to GetTimeType pass a CommonHelper list straight through; none
        /// carries OutputCache, so each call reaches the helper again.
        /// </summary>
        public JsonResult GetRequstTypes()
        {
            var HoursDay = CommonHelper.GetRequestType();
            return Json(HoursDay, JsonRequestBehavior.AllowGet);
        }

        public JsonResult LoanDependOnTypes()
        {
            var Types = CommonHelper.GetLoanDependOnType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetLoanPercentFromSalaryType()
        {
            var Types = CommonHelper.GetLoanPercentFromSalaryType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetGroupByTypes()
        {
            var Types = CommonHelper.GetGroupByTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetLoanType()
        {
            var Types = CommonHelper.GetLoanType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetAnnualMonthly()
        {
            var Types = CommonHelper.GetAnnualMonthly();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetPayway()
        {
            var Types = CommonHelper.GetPayway();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetApprovalTypes()
        {
            var Types = CommonHelper.GetApprovalTypes();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetTimeType()
        {
            var Types = CommonHelper.GetTimeType();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationTypesNotMultiSelect()
        {
            var data = (await _apiWorkFlowService.GetVacationTypesNotMultiSelect()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Appends one entry built in code, with VacationCode 0, after the vacation types returned
        /// by the API, so the JSON list offers attendance alongside the real vacation types. The
        /// browser caches the finished list for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationTypesAttendance()
        {
            // null is passed as the only argument to the API call, and
            // GetVacationTypeNotClosedDisplayinMovements below is called the same way.
            var data = (await _apiWorkFlowService.GetVacationTypesAttendance(null)).Response;
            var vacationAttendance = new VacationTypeModel
            {
                VacationCode = 0,
                Name = "Attandance",
                Arabic_Name = "الحضور",
                MYColor = "0",
                Abbreviation = "P"
            };
            data.Add(vacationAttendance);
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationTypeNotClosedDisplayinMovements()
        {
            var data = (await _apiWorkFlowService.GetVacationTypeNotClosedDisplayinMovements(null)).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Permission types are read through LookupRepository from the payroll configuration, not
        /// from the workflow API used by GetPermissionTypes.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPermissionTypesByPayrollConfig()
        {
            var permissionsTypes = new LookupRepository(ConnectionString, CurrentLanguage).GetPermissionTypesFromPayroll();
            return Json(permissionsTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCities()
        {
            var cities = new LookupRepository(ConnectionString, CurrentLanguage).GetCities();
            return Json(cities, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// haveDifferentTrack defaults to false and is forwarded to the API; because the browser
        /// cache is keyed by URL, the true and false answers are cached separately.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPermissionTypes(bool haveDifferentTrack = false)
        {
            var data = (await _apiWorkFlowService.GetPermissionTypesHaveDifferentTrack(haveDifferentTrack)).Response;

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPermissionStatuses()
        {
            var data = (await _apiWorkFlowService.GetPermissionStatuses()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTransactionKinds()
        {
            var data = (await _adminCommService.GetTransactionKinds()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The pending-on kinds come from CommonHelper and are not cached, unlike the
        /// repository-backed lists around it.
        /// </summary>
        public JsonResult GetPendingOn()
        {
            var Types = CommonHelper.GetPendingOnKinds();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetBank()
        {
            var banks = new LookupRepository(ConnectionString, CurrentLanguage).GetBanks();
            return Json(banks, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetMaritalStatus()
        {
            var maritalStatus = new LookupRepository(ConnectionString, CurrentLanguage).GetMaritalStatus();
            return Json(maritalStatus, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetMilitary()
        {
            var military = new LookupRepository(ConnectionString, CurrentLanguage).GetMilitary();
            return Json(military, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Nationalities as plain names; GetNationalityWithCodes below asks for the variant whose
        /// entries include codes.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetNationality()
        {
            var nationalities = new LookupRepository(ConnectionString, CurrentLanguage).GetNationality();
            return Json(nationalities, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Countries come from CountryRepository, not LookupRepository, and share the 60-second
        /// browser cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCountries()
        {
            var countrie = new CountryRepository(ConnectionString, CurrentLanguage).GetCountries();
            return Json(countrie, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetNationalityWithCodes()
        {
            var nationalities = new LookupRepository(ConnectionString, CurrentLanguage).GetNationalityWithCodes();
            return Json(nationalities, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReligion()
        {
            var religion = new LookupRepository(ConnectionString, CurrentLanguage).GetReligion();
            return Json(religion, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// countryId may be null and is forwarded as received; the browser caches one answer per
        /// countryId because each id makes a different URL.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCitiesByCountry(int? countryId)
        {
            var cities = new CityRepository(ConnectionString, CurrentLanguage).GetCitiesByCountry(countryId);
            return Json(cities, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Airline companies, airlines and air-ticket conditions below all come from the workflow
        /// API and share the 60-second browser cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAirlinesCompanies()
        {
            var airLine = (await _apiWorkFlowService.GetAirlinesCompanies()).Response;
            return Json(airLine, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAirlines()
        {
            var airLines = (await _apiWorkFlowService.GetAirlines()).Response;
            return Json(airLines, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAirTicketConditions()
        {
            var airTicketConditions = (await _apiWorkFlowService.GetAirTicketConditions()).Response;
            return Json(airTicketConditions, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetGeneralTypes()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetGeneralTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHRStatuses()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetHRStatuses();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Direction types are built by CommonHelper and are not cached.
        /// </summary>
        public JsonResult GetDirectionTypes()
        {
            var list = CommonHelper.GetDirectionTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCurriences()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetCurriences();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetVacationCalculationWays()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetVacationCalculationWays();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPassportIdType()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetPassportIdType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetInsuranceTypes()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetInsuranceTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetInsurers()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetInsurers();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetInsuranceWithCodes()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetInsuranceWithCodes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetResignationReasons()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetResignationReasons();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSetupType()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetSetUpType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The next four actions return CommonHelper lists used by configuration and reminder
        /// screens, without caching.
        /// </summary>
        public JsonResult GetParameterTypes()
        {
            var list = CommonHelper.GetParameterTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetDistributionLevels()
        {
            var list = CommonHelper.GetDistributionLevels();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetTransactionReminderTimer()
        {
            var list = CommonHelper.GetTransactionReminderTimer();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCalculationOfReminderDuration()
        {
            var list = CommonHelper.GetCalculationOfReminderDuration();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// templateTypeCode may be null and is forwarded unchanged, so the helper alone decides
        /// which subject items to offer for each template type.
        /// </summary>
        public JsonResult GetSubjectAppendItems(int? templateTypeCode)
        {
            var list = CommonHelper.GetSubjectAppendItems(templateTypeCode);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetTrainingCourses()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetTrainingCourses();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetNotificationSortItems()
        {
            var list = CommonHelper.GetNotificationSortItems();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetFieldsDataSource()
        {
            var list = CommonHelper.GetFieldsDataSource();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Overtime event types and instead-time-sign values come from the workflow API with the
        /// usual 60-second browser cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetOvertimeEventTypes()
        {
            var data = (await _apiWorkFlowService.GetOvertimeEventTypes()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInsteadTimeSign()
        {
            var data = (await _apiWorkFlowService.GetInsteadTimeSignLookUp()).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetReadingStatuses()
        {
            var list = CommonHelper.GetReadingStatuses();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeOverTimeRequestType()
        {
            var list = CommonHelper.GetEmployeeOverTimeRequestType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetFoldersSortItems()
        {
            var list = CommonHelper.GetFoldersSortItems();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSignatureTurns()
        {
            // Convert.ToInt32 throws if WFUsersChangeRefusedRequests is not numeric; the value is
            // compared with the caller's user code below.
            int wfUsersChangeRefusedRequestsUser = Convert.ToInt32(CommonHelper.GetConfigParameter("WFUsersChangeRefusedRequests").ConfigValue);
            // The helper receives true when the caller is flagged IsDALTATO or when the caller's
            // user code equals the configured value; otherwise it receives false.
            var list = CommonHelper.GetSignatureTurns(CurrentUser.IsDALTATO || CurrentUser.UserCode == wfUsersChangeRefusedRequestsUser);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetServiceChargeRatesTypes()
        {
            var list = CommonHelper.GetServiceChargeRatesTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeSalaryStatisticsTypes()
        {
            var list = CommonHelper.GetEmployeeSalaryStatisticsTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReferenceStatus()
        {
            var list = CommonHelper.GetReferenceStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetOperator()
        {
            var list = CommonHelper.GetOperator();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Exceeded durations come from the admin-communications API and are not cached.
        /// </summary>
        public async Task<JsonResult> GetExceededDurations()
        {
            var list = (await _adminCommService.GetExceededDurations()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPartShift()
        {
            var list = (await _apiWorkFlowService.GetPartShiftLookUp()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Counts the months between two month/year pairs, counting both ends. For example, month
        /// 11 of year Y to month 2 of year Y+1 gives 1 * 12 + 2 - 11 + 1 = 4, and the same month
        /// and year give 1. Any missing part returns 0.
        /// </summary>
        public JsonResult GetCountMonthFromDateToAnother(int? fromMonth, int? fromYear, int? toMonth, int? toYear)
        {
            int? countMonth;
            if (toMonth == null || fromMonth == null || toYear == null || fromYear == null)
                return Json(0, JsonRequestBehavior.AllowGet);

            // A start year after the end year returns 0, so the formula below never produces a
            // negative count.
            if (fromYear.GetValueOrDefault() > toYear.GetValueOrDefault())
                return Json(0, JsonRequestBehavior.AllowGet);

            // Within the same year, a start month after the end month also returns 0.
            if (fromYear.GetValueOrDefault() == toYear.GetValueOrDefault() && fromMonth.GetValueOrDefault() > toMonth.GetValueOrDefault())
                return Json(0, JsonRequestBehavior.AllowGet);

            countMonth = (toYear - fromYear) * (12) + toMonth - fromMonth + 1;
            return Json(countMonth, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The budget helpers from here to GetCalculatedByType are plain CommonHelper lists without
        /// caching.
        /// </summary>
        public JsonResult GetBudgetItemCalculationMethod()
        {
            var list = CommonHelper.GetBudgetItemCalculationMethod();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBudgetItemCompareType()
        {
            var list = CommonHelper.GetBudgetItemCompareType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCostEntryType()
        {
            var list = CommonHelper.GetCostEntryType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBudgetItemEffectType()
        {
            var list = CommonHelper.GetBudgetItemEffectType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetBudgetItemCalculationDateType()
        {
            var list = CommonHelper.GetBudgetItemCalculationDateType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBudgetDashboardCompareType()
        {
            var list = CommonHelper.GetBudgetDashboardCompareType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCalculatedByType()
        {
            var list = CommonHelper.GetCalculatedByType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Band-salary lists are read through EmployeeRepository; the WithoutFilter and Deductions
        /// variants below call separate repository methods.
        /// </summary>
        public JsonResult GetAllBandSalary()
        {
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var list = empRepo.GetAllBandSalary();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllBandSalaryWithoutFilter()
        {
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var list = empRepo.GetAllBandSalaryWithoutFilter();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllDeductionsBandSalary()
        {
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var list = empRepo.GetAllDeductionsBandSalary();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Runs fixed SQL through DapperDataLayer, where the column aliases decide which
        /// LookUpModel properties are filled; renaming an alias leaves that property at its default
        /// value.
        /// </summary>
        public JsonResult GetCostCenter()
        {
            string strSql = "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter";
            var list = DapperDataLayer.Query<global::Models.WorkFlow.LookUpModel>(ConnectionString, strSql).ToList();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The coded cost-center list comes from the workflow API, while GetCostCenter above
        /// queries the table directly.
        /// </summary>
        public async Task<JsonResult> GetCostCenterWithCode()
        {
            var list = (await _apiWorkFlowService.GetCostCenterWithCode()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetRelativeTypes()
        {
            var list = (await _apiWorkFlowService.GetRelativeTypes()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetShiftTypesAttendance()
        {
            var list = (await _apiWorkFlowService.GetShiftTypesAttendance()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetJobTypes()
        {
            var list = (await _apiWorkFlowService.GetJobTypes()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// An empty argument returns all band salaries. Otherwise a string such as "1,4,9" becomes
        /// the list [1, 4, 9] of compare-type items to exclude. int.Parse throws on any piece that
        /// is not a number, including the empty piece left by a trailing comma.
        /// </summary>
        public JsonResult GetBandSalaryForBudget(string compareTypeItemsExclude)
        {
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            if (string.IsNullOrEmpty(compareTypeItemsExclude))
            {
                var tem = empRepo.GetAllBandSalary();
                return Json(tem, JsonRequestBehavior.AllowGet);
            }

            List<int> compareTypeItemsExcludelist = compareTypeItemsExclude.Split(',').Select(int.Parse).ToList();
            var list = empRepo.GetBandSalaryForBudget(compareTypeItemsExcludelist);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllowanceType()
        {
            var list = CommonHelper.GetAllowanceType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetOverTimeAllowanceType()
        {
            // WF_WorkingByAllowanceTypeMoneyAndBalance must hold "True" or "False"; its value is
            // passed to the helper to choose which allowance types are offered.
            bool isWorkOnMoneyAndBalance = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);

            var list = CommonHelper.GetOverTimeAllowanceType(isWorkOnMoneyAndBalance);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetOvertimeDependOnType()
        {
            // WFOvertimeDependOnVacation is read as a Boolean; when it is false, the option whose
            // LookupCode is 1 is removed from the helper's list before it is returned.
            bool IsVacationEffectiveInOffDay = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOvertimeDependOnVacation").ConfigValue);

            var list = CommonHelper.GetOvertimeDependOnType();

            if (!IsVacationEffectiveInOffDay)
                list = list.Where(p => p.LookupCode != 1).ToList();

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Keeps the whole API result and serialises only its Response property.
        /// </summary>
        public async Task<JsonResult> GetCompensationReqForADayOfRestDependOnType()
        {
            var result = await _apiWorkFlowService.GetCompensationReqForADayOfRestDependOn();
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetWorkingHourExchange()
        {
            var list = CommonHelper.GetWorkingHourExchange();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The action name is the same as the helper method it calls, LoanCategoryType, without the
        /// usual Get prefix.
        /// </summary>
        public JsonResult LoanCategoryType()
        {
            var list = CommonHelper.LoanCategoryType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetFinancialPaymentTypeRelated()
        {
            var list = CommonHelper.GetFinancialPaymentTypeRelated();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCostCenterRelated()
        {
            var list = CommonHelper.GetCostCenterRelated();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetAuthorityType()
        {
            var list = CommonHelper.GetAuthorityType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetVacationType()
        {
            var list = CommonHelper.GetVacationType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetApprovalTypesForRequest()
        {
            var list = CommonHelper.GetApprovalTypesForRequest();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetMaxRequestCountType()
        {
            var list = CommonHelper.GetMaxRequestCountType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBonusType()
        {
            var list = CommonHelper.GetBonusType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSectionStatus()
        {
            var list = CommonHelper.GetSectionStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetLawType()
        {
            var list = CommonHelper.GetLawType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Browser caching is 300 seconds here instead of the 60 used elsewhere; the list comes
        /// from the helper variant whose name says it is based on zero.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetGender()
        {
            var list = CommonHelper.GetGenderBasedOnZero();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetLanguage()
        {
            var list = CommonHelper.GetLanguage();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetcategoryTypeForConfigParameter()
        {
            var list = CommonHelper.GetCategoryType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Consolidated-report lists come from LookupRepository; the AllBranchs variant below calls
        /// a separate repository method.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetConsolidatedReport()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetConsolidatedReport();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetConsolidatedReportForAllBranchs()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetConsolidatedReportForAllBranchs();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetUserTypesNotification()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            // The repository is asked only for the user-type codes in this array, so changing
            // which types can receive notifications means editing this list.
            var userTypes = new int[] { 1, 2, 10, 11, 12, 13, 16, 17, 18 };
            var list = repository.GetUserTypesNotification(userTypes);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// When either date is missing, an empty list is returned; otherwise CommonHelper builds
        /// the year-month entries for the range.
        /// </summary>
        public JsonResult GetYearMonths(DateTime? fromDate, DateTime? toDate)
        {
            var list = new List<LookupModel>();
            if (fromDate == null || toDate == null)
                return Json(list, JsonRequestBehavior.AllowGet);

            var yearMonths = CommonHelper.GetYearMonths(fromDate.GetValueOrDefault(), toDate.GetValueOrDefault());
            return Json(yearMonths, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same null handling as GetYearMonths, delegating to the helper's next-year-months
        /// variant.
        /// </summary>
        public JsonResult GetNextYearMonths(DateTime? fromDate, DateTime? toDate)
        {
            var list = new List<LookupModel>();
            if (fromDate == null || toDate == null)
                return Json(list, JsonRequestBehavior.AllowGet);

            var yearMonths = CommonHelper.GetNextYearMonths(fromDate.GetValueOrDefault(), toDate.GetValueOrDefault());
            return Json(yearMonths, JsonRequestBehavior.AllowGet);
        }


        /*عرض داخل الهيكل التنظيمي*/
        public JsonResult GetViewInOrganisationChart()
        {
            var list = CommonHelper.GetViewInOrganisationChart();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// الموظفين الأجانب
        /// </summary>
        /// <returns></returns>
        public async Task<JsonResult> GetIsHiredForeignerUser()
        {
            // Combines foreign users from LookupRepository with those from approved job offers. It
            // then removes any user already referenced by a WF_NewHireRequest row whose
            // DepartmentApproval is 0 or 1, and keeps one entry per ForeignerUserCode.
            var repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var isHired = repository.GetIsHiredForeignerUser(CurrentUser.UserCode);

            var approvedJobOffers = (await _apiWorkFlowService.GetForeignerUsersByApprovedJobOffers()).Response;

            // generate new instnace of list that contains isHired 
            var foreigners = new List<ForeignerUserModel>();
            // The repository list is added first and the API list second, so the DistinctBy below
            // sees repository entries before API entries with the same code.
            foreigners.AddRange(isHired);
            foreigners.AddRange(approvedJobOffers);

            // Reads only ForeignerUserCode values from open new-hire requests; each candidate is
            // then checked against this list with a linear Contains.
            var foreignersThatHaveNewHireRequest = DapperDataLayer.Query<int>(ConnectionString, @"select ForeignerUserCode from WF_NewHireRequest where  DepartmentApproval  in (1,0) and ForeignerUserCode is Not Null").ToList();

            // DistinctBy on ForeignerUserCode collapses a user who appears in both sources into a
            // single entry.
            return Json(foreigners.Where(r=> !foreignersThatHaveNewHireRequest.Contains(r.ForeignerUserCode.Value)).
                DistinctBy(r => r.ForeignerUserCode), JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBeneficiaryType()
        {
            var list = CommonHelper.GetBeneficiaryType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCardLanguage()
        {
            var list = CommonHelper.GetCardLanguage();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRecJobStatus()
        {
            var list = CommonHelper.GetRecJobStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the numbers 1 to N, where N is the ClosingTransactionNumber configuration value:
        /// 3 gives [1, 2, 3], and 0 or a negative value gives an empty list.
        /// </summary>
        public JsonResult GetCalculationNumber()
        {
            List<int> numbers = new List<int>();
            int closingTransactionNumber = Convert.ToInt32(CommonHelper.GetConfigParameter("ClosingTransactionNumber").ConfigValue);
            if (closingTransactionNumber > 0)
            {
                for (int index = 1; index <= closingTransactionNumber; index++)
                {
                    numbers.Add(index);
                }
            }
            return Json(numbers, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAppraisalCategoryNatureType()
        {
            var list = CommonHelper.GetAppraisalCategoryNatureType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetMappingTable()
        {
            var list = CommonHelper.GetMappingTable();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Sends a workflow attachment as a download: File with a file name sets an attachment
        /// disposition, and the MIME type comes from the file name's extension. Any failure is
        /// logged, and Content(string.Empty) then returns an empty 200 response rather than an
        /// error page.
        /// </summary>
        public async Task<ActionResult> DownloadRequstFile(double code, string filePath, int requestTypeCode, int stepNumber = 0, int branchId = 0)
        {
            try
            {
                var contextType = MimeMapping.GetMimeMapping(filePath);
                var fileContent = await GetFileContent(code, filePath, requestTypeCode, stepNumber, branchId);
                return File(fileContent, contextType, filePath);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Requst File Error", false);
            }

            return Content(string.Empty);
        }

        /// <summary>
        /// Same as ShowRequstFile, but every argument arrives encrypted and is decrypted by
        /// GetDecryptedParamString before conversion. Step and branch stay 0 when their strings are
        /// empty. A decryption or conversion failure lands in the same catch and yields empty
        /// content.
        /// </summary>
        public async Task<ActionResult> ShowRequstFileEncrypted(string strCode, string strFilePath, string strRequestTypeCode,
            string strStepNumber = "", string strBranchId = "")
        {
            try
            {
                int stepNumber = 0, branchId = 0;
                var code = Convert.ToDouble(GetDecryptedParamString(strCode));
                var filePath = GetDecryptedParamString(strFilePath);
                var requestTypeCode = Convert.ToInt32(GetDecryptedParamString(strRequestTypeCode));

                if (!string.IsNullOrEmpty(strStepNumber))
                {
                    stepNumber = Convert.ToInt32(GetDecryptedParamString(strStepNumber));
                }

                if (!string.IsNullOrEmpty(strBranchId))
                {
                    branchId = Convert.ToInt32(GetDecryptedParamString(strBranchId));
                }

                var fileContent = await GetFileContent(code, filePath, requestTypeCode, stepNumber, branchId);
                // "inline" asks the browser to display the file rather than save it; the name in
                // the header is the filePath as received.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                MimeMapping.GetMimeMapping(filePath);
                return new FileContentResult(fileContent, MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Requst File Error", false);
            }

            return Content(string.Empty);
        }

        /// <summary>
        /// Inline-display variant of DownloadRequstFile with plain, unencrypted arguments.
        /// </summary>
        public async Task<ActionResult> ShowRequstFile(double code, string filePath, int requestTypeCode, int stepNumber = 0, int branchId = 0)
        {
            try
            {
                var fileContent = await GetFileContent(code, filePath, requestTypeCode, stepNumber, branchId);
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                MimeMapping.GetMimeMapping(filePath);
                return new FileContentResult(fileContent, MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Requst File Error", false);
            }

            return Content(string.Empty);
        }

        private async Task<byte[]> GetFileContent(double code, string filePath, int requestTypeCode, int stepNumber, int branchId)
        {
            byte[] arr;
            bool isAzure = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue);
            if (isAzure)
            {
                // For Azure, the storage location is chosen by the workflow module and the padded
                // request-type code, and the padded record code plus filePath name the blob to
                // read.
                var serviceCode = requestTypeCode.ToString("000");
                AzureStorageManagement storgeManagment = new AzureStorageManagement(AzureServicePlanEnum.Plan1, CommonHelper.WorkFlowModuel, serviceCode);
                arr = await storgeManagment.ReadFile(code.ToString("0000000"), filePath);
            }
            else
            {
                string path1 = string.Empty;
                // A positive branchId builds the root from that branch's data-center folders,
                // loaded from the application database in English; otherwise the root is the
                // currently selected branch's WorkFlowFolder.
                if (branchId > 0)
                {
                    var branch = new BLL.ConsolidatedDashboard.BranchRepository(CommonHelper.AppConnectionString, ClientCode, Languages.English).GetByBrancheId(branchId);
                    string rootDataCenter = $"{branch.DcRootFolder}/{branch.DCenterFolderName}/WorkFlow/";
                    // Formatting a double with "0000000" rounds away any fraction, so a code of
                    // 42.6 would look in folder "0000043".
                    path1 = stepNumber > 0 ? System.IO.Path.Combine(Server.MapPath($"{rootDataCenter}/{requestTypeCode:000}/{code.ToString("0000000")}"), stepNumber.ToString("00"))
                     : System.IO.Path.Combine(Server.MapPath($"{rootDataCenter}/{requestTypeCode:000}/"), code.ToString("0000000"));
                }
                else
                {
                    path1 = stepNumber > 0 ? System.IO.Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{requestTypeCode:000}/{code.ToString("0000000")}")
                        , stepNumber.ToString("00")) : System.IO.Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{requestTypeCode:000}/"), code.ToString("0000000"));
                }
                // The base folder for the check is the record or step folder itself, so a filePath
                // that resolves outside it, for example one starting with "..", throws
                // UnauthorizedAccessException, which the calling action logs.
                arr = System.IO.File.ReadAllBytes(EnsureInsideFolder(path1, System.IO.Path.Combine(path1, filePath)));
            }
            return arr;
        }

        /// <summary>
        /// Turns baseFolder into a full path ending in exactly one directory separator and requires
        /// the full form of path to start with it, ignoring letter case. Without the trailing
        /// separator, base "D:\Files\0000042" would accept "D:\Files\0000042x\a.pdf". The
        /// normalised full path is returned for the caller to read.
        /// </summary>
        private static string EnsureInsideFolder(string baseFolder, string path)
        {
            var root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                       + System.IO.Path.DirectorySeparatorChar;
            var fullPath = System.IO.Path.GetFullPath(path);
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The requested file is outside the expected folder.");
            return fullPath;
        }
        /// <summary>
        /// Reads
        /// &lt;BranchFolder&gt;/&lt;area&gt;/&lt;pageName&gt;/&lt;code&gt;/&lt;specialFolder&gt;/&lt;filePath&gt;;
        /// a null specialFolder leaves an empty segment ("0000042/"). The containment check is made
        /// against the whole branch folder, not the record folder.
        /// </summary>
        public async Task<ActionResult> CommonShowFiles(int code, string filePath, string area, string pageName, string specialFolder = null)
        {
            try
            {
                var branchRoot = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/");
                var arr = System.IO.File.ReadAllBytes(EnsureInsideFolder(branchRoot, System.IO.Path.Combine(System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/" + area + "/" + pageName + "/"),
                    code.ToString("0000000") + "/" + specialFolder), filePath)));
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(arr, MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show  File Error", false);
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Encrypted-argument version of CommonShowFiles without a special folder; each value is
        /// turned back into text with EncryptionManager.DecryptUrl, and the code must convert to an
        /// int.
        /// </summary>
        public async Task<ActionResult> CommonShowFilesEncrypted(string strCode, string strFilePath, string strArea, string strPageName)
        {
            try
            {
                int code = Convert.ToInt32(EncryptionManager.DecryptUrl(strCode));
                var filePath = Convert.ToString(EncryptionManager.DecryptUrl(strFilePath));
                var area = Convert.ToString(EncryptionManager.DecryptUrl(strArea));
                var pageName = Convert.ToString(EncryptionManager.DecryptUrl(strPageName));

                var _filePath = filePath;

                // For the FollowRequest page the file on disk is looked up by its name without the
                // extension, while the response header and MIME type below still use the full
                // name.
                if (pageName == "FollowRequest")
                {
                    _filePath = System.IO.Path.GetFileNameWithoutExtension(filePath);
                }

                var branchRoot = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/");
                var arr = System.IO.File.ReadAllBytes(EnsureInsideFolder(branchRoot, System.IO.Path.Combine(System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/" + area + "/" + pageName + "/"),
                                                                              code.ToString("0000000")), _filePath)));
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(arr, MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show  File Error", false);
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Looks the file up by its name without the extension inside the record folder, but labels
        /// the response with the name as given: "report.pdf" reads the file "report" and is served
        /// as application/pdf.
        /// </summary>
        public ActionResult ShowFile(int code, string filePath, string area, string pageName)
        {
            try
            {
                var path = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/" + area + "/" + pageName + "/"), code.ToString("0000000"));

                var fileNameWithOutExtension = System.IO.Path.GetFileNameWithoutExtension(filePath);
                var branchRoot = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/");
                var arr = System.IO.File.ReadAllBytes(EnsureInsideFolder(branchRoot, System.IO.Path.Combine(path, fileNameWithOutExtension)));
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(arr, MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show  File Error", false);
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Download counterpart of ShowFile with the same extension-less lookup; File with a name
        /// makes the browser save the file instead of showing it.
        /// </summary>
        public ActionResult DownloadFile(int code, string filePath, string area, string pageName)
        {
            try
            {
                var path = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/" + area + "/" + pageName + "/"), code.ToString("0000000"));
                var fileNameWithOutExtension = System.IO.Path.GetFileNameWithoutExtension(filePath);
                var branchRoot = Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/");
                var arr = System.IO.File.ReadAllBytes(EnsureInsideFolder(branchRoot, System.IO.Path.Combine(path, fileNameWithOutExtension)));
                return File(arr, MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Download File Error", false);
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Server-side read for a Kendo grid. The toolbar filters and the branch country go into an
        /// EmployeeSearch, and the grid request is turned into a paging request by the base helper.
        /// The paged result from GetAllEmployeesBySecUser is then converted back into the
        /// DataSourceResult shape the grid expects.
        /// </summary>
        public ActionResult Employee_Read([DataSourceRequest] DataSourceRequest request,
            byte srchLocationCode, string srchSectionCode, string srchDepartmentCode, string srchDivisionCode, byte? srchLevelCode)
        {
            var srch = new EmployeeSearch(true)
            {
                LocationCode = srchLocationCode,
                SrchDepartmentCode = srchDepartmentCode,
                SrchDivisionCode = srchDivisionCode,
                SrchSectionCode = srchSectionCode,
                SrchLevelCode = (int?)srchLevelCode,
                SrcCountry = CommonHelper.BranchCountryCode
            };

            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var result = repo.GetAllEmployeesBySecUser(srch, CurrentUser.UserCode, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A null id list returns an empty grid result. Otherwise the employees are loaded by id,
        /// and ToDataSourceResult applies the grid's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult AddEmpRequest_Read([DataSourceRequest] DataSourceRequest request, List<int> empIdz)
        {
            if (empIdz == null)
            {
                return Json(new List<EmployeeModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            var repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var emps = repo.GetByIdz(empIdz);
            return Json(emps.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult SearchEmployee()
        {
            // The caller's location code is placed in ViewBag for the selector view, with 0 when
            // the user has none.
            int LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            ViewBag.LocationCode = LocationCode;
            // An AJAX request gets only the partial markup so it can be inserted into a dialog; a
            // normal request gets the same view rendered as a full page.
            if (Request.IsAjaxRequest()) return PartialView("_EmployeeSelect");
            return View("_EmployeeSelect");
        }
        /// <summary>
        /// Turns a base64 payload posted by the browser back into bytes and returns them with the
        /// given type and name; a malformed base64 string throws a FormatException from
        /// Convert.FromBase64String.
        /// </summary>
        [HttpPost]
        public ActionResult Excel_Export_Save(string contentType, string base64, string fileName)
        {
            byte[] bytes = Convert.FromBase64String(base64);
            return File(bytes, contentType, fileName);

        }

        /// <summary>
        /// Health-insurance and residence types come from CommonFunctionRepository;
        /// GetResidenceTypes also passes the connection string as an argument.
        /// </summary>
        public JsonResult GetHealthInsuranceTypes()
        {
            var list = new CommonFunctionRepository(ConnectionString, CurrentLanguage).GetHealthInsuranceTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetResidenceTypes()
        {
            var list = new CommonFunctionRepository(ConnectionString, CurrentLanguage).GetResidenceTypes(ConnectionString);
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetPrintRequset()
        {
            var list = CommonHelper.GetRequsetPrint();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEstablishment()
        {
            var list = new CommonFunctionRepository(ConnectionString, CurrentLanguage).GetEstablishment();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds a link whose query values are all encrypted, for example {"id": "5", "type": "2"}
        /// becomes "&lt;action url&gt;?strId=&lt;enc&gt;&amp;type=&lt;enc&gt;". The key "id" is
        /// renamed to "strId", and each value is encrypted and then URL-encoded. The counter puts
        /// "&amp;" between pairs but not after the last one, and an empty dictionary leaves just
        /// "?".
        /// </summary>
        public ActionResult EncryptUrl(Dictionary<string, string> dictParam, string controllerName, string area = "", string actionName = "Save")
        {
            string paths = "?";
            var count = 1;
            foreach (var data in dictParam)
            {
                var keyName = data.Key;
                if (data.Key == "id")
                {
                    keyName = "strId";
                }
                var paramValue = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(data.Value.ToString()));
                paths += keyName + "=" + paramValue;
                if (count != dictParam.Count)
                {
                    paths += "&";
                    count++;
                }
            }
            // Url.Action resolves actionName on controllerName in the given area, so the default
            // "Save" and an empty area point at the root-level Save action.
            string url = Url.Action(actionName, controllerName, new { area = area }) + paths;
            return Json(new { url = url }, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetQualifications()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetQualifications();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Loads the whole level-4 list from the API and keeps the entries whose FatherCode,
        /// converted to text, equals fatherCode; a null or unknown fatherCode returns an empty
        /// list.
        /// </summary>
        public async Task<JsonResult> GetOrg4(string fatherCode)
        {
            var list = (await _apiWorkFlowService.GetOrg4()).Response;

            var CostCenters = list.Where(p => p.FatherCode.ToString() == fatherCode).ToList();
            return Json(CostCenters, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the full level-5 list with no parent filter; GetOrg5ByParent below filters the
        /// same data.
        /// </summary>
        public async Task<JsonResult> GetOrg5()
        {
            var CostCenters = (await _apiWorkFlowService.GetOrg5()).Response;

            return Json(CostCenters, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetOrg6()
        {
            var CostCenters = (await _apiWorkFlowService.GetOrg6()).Response;
            return Json(CostCenters, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same string comparison on FatherCode as GetOrg4, applied to the level-5 list.
        /// </summary>
        public async Task<JsonResult> GetOrg5ByParent(string fatherCode)
        {
            var list = (await _apiWorkFlowService.GetOrg5()).Response;

            var CostCenters = list.Where(p => p.FatherCode.ToString() == fatherCode).ToList();

            return Json(CostCenters, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetTransactionEnquiryReplyStatus()
        {
            var list = CommonHelper.GetTransactionEnquiryReplyStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetHiredStatus()
        {
            var list = CommonHelper.GetHiredStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLang()
        {
            var list = CommonHelper.GetLang();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEvaluationGroup()
        {
            var list = CommonHelper.GetEvaluationGroup();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllBranches()
        {
            // Branches are read from the application database with ClientCode, not from the
            // current branch's database.
            var list = new BLL.ConsolidatedDashboard.BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetAll();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllBranchesWithoutSelectedBranch()
        {
            // Removes the branch the user is currently working in, so the list offers only the
            // other branches.
            var list = new BLL.ConsolidatedDashboard.BranchRepository(AppConnectionString, ClientCode, CurrentLanguage).GetAll()
                                     .Where(x => x.BranchId != CurrentUser.SelectedBranchId).ToList();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetNotificationServiceLogSendBy()
        {
            var list = CommonHelper.GetNotificationServiceLogSendBy();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLanguages()
        {
            var list = new LookupRepository(ConnectionString, CurrentLanguage).GetLanguages();
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The list is built by CommonHelper; the same holds for the other status lookups down to
        /// GetBalanceCalculateType.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetBlockEvaluateStatus()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetBlockEvaluateStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEvaluateStatus()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetEvaluateStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetIsTrainer()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetIsTrainer();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetRelatedRequest()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetRelatedRequest();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetBandSystemEffect()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetBandSystemEffect();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetRepeatLoan()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetRepeatLoan();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDocumented()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetDocumented();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetHealthInsuranceTypeFamily()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetHealthInsuranceTypeFamily();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetBalanceCalculateType()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetBalanceCalculateType();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The chart accounts come from LookupRepository, which also receives the connection string
        /// as an argument.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAccountsChartNotParentId()
        {
            LookupRepository repository = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = repository.GetAccountsChartNotParentId(ConnectionString);
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetStatusActiveOrNot()
        {
            List<LookupModel> Types = CommonHelper.GetStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBooleanTypesStartWithOne()
        {
            List<LookupModel> Types = CommonHelper.GetBooleanTypesStartWithOne();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRandomPasswordStatus()
        {
            List<LookupModel> Types = CommonHelper.GetRandomPasswordStatus();
            return Json(Types, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// year may be null and is forwarded unchanged to the workflow API, together with the
        /// employee id.
        /// </summary>
        public async Task<JsonResult> GetVacationConsumption(int employeeId, int? year)
        {
            var data = (await _apiWorkFlowService.GetVacationConsumption(employeeId, year)).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same query as GetFilterSectionUsersForMultiSelect, with the typed text arriving under
        /// the name filter.
        /// </summary>
        public JsonResult GetFilterSectionUsers(string filter, string divisionCode = "", string departmentCode = "")
        {
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.WithCode, filter, divisionCode, departmentCode);
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same as GetFilterSectionUsers but takes a list of division codes; a null list is passed
        /// through to the repository as it is.
        /// </summary>
        public JsonResult GetFilterSectionUsersBylistDivistion(string filter, List<string> divisionCodeList = null, string departmentCode = "")
        {
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUserBylistDivistion(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.WithCode, filter, departmentCode, divisionCodeList);
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// When the caller has no privileged sections matching the filter, it falls back to the
        /// sections the caller's own employee manages; in that case the filter, division and
        /// department arguments do not narrow the fallback list.
        /// </summary>
        public JsonResult GetFilterSectionUsersOrDefault(string filter, string divisionCode = "", string departmentCode = "")
        {
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.WithCode, filter, divisionCode, departmentCode);
            if (userSections.Count == 0)
            {
                var mngSections = new SectionRepository(ConnectionString, CurrentLanguage).GetEmpSectionManger(CurrentUser.EmployeeCode.GetValueOrDefault());
                return Json(mngSections, JsonRequestBehavior.AllowGet);
            }
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The LocationCode argument overrides the user's location. If both are null,
        /// GetValueOrDefault sends location 0.
        /// </summary>
        public JsonResult GetFilterSectionUsersByLocation(string filter, byte? LocationCode = null)
        {
            var locationCodeTemp = LocationCode != null ? LocationCode : CurrentUser.LocationCode;
            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(CurrentUser.UserCode, locationCodeTemp.GetValueOrDefault(), DropDownTextKinds.WithCode, filter);
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Maps the employee to his user account and lists that user's sections at the caller's
        /// location. Without an employee code, or without a linked user, it returns an empty list.
        /// </summary>
        public JsonResult GetFilterSectionByEmp(int? employeeCode, string filter)
        {
            if (!employeeCode.HasValue)
                return Json(new List<SecurityUserSectionModel>(), JsonRequestBehavior.AllowGet);

            var employeeUserCode = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUserCodeByEmployeeCode(employeeCode.GetValueOrDefault());

            if (!employeeUserCode.HasValue)
                return Json(new List<SecurityUserSectionModel>(), JsonRequestBehavior.AllowGet);

            SecurityUserSectionRepository repo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            var userSections = repo.GetSectionsByUser(employeeUserCode.GetValueOrDefault(), CurrentUser.LocationCode,
                                                      DropDownTextKinds.WithCode, filter, "", "");
            return Json(userSections, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Employees the caller may select under his authority privileges for administrative
        /// communications, limited to the caller's location and narrowed by the typed filter.
        /// </summary>
        public JsonResult GetEmpsFilterForACByAuthourtyPriv(string filter)
        {
            var srch = new EmployeeSearch(true)
            {
                LocationCode = CurrentUser.LocationCode
            };
            var employees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmpsFilterForAdminCommByAuthourtyPriv(srch, CurrentUser.UserCode, filter);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Country configuration keys from the workflow API, copied into a new list before
        /// serialising.
        /// </summary>
        public async Task<ActionResult> GetCountryConfigrations()
        {
            var list = (await _apiWorkFlowService.GetCountryConfigrationKeys()).Response.ToList();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Employees matching the filter at the caller's location and country, with no privilege
        /// list applied.
        /// </summary>
        public JsonResult GetFilterEmployeesWithOutPrivilage(string filter)
        {

            var locationCodeTemp = CurrentUser.LocationCode;
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employees = repo.GetEmployeesByFilter(locationCodeTemp, CurrentCountry, filter);
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Filters the cached list for this request type by case-insensitive substring on "code -
        /// Arabic name" or "code - name": typing "12" matches employee 123, and an empty filter
        /// keeps everyone.
        /// </summary>
        public async Task<JsonResult> GetFilterEmployeesByRequestType(string filter, int requestTypeId)
        {
            List<EmployeeLookupModel> employees = await GetFilterEmployeesByRequestType(requestTypeId);

            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Caches one list per request type and user for one hour. An empty cached list counts as a
        /// miss and is fetched again, whereas the other cached lists here are refetched only when
        /// their entry is absent.
        /// </summary>
        private async Task<List<EmployeeLookupModel>> GetFilterEmployeesByRequestType(int requestTypeId)
        {
            string cacheKey = $"EmployeesByRequestType_{requestTypeId}_{CurrentUser.UserCode}";
            MemoryCache cache = MemoryCache.Default;

            var result = cache.Get(cacheKey) as List<EmployeeLookupModel>;

            if (result == null || result.Count == 0)
            {
                result = (await _apiWorkFlowService.GetEmployeesByRequestType(requestTypeId)).Response.ToList();
                // تخزين القائمة في الذاكرة الوقتيّة
                var cacheItemPolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(1),
                    Priority = CacheItemPriority.Default
                };
                cache.Set(cacheKey, result, cacheItemPolicy);
            }
            return result;
        }

        /// <summary>
        /// Caches the inactive-or-on-vacation employees per user for one hour; the filtering that
        /// follows builds a new list, so the cached list itself is never changed.
        /// </summary>
        public async Task<JsonResult> GetEmployeesNotActiveOrVacation(string filter)
        {
            string cacheKey = $"GetEmployeesNotActiveOrVacation_{CurrentUser.UserCode}";
            MemoryCache cache = MemoryCache.Default;

            // محاولة جلب القائمة من الذاكرة الوقتيّة
            var employees = cache.Get(cacheKey) as List<EmployeeLookupModel>;

            // إذا لم توجد القائمة في الذاكرة، نجلبها من قاعدة البيانات
            if (employees == null)
            {
                employees = (await _apiWorkFlowService.GetEmployeesNotActiveOrVacation()).Response.ToList();
                var cacheItemPolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(1),
                    Priority = CacheItemPriority.Default
                };
                cache.Set(cacheKey, employees, cacheItemPolicy);
            }

            employees = employees.Where(p => string.IsNullOrEmpty(filter) ||
                             ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) ||
                              (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Filters the cached inactive-employee list with the same code-and-name substring match
        /// used above.
        /// </summary>
        public async Task<JsonResult> GetEmployeesNotActive(string filter)
        {
            var employees = await GetEmployeesNotActive();

            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                             || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// One-hour per-user cache of inactive employees; GetAllEmployeeByFilter and
        /// GetAttendanceEmployeeByFilter reuse it as well.
        /// </summary>
        private async Task<List<EmployeeLookupModel>> GetEmployeesNotActive()
        {
            string cacheKey = $"EmployeesNotActive_{CurrentUser.UserCode}";
            MemoryCache cache = MemoryCache.Default;

            // محاولة جلب القائمة من الذاكرة الوقتيّة
            var employees = cache.Get(cacheKey) as List<EmployeeLookupModel>;

            // إذا لم توجد القائمة في الذاكرة، نجلبها من قاعدة البيانات
            if (employees == null)
            {
                employees = (await _apiWorkFlowService.GetEmployeesNotActive()).Response.ToList();
                var cacheItemPolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(1),
                    Priority = CacheItemPriority.Default
                };
                cache.Set(cacheKey, employees, cacheItemPolicy);
            }
            return employees;
        }

        /// <summary>
        /// Applies the section filter only when a section code is given, then the code-and-name
        /// text filter, both to a new list built from the cached one.
        /// </summary>
        public async Task<JsonResult> GetResignationWithActiveEmployees(string filter, string sectionCode)
        {
            var employees = await GetResignationWithActiveEmployees();
            employees = employees
                 .WhereIf(!string.IsNullOrEmpty(sectionCode), x => x.SectionCode == sectionCode).Where(p => string.IsNullOrEmpty(filter)
                             || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// جميع الموظفين المفعل حسابهم الحالي في النظام
        /// </summary>
        /// <returns></returns>
        private async Task<List<EmployeeLookupModel>> GetResignationWithActiveEmployees()
        {
            // Cached per user for two hours, twice as long as the inactive-employee lists.
            string cacheKey = $"ResignationWithActiveEmployees_{CurrentUser.UserCode}";
            MemoryCache cache = MemoryCache.Default;

            var employees = cache.Get(cacheKey) as List<EmployeeLookupModel>;

            if (employees == null)
            {
                employees = (await _apiWorkFlowService.GetResignationWithActiveEmployees()).Response.ToList();

                var cacheItemPolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(2),
                    Priority = CacheItemPriority.Default
                };
                cache.Set(cacheKey, employees, cacheItemPolicy);
            }
            return employees;
        }

        /// <summary>
        /// Unlike the other text filters here, this one matches only the name in the current
        /// language, Name for English and Arabic_Name otherwise, combined with the employee code.
        /// </summary>
        public async Task<JsonResult> GetEmployeesByUserPrivilege(string filter)
        {
            var employees = await GetEmployeesByUserPrivilege();

            if (!string.IsNullOrEmpty(filter))
            {
                string lowerFilter = filter.ToLower();
                employees = employees.Where(p =>
                    ((p.EmployeeCode + " - " + (CurrentLanguage == Languages.English ? p.Name : p.Arabic_Name)).ToLower().Contains(lowerFilter))).ToList();
            }
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// جلب الموظفين المفعلين والمسموح لهم بناءً على الصلاحيّات
        /// </summary>
        private async Task<List<EmployeeLookupModel>> GetEmployeesByUserPrivilege()
        {
            // Per-user list cached for four hours and shared by most employee pickers below, so a
            // change in someone's privileges can take up to four hours to appear.
            var cacheKey = $"EmployeesByUserPrivilege_{CurrentUser.UserCode}";
            MemoryCache cache = MemoryCache.Default;

            // محاولة جلب القائمة من الذاكرة الوقتيّة
            var result = cache.Get(cacheKey) as List<EmployeeLookupModel>;

            // إذا لم توجد القائمة في الذاكرة، نجلبها من قاعدة البيانات
            if (result == null)
            {
                result = (await _apiWorkFlowService.GetEmployeesByUserPrivilege()).Response.ToList();

                var cacheItemPolicy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddHours(4),
                    Priority = CacheItemPriority.Default
                };
                cache.Set(cacheKey, result, cacheItemPolicy);
            }
            return result;
        }
        /// <summary>
        /// Keeps only employees flagged isFinancial in the cached privileged list, then applies the
        /// code-and-name text filter.
        /// </summary>
        public async Task<JsonResult> GetEmployeesByUserFinancialPrivilege(string filter)
        {
            var employees = await GetEmployeesByUserPrivilege();
            employees = employees.Where(x => x.isFinancial).ToList();

            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                             || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Narrows the cached privileged list, step by step, by the financial flag, one or several
        /// divisions, department, section, explicit employee codes, location and finally text. Each
        /// step applies only when its argument is given, and the chain ends in ToList, so the
        /// cached list is left untouched.
        /// </summary>
        public async Task<JsonResult> GetAllEmployeesByPrivilage(string filter, string divisionCode, string departmentCode, string sectionCode, List<string> divisionCodeList, List<int?> employeeCodes, bool financialPriv, int? locationCode)
        {
            // لبعض الشاشات مثل صرف السلفة لا معنى لأن يستدعي كود فارغ
            employeeCodes = employeeCodes?.Where(x => x != null && x.Value != 0).ToList();

            var employees = await
                GetEmployeesByUserPrivilege();
            employees = employees.WhereIf(financialPriv, (x => x.isFinancial))
                .WhereIf(!string.IsNullOrEmpty(divisionCode), x => x.DivisionCode == divisionCode).WhereIf((divisionCodeList != null && divisionCodeList.Count > 0), x => (divisionCodeList.Contains(x.DivisionCode)))
                .WhereIf(!string.IsNullOrEmpty(departmentCode), x => x.DepartmentCode == departmentCode)
                .WhereIf(!string.IsNullOrEmpty(sectionCode), x => x.SectionCode == sectionCode).WhereIf((employeeCodes != null && employeeCodes.Count > 0), x => (employeeCodes.Contains(x.EmployeeCode))).ToList();
            // With a location given, LocationManadatory decides the rule: when it is true, only
            // that exact location is kept; when it is false, every location in the user's allowed
            // list is kept.
            if (locationCode != null)
            {
                var cofigParameter = CommonHelper.GetConfigParameter("LocationManadatory");
                bool isLocationMandatory = Convert.ToBoolean(cofigParameter.ConfigValue);
                // عندما لاتكون مفعلة اسم الفرع ولكن ليس مفعل تحديد الفرع  فيجلب للمستخدم كل فروعه المصرح له عليها
                employees = employees.Where(p => isLocationMandatory ? p.LocationCode == locationCode.Value : CurrentUser.UserLocations.Select(w => w.LocationCode).Contains(p.LocationCode)).ToList();
            }

            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                                || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();


            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetAllEmployeeByFilter(string filter)
        {
            // ToList copies the cached list so that AddRange does not grow the cached one; the
            // inactive employees are appended, so a person present in both lists appears twice.
            var employees = (await GetEmployeesByUserPrivilege()).ToList();

            employees.AddRange(await GetEmployeesNotActive());

            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                                || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();

            return Json(employees, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Employee picker for attendance screens that merges active and inactive employees and
        /// then filters them by resignation date, HR status, section and text. The resignation
        /// cut-off depends on a salary period built from year, month and the
        /// WFStartPeriodTransaction start day.
        /// </summary>
        public async Task<JsonResult> GetAttendanceEmployeeByFilter(string filter, string sectionCode, int year = 0, int month = 0)
        {
            var employees = (await GetEmployeesByUserPrivilege()).ToList();
            employees.AddRange(await GetEmployeesNotActive());
            DateTime beginDate = DateTime.Today;
            DateTime endDate = DateTime.Today;
            // AttendDisplayResignationEmployee chooses between keeping employees who resigned
            // during the period and keeping only those whose resignation falls after it.
            bool displayResignation = Convert.ToBoolean(CommonHelper.GetConfigParameter("AttendDisplayResignationEmployee").ConfigValue);
            int periodSalaryStarsFrom = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);

            // When the period starts on day 1, the period month is the given month. Otherwise it
            // is the previous month, and January moves back to December of the previous year.
            int monthPeriod = periodSalaryStarsFrom == 1 ? month : month == 1 ? 12 : (month - 1);
            int yearPeriod = (periodSalaryStarsFrom != 1 && month == 1) ? year - 1 : year;
            // Without both year and month, the begin and end dates stay at today, and the
            // resignation filters below are not applied.
            if (year > 0 && month > 0)
            {
                beginDate = new DateTime(yearPeriod, monthPeriod, periodSalaryStarsFrom);
                // With start day 26, month 1 and year Y, the period runs from 26 December of year
                // Y-1 to 25 January of year Y. With start day 1, it runs from the 1st of the month
                // to the 1st of the next month.
                endDate = periodSalaryStarsFrom != 1 ? new DateTime(year, month, periodSalaryStarsFrom - 1) : new DateTime(year, month, periodSalaryStarsFrom).AddMonths(1);
            }

            List<int> statusList;
            // The active HR status codes are read from the branch database on every call; they are
            // not cached.
            using (IDbConnection cn = new SqlConnection(CommonHelper.BranchAppConnection))
            {
                statusList = cn.Query<int>("SELECT HRStatusCode from HRStatus where HRActive=1").ToList();
            }

            // The resignation filters apply only when a period is given. The status filter applies
            // when resignations are hidden or no period is given, and it uses Active == 1 for the
            // EG branch country and the active HR status codes elsewhere.
            employees = employees.WhereIf(displayResignation && year > 0 && month > 0, p => p.ResignationDate >= beginDate)
                                 .WhereIf(!displayResignation && year > 0 && month > 0, p => p.ResignationDate > endDate)
                                 .WhereIf(!displayResignation || year == 0 || month == 0, p => (CommonHelper.BranchCountryCode == "EG" ? p.Active == 1 : statusList.Contains(p.HrstatusCode.Value)))
                                 .WhereIf(!string.IsNullOrEmpty(sectionCode), x => x.SectionCode == sectionCode).ToList();

            // Last step: the usual case-insensitive match on "code - Arabic name" or "code -
            // name", where an empty filter keeps everyone.
            employees = employees.Where(p => string.IsNullOrEmpty(filter)
                                || ((p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(filter.ToLower()) || (p.EmployeeCode + " - " + p.Name).ToLower().Contains(filter.ToLower()))).ToList();

            return Json(employees, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Online and offline options come from CommonHelper and are cached in the browser for 60
        /// seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetFromOnlineAndOffLine()
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            var list = CommonHelper.GetFromOnlineAndOffLine();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
