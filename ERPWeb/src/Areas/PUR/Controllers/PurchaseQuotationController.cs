/*
 * Serves the purchase quotation screens. A grid reads paged quotations, a form loads or starts one
 * quotation, and a post creates or updates it through the PUR API service. Before an update, the
 * workflow service is asked whether the linked consolidated purchase request already has a
 * purchase order, and if so the edit is refused. Detail lines come either from a consolidated
 * request, with item and unit names added from inventory item cards, or from the saved quotation.
 * Results go back as Kendo DataSourceResult JSON or as a Tuple of a success flag and a message.
 */
namespace ERPWeb.Areas.PUR.Controllers
{
 
    using global::Models.ERP.PUR;
    using global::Models.ERP.Resources.PUR;
    using global::Models.WorkFlow;
    using global::Models.WorkFlow.ApiDto;
    using DALTATO.Integration.Dto;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using global::Models.Base;
    using Microsoft.Ajax.Utilities;
    using ERPWeb.Controllers;
    using ERPWeb.Areas.PUR.IServices;
    using ERPWeb.Areas.Inventory.IServices;
    using ERPWeb.Areas.WorkFlow;
    using global::Models.ERP.INV;

    public class PurchaseQuotationController : BaseController
    {
        /// <summary>
        /// The three injected services are only read after construction: PUR handles quotation
        /// reads and writes, workflow answers questions about consolidated requests, and inventory
        /// supplies item cards.
        /// </summary>
        private readonly ERPWeb.Areas.PUR.IServices.IApiServicePUR _apiServicePUR;
        private readonly IApiInventoryService _apiInventoryService;
        private readonly ERPWeb.Areas.WorkFlow.IApiWorkFlowService _apiWorkFlowService;

