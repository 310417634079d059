/*
 * Copies one user's privileges onto another user at a given location and reports the result as
 * JSON. Index shows the page along with the acting user's security groups, and
 * SaveCopyUserPrivileges runs the copy through the section repository. When data auditing is on,
 * the target user's sections, employees and menu details are read before and after the copy. Each
 * before/after pair goes to a helper that writes the after-rows as inserts and the before-rows as
 * deletes on a background thread. If the target is the logged-in user at the same location, the
 * session's user object is rebuilt so the new privileges apply within this session.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class CopyUserPrivilegesController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            // Read from the configuration parameter store. The page is refused when this flag is
            // true, so this screen opens only when privileges do not depend on the organization
            // structure.
            var iserPrivilegesDependonOrgStructure = Convert.ToBoolean(CommonHelper.GetConfigParameter(ConfigurationParameters.PrivilegeDependonOrganizationStructure.ToString()).ConfigValue);

            // Both operands are evaluated. The UnAuthorized view is returned when permission 1028
            // is missing or when the flag above is true.
            if (!CheckAuthorization(1028) | iserPrivilegesDependonOrgStructure)
                return View(UnAuthorized);

            var securityGroupRepo = new SecurityGroupRepository(ConnectionString, CurrentLanguage);

            // Security groups visible to the acting user, handed to the view through ViewBag.
            ViewBag.Groups = securityGroupRepo.GetAll(CurrentUser.UserCode);

            return View();
        }

        /// <summary>
        /// Copies privileges from fromUserCode to toUserCode at locationCode. The two flags choose
        /// menu privileges, section privileges or both, and at least one must be set. It replies
        /// with JSON carrying msg and success, and any exception is logged and answered with
        /// SaveFailed.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SaveCopyUserPrivileges(int fromUserCode, int toUserCode, byte locationCode, bool isCopySystemMenuPrivilege, bool isCopySectionPrivilege)
        {
            if (!CheckAuthorization(1028))
                return View(UnAuthorized);

            try
            {
                if (!isCopySystemMenuPrivilege && !isCopySectionPrivilege)
                    return Json(new { msg = SystemMenuRes.SelectSystemMenuPrivilegeOrSectionPrivilege, success = false });

                var securityUserSectionRepo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
                var securityRepo = new SecurityRepository(ConnectionString, CurrentLanguage);

                List<SecurityUserSectionModel> oldSectionLst = null;
                List<SecurityUserEmployeeModel> oldEmployeeLst = null;
                List<SecurityUserDetailModel> oldDetailLst = null;

                // Before-snapshots are taken only when auditing is on. Otherwise the three lists
                // stay null and are not read, because the logging block below checks the same
                // setting.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldSectionLst = securityUserSectionRepo.GetSecurityUserSectionsByUser(locationCode, toUserCode);
                    oldEmployeeLst = securityUserSectionRepo.GetSecurityUserEmployeesByUser(locationCode, toUserCode);
                    // Menu details are read by user only, without the location used by the two
                    // section and employee queries above.
                    oldDetailLst = securityRepo.GetSecurityUserDetail(toUserCode);
                }

                // The timestamp is the client's local time derived from UTC, and it is passed with
                // the acting user's code.
                securityUserSectionRepo.CopyUserPrivileges(fromUserCode, toUserCode, locationCode, GetClientDateTime(DateTime.UtcNow), CurrentUser.UserCode, isCopySystemMenuPrivilege, isCopySectionPrivilege);
                var success = false;

                // OperationResult is set by the copy call. A value above zero counts as success;
                // anything else leaves success false and skips both the auditing and the session
                // refresh.
                if (securityUserSectionRepo.OperationResult > 0)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        List<SecurityUserSectionModel> newSectionLst = null;
                        List<SecurityUserEmployeeModel> newEmployeeLst = null;
                        List<SecurityUserDetailModel> newDetailLst = null;

                        // After-snapshots use the same queries as the before-snapshots, so each
                        // pair covers the same user and location.
                        newSectionLst = securityUserSectionRepo.GetSecurityUserSectionsByUser(locationCode, toUserCode);
                        newEmployeeLst = securityUserSectionRepo.GetSecurityUserEmployeesByUser(locationCode, toUserCode);
                        newDetailLst = securityRepo.GetSecurityUserDetail(toUserCode);

                        // Each helper starts its own background thread, so the three audit batches
                        // are written independently of each other and of this response.
                        LogCopyUserPrivilegesDataSave(newSectionLst, oldSectionLst);
                        LogSecurityEmployeeDataSave(newEmployeeLst, oldEmployeeLst);
                        LogUserDetailDataSave(newDetailLst, oldDetailLst);
                    }
                    success = true;

                    // The session is rebuilt only when the target is the logged-in user at the
                    // same location, because the session's section and employee lists are tied to
                    // that location.
                    if (CurrentUser.UserCode == toUserCode && CurrentUser.LocationCode == locationCode) // update the data in the Session and reload it
                    {
                        var loggedUser = CurrentUser;
                        loggedUser.UserSections = securityUserSectionRepo.GetSectionsByUser(toUserCode, locationCode, DropDownTextKinds.Code).Select(p => p.SectionCode).ToList();

                        var systemMenus = securityRepo.GetSystemMenusForBoard(toUserCode);
                        // Menus without a ParentID are top-level entries, and menus with one are
                        // their sub-entries.
                        loggedUser.MainMenuList = systemMenus.Where(p => !p.ParentID.HasValue).ToList();
                        loggedUser.SubMenuList = systemMenus.Where(p => p.ParentID.HasValue).ToList();

                        var employees = securityUserSectionRepo.GetEmployeesByUser(toUserCode, locationCode);
                        loggedUser.UserEmployees = employees.Select(p => p.EmployeeCode).ToList();
                        loggedUser.UserEmployeesFullOption = employees.Where(p => p.FullOption).Select(p => p.EmployeeCode).ToList();
                        // The user's own employee code is always added to the full-option list.
                        // GetValueOrDefault adds 0 when the user has no employee code.
                        loggedUser.UserEmployeesFullOption.Add(CurrentUser.EmployeeCode.GetValueOrDefault());

                        // Storing the object back in Session makes later requests read the
                        // refreshed privileges.
                        Session["LoggedUser"] = loggedUser;
                    }
                }
                return Json(new { msg = ValidationMessageRes.SaveSuccess, success = success });
            }
            catch (Exception ex)
            {
                // Errors are logged under the DataBase category and fall through to the SaveFailed
                // reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase, "Copy User Privileges Error");
            }

            return Json(new { msg = ValidationMessageRes.SaveFailed, success = false });
        }

        #endregion

        #region Auditing

        /// <summary>
        /// Writes audit rows for the target user's menu detail records under the CopyUserPrivileges
        /// menu: each after-copy row as an INSERT and each before-copy row as a DELETE. Both lists
        /// must be non-null, which holds when this is called from the auditing branch above.
        /// </summary>
        private void LogUserDetailDataSave(List<SecurityUserDetailModel> newEntityLst, List<SecurityUserDetailModel> oldEntityLst)
        {
            // The request, user code and connection strings are taken into locals here, so the
            // background thread works from these variables rather than reading controller
            // properties later.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var logConnectionString = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var userRepo = new SecurityUserRepository(connectionString, CurrentLanguage);
            // Looked up on the request thread. The acting user's name is then stamped onto every
            // row in both passed lists, changing those lists, so each log row names who made the
            // copy.
            var userName = userRepo.GetById(userCode).UserName;

            newEntityLst.ForEach(x => x.UserName = userName);
            oldEntityLst.ForEach(x => x.UserName = userName);

            var beginAddDataThread = new Thread(t =>
            {
                logs.AddRange(newEntityLst.Select(p => new LoggingModel { NewEntity = p, Remarks = "Copy Security User Detail", RemarksAr = "نسخ صلاحيات المستخدم للشاشات", AuditType = AuditTypes.INSERT }).ToList());
                logs.AddRange(oldEntityLst.Select(p => new LoggingModel { OldEntity = p, Remarks = "Copy Security User Detail", RemarksAr = "نسخ صلاحيات المستخدم للشاشات", AuditType = AuditTypes.DELETE }).ToList());

                LogAsync(request, userCode, SystemMenus.CopyUserPrivileges, logs, connectionString, logConnectionString);
            });
            // A background thread does not keep the process alive, and the action returns without
            // waiting for the log write.
            beginAddDataThread.IsBackground = true;
            beginAddDataThread.Start();
        }

        /// <summary>
        /// Same pattern as LogUserDetailDataSave, applied to the target user's employee privilege
        /// rows.
        /// </summary>
        private void LogSecurityEmployeeDataSave(List<SecurityUserEmployeeModel> newEntityLst, List<SecurityUserEmployeeModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var logConnectionString = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var userRepo = new SecurityUserRepository(connectionString, CurrentLanguage);
            var userName = userRepo.GetById(userCode).UserName;

            newEntityLst.ForEach(x => x.UserName = userName);
            oldEntityLst.ForEach(x => x.UserName = userName);

            var beginAddDataThread = new Thread(t =>
            {
                logs.AddRange(newEntityLst.Select(p => new LoggingModel { NewEntity = p, Remarks = "Copy Security User Employee", RemarksAr = "نسخ صلاحيات المستخدم للموظفين", AuditType = AuditTypes.INSERT }).ToList());
                logs.AddRange(oldEntityLst.Select(p => new LoggingModel { OldEntity = p, Remarks = "Copy Security User Employee", RemarksAr = "نسخ صلاحيات المستخدم للموظفين", AuditType = AuditTypes.DELETE }).ToList());

                LogAsync(request, userCode, SystemMenus.CopyUserPrivileges, logs, connectionString, logConnectionString);
            });
            beginAddDataThread.IsBackground = true;
            beginAddDataThread.Start();
        }

        /// <summary>
        /// Same pattern as LogUserDetailDataSave, applied to the target user's section privilege
        /// rows.
        /// </summary>
        private void LogCopyUserPrivilegesDataSave(List<SecurityUserSectionModel> newEntityLst, List<SecurityUserSectionModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var logConnectionString = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var userRepo = new SecurityUserRepository(connectionString, CurrentLanguage);
            var userName = userRepo.GetById(userCode).UserName;

            newEntityLst.ForEach(x => x.UserName = userName);
            oldEntityLst.ForEach(x => x.UserName = userName);

            var beginAddDataThread = new Thread(t =>
            {
                logs.AddRange(newEntityLst.Select(p => new LoggingModel { NewEntity = p, Remarks = "Copy Security User Section", RemarksAr = "نسخ صلاحيات المستخدم للأقسام", AuditType = AuditTypes.INSERT }).ToList());
                logs.AddRange(oldEntityLst.Select(p => new LoggingModel { OldEntity = p, Remarks = "Copy Security User Section", RemarksAr = "نسخ صلاحيات المستخدم للأقسام", AuditType = AuditTypes.DELETE }).ToList());

                LogAsync(request, userCode, SystemMenus.CopyUserPrivileges, logs, connectionString, logConnectionString);
            });
            beginAddDataThread.IsBackground = true;
            beginAddDataThread.Start();
        }

        #endregion

    }
}
