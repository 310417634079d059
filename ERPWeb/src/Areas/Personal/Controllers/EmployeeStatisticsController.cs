/*
 * Serves the employee status statistics page and its grid. Index checks the EmployeeStatus
 * privilege and passes the incoming search model on to a partial view for AJAX requests or to a
 * full view otherwise. EmployeeStatistics_Read completes the search scope from the current user
 * and returns the repository's rows, which Kendo pages and filters.
 */
using BLL.Base;
using BLL.Dashboard.Personnel;
using BLL.WorkFlow;
using global::Models.Base;
using global::Models.Base.Resources;
using global::Models.Dashboard;
using global::Models.Dashboard.Personnel;
using global::Models.DALTATOWebClients;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using NodaTime;
using System;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeStatisticsController : BaseController
    {
        [Audit]
        public ActionResult Index(DashboardModelSearch model)
        {
            if (!CheckAuthorization((int)PersonalPrivileges.EmployeeStatus))
                return View(UnAuthorized);
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public ActionResult EmployeeStatistics_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
        {
            // Sections default to all of the user's sections only when none were sent; the
            // employee list and country code are always set from the current user and context,
            // replacing any client values.
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);

            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            search.CountryCode = CurrentCountry;
            var data = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage).GetStatusEmployeesDetials(search);

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
