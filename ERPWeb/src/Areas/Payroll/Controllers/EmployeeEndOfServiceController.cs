/*
 * Shows end-of-service details for a chosen year and month. Index needs privilege 7015, passes
 * year and month to the view through ViewBag, and returns a partial view for AJAX calls. The read
 * action limits the data to the current user's sections and employees. It returns an empty grid
 * instead of an error when a requested section is not the user's or when the repository throws.
 */
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class EmployeeEndOfServiceController : BaseController
    {
        [Audit]
        public ActionResult Index(string year, string month)
        {
            if (!CheckAuthorization(7015))
                return View(UnAuthorized);
            // Year and month arrive here as strings and only reach the view; the read action
            // receives them as integers.
            ViewBag.Year = year;
            ViewBag.Month = month;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        public ActionResult EmployeeEndOfService_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, int year, int month)
        {
            List<EmployeeEndOfServiceModel> employeeEndOfServices;
            try
            {
                // Every requested code must belong to the user. With sections 10 and 20, "10, 20"
                // passes after trimming, but "10, 30" returns an empty result rather than rows for
                // section 10 alone.
                if (!string.IsNullOrEmpty(sectionCode))
                {
                    var userSections = CurrentUser.UserSections.Select(s => s.ToString()).ToList();
                    if (!sectionCode.Split(',').All(c => userSections.Contains(c.Trim())))
                        return Json(new List<EmployeeEndOfServiceModel>().ToDataSourceResult(request));
                }

                // An empty section code means all of the user's sections; otherwise the string is
                // forwarded as received, spaces included.
                var model = new DashboardModelSearch
                {
                    Year = year,
                    Month = month,
                    SectionCodes = string.IsNullOrEmpty(sectionCode) ? string.Join(",", CurrentUser.UserSections) : sectionCode,
                    EmployeeCodes = string.Join(",", CurrentUser.UserEmployees)
                };

                employeeEndOfServices = new EmployeeEndOfServiceRepository(ConnectionString, CurrentLanguage).GetEmployeeEndOfServiceDetails(model);
            }
            catch (Exception)
            {
                // Any exception yields an empty list without logging, so the grid simply shows no
                // rows.
                employeeEndOfServices = new List<EmployeeEndOfServiceModel>();
            }


            return Json(employeeEndOfServices.ToDataSourceResult(request));
        }
    }
}
