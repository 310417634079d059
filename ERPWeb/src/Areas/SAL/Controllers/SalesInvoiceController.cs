/*
 * Serves the sales invoice screens: listing, viewing, creating, editing, deleting and posting
 * invoices, with the persisting delegated to the sales API service and lookups drawn from the
 * inventory service. While a form is open, the draft invoice lines, the five tax types and the
 * discount types are kept in TempData between requests. Save (GET) and Details reset that state
 * and seed it from the loaded or initialized invoice. AddSalesInvoiceDetails,
 * RemoveSalesInvoiceDetail and SalesInvoiceDetailsDirect_Read then work on the stored lines, so
 * they depend on one of those actions having run first. Save (POST) sends the whole posted model
 * to the API.
 */
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.INV;
using Models.ERP.SAL;
using Models.ERP.Resources.SAL;
using Models.ERP.Resources.INV;
using Models.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class SalesInvoiceController : BaseController
    {
        #region Services
        /// <summary>
        /// API clients injected by the constructor; the general ledger client is assigned but not
        /// used by any action here.
        /// </summary>
        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiInventoryService _apiInventoryService;

        private readonly IApiGenerlLedgerService _apiServiceGL;
        #endregion
        #region Contructors
        public SalesInvoiceController(IApiServiceSAL apiServiceSAL, IApiInventoryService apiInventoryService, IApiGenerlLedgerService apiServiceGL)
        {
            _apiServiceSAL = apiServiceSAL;
            _apiInventoryService = apiInventoryService;
            _apiServiceGL = apiServiceGL;
        }
        #endregion
        #region Shared Action

        /// <summary>
        /// Draft invoice lines keyed by a running number starting at 1. Peek reads the value
        /// without marking it for removal, so it survives into the next request. When the key is
        /// missing or null the getter returns a fresh dictionary that is not stored, so callers
        /// that add lines take the dictionary, change it and assign it back.
        /// </summary>
        private Dictionary<int, SalesInvoiceDetailModel> SalesInvoiceDetailsList
        {
            get
            {
                return TempData.Peek("SalesInvoiceDetailsList") as Dictionary<int, SalesInvoiceDetailModel> ?? new Dictionary<int, SalesInvoiceDetailModel>();
            }
            set
            {
                TempData["SalesInvoiceDetailsList"] = value;
            }
        }

        /// <summary>
        /// First of five tax types copied from the invoice in Save (GET) and read by
        /// AddSalesInvoiceDetails to compute each line's tax; all five use the same Peek pattern
        /// and fall back to a new unstored instance.
        /// </summary>
        private TaxesTypeModel Tax1Type
        {
            get
            {
                return TempData.Peek("Tax1Type") as TaxesTypeModel ?? new TaxesTypeModel();
            }
            set
            {
                TempData["Tax1Type"] = value;
            }
        }
        private TaxesTypeModel Tax2Type
        {
            get
            {
                return TempData.Peek("Tax2Type") as TaxesTypeModel ?? new TaxesTypeModel();
            }
            set
            {
                TempData["Tax2Type"] = value;
            }
        }
        private TaxesTypeModel Tax3Type
        {
            get
            {
                return TempData.Peek("Tax3Type") as TaxesTypeModel ?? new TaxesTypeModel();
            }
            set
            {
                TempData["Tax3Type"] = value;
            }
        }
        private TaxesTypeModel Tax4Type
        {
            get
            {
                return TempData.Peek("Tax4Type") as TaxesTypeModel ?? new TaxesTypeModel();
            }
            set
            {
                TempData["Tax4Type"] = value;
            }
        }
        private TaxesTypeModel Tax5Type
        {
            get
            {
                return TempData.Peek("Tax5Type") as TaxesTypeModel ?? new TaxesTypeModel();
            }
            set
            {
                TempData["Tax5Type"] = value;
            }
        }
        /// <summary>
        /// Discount types loaded in Save (GET) and Details; AddSalesInvoiceDetails finds the posted
        /// DiscountTypeCode in this list to get its rate or value.
        /// </summary>
        private List<DiscountTypeModel> DiscountTypesList
        {
            get
            {
                return TempData.Peek("DiscountTypesList") as List<DiscountTypeModel> ?? new List<DiscountTypeModel>();
            }
            set
            {
                TempData["DiscountTypesList"] = value;
            }
        }
        #endregion
        #region Actions
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22097 })]
        public async Task<ActionResult> Index()
        {
            // A failed or empty status lookup still gives the view an empty list rather than null.
            var response = await _apiServiceSAL.GetSalesInvoiceStatus();
            ViewBag.SalesInvoiceStatus = response.Response ?? new List<LookupModel>();

            // Settings reach the view only when the call succeeds; otherwise ViewBag.SalesSetting
            // is left unset.
            var salesSetting = await _apiServiceSAL.GetSalesSetting();
            if (salesSetting.IsSucceded == true)
            {
                ViewBag.SalesSetting = salesSetting.Response;
            }

            return View();
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22097 })]
        public async Task<ActionResult> SalesInvoice_Read([DataSourceRequest] DataSourceRequest request, SearchSalesInvoiceModel search)
        {
            // Translates the grid's paging, sorting and filtering into the API's paging request
            // before the search.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiServiceSAL.GetSalesInvoice_Read(search);
            // Showing the list means no invoice form is in progress, so leftover lines and tax
            // types from an earlier form are dropped here.
            ClearTempData();
            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> SalesInvoiceDetails_Read([DataSourceRequest] DataSourceRequest request, int? salesInvoiceCode, int? salesOrderCode, int constSalesOrderCode)
        {
            // A new invoice created from an order: the order code differs from constSalesOrderCode
            // and there is no invoice yet, so the order's lines are fetched already shaped as
            // invoice lines.
            if (salesOrderCode.GetValueOrDefault() != constSalesOrderCode && salesInvoiceCode == 0)
            {
                var order = await _apiServiceSAL.GetOrderDetailsAsInvoiceDetails(salesOrderCode.GetValueOrDefault());
                return Json(order.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // An existing invoice with the order code equal to constSalesOrderCode. A null
            // salesInvoiceCode is not equal to 0, so it also passes this test and is sent to the
            // API as 0.
            if (salesInvoiceCode != 0 && salesOrderCode == constSalesOrderCode)
            {
                var invoice = await _apiServiceSAL.GetSalesInvoiceDetails(salesInvoiceCode.GetValueOrDefault());
                SetSaleInvoiceDetailsPropEditMode(invoice.Response);
                return Json(invoice.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Any other combination, for example an existing invoice with a different order
                // code, shows an empty grid.
                var emptyList = new List<SalesInvoiceDetailModel>();
                return Json(emptyList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Fills each line's display names from its item card and unit, choosing the Arabic name
        /// when the current language is Arabic. Every line needs non-null ItemCard and ItemUnit, or
        /// the loop throws.
        /// </summary>
        private void SetSaleInvoiceDetailsPropEditMode(List<SalesInvoiceDetailModel> salesInvoiceDetailList)
        {
            foreach (var item in salesInvoiceDetailList)
            {
                item.ItemCardName = CurrentLanguage == Languages.Arabic ? item.ItemCard.Arabic_Name : item.ItemCard.Name;
                item.ItemUnitName = CurrentLanguage == Languages.Arabic ? item.ItemUnit.Arabic_Name : item.ItemUnit.Name;
            }
        }

        /// <summary>
        /// Builds the Details or Save URL with the invoice id encrypted and then URL-encoded. A
        /// null id is encrypted as "0", which those actions decrypt and treat as a new invoice.
        /// </summary>
        public ActionResult EncryptUrl(int? id, bool isByOrder = true, bool isDetails = false)
        {
            string urlEncode = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));
            string action = Url.Action(isDetails ? "Details" : "Save", "SalesInvoice", new { area = "SAL" });
            // isByOrder is passed as isSalesOrder, which Save (GET) compares against the loaded
            // invoice.
            action = action + "?id=" + urlEncode + "&isSalesOrder=" + isByOrder;
            return Json(new BaseResponse<string>(action), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(string id, bool isSalesOrder)
        {
            // Reverses EncryptUrl: URL-decode, decrypt, parse. A result of 0 becomes null, meaning
            // there is no invoice to load.
            int? intId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(id)));
            intId = intId == 0 ? null : intId;
            // Starts from empty TempData so lines or taxes from a previous form cannot leak into
            // this one.
            ClearTempData();
            var result = await _apiInventoryService.GetStore();
            ViewBag.StoreList = result.Response;

            var itemCard = await _apiInventoryService.GetItemCardListSearch(new ItemCardSearch());
            ViewBag.ItemCardList = itemCard.Response;

            var itemUnit = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnitList = itemUnit.Response;
            var discountsListResponse = await _apiServiceSAL.GetDiscountTypeList();
            // Stored in TempData as well as the ViewBag so later line additions can look up
            // discount rates.
            DiscountTypesList = discountsListResponse.Response;
            ViewBag.DiscountTypeList = DiscountTypesList;
            var result1 = new SalesInvoiceModel();
            GetClientDateTime(DateTime.UtcNow);
            if (intId != null)
            {
                var invoice = await _apiServiceSAL.GetSalesInvoice(intId);
                if (invoice.IsSucceded == false)
                {
                    // A failed load answers with JSON even though the action normally renders a
                    // view.
                    return Json(new { success = false, message = invoice.Message }, JsonRequestBehavior.AllowGet);
                }
                result1 = invoice.Response;
                var list = result1.SalesInvoiceDetails;
                SetSaleInvoiceDetailsPropEditMode(list);
                result1.SalesInvoiceDetails = list;
                // An invoice counts as order-based exactly when it has a sales order code.
                result1.IsSalesOrder = result1.SalesOrderCode != null;
                if (result1.IsSalesOrder)
                {
                    // Keys start at 1 and rise by one per line, matching the numbering
                    // AddSalesInvoiceDetails continues from.
                    int index = 1;
                    var dict = SalesInvoiceDetailsList;
                    result1.SalesInvoiceDetails.ForEach(p => dict.Add(index++, (SalesInvoiceDetailModel)p));
                    SalesInvoiceDetailsList = dict;
                }
            }
            // Marks the model as the read-only details form.
            result1.IsDetails = true;

            // Ajax requests get the partial view for embedding; direct requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(result1);
            return View(result1);
        }

        #region Save Form Actions
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22098, 22099 })]
        public async Task<ActionResult> Save(string id, bool isSalesOrder)
        {
            // Same decrypt and 0-to-null handling as in Details; null here means a new invoice.
            int? intId = Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(id)));
            intId = intId == 0 ? null : intId;
            ClearTempData();
            var storeResult = await _apiInventoryService.GetStore();
            ViewBag.StoreList = storeResult.Response;

            var itemCard = await _apiInventoryService.GetItemCardListSearch(new ItemCardSearch());
            ViewBag.ItemCardList = itemCard.Response;

            var itemUnit = await _apiInventoryService.GetItemUnit();
            ViewBag.ItemUnitList = itemUnit.Response;
            var discountsListResponse = await _apiServiceSAL.GetDiscountTypeList();
            DiscountTypesList = discountsListResponse.Response;
            ViewBag.DiscountTypeList = DiscountTypesList;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            SalesInvoiceModel result = new SalesInvoiceModel();
            if (intId != null)
            {
                var invoice = await _apiServiceSAL.GetSalesInvoice(intId);
                if (invoice.IsSucceded == false)
                {
                    return Json(new { success = false, message = invoice.Message }, JsonRequestBehavior.AllowGet);
                }
                result = invoice.Response;
                // The isSalesOrder flag in the URL must match whether the stored invoice has an
                // order code; a mismatch, such as a direct invoice opened as order-based, sends
                // the user back to the list.
                if ((result?.SalesOrderCode != null) != isSalesOrder)
                    return RedirectToAction("index");
                SetSaleInvoiceDetailsPropEditMode(result.SalesInvoiceDetails);
                result.IsSalesOrder = result.SalesOrderCode != null;
                // Only direct (non-order) invoices have their lines edited through the TempData
                // actions, so only they get tax types and lines seeded.
                if (!result.IsSalesOrder)
                {
                    Tax1Type = result.Tax1Type;
                    Tax2Type = result.Tax2Type;
                    Tax3Type = result.Tax3Type;
                    Tax4Type = result.Tax4Type;
                    Tax5Type = result.Tax5Type;
                    // Existing lines are numbered 1..n so that added lines continue from n + 1.
                    int index = 1;
                    var dict = SalesInvoiceDetailsList;
                    result.SalesInvoiceDetails.ForEach(p => dict.Add(index++, (SalesInvoiceDetailModel)p));
                    SalesInvoiceDetailsList = dict;
                }
            }
            else
            {
                // A new invoice takes defaults such as the next serial from the API; if that
                // fails, a blank model with serial 1 is used.
                var initResult = await _apiServiceSAL.InitializeSalesInvoice();
                result = initResult.IsSucceded ? initResult.Response : new SalesInvoiceModel { SalesInvoiceSerial = 1 };
                // The date defaults to the client's local time worked out from the current UTC
                // time.
                result.SalesInvoiceDate = clientDateTime;
                // Tax types are seeded from the initialized model only for direct invoices,
                // matching the edit branch above.
                if (!isSalesOrder)
                {
                    Tax1Type = result.Tax1Type;
                    Tax2Type = result.Tax2Type;
                    Tax3Type = result.Tax3Type;
                    Tax4Type = result.Tax4Type;
                    Tax5Type = result.Tax5Type;
                }
                result.IsSalesOrder = isSalesOrder;
            }
            if (Request.IsAjaxRequest())
                return PartialView(result);
            return View(result);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22098, 22099, 22101 })]
        public async Task<ActionResult> Save(SalesInvoiceModel model)
        {
            try
            {
                // An order-based invoice cannot be saved without the order it comes from.
                if (model.IsSalesOrder && model.SalesOrderCode == null)
                    return Json(new { success = false, message = SaleRes.MsgSalesOrderCodeRequired });
                // A present invoice code means the invoice already exists and is edited; otherwise
                // it is added.
                if (model.SalesInvoiceCode != null)
                {
                    var editResult = await _apiServiceSAL.EditSalesInvoice(model, model.SalesInvoiceCode);
                    return editResult.IsSucceded

                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : Json(new { success = false, message = editResult.Message });
                }
                var addResult = await _apiServiceSAL.AddSalesInvoice(model);
                return addResult.IsSucceded

                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : Json(new { success = false, message = addResult.Message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Sales Invoice Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
        #region Delete Actions
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22100 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var deleteResult = await _apiServiceSAL.RemoveSalesInvoice(id);
                return deleteResult.IsSucceded

                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<SaleRes>(deleteResult.Message, deleteResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Sales Invoice Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        public async Task<ActionResult> GetSalesInvoice()
        {
            var response = await _apiServiceSAL.GetSalesInvoice();
            if (!response.IsSucceded)
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        [HttpGet]
        public async Task<ActionResult> GetSalesOrder(int id)
        {
            var response = await _apiServiceSAL.GetSalesOrder(id);
            if (!response.IsSucceded)
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds a draft line after checking repeats of the same item card. A card may appear at
        /// most twice, the first occurrence must have a non-zero price, and a second occurrence is
        /// rejected when both it and the existing line have a price above zero. So price 10 then 0
        /// is accepted, 10 then 5 is rejected, and a third line for the card is always rejected.
        /// </summary>
        public JsonResult AddSalesInvoiceDetails(SalesInvoiceDetailModel model)
        {
            var data = SalesInvoiceDetailsList.Where(p => p.Value.ItemCardCode == model.ItemCardCode).Select(p => p.Value).ToList();
            if (data.Count == 1 && data.FirstOrDefault().UnitPrice > 0 && model.UnitPrice>0)
                return Json(new { success = false, message = SaleRes.NotAllowToRepeatItemCardWithPriceNotZero }, JsonRequestBehavior.AllowGet);
            if (data.Count == 2)
                return Json(new { success = false, message = StoreTransactionRes.NotAllowToRepeatItemCardValidation }, JsonRequestBehavior.AllowGet);
            if (data.Count == 0 && model.UnitPrice == 0)
                return Json(new { success = false, message = SaleRes.NotAllowToAddFirstItemCardWithPriceZero }, JsonRequestBehavior.AllowGet);

            var list = SalesInvoiceDetailsList;
            // A missing or unmatched discount type gives a discount of zero.
            DiscountTypeModel discountType =DiscountTypesList.FirstOrDefault(p => p.DiscountTypeCode == model.DiscountTypeCode);
            // A rate above zero is applied to the line amount; otherwise the fixed value is
            // charged per unit. Quantity 3 at price 10 with rate 0.1 gives 3; rate 0 with value 2
            // gives 6.
            decimal discountValue = discountType == null ? 0 : (discountType.Rate>0 ? model.Quantity * model.UnitPrice * discountType.Rate: model.Quantity * discountType.Value);
            // Each tax is computed on the amount after discount, using the tax types stored in
            // TempData by Save (GET).
            var detail = new SalesInvoiceDetailModel
            {
                ItemCardCode = model.ItemCardCode,
                ItemUnitCode = model.ItemUnitCode,
                Quantity = model.Quantity,
                Count=model.Count,
                UnitPrice = model.UnitPrice,
                Notes = model.Notes,
                StoreCode = model.StoreCode,
                DiscountTypeCode=model.DiscountTypeCode,
                DiscountRate= discountType?.Rate??0,
                UnitDiscountValue=discountType?.Value??0,
                QuantityDiscountValue= discountValue,
                Tax1TypeValue = CalcuateTax(model.UnitPrice, model.Quantity,discountValue,Tax1Type),
                Tax2TypeValue = CalcuateTax(model.UnitPrice, model.Quantity,discountValue,Tax2Type),
                Tax3TypeValue = CalcuateTax(model.UnitPrice, model.Quantity,discountValue,Tax3Type),
                Tax4TypeValue = CalcuateTax(model.UnitPrice, model.Quantity,discountValue,Tax4Type),
                Tax5TypeValue = CalcuateTax(model.UnitPrice, model.Quantity,discountValue,Tax5Type)
            };
            // The line total is worked out from the values set above, so it must run after they
            // are assigned.
            detail.CalculateTotalPrice();
            // New keys follow the highest existing key, so gaps left by removals do not cause
            // collisions: keys {1, 3} give 4.
            if (SalesInvoiceDetailsList.Count > 0)
                list.Add(SalesInvoiceDetailsList.Max(p => p.Key) + 1, detail);
            else
                list.Add(1, detail);
            // Writes the dictionary back so the new line is stored in TempData.
            SalesInvoiceDetailsList = list;
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Tax on a line is (price × quantity − discount) × TaxRate × EffectOnSalesInvoice. For
        /// price 10, quantity 3, discount 3, TaxRate 0.14 and EffectOnSalesInvoice 1 this gives 27
        /// × 0.14 = 3.78. A null tax type gives zero.
        /// </summary>
        private decimal CalcuateTax(decimal unitPrice, decimal qty,decimal quantityDiscountValue, TaxesTypeModel taxesType)
        {
            return ((unitPrice*qty)-quantityDiscountValue) * (taxesType != null ? (decimal)(taxesType.TaxRate * taxesType.EffectOnSalesInvoice) : 0);
        }
        /// <summary>
        /// Lines are found by item card and price, since a card may appear twice with different
        /// prices. When nothing matches, FirstOrDefault yields key 0, which never exists because
        /// keys start at 1, so nothing is removed and success is still returned.
        /// </summary>
        public JsonResult RemoveSalesInvoiceDetail(int itemCode, decimal unitPrice)
        {
            var intKey = SalesInvoiceDetailsList.ToList().Where(p => p.Value.ItemCardCode == itemCode && p.Value.UnitPrice == unitPrice).Select(p => p.Key).FirstOrDefault();
            if (SalesInvoiceDetailsList.ContainsKey(intKey))
            {
                SalesInvoiceDetailsList.Remove(intKey);
            }

            return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Setting each key to null makes every getter above fall back to a fresh empty object on
        /// the next read.
        /// </summary>
        private void ClearTempData()
        {
            SalesInvoiceDetailsList = null;
            Tax1Type = null;
            Tax2Type = null;
            Tax3Type = null;
            Tax4Type = null;
            Tax5Type = null;
            DiscountTypesList = null;
            
        }

        /// <summary>
        /// Feeds the draft lines kept in TempData to the grid; an empty dictionary gives an empty
        /// result.
        /// </summary>
        public ActionResult SalesInvoiceDetailsDirect_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (SalesInvoiceDetailsList.Count == 0)
                Json(new List<SalesInvoiceDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            return Json(SalesInvoiceDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// Invoices for one customer, optionally filtered by status; the filtering itself is done
        /// by the API.
        /// </summary>
        public async Task<ActionResult> GetSalesInvoiceList(int customerCode, int? status)
        {
            var response = await _apiServiceSAL.GetSalesInvoiceList(customerCode, status);
            if (!response.IsSucceded)
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22098, 22099, 22101 })]
        public async Task<ActionResult> ChangeInvoiceStatus(int id)
        {
            // Only the invoice code is filled in; the API works out the status change from the
            // stored invoice.
            var result = await _apiServiceSAL.ChangeInvoiceStatus(new SalesInvoiceModel { SalesInvoiceCode = id });
            if (!result.IsSucceded)
                return Json(new { success = false, message = result.Message });
            return Json(new { success = result.IsSucceded, message = ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        public async Task<ActionResult> SaveInvoiceJournalHeader(int id)
        {
            // Asks the API to create the journal header for the invoice, identified only by its
            // code.
            var result = await _apiServiceSAL.SaveInvoiceJournalHeader(new SalesInvoiceModel { SalesInvoiceCode = id });
            if (!result.IsSucceded)
                return Json(new { success = false, message = result.Message });
            return Json(new { success = result.IsSucceded, message = ValidationMessageRes.SaveSuccess });
        }
        [HttpPost]
        public async Task<ActionResult> CancelInvoiceJournalHeader(int id)
        {
            // Reverses SaveInvoiceJournalHeader for the given invoice through the API.
            var result = await _apiServiceSAL.CancelInvoiceJournalHeader(new SalesInvoiceModel { SalesInvoiceCode = id });
            if (!result.IsSucceded)
                return Json(new { success = false, message = result.Message });
            return Json(new { success = result.IsSucceded, message = ValidationMessageRes.SaveSuccess });
        }

        public ActionResult ClearSalesInvoiceDetails()
        {
            // Empties the dictionary returned by the property without assigning it back.
            SalesInvoiceDetailsList.Clear();
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCustomerUnPaidInvoices_Read([DataSourceRequest] DataSourceRequest request, int cashTransactionCode)
        {
            // Unpaid invoices for the customer of the given cash transaction. On failure the grid
            // gets an empty list rather than an error.
            var result = await _apiServiceSAL.GetCustomerUnPaidInvoices(cashTransactionCode);
            if (!result.IsSucceded)
                return Json(new List<CashTransactionInvoiceReturnModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

    }
}
