/*
 * Shows course planning details for one course and year. Index checks authorization, keeps year
 * and course code in ViewBag for the view, and returns a partial view to Ajax callers.
 * CoursesPlanning_Read repeats the same check before loading grid rows.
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
    public class CoursesPlanningController : BaseController
    {
        // GET: /Training/CoursesPlanning/
        [Audit]
        public ActionResult Index(int year , int courseCode)
        {
            if (!CheckAuthorization(7021))
                return View(UnAuthorized);

            ViewBag.Year = year;
            ViewBag.CourseCode = courseCode;

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        public ActionResult CoursesPlanning_Read([DataSourceRequest] DataSourceRequest request , int year  , int courseCode)
        {
            if (!CheckAuthorization(7021))
                return View(UnAuthorized);

            // A fresh repository is built per request from the connection string and current
            // language. ToDataSourceResult then applies the grid's paging, sorting and filtering
            // to the rows.
            var result = new CoursesPlansRepository(ConnectionString, CurrentLanguage).GetCoursesPlanningDetails(courseCode, year);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
