/*
 * Runs the inventory store-transaction screens: a list page, an edit form for each transaction and
 * the AJAX endpoints behind them. Persistence and lookups are handed to injected API service
 * clients. The lines being edited are kept in TempData as a dictionary keyed by a running int, and
 * are read with Peek so they survive the grid's separate requests. The add, update, remove and
 * read endpoints and the balance check all share that dictionary. Opening an existing record in
 * Save seeds it from the stored details; opening a new form, reading the list or calling
 * ClearStoreTransactionDetail empties it; the purchase and sales loaders replace it. Record ids
 * travel between pages encrypted and URL-encoded, and 0 means a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.Common;
using Models.ERP.Resources.INV;
using Models.ERP.INV;
using Microsoft.Ajax.Utilities;
using Models.ERP.PUR;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.PUR.IServices;
using System.Threading.Tasks;
using Models.ERP.SAL;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Areas.GenerlLedger.IServices;
namespace ERPWeb.Areas.Inventory.Controllers
{
    /// <summary>
    /// Every action either renders a view or answers an AJAX call with JSON. Most JSON replies
    /// carry a success flag and a message, and API failures are passed through
    /// ResponseFailedMessage with the API's message and status code.
    /// </summary>
    public class StoreTransactionController : BaseController
    {
        /// <summary>
        /// These API clients come from the constructor. The inventory client does every transaction
        /// read and write. The purchase and sales clients supply only their settings for the edit
        /// form, and the ledger client supplies the lookups for the list page.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;
        private readonly IApiServicePUR _apiServicePUR;
        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;
        #region "[DALTATO] Set and Get TempData values using inner Property"
        /// <summary>
        /// Working set of detail lines for the transaction being edited, keyed by an int. Peek
        /// reads the entry without marking it for removal at the end of the request. When nothing
        /// is stored, the getter returns a new empty dictionary without storing it, so a caller
        /// that builds up that fresh dictionary must assign it back through the setter.
        /// </summary>
        private Dictionary<int, StoreTransactionDetailModel> StoreTransactionDetailsList
        {
            get { return (Dictionary<int, StoreTransactionDetailModel>)(TempData.Peek("StoreTransactionDetailsList") ?? new Dictionary<int, StoreTransactionDetailModel>()); }
            set { TempData["StoreTransactionDetailsList"] = value; }
        }
        /// <summary>
        /// Transaction type loaded by the GET Save, kept so AddStoreTransactionDetails can read
        /// IsAllowToRepeatItemCard. When nothing is stored, a new default-constructed model is
        /// returned.
        /// </summary>
        private TransactionTypeModel TransactionTypeTempData
        {
            get { return (TransactionTypeModel)(TempData.Peek("TransactionTypeTempData") ?? new TransactionTypeModel()); }
            set { TempData["TransactionTypeTempData"] = value; }
        }
        #endregion
        public StoreTransactionController(IApiInventoryService apiInventoryService, IApiServicePUR apiServicePUR, IApiServiceSAL apiServiceSAL, IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiInventoryService = apiInventoryService;
            _apiServicePUR = apiServicePUR;
            _apiServiceSAL = apiServiceSAL;
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }
        /// <summary>
        /// Builds the list page's ViewBag with the transaction types open to the current user, all
        /// transaction types, stores, non-main account and cost-center charts, and the supplier and
        /// customer lists. Only the supplier and customer lists are replaced by empty lists on
        /// failure; the other lookups pass their Response through as returned.
        /// </summary>
        [Audit]
        #region "[DALTATO]>>>>>>>> Start Transaction - Index <<<<<<<<<"
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14181 })]
        public async Task<ActionResult> Index()
        {
            var byUserResult = await _apiInventoryService.GetTransactionTypeByUser(CurrentUser.UserCode);
            ViewBag.TransactionTypeByUser = byUserResult.Response;

            var result = await _apiInventoryService.GetTransactionType();
            ViewBag.TransactionType = result.Response;

            var storeList = await _apiInventoryService.GetStore();
            ViewBag.StoreList = storeList.Response;

            var accList = await _apiGenerlLedgerService.GetAccountsChartNotMain();
            ViewBag.AccountsChartList = accList.Response;

            var costCtrList = await _apiGenerlLedgerService.GetCostCenterChartsNotMain();
            ViewBag.CostCenterChartList = costCtrList.Response;

            var suppliersList = await _apiGenerlLedgerService.GetSuppliersList();
            // A failed call and a null Response both yield an empty list, so the view receives a
            // list for suppliers here, and the same holds for customers below.
            ViewBag.SuppliersList = suppliersList.IsSucceded ? (suppliersList.Response ?? new List<PersonModel>()) : new List<PersonModel>();

            var customersList = await _apiGenerlLedgerService.GetCustomersList();
            ViewBag.CustomersList = customersList.IsSucceded ? (customersList.Response ?? new List<PersonModel>()) : new List<PersonModel>();
            return View();
        }
        /// <summary>
        /// Grid read for the list page. The Kendo DataSourceRequest is turned into the API's paging
        /// request, and the API's paged result is turned back into a DataSourceResult.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14181 })]
        public async Task<ActionResult> StoreTransaction_Read([DataSourceRequest]DataSourceRequest request, SearchStoreTransactionModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiInventoryService.GetStoreTransaction(searchModel);
            // Both TempData entries are cleared on every list read, before the success check, so
            // any unsaved line edits are dropped even when the query fails.
            ClearTempData();
            if (!result.IsSucceded)
                return this.ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns, as JSON, the edit-form URL for a record. A null id is encrypted as 0, which the
        /// Save actions read as a new record. Example: id null and type 5 give
        /// Save?id=&lt;encrypted 0&gt;&amp;srchTransactionTypeCode=5&amp;indicatorType=…; type code
        /// 8 builds the same query string on SaveReceivingNote instead.
        /// </summary>
        public ActionResult EncryptUrl(int? id, int srchTransactionTypeCode, byte indicatorType, int saveMode, int backMode = (int)BackMode.ListPage)
        {
            // The encrypted id is URL-encoded because it is concatenated into the query string by
            // hand rather than passed as a route value.
            var encryptId = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));

            var destinationUrl = Url.Action("Save", "StoreTransaction", new { area = "Inventory" }) + "?id=" + encryptId + "&srchTransactionTypeCode=" + srchTransactionTypeCode +
                "&indicatorType=" + indicatorType + "&saveMode=" + saveMode + "&backMode=" + backMode;

            if (srchTransactionTypeCode == 8)
                destinationUrl = Url.Action("SaveReceivingNote", "StoreTransaction", new { area = "Inventory" }) + "?id=" + encryptId + "&srchTransactionTypeCode=" + srchTransactionTypeCode +
                    "&indicatorType=" + indicatorType + "&saveMode=" + saveMode + "&backMode=" + backMode;

            return Json(new { DestinationUrl = destinationUrl }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Prepares the general edit form. For an existing record, the saved record's own type code
        /// and indicator type replace the ones from the query string. The type is then loaded, and
        /// its name (Arabic or English by the current language), colour and ShownPrice go to
        /// ViewBag together with the item cards, units, user rights and the purchase and sales
        /// settings.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14182, 14183 })]
        public async Task<ActionResult> Save(string id, int srchTransactionTypeCode, byte indicatorType, int saveMode, int backMode = (int)BackMode.ListPage)
        {
            // Decrypts the URL-decoded id. Convert.ToInt32 turns a non-numeric string into a
            // FormatException. A result of 0 is mapped to null, meaning a new transaction.
            int? intId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(id)));
            intId = intId == 0 ? null : intId;
            var model = new StoreTransactionMasterModel();
            if (intId != null)
            {
                // The loaded record replaces the empty model, so all its saved fields reach the
                // view.
                var result = await _apiInventoryService.GetStoreTransaction(intId.GetValueOrDefault());
                model = result.Response;
                srchTransactionTypeCode = model.TransactionTypeCode;
                indicatorType = model.TransactionType.IndicatorType;
            }
            // Only a successful type lookup replaces TransactionTypeTempData.
            var transactionTypeResult = await _apiInventoryService.GetTransactionType(srchTransactionTypeCode);
            if (transactionTypeResult.IsSucceded)
            {
                TransactionTypeTempData = transactionTypeResult.Response;
            }
            ViewBag.transactionType = CurrentLanguage == Languages.Arabic ? transactionTypeResult.Response.Arabic_Name : transactionTypeResult.Response.Name;
            ViewBag.transactionColor = transactionTypeResult.Response.Color;
            ViewBag.ShownPrice = transactionTypeResult.Response.ShownPrice;
            var itemCardList = await _apiInventoryService.GetItemCard();
            ViewBag.ItemCard = itemCardList.Response ?? (new List<ItemCardModel>());
            var itemUnitList = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnit = itemUnitList.Response ?? (new List<ItemUnitModel>());
            // The current user's rights on this transaction type set whether the form is editable
            // and whether prices are shown.
            var typeUserPrivilege = await _apiInventoryService.GetTransactionTypeUserPrivilege(srchTransactionTypeCode, CurrentUser.UserCode);
            ViewBag.CanEdit = typeUserPrivilege.Response.CanEdit;
            ViewBag.ViewPrice = typeUserPrivilege.Response.ViewPrice;
            // The purchase and sales settings reach ViewBag only when their calls succeed, so the
            // view can receive the form without them.
            var purchasesSettingResult = await _apiServicePUR.GetPurchasesSetting();
            if (purchasesSettingResult.IsSucceded)
                ViewBag.PurchasesSetting = purchasesSettingResult.Response;

            var salesSettingResult = await _apiServiceSAL.GetSalesSetting();
            if (salesSettingResult.IsSucceded)
                ViewBag.SalesSetting = salesSettingResult.Response;
            if (intId != null)
            {
                // Seeds the shared line dictionary from the saved details, keyed by their database
                // detail code, with 0 for a null code. ToDictionary throws if two details share a
                // key.
                StoreTransactionDetailsList = model.StoreTransactionDetails.ToDictionary(p => p.StoreTransactionDetailCode ?? (new int()), p => p);
                // For indicator types 3 and 4, only the saved lines with Indicator -1 become the
                // editable lines, replacing the dictionary just built. The store of the first line
                // with Indicator 1 fills TransactionToStoreCode.
                if (indicatorType == 3 || indicatorType == 4)
                {
                    StoreTransactionDetailsList = model.StoreTransactionDetails.Where(p => p.Indicator == -1).ToDictionary(p => p.StoreTransactionDetailCode ?? (new int()), p => p);
                    model.TransactionToStoreCode = model.StoreTransactionDetails.Where(p => p.Indicator == 1).Select(p => p.StoreCode).FirstOrDefault();
                }
            }
            else
            {
                model.TransactionDate = GetClientDateTime(DateTime.UtcNow);//This Date Will Show After Undo Operation
                model.TransactionTypeCode = srchTransactionTypeCode;
                // A new form starts with both TempData entries cleared.
                ClearTempData();
            }
            model.IndicatorType = indicatorType;
            model.SaveMode = saveMode;
            model.BackMode = backMode;
            // EncryptId always holds an encrypted 0, whatever the record, which is the value Save
            // reads as a new transaction.
            model.EncryptId = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl("0"));
            // Each source flag is set when its originating document code is present, and IsDirect
            // is true only when none of the four is set. Example: a record with only
            // SalesInvoiceCode set gives IsSalesInvoice true and IsDirect false.
            model.IsPurchasesOrder = model.PurchasesOrderCode != null;
            model.IsPurchasesInvoice = model.PurchasesInvoiceCode != null;
            model.IsSalesOrder = model.SalesOrderCode != null;
            model.IsSalesInvoice = model.SalesInvoiceCode != null;
            model.IsDirect = !model.IsPurchasesOrder && !model.IsPurchasesInvoice && !model.IsSalesOrder && !model.IsSalesInvoice;
            return View(model);
        }
        /// <summary>
        /// Saves the posted form. A non-null StoreTransactionMasterCode edits that record;
        /// otherwise a new record is added. Success returns the encrypted, URL-encoded id and the
        /// posted SaveMode, and an add also reports the new serial. Any exception is logged and
        /// turned into the general error message.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14182, 14183, 14185 })]
        public async Task<ActionResult> Save(StoreTransactionMasterModel model)
        {
            // Model-binding validation errors are returned before any API call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                if (model.StoreTransactionMasterCode != null)
                {
                    var result = await _apiInventoryService.EditStoreTransaction(model, model.StoreTransactionMasterCode);
                    return result.IsSucceded ? Json(new
                    {
                        success = true,
                        id = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(model.StoreTransactionMasterCode.ToString())),
                        saveMode = model.SaveMode,
                        message = ValidationMessageRes.SaveSuccess
                    })
                    : this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiInventoryService.AddStoreTransaction(model);
                    return result.IsSucceded ? Json(new
                    {
                        success = true,
                        id = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(result.Response.StoreTransactionMasterCode.ToString())),
                        saveMode = model.SaveMode,
                        message = string.Format(StoreTransactionRes.SaveSuccessWithSerial, result.Response.StoreTransactionMasterSerial)
                    })
                    : this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Store Transaction Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Form for the receiving-note type that EncryptUrl routes here. Unlike Save, it neither
        /// seeds the line dictionary from the saved record nor stores the transaction type in
        /// TempData. It also puts no items, units, prices or settings in ViewBag. For an existing
        /// record it still takes the type code and indicator type from the saved record.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14182, 14183 })]
        public async Task<ActionResult> SaveReceivingNote(string id, int srchTransactionTypeCode, byte indicatorType, int saveMode, int backMode = (int)BackMode.ListPage)
        {
            int? intId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(id)));
            intId = intId == 0 ? null : intId;
            var model = new StoreTransactionMasterModel();
            if (intId != null)
            {
                var result = await _apiInventoryService.GetStoreTransaction(intId.GetValueOrDefault());
                model = result.Response;
                srchTransactionTypeCode = model.TransactionTypeCode;
                indicatorType = model.TransactionType.IndicatorType;
            }
            else
            {
                model.TransactionDate = GetClientDateTime(DateTime.UtcNow);//This Date Will Show After Undo Operation
                model.TransactionTypeCode = srchTransactionTypeCode;
                ClearTempData();
            }
            var transactionTypeResult = await _apiInventoryService.GetTransactionType(srchTransactionTypeCode);
            ViewBag.transactionType = CurrentLanguage == Languages.Arabic ? transactionTypeResult.Response.Arabic_Name : transactionTypeResult.Response.Name;
            ViewBag.transactionColor = transactionTypeResult.Response.Color;

            var typeUserPrivilege = await _apiInventoryService.GetTransactionTypeUserPrivilege(srchTransactionTypeCode, CurrentUser.UserCode);
            ViewBag.CanEdit = typeUserPrivilege.Response.CanEdit;
            model.IndicatorType = indicatorType;
            model.SaveMode = saveMode;
            model.BackMode = backMode;
            model.EncryptId = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl("0"));
            return View(model);
        }

        /// <summary>
        /// Saves a receiving note whose lines arrive in the posted model rather than from the
        /// TempData dictionary.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14182, 14183, 14185 })]
        public async Task<ActionResult> SaveReceivingNote(StoreTransactionMasterModel model)
        {
            // Every line is set to the header's TransactionStoreCode before validation, so any
            // store code posted on a line is overwritten.
            model.StoreTransactionDetails.ForEach(p =>
            {
                p.StoreCode = model.TransactionStoreCode;
            });

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // Rejects the save if any line has a negative RemainingQuantity, then requires at
                // least one line with a positive Quantity. Lines with zero quantity pass as long
                // as one other line has a quantity, and an empty detail list fails the second
                // check.
                if (model.StoreTransactionDetails.Any(p => p.RemainingQuantity < 0))
                    return Json(new { success = false, message = StoreTransactionRes.MsgRemainingQuantityValidate });

                if (!model.StoreTransactionDetails.Any(p => p.Quantity > 0))
                    return Json(new { success = false, message = StoreTransactionRes.MsgEnterOneItemQuantityRequired });

                if (model.StoreTransactionMasterCode != null)
                {
                    // When editing, each line is tied to the header code before the model is sent.
                    model.StoreTransactionDetails.ForEach(p => p.StoreTransactionMasterCode = model.StoreTransactionMasterCode);
                    var result = await _apiInventoryService.EditStoreTransaction(model, model.StoreTransactionMasterCode);
                    return result.IsSucceded ? Json(new
                    {
                        success = true,
                        id = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(model.StoreTransactionMasterCode.ToString())),
                        saveMode = model.SaveMode,
                        message = ValidationMessageRes.SaveSuccess
                    })
                    : this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiInventoryService.AddStoreTransaction(model);
                    var serial = result.Response.StoreTransactionMasterSerial;
                    return result.IsSucceded ? Json(new
                    {
                        success = true,
                        id = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(result.Response.StoreTransactionMasterCode.ToString())),
                        saveMode = model.SaveMode,
                        message = string.Format(StoreTransactionRes.SaveSuccessWithSerial, serial)
                    })
                    : this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Store Transaction Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Deletes by the plain, unencrypted id. Failures and exceptions are reported the same way
        /// as in Save.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14184 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiInventoryService.RemoveStoreTransaction(id);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Delete Store Transaction Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Edits lines of the shared dictionary in place. Lines are matched by item and unit plus
        /// two of quantity, unit price and expiry date, and the third field is copied from the
        /// posted model. Each case changes only the first matching line, and each case's search
        /// sees the values the previous cases just wrote. If nothing matches, nothing changes.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateTransactionDetails(StoreTransactionDetailModel model)
        {
            var expireDate = model.ExpireDate;
            #region "[Case 1]-Item Card Exists With Same Unit,Unit Price And Expire date->update Quantity only"

            // Example: a stored line has item 5, unit 1, price 10, qty 2 and no expiry, and the
            // post sends qty 3 and price 10. Case 1 matches on price and expiry and sets qty to 3.
            // Case 2 now matches on qty 3 and rewrites price 10. Case 3 matches on qty and price
            // and rewrites the null expiry.
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate).Quantity = model.Quantity;
            }
            #endregion

            #region "[Case 2]-Item Card Exists With Same Unit,Quantity and Expire date->update Unit Price"

            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.Quantity == model.Quantity && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.Quantity == model.Quantity && p.ExpireDate == expireDate).UnitPrice = model.UnitPrice;
            }
            #endregion

            #region "[Case 3]-Item Card Exists With Same Unit, Quantity And Unit Price ->update Expire date"

            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.Quantity == model.Quantity && p.UnitPrice == model.UnitPrice))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.Quantity == model.Quantity && p.UnitPrice == model.UnitPrice).ExpireDate = model.ExpireDate;
            }
            #endregion

            #region "[Additional Unit]->update Additional Unit only"
            // The additional unit and both notes are copied onto the first line that matches item,
            // unit, price and expiry. This is the same test as case 1.
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate).AdditionalUnit = model.AdditionalUnit;
            }
            #endregion

            #region "[Notes]->update Notes only"
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate).NoteEn = model.NoteEn;
            }

            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values.FirstOrDefault(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.UnitPrice == model.UnitPrice && p.ExpireDate == expireDate).NoteAr = model.NoteAr;
            }
            #endregion
            // Success is returned whether or not any line matched.
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Appends a new line to the shared dictionary. The expiry date comes from StrExpireDate
        /// when it is non-empty, and otherwise from the nested StoreTransactionDetail, which also
        /// supplies both notes.
        /// </summary>
        public JsonResult AddStoreTransactionDetails(StoreTransactionDetailModel model)
        {
            var expireDate = string.IsNullOrEmpty(model.StrExpireDate) ? model.StoreTransactionDetail.ExpireDate : Convert.ToDateTime(model.StrExpireDate);
            // The same item with the same expiry date is refused unless the stored transaction
            // type allows repeating an item card. The unit plays no part in this test, and a null
            // expiry matches only a null expiry.
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.ExpireDate == expireDate) && !TransactionTypeTempData.IsAllowToRepeatItemCard)
            {
                return Json(new { success = false, message = StoreTransactionRes.NotAllowToRepeatItemCardValidation }, JsonRequestBehavior.AllowGet);
            }
            var detailsList = StoreTransactionDetailsList;
            // The new key is one more than the largest existing key, or 1 when the dictionary is
            // empty, because DefaultIfEmpty supplies 0. Example: keys {1, 2, 5} give key 6. Keys
            // seeded from database detail codes or by the order and invoice loaders share this key
            // space.
            detailsList.Add(detailsList.Keys.DefaultIfEmpty().Max() + 1, new StoreTransactionDetailModel
            {
                ItemCode = model.ItemCode,
                UnitCode = model.UnitCode,
                AdditionalUnit = model.AdditionalUnit,
                Quantity = model.Quantity,
                Unit = model.Unit,
                UnitPrice = model.UnitPrice,
                NoteAr = model.StoreTransactionDetail.NoteAr,
                NoteEn = model.StoreTransactionDetail.NoteEn,
                ExpireDate = expireDate,
                StoreTransactionMasterCode = model.StoreTransactionMasterCode,
            });
            // Assigning through the setter writes the dictionary to TempData, which is needed when
            // the getter returned a fresh, unstored dictionary.
            StoreTransactionDetailsList = detailsList;
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Removes the first line whose item and unit match; expiry and price are not compared, so
        /// one call drops only one of several such lines. Always returns true.
        /// </summary>
        public JsonResult RemoveStoreTransactionDetail(int itemCode, int unitCode)
        {
            var key = StoreTransactionDetailsList.Where(p => p.Value.ItemCode == itemCode && p.Value.UnitCode == unitCode).Select(p => p.Key).FirstOrDefault();
            if (StoreTransactionDetailsList.ContainsKey(key))
            {
                StoreTransactionDetailsList.Remove(key);
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Client-callable reset of both TempData entries.
        /// </summary>
        public JsonResult ClearStoreTransactionDetail()
        {
            ClearTempData();
            return Json(new { success = true }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Stores null under both keys, so both getters then fall back to new empty objects.
        /// </summary>
        private void ClearTempData()
        {
            StoreTransactionDetailsList = null;
            TransactionTypeTempData = null;
        }
        /// <summary>
        /// Grid read for the line grid, returning the dictionary's values. ToDataSourceResult
        /// applies the request's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult StoreTransactionDetails_Read([DataSourceRequest]DataSourceRequest request)
        {
            if (StoreTransactionDetailsList.Count == 0)
            {
                return Json(new List<StoreTransactionMasterModel>().ToDataSourceResult(request),
                JsonRequestBehavior.AllowGet);
            }
            return Json(StoreTransactionDetailsList.Select(p => p.Value).ToDataSourceResult(request),
                JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region "General Functions"
        /// <summary>
        /// Returns the API's serial number for the given store and transaction type.
        /// </summary>
        public async Task<ActionResult> GetTransactionSerialNo(int storeCode, int transactionTypeCode)
        {
            var result = await _apiInventoryService.GetTransactionSerialNo(storeCode, transactionTypeCode);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            return Json((result.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the API's stock balance for an item in the entry unit, minus the quantities on
        /// unsaved dictionary lines with the same item and expiry date. A line in the same unit is
        /// subtracted directly. A line in another unit is converted through the item card's unit
        /// factors as quantity × line-unit factor ÷ entry-unit factor.
        /// </summary>
        public async Task<ActionResult> GetItemBalance(int storeCode, int itemCode, int itemUnit, DateTime transactionDate, DateTime? expireDate)
        {
            var result = await _apiInventoryService.GetTransactionItemBalance(storeCode, itemCode, itemUnit, transactionDate, expireDate);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            var balance = result.Response;
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == itemCode))
            {
                // Example: the API gives a balance of 100 in a unit with factor 1, and a line of 2
                // is in a unit with factor 12, so 100 − 2×12/1 = 76. The item card is fetched once
                // for all of this item's lines.
                var items = StoreTransactionDetailsList.Values.Where(p => p.ItemCode == itemCode).ToList();
                var itemCard = await _apiInventoryService.GetItemCard(itemCode);
                foreach (var item in items)
                {
                    // Lines with a different expiry are left out altogether, and a null expiry
                    // matches only a null expiry.
                    if (item.UnitCode == itemUnit && item.ExpireDate == expireDate)
                    {
                        balance = balance - item.Quantity;
                        continue;
                    }
                    if (item.UnitCode != itemUnit && item.ExpireDate == expireDate)
                    {
                        var entryUnitFactor = itemCard.Response.ItemCardUnit.Where(p => p.ItemUnitCode == itemUnit).FirstOrDefault();
                        var additionalUnitFactor = itemCard.Response.ItemCardUnit.Where(p => p.ItemUnitCode == item.UnitCode).FirstOrDefault();
                        balance = balance - ((item.Quantity * additionalUnitFactor.Factor) / entryUnitFactor.Factor);
                    }
                }
            }
            return Json(balance, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the API's unit price for the item and unit; shownPrice is passed to the API
        /// unchanged.
        /// </summary>
        public async Task<ActionResult> GetItemCardUnitPrice(int itemCode, int itemUnit, int shownPrice)
        {
            var result = await _apiInventoryService.GetItemCardUnitPrice(itemCode, itemUnit, shownPrice);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the API's weighted average cost for the item in the given unit and store as of
        /// the transaction date.
        /// </summary>
        public async Task<ActionResult> GetItemWeightedAverageCost(int storeCode, int itemCode, int itemUnit, DateTime transactionDate)
        {
            var result = await _apiInventoryService.GetItemWeightedAverageCost(storeCode, itemCode, itemUnit, transactionDate);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Turns the API's expiry dates into lookup entries. The display text is the short date in
        /// the server's current culture, and Date keeps the full value for posting back.
        /// </summary>
        public async Task<ActionResult> GetItemAvailableExpireDates(int storeCode, int itemCode, DateTime transactionDate)
        {
            var result = await _apiInventoryService.GetItemAvailableExpireDates(storeCode, itemCode, transactionDate);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<StoreTransactionRes>(result.Message, result.StatusCode);
            }
            var availableExpireDatesList = result.Response.Select(x => new LookupModel()
            {
                LookupName = x.ToShortDateString(),
                Date = x
            }).ToList();

            return Json(availableExpireDatesList, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region "Reports"
        /// <summary>
        /// Gives the report view a filter clause limited to this master code. The id is a long, so
        /// only a number is appended to the clause. AJAX requests get the partial view and other
        /// requests get the full page.
        /// </summary>
        [Audit]
        public ActionResult StoreTransactionReportDetails(long id)
        {

            ViewBag.Filter = "Where [Inv].[StoreTransactionMaster].StoreTransactionMasterCode=" + id;

            if (Request.IsAjaxRequest())
                return PartialView("Report");

            return View("Report");
        }
        #endregion

        #region "Invoice To Receiving Note"
        /// <summary>
        /// Store-transaction balances against a purchase order for the grid. With no order code, an
        /// empty grid result is returned without calling the API.
        /// </summary>
        public async Task<ActionResult> StoreTransactionsByPurchasesOrder_Read([DataSourceRequest]DataSourceRequest request, int? purchasesOrderCode)
        {
            if (purchasesOrderCode == null)
            {
                return Json(new List<StoreTransactionsBalanceByPurchasesOrderModel>().ToDataSourceResult(request),
                JsonRequestBehavior.AllowGet);
            }
            var result = await _apiInventoryService.GetStoreTransactionsBalanceByPurchasesOrderCode(purchasesOrderCode.GetValueOrDefault());
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Replaces the shared lines with the details the API builds for a purchase order, keyed
        /// 1..n in the API's order, and returns whether any were loaded. On failure the dictionary
        /// is set to empty, so the earlier lines are discarded either way.
        /// </summary>
        public async Task<ActionResult> GetPurchasesOrderItemsList(int orderCode)
        {
            var result = await _apiInventoryService.GetStoreTransactionDetailsForPurchasesOrder(orderCode);
            var storeTransactionItemList = new Dictionary<int, StoreTransactionDetailModel>();
            if (result.IsSucceded)
            {
                result.Response.ForEach(model =>
                {
                    storeTransactionItemList.Add(storeTransactionItemList.Count + 1, model);
                });
            }
            StoreTransactionDetailsList = storeTransactionItemList;
            return Json(StoreTransactionDetailsList.Count > 0, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same as the purchase-order loader but for a purchase invoice, with the optional store
        /// code passed through to the API.
        /// </summary>
        public async Task<ActionResult> GetPurchasesInvoiceItemsList(int invoiceCode, int? storeCode)
        {
            var result = await _apiInventoryService.GetStoreTransactionDetailsForPurchasesInvoice(invoiceCode, storeCode);
            var storeTransactionItemList = new Dictionary<int, StoreTransactionDetailModel>();
            if (result.IsSucceded)
            {
                result.Response.ForEach(model =>
                {
                    storeTransactionItemList.Add(storeTransactionItemList.Count + 1, model);
                });
            }
            StoreTransactionDetailsList = storeTransactionItemList;
            return Json(StoreTransactionDetailsList.Count > 0, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region "Delivery Note To Receiving Note"
        /// <summary>
        /// Sales-order counterpart of the purchase-order balance grid, with the same empty result
        /// when no order code is given.
        /// </summary>
        public async Task<ActionResult> StoreTransactionsBySalesOrder_Read([DataSourceRequest]DataSourceRequest request, int? salesOrderCode)
        {
            if (salesOrderCode == null)
            {
                return Json(new List<StoreTransactionsBalanceBySalesOrderModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            var result = await _apiInventoryService.GetStoreTransactionsBalanceBySalesOrderCode(salesOrderCode.GetValueOrDefault());
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Sales-order loader with the same 1..n keying and the same empty-on-failure replacement
        /// as the purchase loaders.
        /// </summary>
        public async Task<ActionResult> GetSalesOrderItemsList(int orderCode)
        {
            var result = await _apiInventoryService.GetStoreTransactionDetailsForSalesOrder(orderCode);
            var storeTransactionItemList = new Dictionary<int, StoreTransactionDetailModel>();
            if (result.IsSucceded)
            {
                result.Response.ForEach(model =>
                {
                    storeTransactionItemList.Add(storeTransactionItemList.Count + 1, model);
                });
            }
            StoreTransactionDetailsList = storeTransactionItemList;
            return Json(StoreTransactionDetailsList.Count > 0, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Sales-invoice loader that passes the optional store code through, keyed and replaced the
        /// same way.
        /// </summary>
        public async Task<ActionResult> GetSalesInvoiceItemsList(int invoiceCode, int? storeCode)
        {
            var result = await _apiInventoryService.GetStoreTransactionDetailsForSalesInvoice(invoiceCode, storeCode);
            var storeTransactionItemList = new Dictionary<int, StoreTransactionDetailModel>();
            if (result.IsSucceded)
            {
                result.Response.ForEach(model =>
                {
                    storeTransactionItemList.Add(storeTransactionItemList.Count + 1, model);
                });
            }
            StoreTransactionDetailsList = storeTransactionItemList;
            return Json(StoreTransactionDetailsList.Count > 0, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
