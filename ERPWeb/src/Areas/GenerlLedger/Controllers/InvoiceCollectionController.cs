/*
 * Serves the invoice collection screens of the general ledger area: a Kendo grid of paged search
 * results, a form that adds a batch of records, an edit form for one record, and deletion. Each
 * action hands its data to the injected ledger API service and turns the service's result into a
 * view or into a JSON BoolStringRes for the client script. EncryptUrl redirects to the GET
 * SaveRow, which loads one record and renders it as a partial view for AJAX calls or as a full
 * page otherwise. Write actions log any exception and answer with a general error message instead
 * of rethrowing.
 */
using BLL.Base;
using BLL.Logging;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.PUR;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class InvoiceCollectionController : BaseController
    {
        /// <summary>
        /// Set once in the constructor; every service call in this controller goes through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiServiceGL;

        public InvoiceCollectionController(IApiGenerlLedgerService apiServiceGL)
        {
            _apiServiceGL = apiServiceGL;
        }
        #region Grid
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23217 })]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23217 })]
        public async Task<ActionResult> CashTransactionInvoiceReturn_Read([DataSourceRequest] DataSourceRequest request, SearchCashTransactionInvoiceReturnModel search)
        {
            // The Kendo grid request is converted into the paging request the service expects and
            // travels inside the search model, so one call both filters and pages.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiServiceGL.SearchInvoiceCollectionPaged(search);
            // The original Kendo request is passed back so the paged result is shaped into the
            // DataSourceResult the grid reads; AllowGet lets this JSON be returned to a GET
            // request.
            return Json(ConvertPagingResultToDataSourceResult(result.Response, request), JsonRequestBehavior.AllowGet);
        }
        #endregion
        public ActionResult EncryptUrl(int? id)
        {
            // A null id becomes 0 before encryption, e.g. EncryptUrl(null) encrypts the text "0".
            var result = EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString());
            // URL-encoding keeps the characters of the encrypted text intact when it travels as a
            // query value.
            result = System.Web.HttpUtility.UrlEncode(result);
            var encryptUrl = Url.Action("SaveRow", "InvoiceCollection", new { area = "GenerlLedger" })+"?id=" + result;
            // The encoded value arrives at the GET SaveRow as its id parameter.
            return RedirectToAction("SaveRow", new { id = result });
        }
        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23218, 23219 })]
        public ActionResult Save()
        {
           // The add form starts from an empty model; its records are posted back as a list to the
           // POST Save.
           CashTransactionInvoiceReturnModel model = new CashTransactionInvoiceReturnModel();

            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23218, 23221 })]
        public async Task<ActionResult> Save(List<CashTransactionInvoiceReturnModel> model)
        {
            try
            {
                // Add
                var result = await _apiServiceGL.AddInvoiceCollection(model);
                // On failure the service's own message is shown; on success a fixed localized save
                // message.
                return result.IsSucceded ?
                       Json(new BoolStringRes(true, ValidationMessageRes.SaveSuccess)) :
                       Json(new BoolStringRes(false, result.Message));
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Add Invoice Collection Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        #region SaveRow
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23219 })]
        public async Task<ActionResult> SaveRow(string id)
        {
            try
            {
                // Convert.ToInt32 returns 0 for a null string; text that is not an integer throws
                // and is answered by the catch block with the general error.
                int? invoceId = Convert.ToInt32(id);
                // 0 means no record, so the service is called with null.
                invoceId = invoceId == 0 ? null : invoceId;
                var model = await _apiServiceGL.GetInvoiceCollection(invoceId);
                if (!model.IsSucceded)
                {
                    // A failed lookup answers with JSON carrying the service message; AllowGet is
                    // needed because this is a GET action.
                    return Json(new BoolStringRes(false, model.Message), JsonRequestBehavior.AllowGet);
                }

                // AJAX callers get only the partial markup; direct navigation gets the full page.
                if (Request.IsAjaxRequest())
                {
                    return PartialView(model.Response);
                }

                return View(model.Response);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Get Invoice Collection Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError), JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23219, 23221 })]
        public async Task<ActionResult> SaveRow(CashTransactionInvoiceReturnModel model)
        {
            // The posted model's own CashTransactionInvoiceReturnCode is sent as the key of the
            // record to edit.
            try
            {
                // Edit
                var result = await _apiServiceGL.EditInvoiceCollection(model, model.CashTransactionInvoiceReturnCode);
                return result.IsSucceded ?
                       Json(new BoolStringRes(true, ValidationMessageRes.SaveSuccess)) :
                       Json(new BoolStringRes(false, result.Message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Edit Invoice Collection Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23220 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiServiceGL.RemoveInvoiceCollection(id);
                // A failed delete goes through ResponseFailedMessage with the service's status
                // code rather than a plain BoolStringRes.
                return result.IsSucceded ?
                   Json(new BoolStringRes(true, ValidationMessageRes.DeleteSuccess)) :
                     ResponseFailedMessage<PurchaseRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Invoice Collection Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }

    }
}
