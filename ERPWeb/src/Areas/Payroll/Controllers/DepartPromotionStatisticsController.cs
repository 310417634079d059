/*
 * Shows department promotion statistics. Index needs privilege 7042 and renders the search page,
 * as a partial view for AJAX requests. The read action also needs 7042 and returns grid rows for a
 * date range, departments and promotion reasons, limited to the current user's sections and
 * employees.
 */
using Models.Base;
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class DepartPromotionStatisticsController : BaseController
    {
        [Audit]
        public ActionResult Index(EmployeeSalaryStatisticsSearch model)
        {
            if (!CheckAuthorization(7042))
                return View(UnAuthorized);
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public ActionResult DepartPromotionStatistics_Read([DataSourceRequest] DataSourceRequest request, List<string> srchDepartments, DateTime fromDate, DateTime toDate, List<string> promotionReasons)
        {
            if (!CheckAuthorization(7042))
                return View(UnAuthorized);
            // Lists are flattened into comma-separated strings, so sections 3 and 7 become "3,7".
            // A missing department or reason list becomes an empty string, while the user's own
            // sections and employees are always added.
            var model = new DashboardModelSearch
            {
                FromDate = fromDate,
                ToDate = toDate,
                SectionCodes = string.Join(",", CurrentUser.UserSections),
                EmployeeCodes = string.Join(",", CurrentUser.UserEmployees),
                EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption),
                SrcPromotionReasons = promotionReasons != null ? string.Join(",", promotionReasons) : string.Empty,
                SrcDepartmentCodes = srchDepartments != null ? string.Join(",", srchDepartments) : string.Empty
            };

            // The repository is created per request with the connection string and current
            // language; Kendo then pages, sorts and filters the returned list in memory.
            var departPromotions = new EmployeeSalaryStatisticsRepository(ConnectionString, CurrentLanguage).GetEmployeePromotionStatistics(model);
            return Json(departPromotions.ToDataSourceResult(request));
        }
    }
}
