/*
 * Lists running plan details for one course. Index checks authorization with the same number the
 * read action uses, keeps the course code in ViewBag, and returns a partial view for Ajax
 * requests. RuningPlan_Read loads the rows and returns them as Kendo grid JSON.
 */
using BLL.Dashboard.Training;
using ERPWeb.Controllers;
using ERPWeb.WebModels.Common;
using ERPWeb.DALTATOMembership;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class RuningPlansCoursesController : BaseController
    {
        // GET: /Training/RuningPlansCourses/
        [Audit]
        public ActionResult Index(int courseCode)
        {
            if (!CheckAuthorization(7022))
                return View(UnAuthorized);

            ViewBag.CourseCode = courseCode;

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        public ActionResult RuningPlan_Read([DataSourceRequest] DataSourceRequest request, int courseCode)
        {
            if (!CheckAuthorization(7022))
                return View(UnAuthorized);
            // Only the course code filters these rows; unlike the planning grid, no year is
            // passed.
            var result = new CoursesPlansRepository(ConnectionString, CurrentLanguage).GetRuningPlanCoursesDetails(courseCode);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
