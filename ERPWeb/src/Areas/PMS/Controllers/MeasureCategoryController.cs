/*
 * Serves the measure-category screens of the PMS area: a page, a paged grid feed, an add/edit
 * form, and save, delete and lookup endpoints. Every data action forwards to the injected PMS API
 * service and checks the returned IsSucceded flag. On success it replies with JSON or a view;
 * otherwise it calls ResponseFailedMessage with the service's message and status code. The Save
 * and Delete post handlers catch exceptions, log them and fall through to a general-error JSON
 * reply.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.PMS;
using Models.PMS.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.PMS.Controllers
{

    public class MeasureCategoryController : BaseController
    {

        private readonly IApiPMSService _apiService;
        public MeasureCategoryController(IApiPMSService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeType.Read })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> MeasureCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging state arrives in request and is copied onto search before the
            // call, so the service gets both the quick-search terms and the page wanted; the
            // paging result is converted back to the shape the grid reads.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiService.GetMeasureCategorys_Read(search);
            return result.IsSucceded ? Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeType.Create, (int)SecurityPrivilegeType.Update })]
        public async Task<ActionResult> Save(int? id)
        {

            MeasureCategoryModel model;
            // A null id means a new category; a value loads the existing one, and a failed load
            // returns the failure message instead of the form.
            if (id != null)
            {
                var result = await _apiService.GetMeasureCategory(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new MeasureCategoryModel();
                // New categories start with both entry dates set to the current local time.
                model.EntryStartDate = DateTime.Now;
                model.EntryEndDate = DateTime.Now;
            }

            // Ajax requests get the form as a partial view for embedding in the current page;
            // other requests get the full view.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        /// <summary>
        /// Either privilege is enough to post here; an edit needs the Update privilege and an add,
        /// through AddMeasureCategory, the Create privilege.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeType.Create, (int)SecurityPrivilegeType.Update })]
        public async Task<ActionResult> Save(MeasureCategoryModel model)
        {
            // A non-null MeasureCategoryCode marks an edit and is checked against Update, a null
            // one against Create; a failed check returns the UnAuthorized view before any
            // validation.
            if (!CheckAuthorization(model.MeasureCategoryCode != null ? (int)SecurityPrivilegeType.Update : (int)SecurityPrivilegeType.Create))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
            {
                // Validation errors come back as JSON with Success false, the same shape the
                // service outcomes below use.
                return Json(new { Success = false, Message = GetModelError() });
            }
            try
            {

                if (model.MeasureCategoryCode != null)
                {
                    // The code is passed separately as the key of the category being changed.
                    var result = await _apiService.EditMeasureCategory(model, model.MeasureCategoryCode);
                    return result.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddMeasureCategory(model);
                    return result.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception exe)
            {
                // The exception is logged, not rethrown, so control falls through to the
                // general-error reply.
                LogInterface.WriteLog(exe.ToString(), LogInterface.LogCategory.Error, "Save Measure Category Error", false);
            }


            // Reached only after a caught exception, since each branch of the try returns.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeType.Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Delete follows the same pattern as Save: the service result decides the reply,
                // and an exception ends in the general-error reply.
                var result = await _apiService.RemoveMeasureCategory(id);
                return result.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception exe)
            {
                LogInterface.WriteLog(exe.ToString(), LogInterface.LogCategory.Error, "Delete  Measure Category Error", false);
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The client may reuse this response for 60 seconds, so categories just saved or deleted
        /// can take up to a minute to appear here.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMeasureCategories()
        {
            // Unlike the grid read, this call takes no search or paging, and the response list is
            // serialized as returned.
            var result = await _apiService.GetMeasureCategorys();
            return result.IsSucceded ? Json(result.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode);
        }
    }
}
