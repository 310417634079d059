/*
 * Serves the overtime report page: it returns the unauthorized view unless the check for privilege
 * 3159 passes, and otherwise hands the current user's code to the view.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OverTimeReportController : ERPWeb.Controllers.BaseController
    {
        // GET: WorkFlow/OverTimeReport
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(3159))
                return View(UnAuthorized);
            ViewBag.UserCode = CurrentUser.UserCode;
            return View();
        }
    }
}
