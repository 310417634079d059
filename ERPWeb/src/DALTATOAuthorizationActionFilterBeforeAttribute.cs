using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using Dapper;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb
{
    /// <summary>
    /// Checks, before the action runs, the privileges that the SecurityPrivilegeActions table ties to
    /// the requested area, controller, action and HTTP method (the rows the system-menu screen
    /// scripts). An action with no rows is open; otherwise the signed-in user must hold one of the
    /// privileges. A GET Save is told apart by ActionType: 1 adds (no id), 2 edits (an id).
    /// </summary>
    public class DALTATOAuthorizationActionFilterBeforeAttribute : ActionFilterAttribute
    {
        private const string PrivilegesQuery =
            "SELECT SecurityPrivilegeID, ActionType FROM SecurityPrivilegeActions " +
            "WHERE ISNULL(AreaName, '') = @AreaName AND ControllerName = @ControllerName " +
            "AND ActionName = @ActionName AND HTTPMethod = @HTTPMethod";

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var httpContext = filterContext.HttpContext;
            var areaName = Convert.ToString(filterContext.RouteData.DataTokens["area"]);
            var controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            var actionName = filterContext.ActionDescriptor.ActionName;

            List<PrivilegeAction> privilegeActions;
            using (var connection = new SqlConnection(Convert.ToString(httpContext.Session["BranchAppConnection"])))
            {
                privilegeActions = connection.Query<PrivilegeAction>(PrivilegesQuery, new
                {
                    AreaName = areaName,
                    ControllerName = controllerName,
                    ActionName = actionName,
                    HTTPMethod = httpContext.Request.HttpMethod
                }).ToList();
            }

            if (privilegeActions.Any(p => p.ActionType != 0))
            {
                filterContext.ActionParameters.TryGetValue("id", out object id);
                int actionType = string.IsNullOrEmpty(Convert.ToString(id)) ? 1 : 2;
                privilegeActions = privilegeActions.Where(p => p.ActionType == actionType).ToList();
            }

            var user = httpContext.Session["LoggedUser"] as LoggedUser;
            if (privilegeActions.Count == 0 || (user != null && user.UserPrivileges.Any(p => privilegeActions.Any(a => a.SecurityPrivilegeID == p))))
            {
                base.OnActionExecuting(filterContext);
                return;
            }

            // As in DALTATOPermissionAction: posts get a JSON failure, pages go to UnAuthorizedAccess.
            if (string.Equals(httpContext.Request.HttpMethod, "post", StringComparison.OrdinalIgnoreCase))
                filterContext.Result = new JsonResult { Data = new { success = false, errorMessage = ValidationMessageRes.MsgUnauthorizedAccess } };
            else
                filterContext.Result = new RedirectResult(new UrlHelper(filterContext.RequestContext).Action("UnAuthorizedAccess", controllerName, new { area = areaName }));
        }

        private class PrivilegeAction
        {
            public int SecurityPrivilegeID { get; set; }
            public int ActionType { get; set; }
        }
    }
}
