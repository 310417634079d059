/*
 * Lets a user review a purchase order and record a signature status on it through the PUR API
 * service. Index renders a page with no model. The GET Save loads the order by id and renders it
 * as a partial or full view. The POST Save stamps the current user and time on the posted
 * signature model before sending it. Failures in both Save actions come back as a JSON object with
 * isSuccess false and the API message, not through ResponseFailedMessage.
 */
using Models.ERP.PUR;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.PUR.IServices;
using BLL.Base;
using Models.Base.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class PurchaseOrderSignatureController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public PurchaseOrderSignatureController(IApiServicePUR apiServicePUR)
        {
            _apiServicePUR = apiServicePUR;
        }
        #region PurchaseOrderSignature

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22017 })]
        public ActionResult Index()
        {
            return View();
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22018, 22020 })]
        public async Task<ActionResult> Save(int id)
        {
            var response = await _apiServicePUR.GetPurchasesOrder(id);
            if (!response.IsSucceded)
            {
                return Json(new { isSuccess = false, messsage = response.Message });
            }

            if (Request.IsAjaxRequest())
                return PartialView(response.Response);
            return View(response.Response);
        }

        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22019 })]
        public async Task<ActionResult> Save(PurchaseOrderSignatureModel model)
        {
            // Model validation errors are returned before the model is stamped or sent.
            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, messsage = GetModelError() });

            try
            {
                // StatusBy and StatusDate are always set here, from the signed-in user and from
                // the current UTC time passed through GetClientDateTime, so any values the client
                // posts for them are overwritten.
                model.StatusBy = CurrentUser.UserCode;
                model.StatusDate = GetClientDateTime(DateTime.UtcNow);
                var response = await _apiServicePUR.SavePurchasesOrderSignature(model);

                return response.IsSucceded
                    ? Json(new { isSuccess = true, messsage = ValidationMessageRes.SaveSuccess })
                    : Json(new { isSuccess = false, messsage = response.Message });
            }
            catch (Exception ex)
            {
                // The exception is only logged; the method then returns the general error JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Purchases Order Signature Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }

        #endregion
    }
}
