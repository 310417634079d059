/*
 * Shows the monthly effects request report page only after an authorization check, passing the
 * view the current user's employee code.
 */
using ERPWeb.Controllers;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MonthlyEffectsRequestReportController : BaseController
    {
        // GET: WorkFlow/MonthlyEffectsRequestReport
        [Audit()]
        public ActionResult Index()
        {

            // A failed check returns the UnAuthorized view, and the employee code is not placed in
            // ViewBag.
            if (!CheckAuthorization(15298))
                return View(UnAuthorized);

            ViewBag.EmployeeCode = CurrentUser.EmployeeCode;
            return View();
        }
    }
}
