/*
 * Serves the monthly loans page and its grid data. Index checks authorization and keeps year,
 * period and section in ViewBag for the view. MonthlyLoans_Read repeats the check, narrows the
 * requested sections to those the current user holds, and packs them with year, month and the
 * user's two employee code lists into a DashboardModelSearch. The repository rows come back as a
 * Kendo data source result, which is empty when the check fails, no requested section is allowed,
 * or loading throws.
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


namespace ERPWeb.Areas.Payroll.Controllers
{

    /// <summary>Controller for Monthly Loans</summary>
    /// <Date>01 FEB 2021</Date>
    public class MonthlyLoansController : BaseController
    {
        [Audit]
        public ActionResult Index(string year, string period, string sectionCode)
        {
            if (!CheckAuthorization((int)ConfigurationManager.Forms.MonthlyLoans))
            {
                return View(UnAuthorized);
            }
            ViewBag.Year = year;
            ViewBag.Period = period;
            ViewBag.SectionCode = sectionCode;

            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }
        public ActionResult MonthlyLoans_Read([DataSourceRequest] DataSourceRequest request, int year, int? period, string sectionCode)
        {
            if (!CheckAuthorization((int)ConfigurationManager.Forms.MonthlyLoans))
            {
                // A failed check returns a well-formed empty result, so the grid shows no rows
                // rather than receiving the unauthorized view.
                return Json(new List<MonthlyLoansModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            List<MonthlyLoansModel> monthlyLoans;
            try
            {
                // With no section given, all of the user's sections are used. Otherwise the comma
                // list is trimmed and only codes found in UserSections are kept, compared as
                // strings. Example: user sections 10 and 20 with request " 20, 30" gives "20".
                string sectionCodes = String.IsNullOrEmpty(sectionCode) ? String.Join(",", CurrentUser.UserSections) : String.Join(",", sectionCode.Split(',').Select(s => s.Trim()).Where(s => CurrentUser.UserSections.Select(u => Convert.ToString(u)).Contains(s)));
                // If sections were requested but none belong to the user, the action returns empty
                // instead of querying with an empty section string.
                if (!String.IsNullOrEmpty(sectionCode) && String.IsNullOrEmpty(sectionCodes))
                    return Json(new List<MonthlyLoansModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
                DashboardModelSearch dashboardModelSearch = new DashboardModelSearch()
                {
                    SectionCodes = sectionCodes,
                    Year = year,
                    Month = period,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                    EmployeeCodesFullOption =string.Join(",", CurrentUser.UserEmployeesFullOption)
                };

                monthlyLoans = new MonthlyLoansRepository(ConnectionString, CurrentLanguage).GetMonthlyLoansDetails(dashboardModelSearch);

            }
            catch (Exception ex)
            {

                monthlyLoans = new List<MonthlyLoansModel>();

            }

            return Json(monthlyLoans.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

    }
}
