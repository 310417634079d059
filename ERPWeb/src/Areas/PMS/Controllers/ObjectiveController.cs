/*
 * Covers objectives through the performance-system API service: a paged grid read, an add/edit
 * form, save, delete, details, a lookup by code and two lists cached in the browser. The grid read
 * joins the search model with paging converted from the grid request, and uses an empty page when
 * the API returns none. The GET Save loads an objective or a blank model, and the POST Save edits
 * or adds depending on ObjectiveCode. Save and Delete reply with ret/Message JSON, and exceptions
 * are logged and turned into a general error. The lookup and list actions return the API's
 * Response as plain JSON.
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
    /// The only state is the API service. Index renders a view, and every other action forwards to
    /// the service and shapes the result for the browser.
    /// </summary>
    public class ObjectiveController : BaseController
    {
        #region Constructor   
        private readonly IApiPerformanceSystemService _apiService;


        public ObjectiveController(IApiPerformanceSystemService apiPMSService)
        {
            // Every action except Index reads or writes through this service.
            this._apiService = apiPMSService;
        }

        #endregion Constructor

        #region Master-Save Actions
        /// <summary>
        /// Render View
        /// </summary>
        /// <returns>Main Page</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.Objective })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Get list of Objectives
        /// </summary>
        /// <returns>A List</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.Objective })]
        public async Task<ActionResult> Objective_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // Paging converted from the grid request is placed on the search model, so the API
            // call gets filters and paging together.
            search.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // If the API gives no Response, an empty PagingResult is used, and the grid receives
            // zero rows instead of an error.
            var result = (await _apiService.GetObjectives_Read(search)).Response ?? new PagingResult<ObjectiveModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Load view Add and edit for Add and Edit action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.ObjectiveAdd, (int)PViewAccessRightIDs.ObjectiveEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            ObjectiveModel model;
            // With an id, the objective is loaded for editing, so Save(7) shows objective 7.
            // Without an id, a new ObjectiveModel backs an empty add form.
            if (id.HasValue)
            {
                var result = await _apiService.GetObjective(id);
                if (!result.IsSucceded)
                {
                    // A failed load returns the API's message and status code, and no view is
                    // rendered.
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new ObjectiveModel();
            }

            // Ajax callers receive the partial view without the layout, and direct requests get
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        //call web api for insert and update
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.ObjectiveAdd, (int)PViewAccessRightIDs.ObjectiveSave })]
        public async Task<ActionResult> Save(ObjectiveModel model)
        {
            // Invalid model state returns ret false with the collected errors before the API is
            // contacted.
            if (!ModelState.IsValid)
                return Json(new { ret = false, Message = GetModelError() });
            try
            {
                // ObjectiveCode having a value means the objective exists and is edited. Null
                // means a new one is added.
                if (model.ObjectiveCode.HasValue)
                {
                    var result = await _apiService.EditObjective(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddObjective(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged, and control continues to the general error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Objective Error");
            }
            // Only an exception leads here, because both try branches return their own result.
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Call api web for Delete action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.ObjectiveDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveObjective(id);
                // Success returns the delete message with ret true. Failure forwards the API's
                // message and status code.
                return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Objective Error");
            }
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Load view Details for Details action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.Objective })]
        public async Task<ActionResult> Details(int id)
        {
            // The details model comes from a separate API call, GetObjectiveDetails, not from
            // GetObjective, and its Response goes to the view.
            var result = await _apiService.GetObjectiveDetails(id);
            ObjectiveModel model = result.Response;

            // Like Save, this renders a partial view for Ajax requests and a full view otherwise.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        #endregion Master-Save Actions
         

        #region Other Actions

        /// <summary>
        /// Get Objective By Objective Code
        /// </summary>
        /// <param name="objectiveCode"></param>
        /// <returns></returns>
        public async Task<ActionResult> GetObjective(int objectiveCode)
        {
            // The same API call that the GET Save uses, but the result is returned as bare JSON,
            // without the ret/Message wrapper.
            var result = await _apiService.GetObjective(objectiveCode);
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The browser may cache this list for 60 seconds, so recent saves or deletes can be
        /// missing from it until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetObjectiveList()
        {
            var result = await _apiService.GetObjectiveList();
            var list = result.Response ?? new List<ObjectiveModel>();
            // AllowGet is required because MVC blocks JSON responses to GET by default.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Client caching is keyed by URL, so each departmentCode passed in the query string gets
        /// its own cached copy for up to 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetObjectiveListByDepartmentCode(string departmentCode)
        {
            var result = await _apiService.GetObjectiveListByDepartmentCode(departmentCode);
            var list = result.Response ?? new List<ObjectiveModel>();
            // The objectives of the given department are returned as JSON over GET.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion Other Actions

    }
}
