/*
 * Shows employee salary statistics. Index needs privilege 7018 and renders the search page, as a
 * partial view for AJAX calls. The read action fills in the current user's section and employee
 * scope before querying the repository. Requested sections are intersected with the user's own
 * sections instead of being rejected as a whole.
 */
using Models.Base;
using BLL.Dashboard.Payroll;
using BLL.Personal;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using Models.Payroll;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class EmployeeSalaryStatisticsController : BaseController
    {
        [Audit]
        public ActionResult Index(EmployeeSalaryStatisticsSearch model)
        {
            if (!CheckAuthorization(7018))
                return View(UnAuthorized);
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public ActionResult EmployeeSalaryStatistics_Read([DataSourceRequest] DataSourceRequest request, EmployeeSalaryStatisticsSearch search)
        {
            // When no sections are requested, all of the user's sections are used.
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            else
            {
                var userSections = CurrentUser.UserSections.Select(s => s.ToString()).ToList();
                // Codes outside the user's sections are dropped: with user sections 10 and 20,
                // "10, 30" becomes "10".
                search.SectionCodes = string.Join(",", search.SectionCodes.Split(',').Select(c => c.Trim()).Where(c => userSections.Contains(c)));
                // If no code remains, an empty grid is returned, so the query never runs without a
                // section filter.
                if (string.IsNullOrEmpty(search.SectionCodes))
                    return Json(new object[0].ToDataSourceResult(request));
            }
            // The employee scope always comes from the current user and replaces whatever the
            // client sent in these fields.
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            search.EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption);
            var EmployeeSalaryStatistics = new EmployeeSalaryStatisticsRepository(ConnectionString, CurrentLanguage).GetStatusEmployeesSalaryDetials(search);
            return Json(EmployeeSalaryStatistics.ToDataSourceResult(request));
        }
    }
}
