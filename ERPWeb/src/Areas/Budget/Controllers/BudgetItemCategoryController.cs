/*
 * Provides maintenance for budget item categories plus a plain list endpoint. The grid read
 * converts the Kendo request into the QuickSearchModel's PagingRequest and returns the service's
 * PagingResult as a DataSourceResult. GET Save fetches or creates a model and stamps modification
 * or creation audit fields on it before rendering, choosing a partial view for Ajax calls. POST
 * Save then adds or edits depending on whether BudgetItemCategoryCode is set, sending the model
 * with the audit values it was posted with, and GetBudgetItemCategory returns the service's
 * category list as JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Base;
using MODELS = Models.Budget;
using Models.Budget;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using Models.Recruitment.Resources;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetItemCategoryController : BaseController
    {
        private readonly IApiBudgetService _apiBudgetService;
        public BudgetItemCategoryController(IApiBudgetService apiBudgetService)
        {
            this._apiBudgetService = apiBudgetService;
        }

        #region Views
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetItemCategorySearch })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Actions
        /// <summary>
        /// Paging, sorting and filtering from the grid travel to the service inside PagingRequest,
        /// so the service returns one page at a time.
        /// </summary>
        public async Task<ActionResult> BudgetItemCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<MODELS.BudgetItemCategoryModel> result;

            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<MODELS.BudgetItemCategoryModel>> response;

            response = await _apiBudgetService.GetBudgetItemCategory_Read(search);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<BudgetItemCategoryRes>(response.Message, response.StatusCode);
            }

            result = response.Response;

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetItemCategoryModify, (int)SecurityPrivilege.BudgetItemCategoryView })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local equivalent of the current UTC time, used for both the Gregorian and the
            // Hijri audit stamps.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            MODELS.BudgetItemCategoryModel model;
            WebApiResponse<MODELS.BudgetItemCategoryModel> response;

            // An id loads the stored category and overwrites its modification fields; a null id
            // creates a blank model with creation fields set instead.
            if (id != null)
            {
                response = await _apiBudgetService.GetBudgetItemCategory(id);
                if (!response.IsSucceded)
                {
                    // A failed fetch stops here with the service's message and status code rather
                    // than a form.
                    return ResponseFailedMessage<BudgetItemCategoryRes>(response.Message, response.StatusCode);
                }
                model = response.Response;

                #region Set Audit
                model.Audit.ModificationDate = clientDateTime;
                model.Audit.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.Audit.ModifiedBy = CurrentUser.UserCode;
                #endregion
            }
            else
            {
                model = new MODELS.BudgetItemCategoryModel();

                #region Set Audit
                model.Audit.CreationDate = clientDateTime;
                model.Audit.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.Audit.CreatedBy = CurrentUser.UserCode;
                #endregion
            }


            // Ajax requests get only the partial form; direct navigation gets the full view with
            // its layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetItemCategoryModify })]
        public async Task<ActionResult> Save(MODELS.BudgetItemCategoryModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                WebApiResponse<MODELS.BudgetItemCategoryModel> response;

                // A set BudgetItemCategoryCode edits the record under that code; a null code adds
                // a new one.
                if (model.BudgetItemCategoryCode != null)
                {
                    // Edit
                    response = await _apiBudgetService.EditBudgetItemCategory(model, model.BudgetItemCategoryCode);
                }
                else
                {
                    // Add
                    response = await _apiBudgetService.AddBudgetItemCategory(model);
                }

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetItemCategoryRes>(response.Message, response.StatusCode);
                }


            }
            catch (Exception ex)
            {
                // Any exception from validation or the service call is logged in full, and the
                // client receives only the generic error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Save Budget Head Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetItemCategoryDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response;

                // Only IsSucceded is checked; the bool payload of the response is not read.
                response = await _apiBudgetService.RemoveBudgetItemCategory(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetItemCategoryRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Delete Budget Head Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new
            {
                success =
                    true,
                message = ValidationMessageRes.SaveSuccess
            });
        }

        /// <summary>
        /// Returns the service's list unchanged as JSON, with no paging or language projection.
        /// </summary>
        public async Task<ActionResult> GetBudgetItemCategory()
        {
            WebApiResponse<IList<MODELS.BudgetItemCategoryModel>> result;

            result = await _apiBudgetService.GetBudgetItemCategory();

            if (result.IsSucceded)
                return Json(result.Response, JsonRequestBehavior.AllowGet);
            else
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }
        }
        #endregion
    }
}
