/*
 * Manages goal types through the performance-system API service: a paged grid read, a form for
 * adding or editing, save, delete and a cached list. The grid read fills the QuickSearchModel's
 * PagingRequest from the grid request, and substitutes an empty page when the API gives no
 * response. The two Save overloads work as a pair: the GET one builds the form model and the POST
 * one sends it to the API. The POST one chooses edit or add from GoalTypeCode. Writes answer with
 * ret/Message JSON, and exceptions are logged and turned into a general error reply.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.PMS.PerformanceSystem;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.PMS.Resources;
using DALTATO.Integration.Dto;
using BLL.Base;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;


namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// The controller keeps no state besides the API service. Every action except Index goes
    /// through that service.
    /// </summary>
    public class GoalTypeController : BaseController
    {
        #region Constructor   
        private readonly IApiPerformanceSystemService _apiService;


        public GoalTypeController(IApiPerformanceSystemService apiPMSService)
        {
            this._apiService = apiPMSService;
        }

        #endregion Constructor

        #region Master-Save Actions
        /// <summary>
        /// Render View
        /// </summary>
        /// <returns>Main Page</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.GoalType })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Get list of GoalTypes
        /// </summary>
        /// <returns>A List</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.GoalType })]
        public async Task<ActionResult> GoalType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search model carries both the quick-search input and the paging converted from
            // the grid, so the API receives one request object.
            search.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // A missing Response is replaced by an empty PagingResult, so the grid gets zero rows
            // rather than an error.
            var result = (await _apiService.GetGoalTypes_Read(search)).Response ?? new PagingResult<GoalTypeModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Load view Add and edit for Add and Edit action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.GoalTypeAdd, (int)PViewAccessRightIDs.GoalTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            GoalTypeModel model;
            // An id means editing an existing goal type, which is loaded from the API. No id means
            // adding, starting from a blank GoalTypeModel.
            if (id.HasValue)
            {
                var result = await _apiService.GetGoalType(id);
                if (!result.IsSucceded)
                {
                    // If the lookup fails, the API's message and status code are returned in place
                    // of the form.
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new GoalTypeModel();
            }

            // Ajax requests receive only the form markup as a partial view. Other requests receive
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        //call web api for insert and update
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.GoalTypeSave, (int)PViewAccessRightIDs.GoalTypeEdit })]
        public async Task<ActionResult> Save(GoalTypeModel model)
        {
            // When model binding or validation fails, no API call is made and the errors go back
            // with ret false.
            if (!ModelState.IsValid)
                return Json(new { ret = false, Message = GetModelError() });
            try
            {
                // GoalTypeCode decides the operation: a value routes to EditGoalType, while null
                // routes to AddGoalType.
                if (model.GoalTypeCode.HasValue)
                {
                    var result = await _apiService.EditGoalType(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddGoalType(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // After logging, execution continues to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Goal Type Error");
            }
            // Only an exception reaches this line, because both branches inside the try return.
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Call api web for Delete action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.GoalTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveGoalType(id);
                // The API's success flag selects between the delete message and the API's own
                // failure message and status code.
                return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Goal Type Error");
            }
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion Master-Save Actions
         

        #region Other Actions

        /// <summary>
        /// The browser may cache this response for 60 seconds, so goal type changes can take up to
        /// that long to show in the list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetGoalTypeList()
        {
            var result = await _apiService.GetGoalTypeList();
            var list = result.Response ?? new List<GoalTypeModel>();
            // JsonRequestBehavior.AllowGet lets this list be fetched with GET, which MVC otherwise
            // refuses for JSON.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion Other Actions

    }
}