        public PurchaseQuotationController(ERPWeb.Areas.PUR.IServices.IApiServicePUR apiServicePUR, ERPWeb.Areas.WorkFlow.IApiWorkFlowService apiWorkFlowService,
            IApiInventoryService apiInventoryService)
        {
            _apiServicePUR = apiServicePUR;
            _apiWorkFlowService = apiWorkFlowService;
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22001 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22001 })]
        public async Task<ActionResult> PurchaseQuotation_Read([DataSourceRequest] DataSourceRequest request, SearchPurchasesQuotationModel search)
        {
            // The Kendo grid's paging request is turned into the search model's PagingRequest
            // before the API call, and the API's paged result is converted back into Kendo's shape
            // below.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var _apiResponse = await _apiServicePUR.GetPurchasesQuotation(search);

            // On failure the grid gets the API message and status code through
            // ResponseFailedMessage, with PurchaseRes as the resource type, instead of rows.
            if (!_apiResponse.IsSucceded)
                return ResponseFailedMessage<PurchaseRes>(_apiResponse.Message, _apiResponse.StatusCode);

            var result = ConvertPagingResultToDataSourceResult(_apiResponse.Response);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22002, 22003 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time, derived from UTC now, seeds both dates of a new quotation;
            // an existing quotation keeps its stored dates.
            var localDate = GetClientDateTime(DateTime.UtcNow);
            PurchasesQuotationModel model;

            if (id.HasValue)
            {
                var apiResponse = await _apiServicePUR.GetPurchasesQuotation(id);
                if (!apiResponse.IsSucceded)
                {
                    // A failed load returns a (false, message) JSON tuple rather than a view, even
                    // for a full page request.
                    return Json(new Tuple<bool, string>(false, apiResponse.Message));
                }
                model = apiResponse.Response;
            }
            else
            {
                model = new PurchasesQuotationModel();

                model.ShipmentDate = localDate;
                model.PurchasesQuotationDate = localDate;
            }

            // Ajax callers get the form as a partial view for embedding; direct requests get the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22002, 22003, 22005 })]
        public async Task<ActionResult> Save(PurchasesQuotationModel model)
        {
            try
            {
                // A non-null code means an edit, so every detail line is stamped with the header's
                // code to tie the posted lines to this quotation.
                if (model.PurchasesQuotationCode != null)
                    model.PurchasesQuotationDetails.ForEach(p => p.PurchasesQuotationCode = model.PurchasesQuotationCode.Value);


                WebApiResponse<PurchasesQuotationModel> _apiResponse;

                if (model.PurchasesQuotationCode != null)
                {
                    // Once the linked consolidated request has a purchase order, the quotation is
                    // locked: a (false, MsgQuotationCannotModified) tuple is returned and the edit
                    // API is not called.
                    var _apiResponseIsHasPurchasesOrder = await _apiWorkFlowService.GetHasPurchasesOrderForConslidatedPurchasesRequest(model.ConslidatedPurchasesRequestCode);

                    if (_apiResponseIsHasPurchasesOrder.Response)
                    {
                        return Json(new Tuple<bool, string>(false, PurchaseRes.MsgQuotationCannotModified));
                    }

                    _apiResponse = await _apiServicePUR.EditPurchasesQuotation(model, model.PurchasesQuotationCode);
                }
                else
                {
                    _apiResponse = await _apiServicePUR.AddPurchasesQuotation(model);
                }

                if (!_apiResponse.IsSucceded)
                {
                    return Json(new Tuple<bool, string>(false, _apiResponse.Message));
                }

                // Success reports the generic SaveSuccess text, not any message from the API.
                var errorMessage = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;

                return Json(new Tuple<bool, string>(_apiResponse.IsSucceded, errorMessage));
            }
            catch (Exception ex)
            {
                // An exception is logged and control falls through to the GeneralError tuple
                // below, so the client still receives (false, message).
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Purchases Quotation Error");
            }
            var errorMessage2 = global::Models.Base.Resources.ValidationMessageRes.GeneralError;
            return Json(new Tuple<bool, string>(false, errorMessage2));

        }

        /// <summary>
        /// With conslidatedPurchasesCode 7 and constConslidatedPurchasesRequestCode 5, lines are
        /// rebuilt from consolidated request 7. With 5 and 5, or any code of zero or less, the
        /// saved details for purchasesQuotationDetailCode are read. Only a null code gives an empty
        /// grid.
        /// </summary>
        public async Task<ActionResult> PurchaseQuotationDetails_Read([DataSourceRequest] DataSourceRequest request, int? conslidatedPurchasesCode, int constConslidatedPurchasesRequestCode, int? purchasesQuotationDetailCode)
        {
            if (conslidatedPurchasesCode != constConslidatedPurchasesRequestCode && conslidatedPurchasesCode > 0)
            {
                var consolidatedPurchasesResponse = await _apiWorkFlowService.GetConslidatedPurchasesRequest(conslidatedPurchasesCode);

                var consolidatedPurchasesModel = consolidatedPurchasesResponse.Response;

                // New lines copy only the item, unit and quantity from the consolidated request
                // lines. Every other quotation field is left unset.
                var purchaseQuotationDetail = consolidatedPurchasesModel.ConslidatedPurchasesRequest.ConslidatedPurchasesRequestDetailNavigations.Select(x => new PurchasesQuotationDetailModel()
                {
                    ItemCardCode = x.ItemCardCode,
                    ItemUnitCode = x.ItemUnitCode,
                    Quantity = x.Quantity,
                }).ToList();

                // One inventory call fetches the item cards for all lines at once. The helper
                // below then takes display names from those cards.
                var apiResponseItemCard = await _apiInventoryService.GetListItemCardsByCodes(purchaseQuotationDetail.Select(x => x.ItemCardCode).ToList());

                SetpurchaseQuotationDetailsPropFromConslidated(purchaseQuotationDetail, apiResponseItemCard.Response);

                return Json(purchaseQuotationDetail.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            if (conslidatedPurchasesCode != null)
            {
                var apiResponse = await _apiServicePUR.GetPurchasesQuotationDetails(purchasesQuotationDetailCode);

                var purchasesQuotationDetailList = apiResponse.Response;

                // Saved details already carry their ItemCard and ItemUnit, so names are read from
                // them directly, without an inventory call.
                SetPurchaseQuotationDetailsPropEditMode(purchasesQuotationDetailList);

                return Json(purchasesQuotationDetailList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            var emptyList = new List<PurchasesQuotationDetailModel>();

            return Json(emptyList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fills ItemName and UnitName for lines built from a consolidated request. Each line is
        /// matched to the first card with the same ItemCardCode. Arabic names are used when
        /// CurrentLanguage is ar; otherwise Name is used.
        /// </summary>
        private void SetpurchaseQuotationDetailsPropFromConslidated(List<PurchasesQuotationDetailModel> purchasesQuotationDetailList, IList<ItemCardModel> itemCardsList)
        {
            foreach (var item in purchasesQuotationDetailList)
            {
                var itemCard = itemCardsList.Where(p => p.ItemCardCode == item.ItemCardCode).FirstOrDefault();
                var itemCardUnit = itemCardsList.Where(p => p.ItemCardCode == item.ItemCardCode).FirstOrDefault().ItemCardUnit;

                item.ItemName = CurrentLanguage == Languages.ar
                                                             ? itemCard.Arabic_Name
                                                             : itemCard.Name;
                // The unit name comes from the card unit matching the line's ItemUnitCode, or the
                // card's first unit when none matches.
                var selectedUnit = itemCardUnit.FirstOrDefault(u => u.ItemUnitCode == item.ItemUnitCode) ?? itemCardUnit.FirstOrDefault();
                item.UnitName = CurrentLanguage == Languages.ar
                                                             ? selectedUnit.ItemUnit.Arabic_Name
                                                             : selectedUnit.ItemUnit.Name;
            }
        }

        /// <summary>
        /// Applies the same language choice to lines loaded from a saved quotation, reading names
        /// from each line's own ItemCard and ItemUnit.
        /// </summary>
        private void SetPurchaseQuotationDetailsPropEditMode(List<PurchasesQuotationDetailModel> purchasesQuotationDetailList)
        {
            foreach (var item in purchasesQuotationDetailList)
            {
                item.ItemName = CurrentLanguage == Languages.ar
                                                             ? item.ItemCard.Arabic_Name
                                                             : item.ItemCard.Name;
                item.UnitName = CurrentLanguage == Languages.ar
                             ? item.ItemUnit.Arabic_Name
                                             : item.ItemUnit.Name;
            }
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22004 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal goes through ResponseFailedMessage with the API status code; a
                // success returns (true, DeleteSuccess).
                var apiResponse = await _apiServicePUR.RemovePurchasesQuotation(id);

                return apiResponse.IsSucceded
                    ? Json(new Tuple<bool, string>(true, global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess))
                    : ResponseFailedMessage<PurchaseRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception is logged and falls through to the GeneralError tuple.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Remove Purchases Quotation Error");
            }
            var errorMessage = global::Models.Base.Resources.ValidationMessageRes.GeneralError;
            return Json(new Tuple<bool, string>(false, errorMessage));
        }

    }
}
