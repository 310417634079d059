/*
 * Serves the screens for general request type categories by passing each action to the workflow
 * API service and turning its replies into views or JSON. Listing, loading, creating, editing and
 * deleting all go through that one injected service. A failed reply becomes an error result from
 * ResponseFailedMessage, carrying the service's message and status code. Save posts choose create
 * or edit from whether the model already has a category code. Save and Delete log any thrown
 * exception and answer with a general error status instead.
 */
#region Invoke

using BLL.Logging;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using BLL.Base;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;


#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class GeneralRequestTypeCategoryController: BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// The injected workflow service is the controller's only dependency and its only state;
        /// every action below calls it.
        /// </summary>
        public GeneralRequestTypeCategoryController(IApiWorkFlowService apiWorkFlowAcademicService)
        {
            _apiWorkFlowService = apiWorkFlowAcademicService;
        }
        /// <summary>
        /// GeneralRequestTypeCategory main view.
        /// </summary>
        /// <returns>GeneralRequestTypeCategory main view.</returns>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15608 })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Uses the same privilege as Index, so whoever can open the page can also fill its grid.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15608 })]
        public async Task<ActionResult> GeneralRequestTypeCategory_Read([DataSourceRequest] DataSourceRequest request)
        {   
            // The service returns the whole list, and ToDataSourceResult then applies the grid's
            // paging, sorting and filtering in memory.
            var response =  await _apiWorkFlowService.GetGeneralRequestTypeCategory();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(response.Message , response.StatusCode);
            }

            return Json( response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15609 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id means a new category, so the blank model is rendered; otherwise the stored
            // record is fetched and replaces it.
            var model = new GeneralRequestTypeCategoryModel();
            if (id != null)
            {
                var response = await _apiWorkFlowService.GetGeneralRequestTypeCategory(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }

            // Ajax calls get only the partial markup so the form can be placed inside an existing
            // page; direct navigation gets the full layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15612 })]
        public async Task<ActionResult> Save(GeneralRequestTypeCategoryModel model)
        {
            // Validation runs before any API call, so an invalid form never reaches the service,
            // and the reply carries the model errors.
            if (!ModelState.IsValid)
            {
                return Json(new Status(false, GetModelError()));
            }
            try
            {
                //create
                if (model.GeneralRequestTypeCategoryCode == null)
                {
                    // No category code yet means the record is new; once the code is set, the same
                    // form is sent as an edit keyed by that code.
                    var response = await _apiWorkFlowService.AddGeneralRequestTypeCategory(model);
                    return response.IsSucceded  ? 
                        Json(new Status(true, ValidationMessageRes.SaveSuccess)) : 
                        ResponseFailedMessage<WFCommonRes>(response.Message , response.StatusCode);
                }
                //update
                else
                {
                    var response = await _apiWorkFlowService.EditGeneralRequestTypeCategory(model, model.GeneralRequestTypeCategoryCode);
                    return response.IsSucceded ? 
                        Json(new Status(true, ValidationMessageRes.SaveSuccess)) : 
                        ResponseFailedMessage<WFCommonRes>(response.Message , response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Reached only when a service call throws; the error is logged and execution falls
                // through to the general-error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Bll, "Save Scholarship Type Error");
            }

            return Json(new Status(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15611 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                //Response
                var response =  await _apiWorkFlowService.RemoveGeneralRequestTypeCategory(id);
                // Both success and failure come from the service reply; only a thrown exception
                // reaches the catch.
                return response.IsSucceded ? 
                    Json(new Status(true, ValidationMessageRes.DeleteSuccess)) 
                    : ResponseFailedMessage<WFCommonRes>(response.Message , response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Bll, "Delete Scholarship Type Error");
            }

            return Json(new Status(false, ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Replies are cached in the browser for 60 seconds, so repeat calls within that window do
        /// not reach the server; unlike the grid read, the raw list is returned unpaged.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetGeneralRequestTypeCategory()
        {
            //Response
            var response = await _apiWorkFlowService.GetGeneralRequestTypeCategory();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(response.Message , response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
