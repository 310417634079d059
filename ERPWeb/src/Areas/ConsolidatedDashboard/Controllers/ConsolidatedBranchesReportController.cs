/*
 * Renders the consolidated branches report page for users who hold its view privilege. It passes
 * the current month to the view.
 */
using BLL.Base;
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;
using Models.Base;
using Models.ConsolidatedDashboard;
using System;
using System.Web.Mvc;
using ERPWeb.Helper;
using Telerik.Reporting.Processing;
using Telerik.Reporting;
using Models.DALTATOWebClients;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ConsolidatedBranchesReportController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewConsolidatedBranchesReport))
                return View(UnAuthorized);

            // The month comes from the client's local time, not server UTC, so it stays correct
            // near month boundaries; ViewBag.Month is 1 to 12.
            var time = GetClientDateTime(DateTime.UtcNow);

            ViewBag.Month = time.Month;
            return View();
        }
    }
}
