/*
 * Assigns, per location, which organization sections and which employees a security user may
 * access. Index is refused when the user lacks the SecurityUserSection privilege or when the
 * PrivilegeDependonOrganizationStructure config value is true. Two grid reads list sections and
 * then the employees of the selected sections. SaveUserSections writes both lists through
 * SaveUserSectionsNew. With auditing on, the lists are read before and after the save, and two
 * background-thread helpers log new items as inserts and old items as deletes. When the edited
 * user and location are the current user's, the session LoggedUser is rebuilt from the saved data.
 */
using System;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Common;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Collections.Generic;
using Models.Logging;
using BLL.Logging;
using Models.Base;
using BLL.Personal;
using Models.DALTATOWebClients;
using System.Linq;
using Models.AdminComm;
using System.Threading;
using System.Net.Mail;
namespace ERPWeb.Controllers
{
    /// <summary>
    /// Security User Section Controller
    /// </summary>
    public class SecuritySectionController : BaseController
    {
        #region SecuritySections

        /// <summary>
        /// Get Index
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // The config value is parsed with Convert.ToBoolean. When it is true, the screen is
            // refused even to holders of the privilege.
            bool privilegeDependonOrganizationStructure = Convert.ToBoolean(CommonHelper.GetConfigParameter("PrivilegeDependonOrganizationStructure").ConfigValue);
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.SecurityUserSection)|| privilegeDependonOrganizationStructure)
            {
                return View(UnAuthorized);
            }
            var securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = securityGroupRepository.GetAll(CurrentUser.UserCode);
            return View();
        }
        public ActionResult SecuritySection_Read([DataSourceRequest]DataSourceRequest request, int? userId, List<string> divisionCodes, int? sectionStatus, byte locationCode)
        {
            List<string> userSections = new List<string>();
            SecurityUserSectionRepository securityUserSectionRepository = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            // Without the bypass privilege, results are limited to the caller's own sections. For
            // the caller's current location, the session list is reused. For another location, the
            // repository is asked. With the bypass privilege, userSections stays empty when passed
            // on.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.BypassSecuritySectionFilter))
            {
                if (locationCode == CurrentUser.LocationCode)
                {
                    userSections = CurrentUser.UserSections;
                }
                else
                {
                    userSections = securityUserSectionRepository.GetUserSections(CurrentUser.UserCode, locationCode);
                }
            }
            List<SecurityUserSectionModel> sections = securityUserSectionRepository.GetSecurityUserSections(locationCode, userId, divisionCodes, userSections, sectionStatus, CurrentUser.UserCode);
            return Json(sections.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public ActionResult SecurityEmployee_Read([DataSourceRequest]DataSourceRequest request, int? userId, List<SecurityUserSectionModel> selectedSections, byte locationCode)
        {
            // selSections holds the SectionCode of each row marked IsSelected. For example, rows A
            // (selected) and B (not selected) give ["A"]. The list is empty when the input is null
            // or nothing is selected.
            List<string> selSections = (selectedSections == null || !selectedSections.Where(p => p.IsSelected).Any()) ? new List<string>() : selectedSections.Where(p => p.IsSelected).Select(p => p.SectionCode).ToList();
            // A null selection returns an empty list without a query. A non-null selection with
            // nothing selected still queries, passing an empty section list.
            if (selectedSections == null)
                return Json(new List<SecurityUserEmployeeModel>(), JsonRequestBehavior.AllowGet);
            var securityUserSectionRepository = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
            List<SecurityUserEmployeeModel> employees = securityUserSectionRepository.GetSecurityUserEmployees(locationCode, userId, selSections, CurrentCountry, CurrentUser.IsDALTATO);
            return Json(employees.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "userSectionsList", JsonDataType = typeof(List<SecurityUserSectionModel>))]
        [JsonFilter(Param = "userEmployeesList", JsonDataType = typeof(List<SecurityUserEmployeeModel>))]
        public ActionResult SaveUserSections(List<SecurityUserSectionModel> userSectionsList, List<SecurityUserEmployeeModel> userEmployeesList, int userCode, List<string> divisionCodes, byte locationCode, int currentTab)
        {
            // A failed privilege check returns result false as JSON instead of the unauthorized
            // view, matching the JSON responses of this action.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.SecurityUserSection))
            {
                return Json(new { result = false });
            }
            try
            {
                SecurityUserSectionRepository securityUserSectionRepository = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
                List<SecurityUserSectionModel> oldSecuritySectionLst = null;
                List<SecurityUserEmployeeModel> oldSecurityEmployeeLst = null;

                if (AppSettings.AuditingDataEnabled)
                {
                    // The current assignments are read before the save so the audit log can record
                    // them as the old entries.
                    oldSecuritySectionLst = securityUserSectionRepository.GetSecurityUserSectionsByUser(locationCode, userCode);
                    oldSecurityEmployeeLst = securityUserSectionRepository.GetSecurityUserEmployeesByUser(locationCode, userCode);
                }
                // The LocationManadatory config flag, the caller's country, the IsDALTATO flag and
                // currentTab are all forwarded to the repository save.
                bool locationManadatory= Convert.ToBoolean(CommonHelper.GetConfigParameter("LocationManadatory").ConfigValue);
                securityUserSectionRepository.SaveUserSectionsNew(userSectionsList, userCode, locationCode, userEmployeesList, divisionCodes, CurrentCountry, locationManadatory, CurrentUser.IsDALTATO, currentTab);

                bool success = false;
                // Any positive OperationResult means the save succeeded. Otherwise result false is
                // returned without logging or a session refresh.
                if (securityUserSectionRepository.OperationResult > 0)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        List<SecurityUserSectionModel> newSecuritySectionLst = null;
                        List<SecurityUserEmployeeModel> newSecurityEmployeeLst = null;

                        // The assignments are re-read after the save, so the log records what was
                        // stored rather than what was posted.
                        newSecuritySectionLst = securityUserSectionRepository.GetSecurityUserSectionsByUser(locationCode, userCode);
                        newSecurityEmployeeLst = securityUserSectionRepository.GetSecurityUserEmployeesByUser(locationCode, userCode);
                        LogSecuritySectionDataSave(newSecuritySectionLst, oldSecuritySectionLst, userCode);
                        LogSecurityEmployeeDataSave(newSecurityEmployeeLst, oldSecurityEmployeeLst, userCode);
                    }

                    success = true;
                    // The session is refreshed only when the caller edited their own permissions
                    // at their current location.
                    if (CurrentUser.UserCode == userCode && CurrentUser.LocationCode == locationCode)
                    {
                        LoggedUser user = CurrentUser;
                        user.UserSections = new List<string>();
                        // The section codes and employee lists are reloaded from the repository.
                        // UserEmployeesFullOption keeps only employees flagged FullOption.
                        user.UserSections = securityUserSectionRepository.GetSectionsByUser(CurrentUser.UserCode, locationCode, DropDownTextKinds.CodeAndName).Select(p => p.SectionCode).ToList();
                        List<SecurityUserEmployeeModel> userEmployees = securityUserSectionRepository.GetEmployeesByUser(CurrentUser.UserCode, locationCode, DropDownTextKinds.FullName);
                        user.UserEmployees = userEmployees.Select(p => p.EmployeeCode).ToList();
                        user.UserEmployeesFullOption = userEmployees.Where(p => p.FullOption).Select(p => p.EmployeeCode).ToList();
                        // The caller's own employee code is always added to the full-option list.
                        // A null EmployeeCode adds 0.
                        user.UserEmployeesFullOption.Add(CurrentUser.EmployeeCode.GetValueOrDefault());
                        // The rebuilt user is written back to the session so later requests see
                        // the new lists.
                        Session["LoggedUser"] = user;
                    }
                }
                return Json(new { result = success });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save User Sections Error");
            }

            // This line is reached only after an exception has been logged.
            return Json(new { result = false });
        }
        private void LogSecurityEmployeeDataSave(List<SecurityUserEmployeeModel> newEntityLst, List<SecurityUserEmployeeModel> oldEntityLst, int securityUserCode)
        {
            // The request, user code and connection strings are captured on the request thread for
            // use inside the background thread.
            System.Web.HttpRequestBase httpRequestBase = HttpContext.Request;
            int beUserCode = CurrentUser.UserCode;
            String _connectionString = ConnectionString;
            String _loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();

            SecurityUserRepository securityUserRepositorys = new SecurityUserRepository(_connectionString, CurrentLanguage);
            // The user name is looked up once on the request thread and stamped onto every entity
            // in both lists, so each log entry shows the user. Both lists come from the auditing
            // branch of SaveUserSections, where they are always read.
            string securityUserName = securityUserRepositorys.GetById(securityUserCode).UserName;
            newEntityLst.ForEach(x => x.UserName = securityUserName);
            oldEntityLst.ForEach(x => x.UserName = securityUserName);

            // The change is logged as a full replacement. Every new row gets an Insert entry and
            // every old row gets a Delete entry, all sent in one LogAsync call. For example, 3 old
            // and 2 new rows give 5 entries.
            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Security User Employee",
                        RemarksAr = "تعديل صلاحيات المستخدم للموظفين  ",
                        AuditType = AuditTypes.Insert
                    });
                }
                foreach (var oldEntity in oldEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = "Deleting Security User Employee",
                        RemarksAr = "حذف صلاحيات المستخدم للموظفين",
                        AuditType = AuditTypes.Delete
                    });
                }
                LogAsync(httpRequestBase, beUserCode, SystemMenus.SecurityUserEmployee, logs
                        , _connectionString, _loggingConnectionString);


            }))
            { IsBackground = true };
            thread.Start();
        }

        private void LogSecuritySectionDataSave(List<SecurityUserSectionModel> newEntityLst, List<SecurityUserSectionModel> oldEntityLst, int securityUserCode)
        {
            // This mirrors the employee logger for section rows, using the section remarks and
            // SystemMenus.SecurityUserSection.
            System.Web.HttpRequestBase httpRequestBase = HttpContext.Request;
            int beUserCode = CurrentUser.UserCode;
            String _connectionString = ConnectionString;
            String _loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();


            SecurityUserRepository securityUserRepositorys = new SecurityUserRepository(_connectionString, CurrentLanguage);
            // The user name is looked up once and copied onto every old and new section row before
            // the thread starts.
            string securityUserName = securityUserRepositorys.GetById(securityUserCode).UserName;
            newEntityLst.ForEach(x => x.UserName = securityUserName);
            oldEntityLst.ForEach(x => x.UserName = securityUserName);

            // Each new section becomes an Insert entry and each old one a Delete entry. For
            // example, 4 old and 4 new rows give 8 entries sent together to LogAsync.
            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Security User Section",
                        RemarksAr = "تعديل صلاحيات المستخدم للأقسام  ",
                        AuditType = AuditTypes.Insert
                    });
                }
                foreach (var oldEntity in oldEntityLst)
                {
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = "Deleting Security User Section",
                        RemarksAr = "حذف صلاحيات المستخدم للأقسام",
                        AuditType = AuditTypes.Delete
                    });
                }
                LogAsync(httpRequestBase, beUserCode, SystemMenus.SecurityUserSection, logs
                        , _connectionString, _loggingConnectionString);

            }))
            { IsBackground = true };
            thread.Start();
        }
        #endregion
    }
}
