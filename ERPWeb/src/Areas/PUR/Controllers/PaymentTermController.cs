/*
 * Maintains payment terms: a paged grid read, add and edit through a GET/POST pair of Save
 * actions, delete, a check for another default term, and an unpaged list. The GET Save either
 * loads an existing term or starts a blank one. It renders the term as a partial for AJAX requests
 * and as a full view otherwise. The POST Save chooses between edit and add by whether
 * PaymentTermCode is set. Every action goes through the injected PUR API service. In the write
 * actions, exceptions are logged and answered with a general error message.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.PUR;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class PaymentTermController : BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public PaymentTermController(IApiServicePUR apiServicePUR)
        {
            _apiServicePUR = apiServicePUR;
        }

        // GET: PUR/PaymentTerm

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.View_Payment_Term })]
        public ActionResult Index()
        {
            return View();
        }

        #region Payment Term

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.View_Payment_Term })]
        public async Task<ActionResult> PaymentTerm_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sort and filter state is copied into the search model, so the
            // service returns a single page. ConvertPagingResultToDataSourceResult then maps that
            // page back into the grid's format.
            search.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);

            var resultList = await _apiServicePUR.GetPaymentTerm_Read(search);

            if (!resultList.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(resultList.Message, resultList.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(resultList.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.Add_Payment_Term, (int)SecurityPrivilegeIdentifier.Edit_Payment_Term })]
        public async Task<ActionResult> Save(int? id)
        {
            Models.ERP.PUR.PaymentTermModel paymentTermModel;
            // A null id means a new, empty model. A given id loads the stored term, and a failed
            // load ends the request with an error reply.
            if (id != null)
            {
                var result = await _apiServicePUR.GetPaymentTerm(id);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(result.Message, result.StatusCode);
                paymentTermModel = result.Response;

            }
            else
            {
                paymentTermModel = new();

            }
            // AJAX callers receive the form as a partial without layout; plain navigation gets the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(paymentTermModel);
            }
            return View(paymentTermModel);

        }
        /// <summary>
        /// Unlike the GET form, the POST also lists the ViewEdit privilege alongside the add and
        /// edit privileges.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.Add_Payment_Term, (int)SecurityPrivilegeIdentifier.Edit_Payment_Term, (int)SecurityPrivilegeIdentifier.ViewEdit_Payment_Term })]
        public async Task<ActionResult> Save(PaymentTermModel model)
        {
            // Validation errors go back as JSON with Succeeded false before any service call is
            // made.
            if (!ModelState.IsValid)
            {
                return Json(new { Succeeded = false, Message = this.GetModelError() });
            }
            try
            {
                // A set PaymentTermCode marks an existing term. For example, code 5 is sent to
                // EditPaymentTerm with 5 as its key, while a null code sends the model to
                // AddPaymentTerm.
                if (model.PaymentTermCode != null)
                {
                    var editResult = await _apiServicePUR.EditPaymentTerm(model, model.PaymentTermCode);
                    return editResult.IsSucceded ? Json(new { Succeeded = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(editResult.Message, editResult.StatusCode);
                }

                var addResult = await _apiServicePUR.AddPaymentTerm(model);
                return addResult.IsSucceded ? Json(new { Succeeded = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(addResult.Message, addResult.StatusCode);


            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Payment Term Error", false);
            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIdentifier.Delete_Payment_Term })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiServicePUR.RemovePaymentTerm(id);
                return result.IsSucceded ? Json(new { Succeeded = true, Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Payment Term Error", false);
            }

            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public async Task<ActionResult> CheckExisteddefaultPaymentTerm(int? paymentTermCode)
        {
            try
            {
                // The code may be null. Only Response is read: true means another default term
                // exists, and the service's message is returned with Succeeded true so the client
                // can show it. Otherwise the reply carries Succeeded false and an empty message.
                var resultObject = await _apiServicePUR.PaymentTermCheckIfThereIsOtherDefaultItem(paymentTermCode);
                if (resultObject.Response)
                {
                    return Json(new { Succeeded = true, Message = resultObject.Message });
                }
                return Json(new { Succeeded = false, Message = string.Empty });
            }
            catch (Exception ex)
            {
                // An exception returns Succeeded false with the general error text, which differs
                // from the empty message of the no-conflict case.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Check Existed default Payment Term Error", false);
            }
            return Json(new { Succeeded = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
            

        }

        #endregion



        public async Task<ActionResult> GetPaymentTermList()
        {

            // Returns every term at once, without the paging used by PaymentTerm_Read.
            var requestPaymentTerm = await _apiServicePUR.GetPaymentTermList();


            if (!requestPaymentTerm.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.PUR.PurchaseRes>(requestPaymentTerm.Message, requestPaymentTerm.StatusCode);

            return Json(requestPaymentTerm.Response, JsonRequestBehavior.AllowGet);

        }
    }
}
