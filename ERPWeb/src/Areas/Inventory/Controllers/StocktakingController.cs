/*
 * An MVC controller for the stocktaking screens. It lists stocktaking records and loads the items
 * of a store for a given date. It also renders the add, edit and details views, and saves and
 * deletes records. Every action carries privilege IDs in its attribute and passes the work to the
 * injected inventory service. A response that is not IsSucceded is turned into
 * ResponseFailedMessage. Grid reads translate between the Kendo DataSourceRequest and the
 * service's paging types. The Save and Details views get the item card and item unit lookups
 * through ViewBag.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    using Kendo.Mvc.Extensions;
    using global::Models.ERP.INV;
    using global::Models.ERP.Resources.INV;
    using DALTATOArchitectureBase.Paging;
    using ERPWeb.Areas.Inventory.IServices;

    public class StocktakingController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// The only dependency. Every read and write in this controller goes through it, and the
        /// controller keeps no other state.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;

        public StocktakingController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_View })]
        public async Task<ActionResult> Index()
        {
            var storeResponse = await _apiInventoryService.GetStore();
            // The view reads the store list from ViewBag.StoreList, so renaming this key means
            // changing the view too.
            ViewBag.StoreList = storeResponse.Response;
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_View })]
        public async Task<ActionResult> Stocktaking_Read([DataSourceRequest] DataSourceRequest request, SearchStockTakingModel search)
        {
            // The grid's page, size and sort are copied into the search model so the service pages
            // on its side. The paged result is turned back into a DataSourceResult below.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiInventoryService.GetStocktaking(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_View, (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_Add })]
        public async Task<ActionResult> StocktakingDetail_Read([DataSourceRequest] DataSourceRequest request, int? storeCode, DateTime stocktakingDate, int? srchNatureItemCode, int? srchItemCategoryCode, int? srchItemGroupCode, int? srchItemTypeCode)
        {
            // With no store chosen the service is not called, and the grid gets an empty list.
            if (!storeCode.HasValue)
                return Json(new List<StocktakingDetailModel>(), JsonRequestBehavior.AllowGet);

            // The fallback to 0 is never used, because a null storeCode returned above.
            var response = await _apiInventoryService.GetItems(storeCode ?? 0, stocktakingDate, srchNatureItemCode, srchItemCategoryCode, srchItemGroupCode, srchItemTypeCode);
            if (!response.IsSucceded)
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            // Unlike Stocktaking_Read, the service returns the whole item list here. Kendo applies
            // paging, sorting and filtering to it in memory.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_Add })]
        public async Task<ActionResult> Save(int? id)
        {
            StocktakingMasterModel model;
            // A given id means editing an existing record loaded from the service. Without one, a
            // new model is built with its date set through GetClientDateTime from the server's
            // current time.
            if (id.HasValue)
            {
                var masterResponse = await _apiInventoryService.GetStocktaking(id);
                if (!masterResponse.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(masterResponse.Message, masterResponse.StatusCode);

                model = masterResponse.Response;
            }
            else
            {
                model = new StocktakingMasterModel();
                model.StocktakingDate = GetClientDateTime(DateTime.Now);
            }
            var itemCardResponse = await _apiInventoryService.GetItemCard();
            // A null lookup response becomes an empty list, so the view can always enumerate it.
            ViewBag.ItemCard = itemCardResponse.Response ?? new List<ItemCardModel>();

            var itemUnitResponse = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnit = itemUnitResponse.Response ?? new List<ItemUnitModel>();

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_Add, (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_Edit })]
        public async Task<ActionResult> Save(StocktakingMasterModel model)
        {
            // Validation errors come back as JSON with saveSuccess false, and the service is not
            // called.
            if (!ModelState.IsValid)
            {
                return Json(new { saveSuccess = false, errorMessage = GetModelError() });
            }

            try
            {
                // Audit is cleared, so whatever the client posted for it is not sent to the
                // service.
                model.Audit = null;
                // A non-null StocktakingMasterCode selects edit. A null one selects add, so a new
                // record must post it as null.
                if (model.StocktakingMasterCode != null)
                {
                    var response = await _apiInventoryService.EditStocktaking(model, model.StocktakingMasterCode);
                    if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                    return Json(new { saveSuccess = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var response = await _apiInventoryService.AddStocktaking(model);
                    if (!response.IsSucceded) return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                    return Json(new { saveSuccess = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // Only thrown exceptions reach this path, where they are logged and answered with
                // a general error. Failed service responses return through ResponseFailedMessage
                // instead, so the client must handle both shapes.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Stock taking Error", false);
                return Json(new { saveSuccess = false, errorMessage = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success returns the same saveSuccess JSON shape as Save, with the delete
                // message. Failure returns the shared failure response.
                var response = await _apiInventoryService.RemoveStocktaking(id);
                return response.IsSucceded
                    ? Json(new { saveSuccess = true, Message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Stocktaking Error", false);
                return Json(new { saveSuccess = false, errorMessage = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ERPSecurityPrivilegeIDs.SecPriv_InventoryStocktaking_View })]
        public async Task<ActionResult> Details(int id)
        {
            var masterResponse = await _apiInventoryService.GetStocktaking(id);
            // The model is taken from the response whatever its status, and may be null if the
            // lookup failed.
            var model = masterResponse.Response;

            var itemCardResponse = await _apiInventoryService.GetItemCard();
            ViewBag.ItemCard = itemCardResponse.Response ?? new List<ItemCardModel>();

            var itemUnitResponse = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnit = itemUnitResponse.Response ?? new List<ItemUnitModel>();

            // Ajax callers get the view as a partial, without the layout. Other requests get the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }
    }
}
