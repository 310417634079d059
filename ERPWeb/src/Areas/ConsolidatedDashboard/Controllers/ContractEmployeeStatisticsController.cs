/*
 * Renders the contract employee statistics page after a privilege check. It passes the client's
 * current month through ViewBag.
 */
using BLL.Base;
using BLL.ConsolidatedDashboard.Payroll;
using ERPWeb.Controllers;
using Models.Base;
using Models.ConsolidatedDashboard;
using System;
using System.Web.Mvc;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ContractEmployeeStatisticsController : BaseController
    {
        [Audit]
        [HttpGet]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewContractEmployeeStatistics))
                return View(UnAuthorized);
            // The month is taken in the client's time zone, so it can differ from the server's
            // month near month ends.
            var time = GetClientDateTime(DateTime.UtcNow);

            ViewBag.Month = time.Month;
            return View();
        }
    }
}
