/*
 * Action filter that lets an MVC action run only when the current user holds at least one of a
 * list of privilege ids. On a match it looks up a menu code for those ids and stores it in session
 * before the action runs. Otherwise it blocks the request: POST gets a JSON error and other
 * methods are redirected.
 */
using System.Linq;
using System.Web.Mvc;
using Models.Base.Resources;
using Models.Common;
using ERPWeb.Helper;

namespace ERPWeb
{
    public class DALTATOPermissionActionAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Compared with the current user's privileges, where one match is enough. It can be set
        /// directly or through either constructor.
        /// </summary>
        public int[] SecurityPrivilegeIDs { get; set; }

        public DALTATOPermissionActionAttribute()
        {
        }

        /// <summary>
        /// The privileges of the action, any one of which grants it.
        /// </summary>
        public DALTATOPermissionActionAttribute(int[] securityPrivilegeIDs)
        {
            SecurityPrivilegeIDs = securityPrivilegeIDs;
        }

        /// <summary>
        /// The privileges of the action by their screen names, any one of which grants it.
        /// </summary>
        public DALTATOPermissionActionAttribute(params PermissionListView[] permissions)
        {
            // Each enum member is cast to its number, so passing ShiftType and AddShiftType yields
            // {3001, 3002}.
            SecurityPrivilegeIDs = permissions.Select(p => (int)p).ToArray();
        }

        /// <summary>
        /// Privilege ids of the attendance screens (from 3001).
        /// </summary>
        public enum PermissionListView
        {
            ShiftType = 3001,
            AddShiftType = 3002,
            EditShiftType = 3003,
            DeleteShiftType = 3004,
            PolicyLeaveEarly = 3005,
            PolicyLeaveEarlyAdd = 3006,
            PolicyLeaveEarlyUpdate = 3007,
            PolicyLeaveEarlyDelete = 3008,
            PolicyOverTime = 3009,
            PolicyOverTimeAdd = 3010,
            PolicyOverTimeUpdate = 3011,
            PolicyOverTimeDelete = 3012,
            ReOpenAttendance = 3013,
            ReOpenAttendanceFunctionality = 3014,
            ChangeInOutAttendanceSreach = 3015,
            DailyAttendanceDetailsReportMain = 3016
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (CommonHelper.CurrentUser.UserPrivileges.Any(p => SecurityPrivilegeIDs.Contains(p)))
            {
                BLL.Common.SecurityRepository secRepo = new BLL.Common.SecurityRepository(CommonHelper.BranchAppConnection, CommonHelper.CurrentLanguage);
                // The menu code is resolved from the whole id list, not only from the id that
                // matched.
                int systemMenuCode = secRepo.GetSystemMenuCode(SecurityPrivilegeIDs);
                filterContext.HttpContext.Session["CurrentMenuCode"] = systemMenuCode;
                base.OnActionExecuting(filterContext);
            }
            else
            {
                // The method name is lowercased so POST matches in any case. Other methods are
                // redirected to the relative path UnAuthorizedAccess.
                if (filterContext.HttpContext.Request.HttpMethod.ToLower() == "post")
                    filterContext.Result = new JsonResult { Data = new { success = false, errorMessage = ValidationMessageRes.MsgUnauthorizedAccess } };
                else
                    filterContext.HttpContext.Response.Redirect("UnAuthorizedAccess");
            }
        }
    }
}
