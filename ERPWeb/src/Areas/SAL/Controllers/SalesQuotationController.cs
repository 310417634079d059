/*
 * Serves the sales quotation screens: the list grid, the add and edit form, delete, status change
 * and lookups by customer, all by calling the sales, inventory, purchasing and general ledger API
 * services. Quotation detail lines being edited are kept between requests in TempData as a
 * dictionary keyed by line number. Opening the edit form clears that dictionary and fills it with
 * the loaded quotation's lines. The add, remove, clear and direct-read detail actions then work on
 * that dictionary. The header save posts the whole model to the API.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.ERP.Resources.SAL;
using Models.ERP.SAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.SAL.IServices;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.INV;
using Models.ERP.PUR;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.SAL.Controllers
{
    /// <summary>
    /// Each action requires its listed security privilege IDs. API failures are passed to
    /// ResponseFailedMessage with SaleRes as the resource type for messages.
    /// </summary>
    public class SalesQuotationController : BaseController
    {
        #region Private Members

        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiInventoryService _apiInventoryService;
        private readonly IApiServicePUR _apiServicePUR;
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;
        #endregion

        #region Constructor
        /// <summary>
        /// All four services are required by the actions; none is checked for null here.
        /// </summary>
        public SalesQuotationController(
            IApiServiceSAL apiServiceSAL,
            IApiInventoryService apiInventoryService,
            IApiServicePUR apiServicePUR,
            IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiServiceSAL = apiServiceSAL;
            _apiInventoryService = apiInventoryService;
            _apiServicePUR = apiServicePUR;
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        #endregion

        #region TempData & Session

        /// <summary>
        /// Peek reads the value without marking it for removal, so the lines survive across the
        /// several AJAX calls of one editing session. When nothing is stored, a new empty
        /// dictionary is returned. Keys are line numbers starting at 1.
        /// </summary>
        private Dictionary<int, SalesQuotationDetailModel> SalesQuotationDetailsList
        {
            get { return (Dictionary<int, SalesQuotationDetailModel>)TempData.Peek("SalesQuotationDetailsList") ?? new Dictionary<int, SalesQuotationDetailModel>(); }
            set { TempData["SalesQuotationDetailsList"] = value; }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Storing null makes the next read of SalesQuotationDetailsList return an empty
        /// dictionary.
        /// </summary>
        private void ClearTempData()
        {
            SalesQuotationDetailsList = null;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Loads the status, customer, payment term and price list lookups for the index view.
        /// Statuses and customers fall back to empty lists when the API returns no data; payment
        /// terms and price lists are passed on as returned.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22081 })]
        public async Task<ActionResult> Index()
        {
            // Statuses
            var salesResponse = await _apiServiceSAL.GetSalesQuotationStatus();
            ViewBag.SalesQuotationStatus = salesResponse.Response ?? new List<Models.Base.LookupModel>();

            // Customers
            var customersResponse = await _apiGenerlLedgerService.GetCustomersList();
            ViewBag.Customer = customersResponse.Response ?? new List<PersonModel>();

            // PaymentTerm
            var paymentTermResponse = await _apiServicePUR.GetPaymentTermList();
            ViewBag.PaymentTermList = paymentTermResponse.Response;

            // PriceList
            var priceListResponse = await _apiServiceSAL.GetPriceListList(true);
            ViewBag.PriceListList = priceListResponse.Response;
            return View();
        }

        /// <summary>
        /// Kendo grid read for the quotation list; the search filter comes from the grid's extra
        /// parameters.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22081 })]
        public async Task<ActionResult> SalesQuotation_Read([DataSourceRequest] DataSourceRequest request, SearchSalesQuotationModel search)
        {
            // Turns Kendo paging and sorting into the API's paging request, and turns the paged
            // result back on the way out.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiServiceSAL.GetSalesQuotation_Read(search);
            // Listing quotations also throws away any cached detail lines, so a stale editing
            // session does not carry over.
            ClearTempData();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        // Encrypt Url.
        public ActionResult EncryptUrl(int? id)
        {
            // A null id becomes "0" before encryption. The encrypted text is URL-encoded so it can
            // go in the query string that Save(string) decrypts.
            var encrypt = System.Web.HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));
            var url = Url.Action("Save", "SalesQuotation", new { area = "SAL" }) + "?id=" + encrypt;
            return Json(new { url }, JsonRequestBehavior.AllowGet);
        }
        // GET: SAL/Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22082, 22083 })]
        public async Task<ActionResult> Save(string id)
        {
            SalesQuotationModel model = new SalesQuotationModel();
            try
            {
                // An empty id and a decrypted 0 both mean a new quotation. For example,
                // EncryptUrl(null) gives an encrypted "0", which becomes null here and yields an
                // empty model.
                int? intId = 0;
                if (!string.IsNullOrEmpty(id))
                {
                    intId = GetDecryptedParam(id);
                }

                intId = (intId == 0) ? (int?)null : intId;
                // Clears the cache before seeding it, so lines from a previously opened quotation
                // never mix in.
                ClearTempData();
                // ItemCard
                var itemCardsResponse = await _apiInventoryService.GetItemCardListSearch(new ItemCardSearch());
                // Item cards and units feed the detail line dropdowns, for both new and existing
                // quotations.
                ViewBag.ItemCardList = itemCardsResponse.Response;
                var itemCardUnitsResponse = await _apiInventoryService.GetItemUnit();
                ViewBag.ItemUnitList = itemCardUnitsResponse.Response;
                if (intId.HasValue)
                {
                    var response = await _apiServiceSAL.GetSalesQuotation(intId);

                    if (!response.IsSucceded)
                    {
                        return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
                    }

                    model = response.Response;

                    int index = 1;
                    var list = SalesQuotationDetailsList;
                    model.SalesQuotationDetails.ForEach(p =>
                    {
                        list.Add(index++, p);
                    });
                    SalesQuotationDetailsList = list;
                }
                else
                {
                    model = new SalesQuotationModel();
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so lookup or decryption errors reach the global error
                // handling instead of rendering a view.
                throw;
            }

            // Do not remove this part - It's end of return function
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22082, 22083, 22085 })]
        public async Task<ActionResult> Save(SalesQuotationModel model)
        {
            // Validation errors are sent back as JSON for the client form to show.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
               

                //Edit
                if (model.SalesQuotationCode != null)
                {
                    var response = await _apiServiceSAL.EditSalesQuotation(model, model.SalesQuotationCode);

                    if (response.IsSucceded)
                    {
                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                    }

                    return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
                }
                else //Add
                {
                    var response = await _apiServiceSAL.AddSalesQuotation(model);

                    if (response.IsSucceded)
                    {

                        return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });

                    }

                    return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
                }

               
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Sales Quotation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22084 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiServiceSAL.RemoveSalesQuotation(id);

                if (response.IsSucceded)
                {
                    return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
                }

                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Sales Quotation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22082, 22083, 22085 })]
        public async Task<ActionResult> ChangeQuotationStatus(int id)
        {
            // Only the quotation code is sent; the API decides the new status.
            var response = await _apiServiceSAL.ChangeQuotationStatus(new SalesQuotationModel() { SalesQuotationCode = id });
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }

            // Reached only on success, so success is always true here.
            return Json(new { success = response.IsSucceded, message = ValidationMessageRes.SaveSuccess });
        }

        public async Task<ActionResult> GetSalesQuotationList(int customerCode, int? status)
        {
            var response = await _apiServiceSAL.GetSalesQuotationList(customerCode, status);

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<SaleRes>(response.Message, response.StatusCode);
            }

            // FillTitles runs on each item before serialization so the client receives display
            // titles.
            response.Response.ForEach(p => p.FillTitles());
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds a line to the cached detail dictionary. A line with the same item card and unit
        /// pair as an existing line is rejected.
        /// </summary>
        [HttpPost]
        public JsonResult AddSalesQuotationDetails(SalesQuotationDetailModel model)
        {
            var SalesQuotationDetail = SalesQuotationDetailsList.Where(p => p.Value.ItemCardCode == model.ItemCardCode && p.Value.ItemUnitCode == model.ItemUnitCode).Select(p => p.Value).ToList();
            if (SalesQuotationDetail.Count > 0)
            {
                return Json(new { success = false, message = SaleRes.SalesQuotationNotAllowToRepeatItemCard }, JsonRequestBehavior.AllowGet);
            }
            var list = SalesQuotationDetailsList;
            var SalesQuotationDetailsModel = new SalesQuotationDetailModel()
            {
                ItemCardCode = model.ItemCardCode,
                ItemUnitCode = model.ItemUnitCode,
                UnitPrice = model.UnitPrice,
                Quantity = model.Quantity,
                TotalPrice = model.UnitPrice * model.Quantity
            };
            if (SalesQuotationDetailsList.Count > 0)
            {
                // The new key is one more than the highest key, not the count. With keys 1 and 3
                // left after a removal, the new line gets key 4.
                list.Add(SalesQuotationDetailsList.Max(p => p.Key) + 1, SalesQuotationDetailsModel);
            }
            else
            {
                list.Add(1, SalesQuotationDetailsModel);
            }
            SalesQuotationDetailsList = list;
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess }, JsonRequestBehavior.AllowGet);
        }


        public JsonResult RemoveSalesQuotationDetail(int itemCode, int unitCode, decimal unitPrice)
        {
            // Finds the first cached line matching item, unit and unit price. When none matches,
            // FirstOrDefault gives 0. Keys start at 1, so no line is then removed, and success is
            // still returned.
            int ItemCardKeyCode = SalesQuotationDetailsList
                                     .ToList()
                                     .Where(p => p.Value.ItemCardCode == itemCode && p.Value.ItemUnitCode == unitCode && p.Value.UnitPrice == unitPrice)
                                     .Select(p => p.Key)
                                     .FirstOrDefault();

            //remove this item from temp data
            if (SalesQuotationDetailsList.ContainsKey(ItemCardKeyCode))
            {
                SalesQuotationDetailsList.Remove(ItemCardKeyCode);
            }


            return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Kendo grid read over the cached detail lines, not over the API, so it shows unsaved
        /// edits.
        /// </summary>
        public ActionResult SalesQuotationDetailsDirect_Read([DataSourceRequest]DataSourceRequest request)
        {

            //read the list from local data
            if (SalesQuotationDetailsList.Count == 0)
            {
                //nothing has been added yet
                Json(new List<SalesQuotationDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Kendo applies the request's paging, sorting and filtering to the in-memory values.
            return Json(SalesQuotationDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);


        }

        public ActionResult ClearSalesQuotationDetails()
        {
            // Empties whatever dictionary the getter returns; when nothing is stored, that is a
            // new empty one.
            SalesQuotationDetailsList.Clear();
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetSalesQuotation(int? id)
        {
            // A null id is sent as 0.
            var response = await _apiServiceSAL.GetSalesQuotation(id ?? 0);
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> SalesQuotationDetails_Read([DataSourceRequest]DataSourceRequest request, int? id)
        {
            var response = await _apiServiceSAL.GetSalesQuotation(id ?? 0);
            if (!response.IsSucceded)
            {
                // On API failure the grid gets an empty result instead of an error message.
                return Json(new List<SalesQuotationDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response.SalesQuotationDetails.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion
    }

}
