/*
 * Assigns branches to users for the consolidated dashboard. The index page lists the security
 * groups available to the current user, the grid reads the branch assignments of a chosen user,
 * and a JSON post saves the edited list of assignments. User-branch data goes through
 * SecurityUserBranchRepository on the main connection string, which is also given the client code
 * and application connection string, while plain branch lists come from BranchRepository on the
 * application connection string.
 */
#region

using BLL.Base;
using BLL.Common;
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.ConsolidatedDashboard;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.UI;

#endregion

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class BranchPrivilegesController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.BranchPrivileges))
                return View(UnAuthorized);

            var rep = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            // Groups are fetched for the current user's code and handed to the view through
            // ViewBag.Groups.
            ViewBag.Groups = rep.GetAll(CurrentUser.UserCode);

            return View();
        }

        public ActionResult BranchPrivileges_Read([DataSourceRequest] DataSourceRequest request, int? userId)
        {
            var securityUserBranchRepository = new SecurityUserBranchRepository(ConnectionString, CurrentLanguage);
            // userId may be null; it is passed on together with the client code and the
            // application connection string.
            var data = securityUserBranchRepository.GetSecurityUserBranchs(userId, ClientCode, AppConnectionString);

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(JsonDataType = typeof(List<SecurityUserBranchModel>), Param = "userBranchsList")]
        public ActionResult SaveUserBranchs(List<SecurityUserBranchModel> userBranchsList)
        {
            // A failed authorization check here returns JSON with success false rather than the
            // UnAuthorized view, the same shape as this action's other replies.
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.BranchPrivileges))
                return Json(new { success = false });

            try
            {
                var rep = new SecurityUserBranchRepository(ConnectionString, CurrentLanguage);
                rep.SaveUserBranchs(userBranchsList);

                // Success is read from OperationResult after SaveUserBranchs runs; zero or less is
                // reported as failure.
                var success = rep.OperationResult > 0;
                return Json(new { success = success });
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save User Branchs Error");
            }

            return Json(new { success = false });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so changes to a user's branches can
        /// take up to a minute to show in it.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetUserBranches()
        {
            var rep = new SecurityUserBranchRepository(ConnectionString, CurrentLanguage);
            var branches = rep.GetUserBranches(CurrentUser.UserCode, ClientCode, AppConnectionString);
            return Json(branches, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetBranches()
        {
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);

            var branches = rep.GetBranches();
            return Json(branches, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
