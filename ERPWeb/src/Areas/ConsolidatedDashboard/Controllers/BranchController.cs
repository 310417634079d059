/*
 * Serves the consolidated dashboard's branch screens: a Kendo grid page and its read endpoint, an
 * edit form, a post that updates a branch's room count, and JSON branch lists for other pages.
 * Every action builds its own BranchRepository from the application connection string, client code
 * and current language, so no state is kept between requests. The page and save actions check a
 * ConsolidatedDashboardPrivileges value first and render the UnAuthorized view when the check
 * fails; the JSON list actions check nothing. Save replies with success and message as JSON, and
 * any exception is logged and answered with the general error message.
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
using System;
using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class BranchController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewBranch))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult Branch_Read([DataSourceRequest] DataSourceRequest request)
        {
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            var data = rep.GetAll();

            // ToDataSourceResult applies the grid's paging, sorting and filtering from the request
            // to the full list that GetAll returns.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            const ConsolidatedDashboardPrivileges privilege = ConsolidatedDashboardPrivileges.EditBranch;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            global::Models.DALTATOWebClients.BranchModel model;
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            // ViewBag.BranchId is set only when an existing branch is opened; for a new branch it
            // stays unset.
            if (id != null)
            {
                model = rep.GetByBrancheId(id.Value);
                ViewBag.BranchId = id;
            }
            else
            {
                model = new global::Models.DALTATOWebClients.BranchModel();
            }

            // IsHotel is looked up for both new and existing branches and passed to the view
            // through ViewBag.
            ViewBag.IsHotel = rep.IsHotel();

            // Ajax requests get the form as a partial view, and ordinary requests get the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(global::Models.DALTATOWebClients.BranchModel model)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.SaveBranch))
                return View(UnAuthorized);


            try
            {
                var success = false;
                var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
                // Only a model with a BranchId is written, through EditRoomsCount; a model whose
                // BranchId is null leaves success false, and the reply carries SaveFailed.
                if (model.BranchId != null)
                {
                    // A result of zero or less from EditRoomsCount counts as failure.
                    if (rep.EditRoomsCount(model) > 0)
                        success = true;
                }

                string message;
                if (success)
                    message = ValidationMessageRes.SaveSuccess;

                else
                    message = ValidationMessageRes.SaveFailed;

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                // The full exception text is logged, and control falls through to the GeneralError
                // reply below.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Branch Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.EditBranch))
                return View(UnAuthorized);

            try
            {
                bool success;
                string message;

                var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);

                if (rep.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete Branch Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public JsonResult GetBranches()
        {
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);

            var branches = rep.GetBranches();
            return Json(branches, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// branchCode goes to the repository's GetBranchesNotEquelCurrent unchanged.
        /// </summary>
        public JsonResult GetBranchesNotEquelCurrent(int branchCode)
        {
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);

            var branches = rep.GetBranchesNotEquelCurrent(branchCode);
            return Json(branches, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the same GetAll list as Branch_Read, but as a plain array without the Kendo
        /// paging envelope.
        /// </summary>
        public JsonResult GetAllBranches()
        {
            var rep = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);

            var branches = rep.GetAll();
            return Json(branches, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
