/*
 * Serves the sales invoice return screens and passes the data of each action to the SAL web API
 * service. Inventory and general-ledger services supply the lookup lists for the edit form. Grid
 * reads turn the Kendo request into a paging request and turn the paged reply back into a Kendo
 * result. The detail rows of the last invoice or return loaded by GetSalesInvoiceForReturn or
 * GetSalesInvoiceReturn are kept in TempData under one key, and SalesInvoiceReturnDetail_Read
 * serves them from there. Edit links carry an encrypted id built by EncryptUrl, which the GET Save
 * decrypts, and the POST actions answer with JSON holding IsSucceded and a message.
 */
using System;
using ERPWeb.Controllers;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.WebModels;
using System.Data;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using System.Collections.Generic;
using Kendo.Mvc.UI;
using Models.ERP.INV;
using Models.ERP.SAL;
using Models.Base;
using static BLL.Base.LogInterface;
using Kendo.Mvc.Extensions;
using Models.ERP.Resources.SAL;
using ERPWeb.Areas.GenerlLedger.IServices;
using Models.ERP.GL;
using System.Linq;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class SalesInvoiceReturnController : BaseController
    {
        #region Constructors

        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiInventoryService _apiInventoryService;

        private readonly IApiGenerlLedgerService _apiServiceGL;
        /// <summary>
        /// Keyed by each detail's Serial. Peek reads without marking the entry for removal, so the
        /// list stays across later requests. When nothing is stored, a new empty dictionary is
        /// returned but not saved back.
        /// </summary>
        private Dictionary<int, SalesInvoiceReturnDetailModel> SalesInvoiceDetailsList
        {
            get => (Dictionary<int, SalesInvoiceReturnDetailModel>)(TempData.Peek("SalesInvoiceDetailsList") ?? new Dictionary<int, SalesInvoiceReturnDetailModel>());
            set => TempData["SalesInvoiceDetailsList"] = value;
        }

        public SalesInvoiceReturnController(IApiServiceSAL apiServiceSAL, IApiInventoryService apiInventoryService, IApiGenerlLedgerService apiServiceGL)
        {
            _apiServiceSAL = apiServiceSAL;
            _apiInventoryService = apiInventoryService;
            _apiServiceGL = apiServiceGL;
        }
        #endregion

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22106 })]
        public async Task<ActionResult> Index()
        {
            // A null Response becomes an empty list so the view always gets a list to bind.
            var salesInvoiceStatusResult = await _apiServiceSAL.GetSalesInvoiceStatus();
            ViewBag.SalesInvoiceStatus = salesInvoiceStatusResult.Response ?? new List<LookupModel>();

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22106 })]
        public async Task<ActionResult> SalesInvoiceReturn_Read([DataSourceRequest] DataSourceRequest request, SearchSalesInvoiceModel search)
        {
            // Copies the grid's paging, sorting and filtering into the search model before the
            // service call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var webApiResponse = await _apiServiceSAL.GetSalesInvoiceReturn_Read(search);
            return Json(ConvertPagingResultToDataSourceResult(webApiResponse.Response), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EncryptUrl(int? id)
        {
            // A missing id is encrypted as "0", which Save later treats as a new record.
            // URL-encoding keeps the encrypted text intact as a query-string value.
            var encrypted = System.Web.HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));
            // Points to the GET Save action, which reads the value back from strId.
            var url = Url.Action("Save", "SalesInvoiceReturn", new { Area = "SAL" }) + "?strId=" + encrypted;

            return Json(new { url }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22107, 22108 })]
        public async Task<ActionResult> Save(string strId)
        {
            // A new return starts with serial 1. When an id is given, the loaded record replaces
            // this model.
            var model = new SalesInvoiceReturnModel() { SalesInvoiceReturnSerial = 1 };
            try
            {
                int? intId = 0;
                if ((!string.IsNullOrEmpty(strId)))
                {
                    intId = GetDecryptedParam(strId);
                }

                // Zero, whether from a missing strId or a decrypted "0", becomes null so that no
                // existing return is loaded below.
                intId = intId == 0 ? null : intId;

                // The store, cost center, item card and item unit lists are put in ViewBag for the
                // form's lookups. They are awaited one after another.
                var storeResult = await _apiInventoryService.GetStore();
                ViewBag.StoreList = storeResult.Response;

                var costCenterChartResult = await _apiServiceGL.GetCostCenterChart();
                ViewBag.CostCenterChartList = costCenterChartResult.Response;

                var itemCardlistResult = await _apiInventoryService.GetItemCardListSearch(new ItemCardSearch());
                ViewBag.ItemCardList = itemCardlistResult.Response;

                var itemUnitlistResult = await _apiInventoryService.GetItemUnit();
                ViewBag.ItemUnitList = itemUnitlistResult.Response;

                GetClientDateTime(DateTime.UtcNow);

                if (intId != null)
                {
                    // Get sales invoice return by id
                    var salesInvoiceReturnResult = await _apiServiceSAL.GetSalesInvoiceReturn(intId);
                    if (!(salesInvoiceReturnResult.IsSucceded))
                    {
                        // A failed load answers with JSON instead of the view, so the caller must
                        // be ready for either kind of reply.
                        return Json(new { IsSucceded = false, Message = salesInvoiceReturnResult.Message });
                    }

                    model = salesInvoiceReturnResult.Response;
                }

            }
            catch (Exception)
            {
                throw;
            }

            // Ajax callers get the form without the layout, for example to place it in a popup.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22107
                                                            , 22108
                                                            , 22110 })]
        public async Task<ActionResult> Save(SalesInvoiceReturnModel model)
        {
            try
            {
                // A set return code means an existing record, so it is edited. Otherwise a new one
                // is added.
                if (model.SalesInvoiceReturnCode != null)
                {
                    var webApiResponse = await _apiServiceSAL.EditSalesInvoiceReturn(model, model.SalesInvoiceReturnCode);
                    return (webApiResponse.IsSucceded) ? Json(new { IsSucceded = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) 
                                               : Json(new { IsSucceded = false, Message = webApiResponse.Message });
                }

                var response = await _apiServiceSAL.AddSalesInvoiceReturn(model);
                return (response.IsSucceded) ? Json(new { IsSucceded = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                                             : Json(new { IsSucceded = false, Message = response.Message });
            }
            catch (Exception ex)
            {
                // The exception is logged and the code falls through to the general error reply
                // below.
                WriteLog(ex.ToString(), LogCategory.Exception, "Save Sales Invoice Return Error");
            }

            return Json(new { IsSucceded = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22109 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiServiceSAL.RemoveSalesInvoiceReturn(id);

                // Failures go through ResponseFailedMessage with the sales resource type and the
                // service's status code.
                return result.IsSucceded ? Json(new { IsSucceded = true, Message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : 
                                           this.ResponseFailedMessage<SaleRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, "Delete Sales Invoice Return Error");
            }

            return Json(new { IsSucceded = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpGet]
        public async Task<ActionResult> GetSalesInvoiceForReturn(int id)
        {
            var result = await _apiServiceSAL.GetSalesInvoiceForReturn(id);
            if (!result.IsSucceded)
            {
                // On failure the stored detail list is left untouched, so the detail grid keeps
                // showing the rows from the previous load.
                return PartialView("_SalesInvoiceView", new SalesInvoiceReturnModel());
            }

            // Replaces the stored detail list with the invoice's rows. Details with serials 1 and
            // 2 become keys 1 and 2. ToDictionary throws if two details share a serial.
            SalesInvoiceDetailsList = result.Response.SalesInvoiceReturnDetails.ToDictionary(p => p.Serial, p => p);

            return PartialView("_SalesInvoiceView", result.IsSucceded ? result.Response : new SalesInvoiceReturnModel());
        }

        public async Task<ActionResult> GetSalesInvoiceReturn(int id)
        {
            var result = await _apiServiceSAL.GetSalesInvoiceReturn(id);
            if (!result.IsSucceded)
            {
                return PartialView("_SalesInvoiceView", new SalesInvoiceReturnModel());
            }

            // Stores the rows the same way as GetSalesInvoiceForReturn, but takes them from a
            // saved return rather than from the source invoice.
            SalesInvoiceDetailsList = result.Response.SalesInvoiceReturnDetails.ToDictionary(p => p.Serial, p => p);

            return PartialView("_SalesInvoiceView", result.IsSucceded ? result.Response : new SalesInvoiceReturnModel());
        }

        public ActionResult SalesInvoiceReturnDetail_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (SalesInvoiceDetailsList.Count == 0)
            {
                Json(new List<SalesInvoiceReturnDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Each access to the property reads TempData again. The stored rows are then paged,
            // sorted and filtered in memory by Kendo's ToDataSourceResult.
            return Json(SalesInvoiceDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Tax is (unitPrice − unitDiscountValue) × qty × TaxRate × EffectOnPurchasingInvoice, and
        /// a null tax type gives 0. For example, price 100, discount 10, qty 2, rate 0.14 and
        /// effect 1 give 90 × 2 × 0.14 = 25.2.
        /// </summary>
        private decimal CalcuateTax(decimal unitPrice, decimal qty, decimal unitDiscountValue, TaxesTypeModel taxesType)
        {
            return (unitPrice - unitDiscountValue) * qty * (taxesType != null ? (decimal)(taxesType.TaxRate * taxesType.EffectOnPurchasingInvoice) : 0);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22107, 22108, 22110 })]
        public async Task<ActionResult> ChangeInvoiceReturnStatus(int id)
        {
            // Only the return code is set on the model. The status change itself is decided by the
            // service.
            var result = await _apiServiceSAL.ChangeInvoiceReturnStatus(new SalesInvoiceReturnModel() { SalesInvoiceReturnCode = id });
            if (!result.IsSucceded)
            {
                return Json(new { IsSucceded = false, Message = result.Message });
            }
            return Json(new { result.IsSucceded, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22107, 22108, 22110 })]
        public async Task<ActionResult> SaveInvoiceReturnJournalHeader(int id)
        {
            // The journal header for the return is saved by the service, which receives only the
            // return code.
            var result = await _apiServiceSAL.SaveInvoiceReturnJournalHeader(new SalesInvoiceReturnModel() { SalesInvoiceReturnCode = id });
            if (!result.IsSucceded)
            {
                return Json(new { IsSucceded = false, Message = result.Message });
            }
            return Json(new { result.IsSucceded, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22107, 22108, 22110 })]
        public async Task<ActionResult> CancelInvoiceReturnJournalHeader(int id)
        {
            // Cancels the return's journal header through the service, again sending only the
            // return code.
            var result = await _apiServiceSAL.CancelInvoiceReturnJournalHeader(new SalesInvoiceReturnModel() { SalesInvoiceReturnCode = id });
            if (!result.IsSucceded)
            {
                return Json(new { IsSucceded = false, Message = result.Message });
            }
            return Json(new { result.IsSucceded, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }

        public async Task<ActionResult> GetCustomerUnPaidInvoiceReturns_Read([DataSourceRequest] DataSourceRequest request, int cashTransactionCode)
        {
            // A failed service call shows an empty grid rather than an error message.
            var result = await _apiServiceSAL.GetCustomerUnPaidInvoiceReturns(cashTransactionCode);
            if (!result.IsSucceded)
            {
                return Json(new List<CashTransactionInvoiceReturnModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
