/*
 * Backs the training dashboard charts. Index checks authorization, and two POST actions return
 * chart data as JSON, one for a given year's course plans and one for running plans, each from a
 * repository built per call.
 */
using BLL.Base;
using BLL.Dashboard.Training;
using ERPWeb.Controllers;
using ERPWeb.WebModels.Common;
using ERPWeb.DALTATOMembership;
using Kendo.Mvc.UI;
using Models.Dashboard;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    public class TrainingDashboardController : BaseController
    {
        //GET: /Training/TrainingDashboard/
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(7020))
                return View(UnAuthorized);

            return View();
        }

        #region GetCourses Data
        [HttpPost]
        public ActionResult GetCoursesPlanning(int pYear)
        {
            try
            {
                var coursesPlansRepository = new CoursesPlansRepository(ConnectionString, CurrentLanguage);

                var data = coursesPlansRepository.GetCoursesPlans(pYear);

                return Json(data);
            }
            catch (Exception)
            {
                // Any failure is swallowed without logging and answered with an empty list, so the
                // client receives an empty array instead of an error status.
                return Json(new List<ChartModel>());
            }
        }

        [HttpPost]
        public ActionResult GetRuningCoursesPlaning()
        {
            try
            {
                var coursesPlansRepository = new CoursesPlansRepository(ConnectionString, CurrentLanguage);
                
                var data = coursesPlansRepository.GetRuningCoursesPlans();

                return Json(data);
            }
            catch (Exception)
            {
                // Same fallback as the yearly data: any error becomes an empty array.
                return Json(new List<ChartModel>());
            }
        }
        #endregion
    }
}
