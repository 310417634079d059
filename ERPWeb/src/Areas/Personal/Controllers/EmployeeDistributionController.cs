/*
 * Serves the employee distribution page and its grid data. Index checks the EmployeeDistribution
 * privilege, hands the department, section and location codes to the view through ViewBag, and
 * returns a partial view for AJAX requests or a full view otherwise. The grid then calls
 * EmployeeDistribution_Read, which limits the query to the current user's employees and lets Kendo
 * page, sort and filter the returned rows.
 */
using BLL.Base;
using BLL.Dashboard.Personnel;
using global::Models.Base.Resources;
using global::Models.Dashboard;
using global::Models.Dashboard.Personnel;
using global::Models.Personal;
using global::Models.Recruitment;
using global::Models.DALTATOWebClients;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using NodaTime;
using System;
using System.Linq;
using System.Web.Mvc;
using ERPWeb.Controllers;
using static System.Net.Mime.MediaTypeNames;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeDistributionController : BaseController
    {
        [Audit]
        public ActionResult Index(string departmentCode, string sectionCode, byte locationCode)
        {
            if (!CheckAuthorization((int)PersonalPrivileges.EmployeeDistribution))
                return View(UnAuthorized);
            ViewBag.DepartmentCode = departmentCode;
            ViewBag.SectionCode = sectionCode;
            ViewBag.LocationCode = locationCode;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }
        public ActionResult EmployeeDistribution_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, byte locationCode)
        {
            // The user's employee codes become one comma-separated string, e.g. codes 5 and 9 give
            // "5,9". Only section and location narrow the query here; departmentCode is not a
            // parameter of this action.
            var data = new EmployeeDistributionRepository(ConnectionString, CurrentLanguage).GetEmployeeDistributionDetails(string.Join(",", CurrentUser.UserEmployees), locationCode, sectionCode);
            return Json(data.ToDataSourceResult(request)
            , JsonRequestBehavior.AllowGet);
        }
    }
}
