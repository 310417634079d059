/*
 * Serves the evaluation status report page. Users lacking the EmployeeEvaluationStatusReport
 * authorization receive the UnAuthorized view; all others get the report view, which is returned
 * with no model and no ViewBag values.
 */
using System.Web.Mvc;
using Models.Appraisal;
using Models.Personal;
using Models.Base;
using ERPWeb.Controllers;


namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class EmployeeEvaluationStatusReportController : BaseController
    {
        // GET: Appraisal/EmployeeEvaluationStatusReport
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatusReport))
                return View(UnAuthorized);

            var empSearch = new EmployeeSearch(true)
            {
                SectionCode = CurrentUser.UserSections,
                EmpCode = CurrentUser.EmployeeCode,
                UserEmployees = CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode
            };

            return View();
        }

    }
}
