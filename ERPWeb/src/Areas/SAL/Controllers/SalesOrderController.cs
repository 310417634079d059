/*
 * Serves the sales-order screens: the list page, the Kendo grid data, the edit form, save and
 * delete, and JSON lookups used by other screens. Most actions forward to the SAL, inventory,
 * purchasing or general-ledger API services injected through the constructor. They turn a failed
 * response into ResponseFailedMessage and a good one into JSON or a view. Editing runs in three
 * steps: EncryptUrl builds a link carrying an encrypted id, the GET Save decrypts it and loads the
 * order, and the POST Save chooses between add and edit. The detail lines of a loaded order are
 * kept in TempData, so later requests in the session can read them.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Microsoft.IdentityModel.Tokens;
using Models.ERP.Common;
using Models.ERP.INV;
using Models.ERP.PUR;
using Models.ERP.SAL;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class SalesOrderController : BaseController
    {
        /// <summary>
        /// Holds the detail lines of the loaded order, keyed by line number and stored in TempData.
        /// Peek reads the entry without marking it for removal, so it stays available to further
        /// requests. When nothing is stored, a new empty dictionary is returned but not saved, so
        /// changes to it are kept only if it is assigned back through the setter.
        /// </summary>
        private Dictionary<int, SalesOrderDetailModel> SalesOrderDetailsList
        {
            get { return (Dictionary<int, SalesOrderDetailModel>)(TempData.Peek("SalesOrderDetailsList") ?? new Dictionary<int, SalesOrderDetailModel>()); }
            set { TempData["SalesOrderDetailsList"] = value; }
        }

        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiInventoryService _apiInventoryService;
        private readonly IApiServicePUR _apiServicePUR;
        private readonly Areas.GenerlLedger.IServices.IApiGenerlLedgerService _apiGenerlLedgerService;

        public SalesOrderController(IApiServiceSAL apiServiceSAL, IApiInventoryService apiInventoryService,
            IApiServicePUR apiServicePUR, Areas.GenerlLedger.IServices.IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiServiceSAL = apiServiceSAL;
            _apiInventoryService = apiInventoryService;
            _apiServicePUR = apiServicePUR;
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22087 })]
        public async Task<ActionResult> Index()
        {
            // Customers fall back to an empty list, so the view always gets a list; payment terms
            // are passed on exactly as the service returns them.
            var customersResponse = await _apiGenerlLedgerService.GetCustomersList();
            ViewBag.Customer = customersResponse.Response ?? new List<PersonModel>();
            var paymentTermListresponse = await _apiServicePUR.GetPaymentTermList();
            ViewBag.PaymentTermList = paymentTermListresponse.Response;
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22087 })]
        public async Task<ActionResult> SalesOrder_Read([DataSourceRequest] DataSourceRequest request, Models.ERP.SAL.SearchSalesOrderModel search)
        {
            // The Kendo grid's paging, sorting and filtering request replaces any PagingRequest
            // the bound search model carried. The paged result is converted back into the Kendo
            // format on return.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiServiceSAL.GetSalesOrder_Read(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EncryptUrl(int? id)
        {
            // A null id is encrypted as "0". The encrypted text is URL-encoded so it can be sent
            // as a query-string value to the GET Save action, which decrypts it.
            var encryptedUrlParam = System.Web.HttpUtility.UrlEncode(BLL.Base.EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));
            var url = Url.Action("Save", "SalesOrder", new { area = "SAL" }) + "?id=" + encryptedUrlParam;//Encrypt id
            return Json(new { url = url }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22088, 22089 })]
        public async Task<ActionResult> Save(string id)
        {
            var model = new SalesOrderModel();
            try
            {
                int? intId = 0;
                if (!String.IsNullOrEmpty(id))
                    intId = GetDecryptedParam(id);

                // An empty id, or one that decrypts to 0, becomes null, which means a new order:
                // no order is fetched and the blank model is shown. For example, the link from
                // EncryptUrl(null) carries "0" and opens an empty form.
                intId = intId == 0 ? null : intId;

                // Item cards, from an unfiltered search, and item units are loaded whether the
                // order is new or existing.
                var itemCardResponse = await _apiInventoryService.GetItemCardListSearch(new Models.ERP.INV.ItemCardSearch());
                ViewBag.ItemCardList = itemCardResponse.Response;
                var itemUnitResponse = await _apiInventoryService.GetItemUnit();
                ViewBag.ItemUnitList = itemUnitResponse.Response;
                if (intId != null)
                {
                    var response = await _apiServiceSAL.GetSalesOrder(intId);
                    if (!response.IsSucceded)
                        return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);
                    model = response.Response;
                    var index = 1;
                    var tempSalesOrderDetailsList = new Dictionary<int, SalesOrderDetailModel>();
                    // Lines are numbered 1, 2, 3… in the order the service returns them.
                    // Starting from an empty dictionary replaces detail lines left in TempData
                    // from an earlier load.
                    model.SalesOrderDetails.ForEach(p => { tempSalesOrderDetailsList.Add(index++, p); });
                    SalesOrderDetailsList = tempSalesOrderDetailsList;
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Ajax callers get the partial view to embed in the page; direct navigation gets the
            // full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22088, 22089, 22091 })]
        public async Task<ActionResult> Save(SalesOrderModel model)
        {
            // Invalid posted data is sent back with the model errors before any service call is
            // made.
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = this.GetModelError() });

            try
            {

                // A non-null SalesOrderCode marks an existing order and selects the edit call with
                // that code; null selects add.
                if (model.SalesOrderCode != null)
                {
                    var response = await _apiServiceSAL.EditSalesOrder(model, model.SalesOrderCode);
                    if (response.IsSucceded)
                        return Json(new { Status = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiServiceSAL.AddSalesOrder(model);
                    if (response.IsSucceded)
                        return Json(new { Status = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the generic error below, so
                // the client still gets the Status/Message JSON shape.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.View_Model, "Save Sales Order Error");
            }
            return Json(new { Status = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22090 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service's own failure message and status code are passed on. An exception is
                // logged and answered with the generic error, as in Save.
                var response = await _apiServiceSAL.RemoveSalesOrder(id);
                if (response.IsSucceded)
                    return Json(new { Status = true, Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.View_Model, "Delete Sales Order Error");
            }
            return Json(new { Status = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetSalesOrderList(int customerCode)
        {
            var response = await _apiServiceSAL.GetSalesOrderList(customerCode);

            if (!response.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> GetSalesOrderWithoutInvoices(int salesOrderCode = 0)
        {
            // Unlike the other actions, a failed call here returns a plain Status/Message JSON
            // object instead of ResponseFailedMessage. The default code 0 is passed to the service
            // unchanged.
            var response = await _apiServiceSAL.GetSalesOrderWithoutInvoices(salesOrderCode);
            if (!response.IsSucceded)
                return Json(new { Status = false, Message = response.Message }, JsonRequestBehavior.AllowGet);

            // FillTitles runs on each returned order before serialization, so the JSON carries
            // whatever it sets.
            response.Response.ForEach(p =>
            {
                p.FillTitles();
            });

            return Json(response.Response, JsonRequestBehavior.AllowGet);

        }
    }
}
