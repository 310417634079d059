/*
 * Shows the performance evaluation details report page to users who hold the
 * PerformanceEvaluationDetailsReport privilege; others get the unauthorized view.
 */
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Telerik.Reporting;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class PerformanceEvaluationDetailsReportsController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.PerformanceEvaluationDetailsReport))
                return View(UnAuthorized);

            return View();
        }
    }
}
