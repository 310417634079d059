/*
 * Handles the invoice payment screen. A Kendo grid reads paged results, new payments are saved as
 * a list, and single payments are loaded, edited or deleted by code through the injected ledger
 * service. Grid requests are converted into the service's paging request, and the paged result is
 * converted back into a grid result. EncryptUrl turns a numeric code into an encrypted,
 * URL-encoded route value and redirects to the GET SaveRow action. Write actions answer with JSON
 * carrying Success and Message, and a caught exception is logged and answered with the general
 * error message.
 */
using BLL.Base;
using Models.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.ERP.GL;
using Models.ERP.Resources.PUR;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    /// <summary>
    ///  لشاشة دفعة قبض من فاتورة مبيعات او دفعة صرف من فاتورة مشتريات XEBSVR011 هذا الكنترولر هو الخاص
    /// </summary>
    public class InvoicePaymentController : BaseController
    {
        #region Fields

        private readonly IApiGenerlLedgerService _apiServiceGL;

        #endregion Fields

        #region Constructors

        public InvoicePaymentController(IApiGenerlLedgerService apiServiceGL)
        {
            _apiServiceGL = apiServiceGL;
        }

        #endregion Constructors

        #region Screen Form

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23223 })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion Screen Form

        #region Data Source

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23223 })]
        public async Task<ActionResult> CashTransactionInvoiceReturn_Read
           ([DataSourceRequest] DataSourceRequest request, SearchCashTransactionInvoiceReturnModel search)
        {
            // The grid's paging and sort settings are copied into the search model, because the
            // search object is the only argument the service receives.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = await _apiServiceGL.SearchInvoicePaymentPaged(search);
            // The paged result is mapped back against the same grid request into the form the
            // Kendo grid reads.
            return Json(ConvertPagingResultToDataSourceResult(model.Response, request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EncryptUrl(int? id)
        {
            // A null id becomes 0 and then the string "0"; the encrypted text is URL-encoded so it
            // can travel as a route value in the redirect.
            var temp = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(id.GetValueOrDefault().ToString()));

            return RedirectToAction("SaveRow", new { id = temp });
        }

        #endregion Data Source

        #region Functions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23224, 23225 })]
        public ActionResult Save()
        {
            var model = new CashTransactionInvoiceReturnModel();
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23224, 23227 })]
        public async Task<ActionResult> Save(List<CashTransactionInvoiceReturnModel> model)
        {
            try
            {
                // The whole list is sent in one service call; both success and failure are
                // reported as JSON with Success and Message.
                var response = await _apiServiceGL.AddInvoicePayment(model);

                return response.IsSucceded
                    ? Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : Json(new { Success = false, Message = response.Message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Add Invoice Payment Error", false);
            }

            // Reached only when an exception was caught, since every other path returns inside the
            // try.
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23225 })]
        public async Task<ActionResult> SaveRow(string id)
        {
            try
            {
                // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text; a
                // throw lands in the catch block and yields the general error.
                var code = Convert.ToInt32(id);
                int? CA = code;
                // A code of 0 is passed to the service as null rather than 0.
                if (CA == 0)
                {
                    CA = null;
                }
                var response = await _apiServiceGL.GetInvoicePayment(CA);
                // A failed lookup answers with the service message as JSON; AllowGet is needed
                // because this is a GET action.
                if (!response.IsSucceded) { return Json(new { Success = false, Message = response.Message }, JsonRequestBehavior.AllowGet); }

                var model = response.Response;
                // Ajax callers get only the partial view, while a normal request gets the full
                // view, both built from the same model.
                if (Request.IsAjaxRequest()) { return PartialView(model); }
                return View(model);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Get Invoice Payment Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23225, 23227 })]
        public async Task<ActionResult> SaveRow(CashTransactionInvoiceReturnModel model)
        {
            try
            {
                // The key for the edit is taken from the posted model itself, not from the route.
                var response = await _apiServiceGL.EditInvoicePayment(model, model.CashTransactionInvoiceReturnCode);

                return response.IsSucceded
                    ? Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : Json(new { Success = false, Message = response.Message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Edit Invoice Payment Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23226 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiServiceGL.RemoveInvoicePayment(id);

                // Failure goes through ResponseFailedMessage with the purchase resource type and
                // the service's status code, unlike the plain JSON used on success.
                return response.IsSucceded
                    ? Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Delete Invoice Payment Error", false);
            }

            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #endregion Functions
    }
}
