/*
 * Shows salary statistics for employees of a branch. Index echoes the incoming search model back
 * to the view as a full page or a partial. The grid read checks the same privilege and returns the
 * repository's salary detail rows filtered by that search, shaped for Kendo.
 */
using BLL.Base;
using BLL.ConsolidatedDashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ConsolidatedDashboard.Payroll;
using System;
using System.Web.Mvc;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class EmployeeSalaryStatisticsBranchController : BaseController
    {
        #region Employees Salary Statistics
        [Audit]
        public ActionResult Index(EmployeeSalaryStatisticsSearch model)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeeSalaryStatisticsBranch))
                return View(UnAuthorized);

            // The search model is passed back unchanged, so the view can reuse the same filters
            // for its grid request.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View( model);
        }

        public ActionResult EmployeeSalaryStatistics_Read([DataSourceRequest]DataSourceRequest request, EmployeeSalaryStatisticsSearch search)
        {            
            EmployeeSalaryStatisticsRepository repo = new EmployeeSalaryStatisticsRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage); 
             
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeeSalaryStatisticsBranch))
                return View(UnAuthorized);

            // The whole search object goes to the repository; no user, section or country limits
            // are added here.
            var data = repo.GetStatusEmployeesSalaryDetials(search) ;

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
