/*
 * Serves a page listing either new hires or resignations. Index checks authorization and stores
 * year, month and type in ViewBag for the view. NewHiringEmployee_Read repeats the check and
 * filters the requested sections against those the current user holds. It builds a
 * DashboardModelSearch with the user's employee code lists and picks the repository query by type.
 * The rows go back as a Kendo data source result, which is empty when the check fails, no
 * requested section is allowed, or loading throws.
 */
using BLL.Dashboard.Appraisal;
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using Models.Payroll;
using Models.WorkFlow;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DALTATOWebClients;
using Models.Common;
using Telerik.Reporting;
using DALTATOWeb.Helper;
using System.Transactions;


namespace ERPWeb.Areas.Payroll.Controllers
{





    /// <summary>Controller for New Hiring Employee</summary>
    /// <Date>31 JAN 2021</Date>
    public class NewHiringEmployeeController : BaseController
    {
        [Audit]
        public ActionResult Index(string year, string month, string type)
        {
            if (!CheckAuthorization((int)ConfigurationManager.Forms.NewHiringEmployee))
            {
                return View(UnAuthorized);
            }
            ViewBag.Year = year;
            ViewBag.Month = month;
            ViewBag.Type = type;

            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }
        public ActionResult NewHiringEmployee_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, int year, int month, string type)
        {
            List<NewHiringEmployeeModel> newHiringEmployee;
            if (!CheckAuthorization((int)ConfigurationManager.Forms.NewHiringEmployee))
            {
                // A refused check still yields an empty, well-formed grid result.
                return Json(new List<NewHiringEmployeeModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            try
            {
                // Blank input falls back to every user section. Otherwise each trimmed code is
                // kept only if it matches a UserSections value as text. Example: sections 5 and 7
                // with request "7,9" gives "7".
                string sectionCodes = String.IsNullOrEmpty(sectionCode) ? String.Join(",", CurrentUser.UserSections) : String.Join(",", sectionCode.Split(',').Select(s => s.Trim()).Where(s => CurrentUser.UserSections.Select(u => u.ToString()).Contains(s)));
                // Requested sections that were all rejected end the call with no rows, so an empty
                // section string never reaches the repository.
                if (!String.IsNullOrEmpty(sectionCode) && String.IsNullOrEmpty(sectionCodes))
                {
                    return Json(new List<NewHiringEmployeeModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                }
                DashboardModelSearch dashboardModelSearch = new DashboardModelSearch()
                {
                    Year = year,
                    Month = month,
                    SectionCodes = sectionCodes,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption)
                };
                var bll = new NewHiringEmployeeRepository(ConnectionString, CurrentLanguage);
                // Only type "1" selects new hires; any other value, null included, selects
                // resignations, and both queries fill the same model type.
                newHiringEmployee = type == "1" ? bll.GetNewHiringEmployeeDetails(dashboardModelSearch) : bll.GetResignationsEmployeeDetails(dashboardModelSearch);

            }
            catch (Exception ex)
            {

                // The exception is dropped and the grid receives zero rows.
                newHiringEmployee = new List<NewHiringEmployeeModel>();

            }

            return Json(newHiringEmployee.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

    }
}
