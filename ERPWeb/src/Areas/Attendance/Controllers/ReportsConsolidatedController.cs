/*
 * Shows the consolidated reports page, checking the daily attendance details report permission in
 * code and returning the unauthorized view when it is missing.
 */
using BLL.Common;
using BLL.ConsolidatedDashboard;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.ConsolidatedDashboard;
using System;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class ReportsConsolidatedController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)DALTATOPermissionActionAttribute.PermissionListView.DailyAttendanceDetailsReportMain))
                return View(UnAuthorized);
            return View();
        }
    }// end class
}
