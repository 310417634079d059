/*
 * Maintains compensation allowance types and supplies lookup lists of types and factor types as
 * JSON. Every read and write goes through IApiWorkFlowService. Saving forces one factor code from
 * the allowance kind, checks model state, then adds or edits, and turns the API result into a
 * status and message. An empty API message is replaced with a resource text. Exceptions are logged
 * and answered with a general error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using BLL.Base;
using ERPWeb.WebModels;
using Models.Base.Resources;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System.Web.Hosting;
using System.Runtime.Caching;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CompensationAllowanceTypeController : BaseController
    {

        /// <summary>
        /// Workflow API client used by every action here.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        public CompensationAllowanceTypeController(IApiWorkFlowService apiWfService)

        {
            _apiWfService = apiWfService;
        }

        // GET: CompensationAllowanceTypes
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3369 })]
        public ActionResult Index()
        {
            return View();
        }


        public async Task<ActionResult> CompensationAllowanceType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search returns the filtered list, and Kendo's ToDataSourceResult then pages,
            // sorts and filters it in memory for the grid.
            var result = (await _apiWfService.GetCompensationAllowanceType_Read(search)).Response;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3370, 3371 })]
        public async Task<ActionResult> Save(int? id)
        {
            CompensationAllowanceTypesModel model;
            // A given id loads the stored type for editing; otherwise an empty model is used for a
            // new one.
            if (id.HasValue)
            {
                model = (await _apiWfService.GetCompensationAllowanceType(id.Value)).Response;
            }
            else
            {
                model = new CompensationAllowanceTypesModel();
            }

            // Ajax requests get only the partial form, for example inside a popup; other requests
            // get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3373 })]
        public async Task<ActionResult> Save(CompensationAllowanceTypesModel model)
        {
            // For an Allowance the factor type is forced to TheApplicant, and for a Dedaction the
            // balance factor type is, replacing what was posted. Neither field changes for other
            // kinds.
            if (model.AllowanceType == (int)Models.WorkFlow.View.Enums.CompensationAllowanceType.Allowance)
                model.FactorTypeCode = (int)Models.WorkFlow.View.Enums.FormulaFactorType.TheApplicant;
            if (model.AllowanceType == (int)Models.WorkFlow.View.Enums.CompensationAllowanceType.Dedaction)
                model.BalanceFactorTypeCode = (int)Models.WorkFlow.View.Enums.FormulaFactorType.TheApplicant;

            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });

            try
            {
                bool status;
                string message;

                // A present code means an edit of that record; no code means an add.
                if (model.CompensationAllowanceTypeCode.HasValue)
                {
                    var editResponse = await _apiWfService.EditCompensationAllowanceType(model, model.CompensationAllowanceTypeCode);
                    status = editResponse.IsSucceded;
                    message = editResponse.Message;
                }
                else
                {
                    var responseAdd = await _apiWfService.AddCompensationAllowanceType(model);
                    status = responseAdd.IsSucceded;
                    message = responseAdd.Message;
                }

                // A non-empty API message is kept in both outcomes; only an empty one falls back
                // to SaveSuccess or SaveFailed.
                if (status)
                {
                    status = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    status = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }

                return Json(new { status = status, message = message });

            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general-error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Compensation Allowance Types Error", false);
            }

            return Json(new { status = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3372 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var report = await _apiWfService.RemoveCompensationAllowanceType(id);
                var status = report.IsSucceded;
                var message = report.Message;

                // Unlike Save, the API message is always replaced here, with DeleteSuccess or
                // DeleteFailed.
                if (status)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { status = status, message = message });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Compensation Allowance Types Error", false);
            }

            return Json(new { status = false, message = ValidationMessageRes.GeneralError });

        }

        public async Task<JsonResult> GetCompensationAllowanceTypes()
        {
            // Returns every type as JSON for dropdowns, without filtering.
            var types = (await _apiWfService.GetCompensationAllowanceType()).Response;
            return Json(types, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetCompensationAllowanceTypeByDate(DateTime? requestDate, int? employeeCode)
        {
            // Returns an empty list when no employee code is given or the employee has no level
            // code. Otherwise it returns the types for that level on the request date. With no
            // date it uses the server's local current time, so a request sent with no date gets
            // the types valid today.
            if (!employeeCode.HasValue)
                return Json(new List<CompensationAllowanceTypesModel>(), JsonRequestBehavior.AllowGet);

            var employeeInfo = (await _apiWfService.GetEmployeeInfo((int)employeeCode)).Response;
            if (!employeeInfo.LevelCode.HasValue)
                return Json(new List<CompensationAllowanceTypesModel>(), JsonRequestBehavior.AllowGet);

            var reqDate = requestDate ?? DateTime.Now;
            var types = (await _apiWfService.CompensationAllowanceTypes((int)employeeInfo.LevelCode, reqDate)).Response;
            return Json(types, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetFactorTypes()
        {
            // Returns the factor types as JSON for lookups.
            var types = (await _apiWfService.GetFactorTypes()).Response;
            return Json(types, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetFactorTypeById(int id)
        {
            // Returns one factor type by id as JSON.
            var type = (await _apiWfService.GetFactorTypeById(id)).Response;
            return Json(type, JsonRequestBehavior.AllowGet);
        }
    }
}
