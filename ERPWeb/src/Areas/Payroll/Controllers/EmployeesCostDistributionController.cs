/*
 * Serves an employees cost distribution page and its grid data. Index checks authorization for the
 * form, copies the department, section, year, period and total-salary filters into ViewBag for the
 * view, and returns a partial view for AJAX calls or a full view otherwise.
 * EmployeesCostDistribution_Read takes the filters back from the grid and passes them, with the
 * current user's employee codes, to the repository. It returns the rows as a Kendo data source
 * result, and any failure while loading yields an empty grid.
 */
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using Models.Payroll;
using Models.ERP;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using DALTATOWebClients;
using Models.Common;
using Telerik.Reporting;
using DALTATOWeb.Helper;

using Newtonsoft.Json;
using BLL.Dashboard.Appraisal;
using Models;
using EASendMail;


namespace ERPWeb.Areas.Payroll.Controllers
{
    /// <summary>
    /// Controller for Employees Cost Distribution
    /// </summary>
    /// <Date>12 MAY 2022</Date>
    public class EmployeesCostDistributionController : BaseController
    {
        [Audit]
        public ActionResult Index(string departmentCode, string sectionCode, string year, string period,bool isTotalSalary)
        {
            if (!CheckAuthorization((int)ConfigurationManager.Forms.EmployeesCostDistribution))
            {
                return View(UnAuthorized);
            }
            // These values are only handed to the view here; the read action takes no department,
            // so departmentCode does not reach the query.
            ViewBag.DepartmentCode = departmentCode;
            ViewBag.SectionCode = sectionCode;
            ViewBag.Year = year;
            ViewBag.Period = period;
            ViewBag.IsTotalSalary = isTotalSalary;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }
        ///  <summary>
        ///Read Employees Cost Distribution retrun Grid
        /// </summary>
        /// <returns>
        /// IGrid with Employees Cost Distribution 
        /// </returns>
        /// 12 MAY 2022
        public ActionResult EmployeesCostDistribution_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, int year, int? period,bool isTotalSalary)
        {
            List<EmployeesCostDistributionModel> employeesCostDistribution;

            try
            {
                // The user's UserEmployeesFullOption codes go to the repository as a list
                // alongside the filters, and a null period is forwarded unchanged.
                List < int > employeesCodes = CurrentUser.UserEmployeesFullOption;
                employeesCostDistribution = new EmployeesCostDistributionRepository(ConnectionString, CurrentLanguage).GetEmployeesCostDistributionDetails(sectionCode, year, period, isTotalSalary, employeesCodes);
            }
            catch (Exception ex)
            {

                // The exception is discarded, so the client sees zero rows and no error detail.
                employeesCostDistribution = new List<EmployeesCostDistributionModel>();

            }

            return Json(employeesCostDistribution.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
