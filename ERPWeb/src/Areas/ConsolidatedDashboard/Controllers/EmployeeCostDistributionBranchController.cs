/*
 * Shows how employee cost is distributed within one branch. Index resolves the branch name onto
 * the search model for the view. The grid read repeats the same privilege check and fixes the
 * country to the user's current country. It then asks the cost distribution repository for the
 * detail rows and pages them for Kendo.
 */
using ERPWeb.Controllers;
using System;
using Models.ConsolidatedDashboard;
using BLL.Base;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using BLL.ConsolidatedDashboard.Payroll;
using Models.Base;
using BLL.ConsolidatedDashboard;
using Models.DALTATOWebClients;
 

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class EmployeeCostDistributionBranchController : BaseController
    {
        // GET: ConsolidatedDashboard/EmployeeCostDistributionBranch
        [Audit]
        public ActionResult Index(DashboardModelSearch search)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeeCostDistributionBranch))
                return View(UnAuthorized);

            // Only DCenterFolderName is taken from the branch; it becomes the display name on the
            // search model.
            BranchRepository branchRepo = new BranchRepository( AppConnectionString, ClientCode, CurrentLanguage);
            var branch = branchRepo.GetById(search.BranchCode);
            search.BranchName = branch.DCenterFolderName;

            if (Request.IsAjaxRequest())
                return PartialView(search);

            return View(search);
        }

        public ActionResult EmployeeCostDistributionBranch_Read([DataSourceRequest]DataSourceRequest request, DashboardModelSearch search)
        {        
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeeCostDistributionBranch))
                return View(UnAuthorized);

            // The country is set on the server from CurrentCountry and overrides any posted value.
            search.CountryCode = CurrentCountry;
            
            EmployeesCostDistributionRepository repo = new EmployeesCostDistributionRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage);
            var data = repo.GetEmployeeCostDistributionDetails(search);

            // The detail rows are returned whole and ToDataSourceResult applies the grid's paging
            // and sorting.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

    }
}
