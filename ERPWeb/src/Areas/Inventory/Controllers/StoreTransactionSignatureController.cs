/*
 * Serves the store-transaction signature screens. Index fills the search page with transaction
 * types and stores, and StoreTransactionSignature_Read pages transactions through the inventory
 * API for the Kendo grid. Save(id) opens one transaction: it loads the record, settings and lookup
 * lists into ViewBag and keeps its detail rows in TempData. StoreTransactionSignatureDetails_Read
 * then serves those rows on later requests, so it has rows only after Save(id) has run. The posted
 * Save stamps the current user and client time on the signature and sends it to the API.
 */
using BLL.Base;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.SAL.IServices;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.INV;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class StoreTransactionSignatureController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        private readonly IApiServicePUR _apiServicePUR;
        private readonly IApiServiceSAL _apiServiceSAL;

        /// <summary>
        /// Detail rows keyed by detail code, kept in TempData from the request that opens a
        /// transaction to the grid's read requests. Peek reads the entry without marking it for
        /// removal, so repeated grid reads still find it. When nothing is stored, the getter
        /// returns a new empty dictionary and does not save it back.
        /// </summary>
        private Dictionary<int, StoreTransactionDetailModel> StoreTransactionDetailsList
        {
            get => (Dictionary<int, StoreTransactionDetailModel>)(TempData.Peek("StoreTransactionDetailsList") ?? new Dictionary<int, StoreTransactionDetailModel>());
            set => TempData["StoreTransactionDetailsList"] = value;
        }

        public StoreTransactionSignatureController(
            IApiInventoryService apiInventoryService,
            IApiServicePUR apiServicePUR, 
            IApiServiceSAL apiServiceSAL)
        {
            _apiInventoryService = apiInventoryService;
            _apiServicePUR = apiServicePUR;
            _apiServiceSAL = apiServiceSAL;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14187 })]
        public async Task<ActionResult> Index()
        {
            var transactionType = await _apiInventoryService.GetTransactionType();
            ViewBag.TransactionType = transactionType.Response;

            var response = await _apiInventoryService.GetStore();
            ViewBag.StoreList = response.Response;

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14187 })]
        public async Task<ActionResult> StoreTransactionSignature_Read([DataSourceRequest] DataSourceRequest request, SearchStoreTransactionModel searchModel)
        {
            // Turns the grid's page, sort and filter state into the API's paging request, so
            // paging happens on the server.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiInventoryService.GetStoreTransaction(searchModel);

            // A failed API call goes back as a localized failure message instead of grid data.
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(result.Message, result.StatusCode);
            }

            var data = ConvertPagingResultToDataSourceResult(result.Response);
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14188, 14190 })]
        public async Task<ActionResult> Save(int id)
        {
            var storeTransaction = await _apiInventoryService.GetStoreTransaction(id);
            StoreTransactionMasterModel model = storeTransaction.Response;
            // The type found from the transaction's type code sets the label, whether prices are
            // shown and which detail rows are kept.
            var transactionType = await _apiInventoryService.GetTransactionType(model.TransactionTypeCode);

            //IndicatorType = 3 Consumption , = 4 Reverse Consumption
            ViewBag.transactionType = CurrentLanguage == Languages.Arabic ? transactionType.Response.Arabic_Name : transactionType.Response.Name; 
            ViewBag.ShownPrice = transactionType.Response.ShownPrice;


            #region Purchases Setting 

            var purchasesSettingResult = await _apiServicePUR.GetPurchasesSetting();
            if (purchasesSettingResult.IsSucceded)
                ViewBag.PurchasesSetting = purchasesSettingResult.Response;
            #endregion

            #region Sales Setting 

            var salesSettingResult = await _apiServiceSAL.GetSalesSetting();
            if (salesSettingResult.IsSucceded)
                ViewBag.SalesSetting = salesSettingResult.Response;
            #endregion

            var itemCard = await _apiInventoryService.GetItemCard();
            ViewBag.ItemCard = itemCard.Response ?? new List<ItemCardModel>();

            var itemUnit = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnit = itemUnit.Response ?? new List<ItemUnitModel>();

            // A missing detail code becomes key 0, and ToDictionary throws if two rows share a
            // key, for example two rows with no code.
            StoreTransactionDetailsList = model.StoreTransactionDetails.ToDictionary(p => p.StoreTransactionDetailCode.GetValueOrDefault(), p => p);

            // For indicator types 3 and 4, the full list is replaced by only the rows whose
            // Indicator is -1; rows with Indicators -1, 1, -1 leave two.
            if (transactionType.Response.IndicatorType == 3 || transactionType.Response.IndicatorType == 4)
            {
                StoreTransactionDetailsList = model.StoreTransactionDetails
                .Where(p => p.Indicator == -1)
                .ToDictionary(p => p.StoreTransactionDetailCode.GetValueOrDefault(), p => p);
            }

            // Copies the type's indicator onto the model passed to the view.
            model.IndicatorType = (int)transactionType.Response.IndicatorType;

            return View(model);
        }

        /// <summary>
        /// Kendo's ToDataSourceResult pages, sorts and filters the stored rows in memory.
        /// </summary>
        public ActionResult StoreTransactionSignatureDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (StoreTransactionDetailsList.Count == 0)
            { Json(new List<StoreTransactionMasterModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet); }

            var ref1 = StoreTransactionDetailsList.Select(p => p.Value);
            // Turns the dictionary's values into an array before they are handed to
            // ToDataSourceResult.
            var result = ref1 as StoreTransactionDetailModel[] ?? ref1.ToArray();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14189 })]
        public async Task<ActionResult> Save(StoreTransactionSignatureModel model)
        {

            if (!ModelState.IsValid)
            {
                return Json(new { IsSuccess = false, Message = GetModelError() });
            }

            try
            {
                // The user and time are set on the server rather than taken from the post, and the
                // time is converted from UTC to client time.
                model.TransactionStatusBy = CurrentUser.UserCode;
                model.TransactionStatusDate = GetClientDateTime(DateTime.UtcNow);
                var response = await _apiInventoryService.SaveStoreTransactionSignature(model);

                return response.IsSucceded
                    ? Json(new { IsSuccess = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<Models.ERP.Resources.INV.StoreTransactionRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                // After logging, control falls through to the general error reply below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.EXCEPTION, $"Save Store Transaction Signature Error");
            }
            return Json(new { IsSuccess = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
