/*
 * Manages the consolidated dashboard's branch groups through a Kendo grid, an add/edit form, and
 * JSON save and delete posts. Each action creates a BranchGroupsRepository from the application
 * connection string, client code and language, so nothing is kept between requests. Which
 * privilege the form needs depends on whether an id is given, but the save post checks
 * SaveBranchGroups for both adding and editing. Save and delete treat a repository result above
 * zero as success and report success and message as JSON; exceptions are logged and answered with
 * the general error message.
 */
#region

using BLL.Base;
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ConsolidatedDashboard;
using System;
using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class BranchGroupsController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.BranchGroups))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult BranchGroups_Read([DataSourceRequest] DataSourceRequest request)
        {
            var rep = new BranchGroupsRepository(AppConnectionString, ClientCode, CurrentLanguage);
            var data = rep.GetAll();

            // ToDataSourceResult pages, sorts and filters the full GetAll list according to the
            // grid's request.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // An id means an existing group is edited, which needs EditBranchGroups; no id means a
            // new group, which needs AddBranchGroups.
            var privilege = id != null
                ? ConsolidatedDashboardPrivileges.EditBranchGroups
                : ConsolidatedDashboardPrivileges.AddBranchGroups;

            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            BranchGroupModel model;
            var rep = new BranchGroupsRepository(AppConnectionString, ClientCode, CurrentLanguage);
            if (id != null)
            {
                model = rep.GetById(id.Value);
            }
            else
            {
                // A new group starts as an empty BranchGroupModel, which the same Save post then
                // receives.
                model = new BranchGroupModel();
            }

            // Ajax requests get only the form as a partial view; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(BranchGroupModel model)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.SaveBranchGroups))
                return View(UnAuthorized);

            try
            {
                var success = false;
                var rep = new BranchGroupsRepository(AppConnectionString, ClientCode, CurrentLanguage);
                // The same rep.Save call serves new and existing groups, and any returned value
                // above zero counts as success.
                if (rep.Save(model) > 0)
                    success = true;

                string message;
                if (success)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                // The exception text is logged, and execution continues to the GeneralError reply
                // after the catch.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Cost Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public ActionResult Delete(int? id)
        {

            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.DeleteBranchGroups))
                return View(UnAuthorized);

            try
            {
                var success = false;
                var rep = new BranchGroupsRepository(AppConnectionString, ClientCode, CurrentLanguage);
                // id is nullable and reaches the repository unchanged; a result of zero or less is
                // reported as failure.
                if (rep.Delete(id) > 0)
                    success = true;

                string message;
                if (success)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Cost Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
