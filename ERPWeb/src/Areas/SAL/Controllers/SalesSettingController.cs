/*
 * Shows and saves the sales settings through the SAL API service. Index fetches the current
 * settings and renders them as a full view, or as a partial view for Ajax requests, and the posted
 * form goes to Save. Both actions report a failed service response through ResponseFailedMessage.
 */
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR;
using Microsoft.IdentityModel.Tokens;
using Models.ERP.INV;
using Models.ERP.PUR;
using Models.ERP.SAL;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class SalesSettingController : BaseController
    {
        private readonly IApiServiceSAL _apiServiceSAL;

        public SalesSettingController(IApiServiceSAL apiSALServiceSAL)
        {
            _apiServiceSAL = apiSALServiceSAL;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22094 })]
        public async Task<ActionResult> Index()
        {
            var saleSettingResponse = await _apiServiceSAL.GetSalesSetting();
            // If the settings cannot be loaded, no view is rendered; the failure message and
            // status code are returned instead.
            if (!saleSettingResponse.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(saleSettingResponse.Message, saleSettingResponse.StatusCode);
            var model = saleSettingResponse.Response;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22095 })]
        public async Task<ActionResult> Save(SalesSettingModel model)
        {
            // Invalid input is rejected with the model errors before the service is called.
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = this.GetModelError() });

            try
            {
                var response = await _apiServiceSAL.SaveSalesSetting(model);
                if (response.IsSucceded)
                    return Json(new { Status = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<Models.ERP.Resources.SAL.SaleRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception is logged and answered with the generic error JSON below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.View_Model, "Save Sales Setting Error");
            }
            return Json(new { Status = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
