/*
 * Renders the compare-by-month report page's default view; the Index action carries the Audit
 * attribute.
 */
using ERPWeb.Controllers;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class CompareByMonthReportController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
    }
}
