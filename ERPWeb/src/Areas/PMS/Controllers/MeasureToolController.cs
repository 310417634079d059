/*
 * Handles measure tools through the performance-system API service: a paged grid read, an add/edit
 * form, save and delete, plus two lists cached in the browser for the tools and their types. The
 * grid read attaches converted paging to the search model and uses an empty page when the API
 * response is null. The GET Save fetches an existing tool or starts from a blank one, and the POST
 * Save edits or adds depending on MeasureToolCode. Writes reply with ret/Message JSON, and
 * exceptions are logged and answered with a general error.
 */
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Areas.PMS.IServices;
using System.Collections.Generic;
using Models.PMS.Resources;
using BLL.Base;
using Models.ERP;

namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// Each action other than Index is a thin wrapper: it calls the API service and converts its
    /// result into a view or JSON.
    /// </summary>
    public class MeasureToolController : BaseController
    {
        #region Constructor   
        private readonly IApiPerformanceSystemService _apiService;


        public MeasureToolController(IApiPerformanceSystemService apiPMSService)
        {
            // The service is held for the controller's lifetime and used by every data action.
            this._apiService = apiPMSService;
        }

        #endregion Constructor

        #region Master-Save Actions
        /// <summary>
        /// Render View
        /// </summary>
        /// <returns>Main Page</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.MeasureTool })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Get list of MeasureTools
        /// </summary>
        /// <returns>A List</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.MeasureTool })]
        public async Task<ActionResult> MeasureTool_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The grid's DataSourceRequest becomes the search model's PagingRequest, so the
            // filters and the page travel to the API together.
            search.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // A null Response falls back to an empty PagingResult, so the converter below always
            // gets an object and the grid shows no rows.
            var result = (await _apiService.GetMeasureTools_Read(search)).Response ?? new PagingResult<MeasureToolModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Load view Add and edit for Add and Edit action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.MeasureToolEdit, (int)PViewAccessRightIDs.MeasureToolAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            MeasureToolModel model;
            // An id selects edit mode: the tool is fetched, for example Save(3) loads tool 3. No
            // id selects add mode with an empty MeasureToolModel.
            if (id.HasValue)
            {
                var result = await _apiService.GetMeasureTool(id);
                if (!result.IsSucceded)
                {
                    // A failed fetch returns the API's message and status code instead of a form.
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new MeasureToolModel();
            }

            // A partial view without the layout is sent for Ajax requests, and the full view for
            // normal requests.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        //call web api for insert and update
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.MeasureToolEdit, (int)PViewAccessRightIDs.MeasureToolSave })]
        public async Task<ActionResult> Save(MeasureToolModel model)
        {
            // Validation failures return ret false with the model errors before anything is sent
            // to the API.
            if (!ModelState.IsValid)
                return Json(new { ret = false, Message = GetModelError() });
            try
            {
                // A non-null MeasureToolCode marks an existing tool to edit. A null code marks a
                // new tool to add.
                if (model.MeasureToolCode.HasValue)
                {
                    var result = await _apiService.EditMeasureTool(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddMeasureTool(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // Exceptions from either API call are logged here, and the method then returns the
                // general error below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Measure Tool Error");
            }
            // This line is reached only from the catch block, because both try branches return.
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Call api web for Delete action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.MeasureToolDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveMeasureTool(id);
                // On success, ret is true with the delete message. Otherwise the API's message and
                // status code are passed back.
                return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Measure Tool Error");
            }
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion Master-Save Actions
         

        #region Other Actions

        /// <summary>
        /// The client may cache this list for 60 seconds, so adds and deletes may not appear until
        /// that time has passed.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMeasureToolList()
        {
            var result = await _apiService.GetMeasureToolList();
            var list = result.Response ?? new List<MeasureToolModel>();
            // AllowGet is required for JSON over GET in MVC.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The tool type list is cached in the browser for 60 seconds, the same as the tool list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMeasureToolTypeList()
        {
            var result = await _apiService.GetMeasureToolTypeList();
            var list = result.Response ?? new List<MeasureToolTypeModel>();
            // The API's Response is serialized as JSON, and AllowGet permits this GET endpoint.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion Other Actions

    }
}
