/*
 * Serves the bill-of-materials screens. Every action calls the injected inventory API service and
 * turns its result (IsSucceded, Message, StatusCode, Response) into a view, JSON data or a failure
 * response. The GET Save builds the form model, either loaded by id or new with a fetched serial
 * number and a default recipe, and fills ViewBag lookup lists. The POST Save checks the content
 * rows and then edits or adds depending on whether the model already has a code. The service field
 * is the only state the actions share.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using Models.Logging;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class BillMaterialController : BaseController
    {
        #region Properties

        /// <summary>
        /// Set once in the constructor; every action reaches the backend only through this service.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;

        #endregion
        #region CTOR

        public BillMaterialController(IApiInventoryService apiInventoryService)
        {
            this._apiInventoryService = apiInventoryService;
        }

        #endregion
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14055 })]
        public async Task<ActionResult> Index()
        {
            var itemUnitList = await this._apiInventoryService.GetItemUnit();
            // A null Response becomes an empty list, so the view can enumerate ViewBag.ItemUnits
            // without a null check.
            ViewBag.ItemUnits = itemUnitList.Response ?? new List<ItemUnitModel>();
            var itemCardList = await this._apiInventoryService.GetItemCard();
            ViewBag.ItemCards = itemCardList.Response ?? new List<ItemCardModel>();
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14055 })]
        public async Task<ActionResult> BillMaterial_Read([DataSourceRequest] DataSourceRequest request, InventorySearchModel searchModel)
        {
            // The Kendo grid's paging and sorting are copied into the search model before the
            // call. The paged result is converted back so the grid receives the shape it expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var workOrder = await this._apiInventoryService.GetBillMaterial(searchModel);
            if (!workOrder.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(workOrder.Message, workOrder.StatusCode);
            }
            return Json(ConvertPagingResultToDataSourceResult(workOrder.Response), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14056, 14057 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Only the date part is used, and only when a new model is built below.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            BillMaterialModel model;
            // With an id, the stored bill is loaded for editing; a failed load returns the error
            // before any lookup lists are fetched.
            if (id != null)
            {
                var billMaterial = await this._apiInventoryService.GetBillMaterial(id);
                if (!billMaterial.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(billMaterial.Message, billMaterial.StatusCode);
                }
                model = billMaterial.Response;
            }
            else
            {
                model = new BillMaterialModel
                {
                    Date = clientDateTime.Date,
                    IsActive = true
                };
                // The next serial number is taken from the service and assigned as returned.
                var nextSerial = await this._apiInventoryService.GetNextSerialNo();
                model.SerialNo = nextSerial.Response;
            }

            var itemUnitList = await this._apiInventoryService.GetItemUnit();
            ViewBag.ItemUnits = itemUnitList.Response ?? new List<ItemUnitModel>();
            var itemCardList = (await this._apiInventoryService.GetItemCard()).Response ?? new List<ItemCardModel>();
            // Only item cards whose nature is Asset or Products are offered. Each is copied into a
            // new model holding just the code and the names, prefixed with the serial, so serial
            // "A12" and name "Bolt" show as "A12 - Bolt".
            ViewBag.ItemCards = itemCardList.Where(p => p.NatureItemCode == (int)(DAL.Base.StaticData.ItemNatureCode.Asset) || p.NatureItemCode == (int)(DAL.Base.StaticData.ItemNatureCode.Products))
            .Select(s => new ItemCardModel
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name
            }).ToList();
            var recipeList = (await this._apiInventoryService.GetRecipe()).Response ?? new List<RecipeModel>();
            // Takes the first recipe's code; with an empty list this is null, and
            // GetValueOrDefault below turns it into 0.
            var recipeDefaultCode = recipeList.Select(p => p.RecipeCode).FirstOrDefault();
            // Only new bills get the default recipe; an edited bill keeps its stored RecipeCode.
            if (id == null)
            {
                model.RecipeCode = recipeDefaultCode.GetValueOrDefault();
            }

            // AJAX requests get only the partial view; ordinary requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14056, 14057, 14059 })]
        public async Task<ActionResult> Save(BillMaterialModel model)
        {
            // Validation errors come back as a JSON failure with the collected messages rather
            // than an HTTP error status.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // Each content row is stamped with the header's code. For a new bill the code is
                // null, so the rows get 0.
                model.BillMaterialItemContent.ForEach(p => p.BillMaterialCode = model.BillMaterialCode.GetValueOrDefault());
                var itemCardsCodeInItemContent = model.BillMaterialItemContent.Select(p => p.ItemCardCode).ToList();
                var itemCardsCodeInItemContentDistinct = itemCardsCodeInItemContent.Distinct();
                // Rejects repeated items: codes [5, 7, 5] give a count of 3 against 2 distinct, so
                // the save stops here.
                if (itemCardsCodeInItemContent.Count != itemCardsCodeInItemContentDistinct.Count())
                {
                    return Json(new { success = false, message = BillMaterialRes.AddMorThanRowBySameItemCode });
                }
                // A row may not use the header's own item card; with header item 5, any row whose
                // item is 5 is rejected.
                if (model.BillMaterialItemContent.Where(p => p.ItemCardCode == model.ItemCardCode).Select(p => p.ItemCardCode).Any())
                {
                    return Json(new { success = false, message = BillMaterialRes.CannotSelectSameItemInItemContent });
                }

                // A present BillMaterialCode means an existing bill to edit; without one, a new
                // bill is added.
                if (model.BillMaterialCode != null)
                {
                    var result = await this._apiInventoryService.EditBillMaterial(model, model.BillMaterialCode);
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await this._apiInventoryService.AddBillMaterial(model);
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Both branches above return, so control reaches the general error below only
                // after an exception has been logged here.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Bill Material Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14058 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Uses the same pattern as Save: a service failure is returned as is, and an
                // exception is logged and ends in the general error.
                var result = await this._apiInventoryService.RemoveBillMaterial(id);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Bill Material Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Returns the unpaged bill list as raw JSON and allows GET; a service failure is returned
        /// through the shared failure response.
        /// </summary>
        public async Task<ActionResult> GetBillMaterial()
        {
            var res = await this._apiInventoryService.GetBillMaterial();
            if (!res.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(res.Message, res.StatusCode);
            }
            return Json(res.Response, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetRecipe()
        {
            var res = await this._apiInventoryService.GetRecipe();
            if (!res.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(res.Message, res.StatusCode);
            }
            return Json(res.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The barcode is passed through unchanged; the service's Response is serialized as
        /// returned.
        /// </summary>
        public async Task<ActionResult> GetItemCardUnitByBarCode(string barCode)
        {
            var res = await this._apiInventoryService.GetItemCardUnitByBarCode(barCode);
            if (!res.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(res.Message, res.StatusCode);
            }
            return Json(res.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
