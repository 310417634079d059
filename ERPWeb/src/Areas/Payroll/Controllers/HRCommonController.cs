/*
 * Exposes the payroll area's shared lookup lists as JSON GET endpoints. Each action makes one call
 * to the payroll API service and returns its Response payload unchanged, without checking
 * IsSucceded or the status code. A failed call therefore reaches the client as whatever Response
 * the wrapper holds. Every action is cached in the browser for 60 seconds, so a user who already
 * loaded a list can keep seeing it for up to a minute after it changes. None of these actions has
 * a permission attribute.
 */
using Kendo.Mvc.UI;
using Models.Base;
using Models.Payroll.BasicData;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
namespace ERPWeb.Areas.Payroll.Controllers
{
    public class HRCommonController : BaseController
    {
        /// <summary>
        /// The sole dependency of this controller, set once in the constructor; every lookup reads
        /// through it.
        /// </summary>
        readonly IApiPayrollService _apiPayrollService;
        public HRCommonController(IApiPayrollService apiPersonlaService)
        {
            this._apiPayrollService = apiPersonlaService;
        }

        #region Lookups
        /// <summary>
        /// Each action in this region follows the same shape: await one service call, then
        /// serialize its Response with GET allowed.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAccountList()
        {
            var response = await _apiPayrollService.GetAccountList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCalculateTypeList()
        {
            var response = await _apiPayrollService.GetCalculateTypeList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The special register list is served as the service returns it, without filtering or
        /// reshaping.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSpecialRegisterList()
        {
            var response = await _apiPayrollService.GetSpecialRegisterList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSystemPaymentList()
        {
            var response = await _apiPayrollService.GetSystemPaymentList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Tax sheet bands are passed straight through; any ordering comes from the service.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTaxSheetBandList()
        {
            var response = await _apiPayrollService.GetTaxSheetBandList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The 2023 is part of the service method's name; this action adds no year parameter or
        /// filtering of its own.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTaxTotal2023List()
        {
            var response = await _apiPayrollService.GetTaxTotal2023List();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the effect list as delivered by the service, under the same 60-second browser
        /// cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEffect()
        {
            var response = await _apiPayrollService.GetEffect();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInsurable()
        {
            var response = await _apiPayrollService.GetInsurable();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Main salary entries come straight from the service call, and the name is kept as the
        /// service spells it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMainSalares()
        {
            var response = await _apiPayrollService.GetMainSalares();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Bank file types come from their own service call, separate from the export file types
        /// served by the bank controller.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBankFileType()
        {
            var response = await _apiPayrollService.GetBankFileType();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Cost centers are the last lookup here and follow the same unchecked pass-through and
        /// 60-second browser cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCostCenterList()
        {
            var response = await _apiPayrollService.GetCostCenterList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
