/*
 * Serves the taxes-type screens: an index page, a paged grid read driven by a quick-search model,
 * a save form, JSON endpoints for add, edit and delete, and two unpaged list reads. All data comes
 * from the injected general-ledger service. Each call's IsSucceded flag chooses between a JSON or
 * view result and ResponseFailedMessage with the service's message and status code. The only
 * reshaping of data happens in the GET Save, where the tax rate is multiplied by 100 before the
 * form is shown.
 */
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Models.ERP;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class TaxesTypeController : BaseController
    {
        /// <summary>
        /// Injected once and shared by every action. It is the only source and destination of
        /// taxes-type data.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;
        public TaxesTypeController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        #region Index Page
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23021 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23021 })]
        public async Task<ActionResult> TaxesType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted and attached to the search model, so the service
            // receives the quick-search fields and the paging together.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResponse = await _apiService.GetTaxesType_Read(search);
            if (!apiResponse.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>
                 (apiResponse.Message, apiResponse.StatusCode);
            }

            // The result is converted back into the DataSourceResult shape the Kendo grid expects.
            // AllowGet lets the grid read it with a GET request.
            return Json(ConvertPagingResultToDataSourceResult(apiResponse.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save Page
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23022, 23023 })]
        public async Task<ActionResult> Save(int? id)
        {
            TaxesTypeModel model;
            // A null id opens an empty form. Otherwise the existing tax type is loaded, and a
            // failed load returns the error result instead of a view.
            if (id != null)
            {
                var apiResponse = await _apiService.GetTaxesType(id);
                if (!apiResponse.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>
                        (apiResponse.Message, apiResponse.StatusCode);
                }
                model = apiResponse.Response;
                // The rate is scaled by 100 for editing, so a TaxRate of 0.15 from the service
                // appears in the form as 15. A failed load never reaches this line.
                model.TaxRate = model.TaxRate * 100;
            }
            else
            {
                model = new TaxesTypeModel();
            }
            // Ajax requests receive the partial view only; any other request gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23022, 23023, 23025 })]
        public async Task<ActionResult> Save(TaxesTypeModel model)
        {
            // Validation errors end the request before the service is called, and the model errors
            // go back in the JSON message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                //Edit
                if (model.TaxesTypeCode != null)
                {
                    // A non-null TaxesTypeCode marks an existing record, which is edited under
                    // that code. A null code falls through to the add call.
                    var apiResponse = await _apiService.EditTaxesType(model, model.TaxesTypeCode);
                    return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                }

                //Add
                var apiResponseAdd = await _apiService.AddTaxesType(model);
                return apiResponseAdd.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponseAdd.Message, apiResponseAdd.StatusCode);
            }
            catch (Exception e)
            {
                // This is reached only if a service call throws. The exception is logged and the
                // generic error JSON below is returned. Failures that the service reports are
                // returned above without logging.
                BLL.Base.LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Taxes Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23024 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Delete follows the Save pattern: the service result picks either the success
                // message or the failure response. A thrown exception is logged and then answered
                // with the generic error.
                var apiResponse = await _apiService.RemoveTaxesType(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Taxes Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region GetTaxesType

        /// <summary>
        /// get all Taxes Type
        /// </summary>
        public async Task<ActionResult> GetTaxesType()
        {
            // The parameterless service call returns every taxes type, unpaged, after the same
            // success check as the grid read.
            var apiResponse = await _apiService.GetTaxesType();
            if (!apiResponse.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>
                (apiResponse.Message, apiResponse.StatusCode);
            }
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetTaxesTypeList()
        {
            // The service's Response is serialized as returned. AllowGet lets it be fetched with a
            // GET request.
            var apiResponse = await _apiService.GetTaxesTypeList();
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }

}
