/*
 * Serves the purchase order screens: the paged order grid, the detail grid, add and edit forms for
 * orders linked to a consolidated purchases request and for direct orders, delete, and lookup
 * lists. Orders and details come from the PUR service, master request numbers from the workflow
 * service, and item card and unit names from the inventory service. After a request-linked order
 * is added, edited or deleted, it calls UpdateHasPurchasesOrder on the affected consolidated
 * request, and only once the main call has succeeded. Grid actions answer with Kendo
 * DataSourceResult JSON, and save and delete actions answer with a success/message JSON object.
 */
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using System;
using static BLL.Base.LogInterface;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.WorkFlow;
using Models.ERP.INV;
using Models.WorkFlow;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class PurchaseOrderController : BaseController
    {
        #region Constructor        
        /// <summary>
        /// Used for order reads, add/edit/remove, and for setting UpdateHasPurchasesOrder on
        /// consolidated requests.
        /// </summary>
        private readonly IApiServicePUR _apiServicePUR;
        /// <summary>
        /// Supplies item cards and units, used to show names on detail rows and in the direct-order
        /// item list.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;
        /// <summary>
        /// Supplies consolidated request contents and master request numbers for grid rows.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public PurchaseOrderController(IApiServicePUR apiServicePUR, IApiWorkFlowService apiWorkFlowService, IApiInventoryService apiInventoryService)
        {
            this._apiServicePUR = apiServicePUR;
            this._apiWorkFlowService = apiWorkFlowService;
            this._apiInventoryService = apiInventoryService;
        }
        #endregion End Of Constructor

        #region PurchaseOrder

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.PurchaseOrder})]
        public ActionResult Index()
        {
            return View();
        }


        /// <summary>
        /// The Kendo paging, sort and filter request is passed on to the service, so paging is done
        /// there and this action only adds master request numbers to the returned page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.PurchaseOrder })]
        public async Task<ActionResult> PurchaseOrder_Read([DataSourceRequest] DataSourceRequest request, Models.ERP.PUR.SearchPurchasesOrderModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            

            var response = await _apiServicePUR.GetPurchasesOrder_Read(search);
            if (response.IsSucceded)
            {
                // A null Response makes the lifted comparison false, so a failed or empty result
                // skips the workflow lookup.
                if (response.Response?.Count > 0)
                {
                    // Only one workflow call is made per page, and only when at least one row is
                    // linked to a consolidated request.
                    if (response.Response.Items.Any(p => p.ConslidatedPurchasesRequestCode != null))
                    {
                        await SetMasterRequestNo(response.Response.Items);
                    }
                }
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);

        }


        private async Task SetMasterRequestNo(IList<Models.ERP.PUR.PurchasesOrderModel> purchasesOrders)
        {

            // Every row contributes an id, and unlinked rows send 0 through GetValueOrDefault;
            // codes [5, null, 7] become [5, 0, 7], and duplicates are not removed.
            var MasterRequests = (await _apiWorkFlowService.GetMasterRequestNumbersByIdz(purchasesOrders.Select(p => p.ConslidatedPurchasesRequestCode.GetValueOrDefault()).ToList())).Response;
            foreach (var purchasesOrder in purchasesOrders)
            {
                // Unlinked rows keep their MasterRequestNo and IsConslidatedPurchasesRequest as
                // loaded.
                if (purchasesOrder.ConslidatedPurchasesRequestCode != null)
                {
                    // Relies on the workflow result holding an entry for every linked code; a null
                    // MasterRequestNo on a match becomes 0.
                    purchasesOrder.MasterRequestNo = MasterRequests.FirstOrDefault(p => p.MasterRequestCode == purchasesOrder.ConslidatedPurchasesRequestCode).MasterRequestNo.GetValueOrDefault();
                    purchasesOrder.IsConslidatedPurchasesRequest = true;

                }
            }
        }



        /// <summary>
        /// Chooses where detail rows come from by comparing the selected consolidated code with
        /// constConslidatedPurchasesRequestCode: a new order with a different request builds rows
        /// from that request, a saved order with the same request loads its stored rows, and any
        /// other combination returns an empty grid.
        /// </summary>
        public async Task<ActionResult> PurchasesOrderDetails_Read(
    [DataSourceRequest] DataSourceRequest request,
    int? purchasesOrderCode, int?
    conslidatedPurchasesCode,
    int constConslidatedPurchasesRequestCode)
        {
            // Example: purchasesOrderCode 0, conslidatedPurchasesCode 12, const 0 takes this
            // branch; a null consolidated code counts as 0 here.
            if (conslidatedPurchasesCode.GetValueOrDefault() != constConslidatedPurchasesRequestCode && purchasesOrderCode == 0)
            {

                var consRecuest = (await _apiWorkFlowService.GetConslidatedPurchasesRequest(conslidatedPurchasesCode)).Response;

                // Only item, unit and quantity are copied, so prices start empty and must be
                // entered before Save accepts the order.
                var
                   purchasesOrderDetail = consRecuest.ConslidatedPurchasesRequest.ConslidatedPurchasesRequestDetailNavigations.Select(x => new Models.ERP.PUR.PurchasesOrderDetailModel()
                   {
                       ItemCardCode = x.ItemCardCode,
                       ItemUnitCode = x.ItemUnitCode,
                       Quantity = x.Quantity
                   }).ToList();


                // All item cards for the rows are fetched in one call and then matched in memory.
                var itemcardResponse = await _apiInventoryService.GetListItemCardsByCodes(purchasesOrderDetail.Select(x => x.ItemCardCode).ToList());

                SetPurchaseOrderDetailsPropFromConslidated(purchasesOrderDetail, itemcardResponse.Response);

                return Json(purchasesOrderDetail.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Example: purchasesOrderCode 4 with both codes 12 loads order 4's saved rows; a null
            // purchasesOrderCode also passes the first test and is sent as 0.
            if (purchasesOrderCode != 0 && conslidatedPurchasesCode == constConslidatedPurchasesRequestCode)
            {
                var list = (await _apiServicePUR.GetPurchasesOrderDetails(purchasesOrderCode.GetValueOrDefault())).Response;

                SetPurchaseOrderDetailsPropEditMode(list);

                return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Example: purchasesOrderCode 4, selected request 15, const 12 ends here, so the grid
            // is emptied until the change is saved.
            var emptyList = new List<Models.ERP.PUR.PurchasesOrderDetailModel>();
            return Json(emptyList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Fills display names on rows built from a consolidated request: Arabic names when
        /// CurrentLanguage is Arabic, otherwise Name. Every row's ItemCardCode is expected to be in
        /// itemCardsList.
        /// </summary>
        private void SetPurchaseOrderDetailsPropFromConslidated(List<Models.ERP.PUR.PurchasesOrderDetailModel> purchasesOrderDetailList, IList<Models.ERP.INV.ItemCardModel> itemCardsList)
        {
            foreach (var item in purchasesOrderDetailList)
            {

                var itemCard = itemCardsList
                     .Where(p => p.ItemCardCode == item.ItemCardCode).FirstOrDefault();
                var itemCardUnit = (itemCardsList
                     .Where(p => p.ItemCardCode == item.ItemCardCode).FirstOrDefault()).ItemCardUnit;

                item.ItemCardName = CurrentLanguage == Models.Base.Languages.Arabic ? itemCard.Arabic_Name : itemCard.Name;
                // If the card has no unit matching the row's unit, the card's first unit is used,
                // so the card needs at least one unit.
                var itemUnit = (itemCardUnit.FirstOrDefault(u => u.ItemUnitCode == item.ItemUnitCode) ?? itemCardUnit.FirstOrDefault()).ItemUnit;
                item.ItemUnitName = CurrentLanguage == Models.Base.Languages.Arabic ? itemUnit.Arabic_Name : itemUnit.Name;
            }


        }

        /// <summary>
        /// Reads names through each row's ItemCard and ItemUnit navigation properties, so those
        /// must be loaded in the service response.
        /// </summary>
        private void SetPurchaseOrderDetailsPropEditMode(List<Models.ERP.PUR.PurchasesOrderDetailModel> purchasesOrderDetailList)
        {

            foreach (var item in purchasesOrderDetailList)
            {
                item.ItemCardName = CurrentLanguage == Models.Base.Languages.Arabic ? item.ItemCard.Arabic_Name : item.ItemCard.Name;
                item.ItemUnitName = CurrentLanguage == Models.Base.Languages.Arabic ? item.ItemUnit.Arabic_Name : item.ItemUnit.Name;
            }

        }
        #endregion End Of PurchaseOrder CRUD

        #region PurchaseOrder AddNew / Edit
        /// <summary>
        /// With an id, the saved order is loaded and its detail names are filled in. Without one, a
        /// blank order is created whose order and shipment dates are both the current client-side
        /// time derived from UtcNow.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.AddPurchaseOrder, (int)PURSecPrivilege.EditPurchaseOrder})]
        public async Task<ActionResult> Save(int? id)
        {
            Models.ERP.PUR.PurchasesOrderModel model;
            DateTime date = GetClientDateTime(DateTime.UtcNow);
            if (id != null)
            {
                var response = await _apiServicePUR.GetPurchasesOrder(id);
                if (!response.IsSucceded)
                {
                    return Json(new { success = false, message = response.Message });
                }

                model = response.Response;

                var pDetails = model.PurchasesOrderDetails;
                SetPurchaseOrderDetailsPropEditMode(pDetails);

                model.PurchasesOrderDetails = pDetails;
            }
            else
            {
                model = new Models.ERP.PUR.PurchasesOrderModel();
                model.PurchasesOrderDate = date;
                model.ShipmentDate = date;

            }
            // Ajax callers get the view as a partial, and direct navigation gets the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        /// <summary>
        /// Rejects the save before any service call if any row's UnitPrice equals 0 or no
        /// consolidated request is chosen, checked in that order. A null detail list throws inside
        /// the try and ends with the general error.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.AddPurchaseOrder, (int)PURSecPrivilege.EditPurchaseOrder, (int)PURSecPrivilege.EditBackOrder})]
        public async Task<ActionResult> Save(Models.ERP.PUR.PurchasesOrderModel model)
        {
            try
            {
                if (model.PurchasesOrderDetails.Any(p => p.UnitPrice == 0))
                {
                    return Json(new { success = false, message = Models.ERP.Resources.PUR.PurchaseRes.MsgUnitPriceMustBeGraterThanZero });

                }

                if (model.ConslidatedPurchasesRequestCode == null)
                {
                    return Json(new { success = false, message = Models.ERP.Resources.PUR.PurchaseRes.MsgConslidatedPurchasesRequestCodeRequired });

                }




                // A non-null PurchasesOrderCode means edit; a null one means add.
                if (model.PurchasesOrderCode != null)
                {



                    var response = await _apiServicePUR.EditPurchasesOrder(model, model.PurchasesOrderCode);

                    if (response.IsSucceded)
                    {
                        // When an edit moves the order to another request, the old request is
                        // released before the new one is marked. Example: const 12, new 15 calls
                        // 12 with false, then 15 with true. The results of these calls are not
                        // checked, so success is reported from the edit alone.
                        if (model.constConslidatedPurchasesRequestCode != model.ConslidatedPurchasesRequestCode)
                        {
                            await _apiServicePUR.UpdateHasPurchasesOrder(model.constConslidatedPurchasesRequestCode, false);
                            await _apiServicePUR.UpdateHasPurchasesOrder(model.ConslidatedPurchasesRequestCode.GetValueOrDefault(), true);
                        }
                    }

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }
                else
                {
                    var response = await _apiServicePUR.AddPurchasesOrder(model);
                    if (response.IsSucceded)
                    {
                        // A newly added order marks its consolidated request as having a purchases
                        // order.
                        await _apiServicePUR.UpdateHasPurchasesOrder(model.ConslidatedPurchasesRequestCode.GetValueOrDefault(), true);
                    }

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });

                }


            }
            catch (Exception ex)
            {

                // Any exception is logged and falls through to the general error reply below.
                WriteLog(ex.ToString(), LogCategory.Error, "Save Purchases Order Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });

        }

        #endregion End Of PurchaseOrder AddNew / Edit

        #region Save Direct PurchasesOrder
        /// <summary>
        /// Same load logic as Save(int?), plus the item card list for picking items on an order
        /// that has no consolidated request.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.AddDirectPurchaseOrder, (int)PURSecPrivilege.EditDirectPurchaseOrder })]
        public async Task<ActionResult> SaveDirectPurchasesOrder(int? id)
        {
            DateTime date = GetClientDateTime(DateTime.UtcNow);
            Models.ERP.PUR.PurchasesOrderModel model;
            if (id != null)
            {
                var response = await _apiServicePUR.GetPurchasesOrder(id);
                if (!response.IsSucceded)
                {
                    return Json(new { success = false, message = response.Message });
                }

                model = response.Response;

                var pDetails = model.PurchasesOrderDetails;
                SetPurchaseOrderDetailsPropEditMode(pDetails);

                model.PurchasesOrderDetails = pDetails;
            }
            else
            {
                model = new Models.ERP.PUR.PurchasesOrderModel();
                model.PurchasesOrderDate = date;
                model.ShipmentDate = date;

            }
            var itemcardResponse = await _apiInventoryService.GetItemCard();
            var itemUnitResponse = await _apiInventoryService.GetItemUnit();

            // Each card is labelled "serial - name" in both languages. Its default unit is the
            // first unit with IsDefault set, so each card needs one. The unit name is found by
            // that code in the current language, and a null unit response is treated as an empty
            // list, leaving ItemUnitName null.
            List<ItemCardModel> itemCardList = itemcardResponse.Response.Select(s => new ItemCardModel
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                DefaultItemUnitCode = s.ItemCardUnit.FirstOrDefault(p=>p.IsDefault).ItemUnitCode,
                ItemUnitName =  (itemUnitResponse.Response??new List<ItemUnitModel>()).Where(p =>p.ItemUnitCode == s.ItemCardUnit.FirstOrDefault(x => x.IsDefault).ItemUnitCode).Select(p => CurrentLanguage == Models.Base.Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault()

            }).ToList();



            ViewBag.ItemCard = itemCardList;



            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        /// <summary>
        /// Besides a zero UnitPrice, a zero Quantity is also rejected here. No consolidated request
        /// is required and UpdateHasPurchasesOrder is never called, unlike Save.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.AddDirectPurchaseOrder, (int)PURSecPrivilege.EditDirectPurchaseOrder, (int)PURSecPrivilege.EditDirectBackOrder })]
        public async Task<ActionResult> SaveDirectPurchasesOrder(Models.ERP.PUR.PurchasesOrderModel model)
        {
            try
            {
                if (model.PurchasesOrderDetails.Any(p => p.UnitPrice == 0))
                {
                    return Json(new { success = false, message = Models.ERP.Resources.PUR.PurchaseRes.MsgUnitPriceMustBeGraterThanZero });

                }

                if (model.PurchasesOrderDetails.Any(p => p.Quantity == 0))
                {
                    return Json(new { success = false, message = Models.ERP.Resources.PUR.PurchaseRes.MsgQuantityMustBeGraterThanZero });

                }

                if (model.PurchasesOrderCode != null)
                {

                    var response = await _apiServicePUR.EditPurchasesOrder(model, model.PurchasesOrderCode);
                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }
                else
                {
                    var response = await _apiServicePUR.AddPurchasesOrder(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });


                }


            }
            catch (Exception ex)
            {

                WriteLog(ex.ToString(), LogCategory.Error, "Save Purchases Order Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });

        }

        #endregion End Of Direct PurchasesOrder


        #region PurchaseOrder Delete
        /// <summary>
        /// The request to release is taken from the caller's conslidatedPurchasesRequestCode, not
        /// read from the deleted order, and it is cleared only after removal succeeds.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PURSecPrivilege.DeletePurchaseOrder})]
        public async Task<ActionResult> Delete(int id, int conslidatedPurchasesRequestCode)
        {
            try
            {
                var response = await _apiServicePUR.RemovePurchasesOrder(id);
                if (response.IsSucceded)
                {
                    await _apiServicePUR.UpdateHasPurchasesOrder(conslidatedPurchasesRequestCode, false);
                }

                // Failure replies go through ResponseFailedMessage with the PUR resources,
                // receiving the service message and status code.
                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {

                WriteLog(ex.ToString(), LogCategory.Error, "Delete Purchases Order Error");
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });

        }
        #endregion End Of PurchaseOrder Delete

        #region GetPurchasesOrder
        public async Task<ActionResult> GetPurchasesOrder()
        {
            var response = await _apiServicePUR.GetPurchasesOrder();
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Passes purchasesOrderCode through to the service, as 0 when omitted. FillTitles runs on
        /// every returned order before it is serialized.
        /// </summary>
        public async Task<ActionResult> GetPurchasesOrderWithoutInvoices(int purchasesOrderCode = 0)
        {
            var response = await _apiServicePUR.GetPurchasesOrderWithoutInvoices(purchasesOrderCode);
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }
            response.Response.ForEach(p =>
            {
                p.FillTitles();
            });
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion End Of GetPurchasesOrder

    }
}
