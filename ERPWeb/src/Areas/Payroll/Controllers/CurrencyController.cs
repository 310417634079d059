/*
 * Backs the payroll currency list: the index page, a paged grid read, an add/edit partial form,
 * save, delete and a lookup list cached in the browser. Index reads an accounts-chart list through
 * a LookupRepository built from the controller's connection string and current language. Every
 * other action goes through the payroll API service. Save and delete answer with JSON objects of
 * Success and Data. A "priorityExist" save failure gets a resource-translated message, other
 * failures go through ResponseFailedMessage, and caught exceptions are logged and turned into the
 * general error.
 */
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Payroll;
using Models.Payroll.Resources;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Controllers;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using BLL.Base;
using BLL.Common;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class CurrencyController : BaseController
    {
        readonly IApiPayrollService _apiPayrollService;
        public CurrencyController(IApiPayrollService apiPersonlaService)
        {
            this._apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.GssCurrenctAccess })]
        public ActionResult Index()
        {
            // Unlike the other data in this controller, the accounts chart is read through a
            // repository rather than the API. The list GetAccountsChartNotParentId returns is put
            // in ViewBag.AccountsChartResult for the view.
            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            List<global::Models.ERP.GL.AccountsChartModel> parentList = lookupRepository.GetAccountsChartNotParentId(ConnectionString);
            ViewBag.AccountsChartResult = parentList;
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.GssCurrenctAccess })]
        public async Task<ActionResult> Currency_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo paging state is attached to the search model before the API call, and the
            // result is converted back into the grid's format.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.Currency_Read(searchModel);
            // A null payload is replaced by an empty PagingResult, so the grid renders no rows.
            PagingResult<global::Models.Payroll.CurrencyModel> gsgCurrenctAccess = response.Response == null ? new PagingResult<global::Models.Payroll.CurrencyModel>() : response.Response;
            return Json(ConvertPagingResultToDataSourceResult(gsgCurrenctAccess), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The form action has no permission check in code; access comes only from the attribute,
        /// which lists both the Add and Edit permissions.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Add_gssCurrencyList, (int)PermissionOption.Edit_gssCurrencyList })]
        public async Task<ActionResult> Save(byte? id)
        {
            if (!id.HasValue)
            {
                // A new currency form is pre-filled with the next serial from the API, turned into
                // a string to fit the Serial property.
                var responseBasis = await _apiPayrollService.GetNextSerialCurrency();
                global::Models.Payroll.CurrencyModel gsgCurrenctModel = new global::Models.Payroll.CurrencyModel();
                gsgCurrenctModel.Serial = responseBasis.Response.ToString();

                return PartialView(gsgCurrenctModel);
            }
            else
            {
                // Editing loads the currency by its byte id; a failed lookup returns a
                // CommonRes-resolved message in place of the form.
                var response = await _apiPayrollService.GetCurrency(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
                else
                    return PartialView(response.Response);
            }
        }
        /// <summary>
        /// Saving requires Save_gssCurrencyList, which is a different permission from the Add/Edit
        /// pair that guards the form action.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Save_gssCurrencyList })]
        public async Task<ActionResult> Save(global::Models.Payroll.CurrencyModel model)
        {
            try
            {
                // Invalid input returns the collected model errors as JSON, and the API is not
                // called.
                if (!ModelState.IsValid)
                {
                    return Json(new { Success = false, Data = GetModelError() });
                }
                var userDate = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<global::Models.Payroll.CurrencyModel> response;
                // A CurrencyCode value marks an existing currency and doubles as the edit key;
                // without one the model is added as new.
                if (model.CurrencyCode.HasValue)
                    response = await _apiPayrollService.EditCurrency(model, model.CurrencyCode);
                else
                    response = await _apiPayrollService.AddCurrency(model);
                // "priorityExist" is translated through CommonRes and returned as a JSON failure;
                // other failures take the ResponseFailedMessage path.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { Success = false, Data = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.SaveSuccess }) :
                 ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Currency  Error", false); }
            // Only reached after a caught exception, because the try block returns on every path.
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Delete_gssCurrencyList })]
        public async Task<ActionResult> Delete(byte id)
        {
            try
            {
                var response = await _apiPayrollService.RemoveCurrency(id);
                // Delete failure text is resolved against OrganizationCategoryRes.
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.DeleteSuccess }) :
                 ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Currency   Error", false); }
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Cached in the browser for 300 seconds, longer than the 60 seconds used by the other
        /// lookups in these controllers.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCurrencys()
        {
            var response = await _apiPayrollService.GetCurrencyList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
