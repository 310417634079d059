/*
 * Serves the compensation allowance report page, showing it only to users who pass the
 * authorization check.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CompensationAllowanceReportController : BaseController
    {

        #region Index
        [Audit]
        public ActionResult Index()
        {
            // A failed check returns the UnAuthorized view instead of the report page.
            if (!CheckAuthorization(15300)) return View(UnAuthorized); //   /Areas/WorkFlow/Views/CompensationAllowanceReport/Index.cshtml

            return View();

        }
        #endregion Index

    }
}
