/*
 * Backs the measure-type screens in the PMS area: a page view, a paged grid read, a create-or-edit
 * form, a save, a delete and a full list cached on the client. Every action except Index forwards
 * to the injected IApiPMSService and checks IsSucceded on the response. A failed response becomes
 * ResponseFailedMessage carrying the service's message and status code, and a successful one
 * becomes JSON or a view. Save and Delete also catch exceptions, log them and reply with a
 * general-error JSON.
 */
using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Models.Base;
using Models.Base.Resources;
using Models.PMS.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.PMS;
using ERPWeb.Areas.PMS.IServices;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class MeasureTypesController : BaseController
    {
        #region Private Field
        private readonly IApiPMSService _apiService;
        #endregion
        #region Constractor
        public MeasureTypesController(IApiPMSService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> MeasureTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The base class converts the grid's DataSourceRequest, and the result is attached to
            // the search model, so one object carries both the quick-search input and the paging
            // to the service.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiService.GetMeasureTypes_Read(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
            // The paging result is converted back into a Kendo DataSourceResult. AllowGet is
            // needed because MVC's JsonResult refuses GET requests without it.
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            MeasureTypeModel model;
            // A null id means a new record, and an empty model is shown. Otherwise the existing
            // record is loaded, and a failed lookup ends the action before any view is rendered.
            if (id != null)
            {
                var response = await _apiService.GetMeasureTypes(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new MeasureTypeModel();

            }
            // Ajax callers get the form as a partial view without the layout, while normal
            // navigation gets the full page.
            if (Request.IsAjaxRequest()) { return PartialView(model); }
            else { return View(model); }
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(MeasureTypeModel model)
        {
            // An invalid model returns success=false with the model error text rather than an HTTP
            // error status, so callers must read the success flag.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {
                // A non-null MeasureTypeCode selects an edit of that code, and a null one selects
                // an add.
                if (model.MeasureTypeCode != null)
                {
                    var response = await _apiService.EditMeasureType(model, model.MeasureTypeCode);
                    return !response.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode) : Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var response = await _apiService.AddMeasureType(model);
                    return !response.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode) : Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged in full and then swallowed. Control falls through to the
                // general-error JSON below, so only failed service responses produce
                // ResponseFailedMessage.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP, "Save Measure Types Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.RemoveMeasureType(id);
                return !response.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode) : Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP, "Delete Measure Types Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// The list response is cached for 60 seconds in the browser only, so a newly saved measure
        /// type can take up to a minute to appear there.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMeasureTypes()
        {
            var response = await _apiService.GetMeasureTypeList();
            return !response.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
