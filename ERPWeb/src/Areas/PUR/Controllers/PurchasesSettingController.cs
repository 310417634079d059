/*
 * Shows and saves the purchasing settings record through the PUR API service. Index fetches the
 * current settings and renders them as a partial view for AJAX requests or as a full view
 * otherwise. Save posts the edited model back and answers with a JSON object carrying isSuccess
 * and a message. API failures in both actions go through ResponseFailedMessage with the
 * PurchaseRes resources.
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
    public class PurchasesSettingController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public PurchasesSettingController(IApiServicePUR apiPURServicePUR)
        {
            _apiServicePUR = apiPURServicePUR;
        }
        #region Purchases Setting

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22039 })]
        public async Task<ActionResult> Index()
        {
            var response = await _apiServicePUR.GetPurchasesSetting();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }

            if (Request.IsAjaxRequest())
                return PartialView(response.Response);

            return View(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22040 })]
        public async Task<ActionResult> Save(PurchasesSettingModel model)
        {
            // Model validation errors are returned before the API is called.
            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, messsage = GetModelError() });
            try
            {
                var response = await _apiServicePUR.SavePurchasesSetting(model);

                return response.IsSucceded
                    ? Json(new { isSuccess = true, messsage = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Any exception from the API call is logged, and the action then returns the
                // general error reply instead of rethrowing.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Purchases Setting Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }

        #endregion
    }
}
