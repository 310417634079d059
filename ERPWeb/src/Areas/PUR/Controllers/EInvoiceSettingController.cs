/*
 * Shows and saves the purchasing e-invoice setting through the PUR API service. Index fetches the
 * current setting and renders it as a partial view for AJAX requests or as a full view otherwise.
 * Save posts the edited model back and answers with a JSON object carrying isSuccess and a
 * message. Both actions pass API failures to ResponseFailedMessage with the PurchaseRes resources,
 * and each action needs its own privilege.
 */
using Models.ERP.PUR;
using Models.ERP.Resources.PUR;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Models.Base.Resources;
using ERPWeb.Areas.PUR.IServices;
using BLL.Base;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class EInvoiceSettingController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public EInvoiceSettingController(IApiServicePUR apiPURServicePUR)
        {
            _apiServicePUR = apiPURServicePUR;
        }
        #region EInvoice Setting

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22058 })]
        public async Task<ActionResult> Index()
        {
            // Exceptions from this call are not caught here, unlike in Save.
            var response = await _apiServicePUR.GetEInvoiceSetting();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }

            if (Request.IsAjaxRequest())
                return PartialView(response.Response);

            return View(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22059 })]
        public async Task<ActionResult> Save(EInvoiceSettingModel model)
        {
            // Invalid input is rejected before any API call, with the model errors as the message.
            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, messsage = GetModelError() });
            try
            {
                var response = await _apiServicePUR.SaveEInvoiceSetting(model);

                return response.IsSucceded
                    ? Json(new { isSuccess = true, messsage = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is only logged; control then falls through to the general error
                // reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save EInvoice Setting Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }

        #endregion
    }
}
