/*
 * Renders the consolidated report page for users who hold its view privilege. It hands the view
 * the current month.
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

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ConsolidatedReportController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewConsolidatedReport))
                return View(UnAuthorized);
             
            // Converting UTC to client time keeps the month right for users whose local date
            // differs from the server's.
            var time = GetClientDateTime(DateTime.UtcNow);

            ViewBag.Month = time.Month;
            return View();
        }
    }
}
