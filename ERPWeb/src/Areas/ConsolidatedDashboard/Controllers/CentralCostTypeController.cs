/*
 * Serves the central cost type screens: index and edit views, a Kendo grid read endpoint, JSON
 * save and delete actions, and a plain JSON list. Each privilege-checked action renders the
 * UnAuthorized view when the check fails. Every action that touches data builds its own
 * CentralCostTypeRepository from the connection string and current language, so no state is shared
 * between requests. Save and delete read the repository's OperationResult after the call and
 * answer with a success flag and a localized message. Exceptions are logged and answered with a
 * general error.
 */
using BLL.ConsolidatedDashboard;
using ERPWeb.Controllers;
using System;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.ConsolidatedDashboard;
using Models.Base;
using Models.Base.Resources;
using BLL.Base;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class CentralCostTypeController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.ViewCentralCostType))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult CentralCostType_Read([DataSourceRequest]DataSourceRequest request)
        { 
            // GetAll returns the full list, and ToDataSourceResult then applies the grid's paging,
            // sorting and filtering to it in memory.
            CentralCostTypeRepository repo = new CentralCostTypeRepository(ConnectionString, CurrentLanguage);
            var result = repo.GetAll();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // The privilege depends on the mode: no id means adding a new row, an id means editing
            // an existing one.
            ConsolidatedDashboardPrivileges view;
            if (!id.HasValue)
                view = ConsolidatedDashboardPrivileges.AddCentralCostType;
            else
                view = ConsolidatedDashboardPrivileges.EditCentralCostType;
                
            if (!CheckAuthorization((int)view))
                return View(UnAuthorized);
             
            CentralCostTypeModel model;

            CentralCostTypeRepository costRepo = new CentralCostTypeRepository(ConnectionString, CurrentLanguage);
            // With an id the form is prefilled from GetById; otherwise an empty model is shown.
            if (id.HasValue)
                model = costRepo.GetById(id.Value);
            else
                model = new CentralCostTypeModel();

            // Ajax requests get the partial view without the layout; normal requests get the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        public ActionResult Save(CentralCostTypeModel model)
        { 
            // The post needs the separate Save privilege whether it adds or edits.
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.SaveCentralCostType))
                return View(UnAuthorized);

            // Validation failures come back as JSON with the GetModelError text, not as a view.
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });

            try
            {
                CentralCostTypeRepository costRepo = new CentralCostTypeRepository(ConnectionString, CurrentLanguage);
                bool bln; string msg;

                // A set CostTypeCode marks an existing row to edit; a null code means a new row is
                // inserted.
                if (model.CostTypeCode.HasValue)
                    costRepo.Edit(model);
                else
                    costRepo.Add(model);
                     
                // Only an OperationResult above zero counts as success; zero or a negative value
                // reports SaveFailed.
                if (costRepo.OperationResult > 0)
                {
                    bln = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    bln = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success = bln, msg = msg });
            }
            catch (Exception ex)
            {
                // The full exception text is logged, and control falls through to the general
                // error response.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Cost Type Error");
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)ConsolidatedDashboardPrivileges.DeleteCentralCostType))
                return View(UnAuthorized);

            try
            {
                CentralCostTypeRepository costRepo = new CentralCostTypeRepository(ConnectionString, CurrentLanguage);
                costRepo.Delete(id);

                bool bln; string msg;
                // Uses the same rule as saving: OperationResult above zero means the row was
                // deleted.
                if (costRepo.OperationResult > 0)
                {
                    bln = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    bln = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }
                return Json(new { success = bln, msg = msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Cost Type Error");
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }

        #region Cost Type

        /// <summary>
        /// Returns the unpaged list as JSON and allows GET, for callers that are not Kendo grids.
        /// </summary>
        public JsonResult GetCentralCostType()
        {
            CentralCostTypeRepository repo = new CentralCostTypeRepository(ConnectionString, CurrentLanguage);
            var result = repo.GetAll();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion

    }
}
