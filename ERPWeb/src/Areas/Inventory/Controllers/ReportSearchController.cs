/*
 * Serves the report search page and, for a chosen report, a partial with its parameters loaded
 * from a repository built per request.
 */
using ERPWeb.Controllers;
using Models.Base;
using Models.Common;
using BLL.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ReportSearchController : BaseController
    {
        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.ReportSearch })]
        [Audit]
        public ActionResult Index()
        {
            // Checks the same privilege as the attribute above, inside the action, and returns the
            // UnAuthorized view on failure.
            if (!CheckAuthorization((int)SecurityPrivilegeIDEnum.ReportSearch))
                return View(UnAuthorized);
            ViewBag.UserCode = CurrentUser.UserCode;
            return View();
        }

        public ActionResult GetReportParameters(int? reportCode)
        {
            // A null reportCode is sent to the repository as 0.
            var parameters = new ReportsRepository(ConnectionString, CurrentLanguage).GetReportParameters(reportCode.GetValueOrDefault());
            return PartialView("_ReportSearch", parameters);
        }
        #endregion
    }
}
