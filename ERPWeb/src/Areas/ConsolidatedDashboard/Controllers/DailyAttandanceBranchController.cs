/*
 * Shows one branch's daily attendance page and feeds its grid. Index looks up the branch by code
 * and puts its folder name on the search model that the view renders back. The read action narrows
 * the search to the current user's sections and employees. It then queries attendance through a
 * repository built on both the application and client connections.
 */
using ERPWeb.Controllers;
using System;
using BLL.Base;
using Models.ConsolidatedDashboard.Personnel;
using BLL.ConsolidatedDashboard.Personnel;
using Models.Base;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base.Resources;
using BLL.ConsolidatedDashboard;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class DailyAttandanceBranchController : BaseController
    {

        #region Daily Attandance
         
        [Audit]
        public ActionResult Index(DailyAttandanceSearch search) {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewDailyPresenceOfTheBranch))
                return View(UnAuthorized);


            // Branch data is read through the application connection and client code, not the
            // client database connection.
            BranchRepository branchRepo = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            var branch = branchRepo.GetById(search.BranchCode);
            search.BranchName = branch.DCenterFolderName;

            if (Request.IsAjaxRequest())
                return PartialView(search);

            return View(search);
        }

        public ActionResult DailyAttandance_Read([DataSourceRequest]DataSourceRequest request, DailyAttandanceSearch search)
        {
            // Sections sent by the caller are kept; only an empty value falls back to all of the
            // user's sections, joined as a list such as "3,7,12".
            if (string.IsNullOrEmpty(search.SectionCodes))
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            // Employee codes are always replaced with the user's allowed employees, whatever the
            // request sent.
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);


            DailyAttandanceRepository repo = new DailyAttandanceRepository(AppConnectionString, ConnectionString, ClientCode, CurrentLanguage);
            var dt = repo.GetDailyAttandanceEmployees(search);

            return Json(dt.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
