/*
 * Controls which employees a security user may see through the organization structure. It works
 * only when the PrivilegeDependonOrganizationStructure config parameter is true and permission
 * 1369 is granted. The read action returns no rows until a user is chosen, then fills the search
 * with that user's employee privileges, the signed-in user's locations and the chosen user's
 * employee code before querying. SaveUserEmployees receives JSON lists of employees excluded from
 * the structure and employees added from outside it, runs the same search preparation and saves.
 * With auditing on, it compares the user's rows before and after the save and logs adds and
 * deletes on a background thread. When the edited user is the signed-in user, that user's session
 * privileges are refreshed.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class PrivilegeOrganizationStructureController : BaseController
    {
        public ActionResult Index()
        {
            // The config value is parsed with Convert.ToBoolean, so it must hold text such as True
            // or False; when the feature is off the page is refused even to authorized users.
            bool isPrivilegeDependOnOrgStructure = Convert.ToBoolean(CommonHelper.GetConfigParameter("PrivilegeDependonOrganizationStructure").ConfigValue);

            if (!CheckAuthorization(1369) || !isPrivilegeDependOnOrgStructure)
            {
                return View(UnAuthorized);
            }
            SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            // The security groups visible to the current user feed a selector on the page.
            ViewBag.Groups = securityGroupRepository.GetAll(CurrentUser.UserCode);
            return View();
        }

        public ActionResult UserEmployeeOrganization_Read([DataSourceRequest] DataSourceRequest request, PrivilegeOrganizationSearch search)
        {
            List<EmployeeModel> userEmployees = new List<EmployeeModel>();

            // With no user chosen, an empty result is returned so the grid renders with no rows
            // and no query runs.
            if (!search.UserId.HasValue)
            {
                return Json(userEmployees.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            PrepareSearch(search);
            PrivilegeOrganizationStructureRepository privilegeOrganizationRepo = new PrivilegeOrganizationStructureRepository(ConnectionString, CurrentLanguage);
            userEmployees = privilegeOrganizationRepo.GetUserEmployeeOrganization(search);
            return Json(userEmployees.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fills the search with values derived from search.UserId, which must have a value. The
        /// chosen user's employee code, or 0 when that user has none, is used to fetch the employee
        /// codes the user holds privileges over, while the locations come from the signed-in user
        /// and not from the chosen one.
        /// </summary>
        private void PrepareSearch(PrivilegeOrganizationSearch search)
        {
            SecurityUserRepository securityUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            SecurityUserModel securityUserModel = securityUserRepo.GetById(search.UserId.Value);
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            List<int> userEmployees = securityRepository.GetUserEmployeePrivilage(securityUserModel.EmployeeCode.GetValueOrDefault());

            search.UserEmployees = userEmployees;
            search.UserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList();
            search.EmployeeCode = securityUserModel.EmployeeCode.GetValueOrDefault();
        }

        /// <summary>
        /// Each JsonFilter binds one named parameter from the JSON body as the given type, because
        /// the three parameters arrive as serialized lists and an object.
        /// </summary>
        [HttpPost, JsonFilter(Param = "userEmployeeExcludeInOrgList", JsonDataType = typeof(List<UserEmployeeOrganizationModel>))]
        [JsonFilter(Param = "userEmployeesFromOutOrgList", JsonDataType = typeof(List<UserEmployeeOrganizationModel>))]
        [JsonFilter(Param = "search", JsonDataType = typeof(PrivilegeOrganizationSearch))]
        public ActionResult SaveUserEmployees(List<UserEmployeeOrganizationModel> userEmployeeExcludeInOrgList, List<UserEmployeeOrganizationModel> userEmployeesFromOutOrgList, PrivilegeOrganizationSearch search)
        {
            if (!CheckAuthorization(1369))
            {
                return Json(new { Result = false });
            }
            try
            {
                PrivilegeOrganizationStructureRepository privilegeOrgnizaionRepo = new PrivilegeOrganizationStructureRepository(ConnectionString, CurrentLanguage);
                List<UserEmployeeOrganizationModel> userEmployeesBefore = null;

                if (AppSettings.AuditingDataEnabled)
                {
                    // The snapshot is taken before the save so the audit comparison has the old
                    // rows.
                    userEmployeesBefore = privilegeOrgnizaionRepo.GetUserEmployeeOrganizationByUserCode(search.UserId.Value);
                }

                // PrepareSearch has to run before the save because the repository receives the
                // derived employee, location and code values through the search object.
                PrepareSearch(search);
                privilegeOrgnizaionRepo.SaveUserEmployeeOrganization(userEmployeeExcludeInOrgList, userEmployeesFromOutOrgList, search);

                bool result = false;
                if (privilegeOrgnizaionRepo.OperationResult > 0)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The rows read after the save are compared with the earlier snapshot by
                        // UserEmployeeOrgCode.
                        List<UserEmployeeOrganizationModel> userEmployeesAfter = privilegeOrgnizaionRepo.GetUserEmployeeOrganizationByUserCode(search.UserId.Value);
                        LogSecurityEmployeeDataSave(userEmployeesAfter, userEmployeesBefore);
                    }

                    result = true;
                    // If users edit their own privileges, the CurrentUser cached in session would
                    // be stale, so its employee and section lists are reloaded, the user's own
                    // employee code is added to the full-option list, and the object is written
                    // back to Session["LoggedUser"].
                    if (CurrentUser.UserCode == search.UserId)
                    {
                        SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                        EmployeePrivilage employeePrivilage = securityRepository.GetUserSectionsEmployeePrivilage(CurrentUser);
                        CurrentUser.UserEmployees = employeePrivilage.UserEmployees;
                        CurrentUser.UserSections = employeePrivilage.UserSections;
                        CurrentUser.UserEmployeesFullOption = CurrentUser.UserEmployeesFullOption;
                        CurrentUser.UserEmployeesFullOption.Add(CurrentUser.EmployeeCode.GetValueOrDefault());
                        Session["LoggedUser"] = CurrentUser;
                    }
                }

                return Json(new { Result = result });
            }
            catch (Exception ex)
            {
                // The exception is logged under the DAL category and the method falls through to
                // return Result false.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DAL, "Save User Employee Organizations Error");
            }
            return Json(new { Result = false });
        }

        /// <summary>
        /// Compares two lists by UserEmployeeOrgCode: codes found only in the new list become Add
        /// records, codes found only in the old list become Delete records, and codes in both
        /// produce nothing. For example, old codes {1, 2} and new codes {2, 3} log an Add for 3 and
        /// a Delete for 1, all sent in one LogAsync call.
        /// </summary>
        private void LogSecurityEmployeeDataSave(List<UserEmployeeOrganizationModel> newEntityLst, List<UserEmployeeOrganizationModel> oldEntityLst)
        {
            // Request data and connection strings are copied into locals so the thread's lambda
            // uses these copies rather than reading controller properties later.
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();

            Thread thread = new Thread((object t) =>
            {
                // Both code lists are built before either list is filtered, so each filter checks
                // against the full opposite side.
                List<int> userEmployeeOrgCodes = oldEntityLst.Select(x => x.UserEmployeeOrgCode).ToList();
                List<int> userEmployeeOrgNewCodes = newEntityLst.Select(x => x.UserEmployeeOrgCode).ToList();
                newEntityLst = newEntityLst.Where(x => !userEmployeeOrgCodes.Contains(x.UserEmployeeOrgCode)).ToList();
                foreach (UserEmployeeOrganizationModel newEntity in newEntityLst)
                {
                    logs.Add(
                     new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting User Employee Organizations",
                        RemarksAr = "إضافة صلاحيات هيكل إدارى  المستخدم للموظفين  ",
                        AuditType = AuditTypes.Add
                    });
                }

                oldEntityLst = oldEntityLst.Where(x => !userEmployeeOrgNewCodes.Contains(x.UserEmployeeOrgCode)).ToList();
                foreach (UserEmployeeOrganizationModel oldEntity in oldEntityLst)
                {
                    logs.Add(
                     new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = "Deleting User Employee Organizations",
                        RemarksAr = "حذف صلاحيات هيكل إدارى المستخدم للموظفين",
                        AuditType = AuditTypes.Delete
                    });
                }

                // All Add and Delete records go in one call; when nothing changed the list is
                // empty.
                LogAsync(request, userCode, SystemMenus.PrivilegeOrganizationStructure, logs, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
    }
}
