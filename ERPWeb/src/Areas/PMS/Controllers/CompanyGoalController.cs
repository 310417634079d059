/*
 * Serves the company goal pages and JSON endpoints, handing every data operation to the injected
 * performance-system API service. The grid read merges the posted search model with paging taken
 * from the grid request, and falls back to an empty page when the API returns nothing. The GET
 * Save loads an existing goal or a blank one, then renders a partial view for Ajax callers or a
 * full view otherwise. The POST Save edits or adds depending on whether CompanyGoalCode is set.
 * Save and Delete reply with a JSON object of ret and Message, and log any exception before
 * answering with a general error.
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
    /// The actions are thin adapters: they pass ids or models to the API service and turn its
    /// result (IsSucceded, Response, Message, StatusCode) into a view or JSON.
    /// </summary>
    public class CompanyGoalController : BaseController
    {
        #region Constructor   
        private readonly IApiPerformanceSystemService _apiService;


        public CompanyGoalController(IApiPerformanceSystemService apiPMSService)
        {
            // Every action except Index reads data through this service.
            this._apiService = apiPMSService;
        }

        #endregion Constructor

        #region Master-Save Actions
        /// <summary>
        /// Render View
        /// </summary>
        /// <returns>Main Page</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoal })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Get list of CompanyGoals
        /// </summary>
        /// <returns>A List</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoal })]
        public async Task<ActionResult> CompanyGoal_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // The grid's DataSourceRequest is converted and stored on the search model, so the API
            // receives the filter fields and the paging in a single object.
            search.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // A null Response becomes an empty PagingResult. The conversion below then gets a
            // non-null object, and the grid shows no rows instead of failing.
            var result = (await _apiService.GetCompanyGoals_Read(search)).Response ?? new PagingResult<CompanyGoalModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Load view Add and edit for Add and Edit action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoalEdit, (int)PViewAccessRightIDs.CompanyGoalAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            CompanyGoalModel model;
            // With an id, the goal is fetched for editing. Without one, a blank model is used for
            // adding: Save(5) loads goal 5, while Save() opens an empty form.
            if (id.HasValue)
            {
                var result = await _apiService.GetCompanyGoal(id);
                if (!result.IsSucceded)
                {
                    // A failed lookup passes the API's message and status code back, and no view
                    // is rendered.
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new CompanyGoalModel();
            }

            // An Ajax request gets the form as a partial view, rendered without the layout.
            // Ordinary navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        //call web api for insert and update
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoalEdit, (int)PViewAccessRightIDs.CompanyGoalSave })]
        public async Task<ActionResult> Save(CompanyGoalModel model)
        {
            // Invalid input stops here, before any API call, and comes back in the same
            // ret/Message shape as a save result.
            if (!ModelState.IsValid)
                return Json(new { ret = false, Message = GetModelError() });
            try
            {
                // A set CompanyGoalCode means the goal already exists and is edited. A null code
                // means a new goal is added.
                if (model.CompanyGoalCode.HasValue)
                {
                    var result = await _apiService.EditCompanyGoal(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddCompanyGoal(model);
                    return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // The exception is only logged here. Control then falls through to the general
                // error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Company Goal Error");
            }
            // This line is reached only after an exception, because both branches above return.
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Call api web for Delete action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoalEdit, (int)PViewAccessRightIDs.CompanyGoalDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveCompanyGoal(id);
                // Success gives ret true with the delete message. On failure, the API's message
                // and status code are passed on.
                return result.IsSucceded ? Json(new { ret = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Company Goal Error");
            }
            return Json(new { ret = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Load view Details for Details action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PViewAccessRightIDs.CompanyGoalEdit, (int)PViewAccessRightIDs.CompanyGoalEdit })]
        public async Task<ActionResult> Details(int id)
        {
            // The Response is handed to the view as returned, as a partial view for Ajax requests.
            var result = await _apiService.GetCompanyGoalDetails(id);
            CompanyGoalModel model = result.Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        #endregion Master-Save Actions
         

        #region Other Actions

        /// <summary>
        /// The browser may reuse this list for up to 60 seconds. A goal added or deleted within
        /// that time can be missing from, or still present in, the list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompanyGoalList()
        {
            var result = await _apiService.GetCompanyGoalList();
            var list = result.Response ?? new List<CompanyGoalModel>();
            // AllowGet is needed because MVC refuses to send JSON to a GET request by default.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCompanyGoalById(int companyGoalCode)
        {
            var result = await _apiService.GetCompanyGoal(companyGoalCode);

            // The goal model is returned as bare JSON, without the ret/Message wrapper that Save
            // and Delete use.
            return Json(result.Response ,JsonRequestBehavior.AllowGet);
        }
        #endregion Other Actions

    }
}
