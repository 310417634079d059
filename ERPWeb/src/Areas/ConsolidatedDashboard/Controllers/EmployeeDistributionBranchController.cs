/*
 * Shows employee head distribution within one branch, optionally narrowed by division, department,
 * section and position. Unlike its sibling pages, Index passes the branch name and every filter
 * code to the view through ViewBag and renders without a model. The grid read checks the privilege
 * again and passes each filter code and the current country to the repository as separate
 * arguments.
 */
using ERPWeb.Controllers;
using System;
using Models.ConsolidatedDashboard;
using BLL.Base;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using BLL.ConsolidatedDashboard.Personnel;
using BLL.ConsolidatedDashboard;
using Models.DALTATOWebClients;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class EmployeeDistributionBranchController : BaseController
    {
        // GET: ConsolidatedDashboard/EmployeeDistributionBranch
        [Audit]
        public ActionResult Index(DashboardModelSearch search)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeesDistributionBranch))
                return View(UnAuthorized);

            BranchRepository branchRepo = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            var branch = branchRepo.GetById(search.BranchCode);

            // The view receives no model, so these ViewBag values are the only way the filters
            // reach the page and its grid requests.
            ViewBag.BranchName = branch.DCenterFolderName;
            ViewBag.BranchCode = search.BranchCode;
            ViewBag.DivisionCode = search.DivisionCode;
            ViewBag.DepartmentCode = search.DepartmentCode;
            ViewBag.SectionCode = search.SectionCode;
            ViewBag.PositionCode = search.PositionCode;

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        public ActionResult EmployeeDistributionBranch_Read([DataSourceRequest]DataSourceRequest request, DashboardModelSearch search)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewEmployeesDistributionBranch))
                return View(UnAuthorized);

            EmployeeDistributionRepository repo = new EmployeeDistributionRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage);
            // The argument order is branch, division, department, section, position, then country;
            // the country always comes from CurrentCountry, not the request.
            var data = repo.GetEmployeeDistributionDetails(search.BranchCode, search.DivisionCode, search.DepartmentCode, search.SectionCode, search.PositionCode, CurrentCountry);
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
