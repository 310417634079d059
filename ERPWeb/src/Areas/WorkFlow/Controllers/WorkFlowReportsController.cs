/*
 * Shows the workflow reports page and lets the client ask whether a report file exists before
 * opening it.
 */
using System.IO;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Common;
using Models.DALTATOWebClients;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class WorkFlowReportsController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {

            // Privilege 3437 gates the page; without it the UnAuthorized view is returned.
            if (!CheckAuthorization(3437))
                return View(UnAuthorized);

            ViewBag.UserCode = CurrentUser.UserCode;

            return View();

        }

        /// <summary>
        /// Joins reportUrl to the application folder and answers true only when a file exists
        /// there; a folder at that path gives false.
        /// </summary>
        public JsonResult CheckReportUrlExist(string reportUrl)
        {

            var isUrlExist = false;

            if (System.IO.File.Exists(System.IO.Path.Combine(CommonHelper.ApplicationPath, reportUrl)))
            {
                isUrlExist = true;
            }

            return Json(isUrlExist, JsonRequestBehavior.AllowGet);
        }

    }
}
