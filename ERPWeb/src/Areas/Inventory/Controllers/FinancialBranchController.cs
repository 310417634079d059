/*
 * Manages financial branches through the injected inventory API service: a grid read, a form that
 * loads or creates a branch, a save that chooses between edit and add, a delete and a plain list
 * lookup. Each action makes one service call and checks its IsSucceded flag. On failure,
 * ResponseFailedMessage builds the reply from the service's message and status code. Every action
 * except GetFinancialBranch carries the permission attribute with privilege IDs. Save and Delete
 * also catch thrown exceptions, log them and answer with a general-error JSON.
 */
using ERPWeb.Controllers;
using Models.Base;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Inventory.IServices;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.INV;
using Models.ERP.Resources.INV;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class FinancialBranchController : BaseController
    {
        #region Constructor

        /// <summary>
        /// Set once by constructor injection and used by every action of this controller instance.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;

        public FinancialBranchController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        #endregion

        #region Index

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.FinancialBranchesPage })]

        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region FinancialBranch_Read
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.FinancialBranchesPage })]
        public async Task<ActionResult> FinancialBranch_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // Translates the grid's DataSourceRequest into the service's paging request and
            // attaches it to the search model, so the service gets filters and page details in one
            // object.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiInventoryService.GetFinancialBranch_Read(search);

            // On success, the paging result is converted back into the grid's DataSourceResult
            // shape. AllowGet lets the grid read it with GET.
            return response.IsSucceded
                ? Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet)
                : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
        }
        #endregion

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.AddFinancialBranche, (int)SecurityPrivilegeIDEnum.EdiFinancialBranche })]
        public async Task<ActionResult> Save(int? id)
        {
            FinancialBranchModel model;
            // A null id opens an empty model for adding. Any other id is fetched from the service,
            // and a failed fetch returns the error response instead of a form.
            if (id != null)
            {
                var response = await _apiInventoryService.GetFinancialBranch(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new FinancialBranchModel();
            }

            // Ajax callers get only the partial form, and direct navigation gets the full view.
            // The cast gives both branches of the conditional a common type.
            return Request.IsAjaxRequest()
                ? (ActionResult)PartialView(model)
                : View(model);
        }
        #endregion

        #region Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.AddFinancialBranche, (int)SecurityPrivilegeIDEnum.EdiFinancialBranche, (int)SecurityPrivilegeIDEnum.SaveFinancialBranche })]
        public async Task<ActionResult> Save(FinancialBranchModel model)
        {
            // Invalid input returns success=false with the model errors and never reaches the
            // service.
            if (!ModelState.IsValid)
            {
                return Json(new
                { success = false, Message = GetModelError() });
            }

            try
            {
                // A non-null FinancialBranchCode marks an existing branch and is passed as the key
                // to the edit call. A null code means a new branch, so the add call runs instead.
                if (model.FinancialBranchCode is not null)
                {
                    var editResult = await _apiInventoryService.EditFinancialBranch(model, model.FinancialBranchCode);
                    return editResult.IsSucceded
                    ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<InventoryCommonRes>(editResult.Message, editResult.StatusCode);
                }
                var addResult = await _apiInventoryService.AddFinancialBranch(model);
                return addResult.IsSucceded
                    ? Json(new { success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<InventoryCommonRes>(addResult.Message, addResult.StatusCode);
            }
            catch (Exception e)
            {
                // Only thrown exceptions reach this point, because a failed but non-throwing
                // result has already returned through ResponseFailedMessage. After logging,
                // control falls through to the general-error JSON below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Financial Branch Error");
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.DeleteFinancialBranche })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failure reported by the service returns its message and status code. An
                // exception is logged and answered with the general error.
                var result = await _apiInventoryService.RemoveFinancialBranch(id);
                return result.IsSucceded
                        ? Json(new { success = true, Message = ValidationMessageRes.DeleteSuccess })
                        : ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Financial Branch Error");
            }

            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region GetFinancialBranch
        /// <summary>
        /// Unlike FinancialBranch_Read, this returns the service's list as it is, with no paging
        /// conversion and no permission attribute.
        /// </summary>
        public async Task<ActionResult> GetFinancialBranch()
        {
            var response = await _apiInventoryService.GetFinancialBranch();
            return !response.IsSucceded
                ? ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode)
                : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
