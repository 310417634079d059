/*
 * Serves the supplier group screens: the page, a Kendo grid data feed, an edit form, save and
 * delete posts, and a JSON list filtered by row type. Every data call goes through the injected
 * inventory API service. A failed response becomes an error result through ResponseFailedMessage,
 * and an exception during save or delete is logged and answered with a general error message. The
 * Save GET prepares the model that the form posts back to the Save POST, which chooses between
 * edit and add by whether the group code is set.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.Resources.INV;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class SupplierGroupController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        public SupplierGroupController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14019 })]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14019 })]
        public async Task<ActionResult> SupplierGroup_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted into the API's paging request on the quick-search
            // model. The paged result is converted back into the grid's data-source format before
            // it is returned.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<SupplierGroupModel>> response = await _apiInventoryService.GetSupplierGroup_Read(search);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// An id loads the existing group and returns an error result if the lookup fails. No id
        /// gives an empty model for a new group. Ajax requests get the partial view and other
        /// requests get the full view.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14020, 14021 })]
        public async Task<ActionResult> Save(int? id)
        {
            SupplierGroupModel model = null;
            if (id != null)
            {
                var response = await _apiInventoryService.GetSupplierGroup((object)id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new SupplierGroupModel();
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        /// <summary>
        /// Invalid model state returns the validation errors without calling the service. RowType
        /// is set to 1 before either call. A non-null SupplierGroupCode edits that group and a null
        /// one adds a new group. Exceptions are logged and fall through to the general-error reply
        /// at the end.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14020, 14021, 14023 })]
        public async Task<ActionResult> Save(SupplierGroupModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Result = false, Message = GetModelError() });

            try
            {
                model.RowType = 1;
                if (model.SupplierGroupCode != null)
                {
                    var response = await _apiInventoryService.EditSupplierGroup(model, model.SupplierGroupCode);
                    return response.IsSucceded ? Json(new
                    {
                        Result = true,
                        Message = ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiInventoryService.AddSupplierGroup(model);
                    return response.IsSucceded ? Json(new
                    {
                        Result = true,
                        Message = ValidationMessageRes.SaveSuccess
                    }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Save Supplier Group Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Deletes by id and answers with success, with the service's failure message, or, after a
        /// logged exception, with the general error.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14022 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiInventoryService.RemoveSupplierGroup(id);
                return response.IsSucceded ? Json(new
                {
                    Result = true,
                    Message = ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Delete Supplier Group Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
        public async Task<ActionResult> GetSupplierGroupByRowType()
        {
            // Asks only for groups with row type 1, the same value that Save stamps on every group
            // it writes.
            var response = await _apiInventoryService.GetSupplierGroupByRowType(1);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
