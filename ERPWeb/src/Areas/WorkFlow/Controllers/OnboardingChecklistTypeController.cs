/*
 * Manages onboarding checklist types through an index page, a Kendo grid read, an add-or-edit
 * form, a delete action and a cached list lookup. All data passes through the injected workflow
 * API service. The grid receives the full list and pages it in memory with ToDataSourceResult. The
 * GET Save splits the record's comma-joined section, position and level code strings into list
 * properties for the form. The POST Save chooses edit or add by whether the type code is set. The
 * write actions return JSON with result and message, and they log exceptions before returning a
 * general error.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Logging;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OnboardingChecklistTypeController : BaseController
    {

        /// <summary>
        /// Workflow API client set by the constructor and used by every data action in this
        /// controller.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
    
        public OnboardingChecklistTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15579 })]
        [Audit]
        public ActionResult Index()
        {

            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15579 })]
        public async Task<ActionResult> OnboardingChecklistType_Read([DataSourceRequest] DataSourceRequest request
           , QuickSearchModel search)
        {
            // The quick-search model is forwarded unchanged. A null response becomes an empty
            // list, and Kendo then pages, sorts and filters the list in memory according to the
            // grid request.
            var data = (await _apiWorkFlowService.OnboardingChecklistType_Read(search)).Response;
            if (data == null)
                data = new List<OnboardingChecklistTypeGridModel>();

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }


    /// <summary>
    /// The same privilege pair is required on the POST Save, so loading the form and submitting it
    /// are guarded alike.
    /// </summary>
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15581, 15580 })]
    public async Task<ActionResult> Save(int? id)
    {
        OnboardingChecklistTypeModel model;

        if (id != null)
        {
            // For an existing id, the stored record is loaded and its code strings are expanded. A
            // null or empty string leaves the matching list property as the model already had it.
            var response = await _apiWorkFlowService.GetOnboardingChecklistType(id);

            model = response.Response;

            if (!string.IsNullOrEmpty(model.SectionCodes))
            {
                // Split keeps every piece as written, so "A,B" gives ["A","B"]. Spaces and empty
                // pieces are neither trimmed nor removed.
                model.OnboardingChecklistTypeSections = model.SectionCodes.Split(',').ToList();
            }
            if (!string.IsNullOrEmpty(model.PositionCodes))
            {
                model.OnboardingChecklistTypePositions = model.PositionCodes.Split(',').ToList();
            }
            if (!string.IsNullOrEmpty(model.LevelCodes))
            {
                // Level codes become integers, so "1,3" gives [1, 3]. A piece that is not a whole
                // number makes int.Parse throw a FormatException.
                model.OnboardingChecklistTypeLevels = model.LevelCodes.Split(',').Select(int.Parse).ToList();

            }
        }
        else
            model = new OnboardingChecklistTypeModel();

        if (Request.IsAjaxRequest())
            return PartialView(model);
        else
            return View(model);
    }


    [HttpPost]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15581, 15580 })]
        public async Task<ActionResult> Save(OnboardingChecklistTypeModel model)
        {
            // Invalid input is rejected before any API call, returning the collected model errors.
            if (!ModelState.IsValid)
                return Json(new { result = false, message = GetModelError() });

            try
            {

                WebApiResponse<OnboardingChecklistTypeModel> response;

                // A non-null OnboardingChecklistTypeCode routes the model to edit. A null code
                // routes it to add as a new record.
                if (model.OnboardingChecklistTypeCode != null) //editing existing data
                    response = await _apiWorkFlowService.EditOnboardingChecklistType(model, model.OnboardingChecklistTypeCode.HasValue);

                else  // new
                    response = await _apiWorkFlowService.AddOnboardingChecklistType(model);

                // The priorityExist failure is checked first: its text is looked up in the
                // CommonRes resources and returned before the general failure path.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { result = false, message = this.ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                // Any other failure goes to ResponseFailedMessage with the API's message and
                // status code.
                return response.IsSucceded
                    ? Json(new { result = true, message = ValidationMessageRes.SaveSuccess })
                    : this.ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Onboarding Checklist Types  Error");
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15582 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Removal is by id alone. A failed result is turned into a message through
                // ResponseFailedMessage, using the OrganizationCategoryRes resources.
                WebApiResponse<bool> response = await _apiWorkFlowService.RemoveOnboardingChecklistType(id);

                return response.IsSucceded
                    ? Json(new { result = true, message = ValidationMessageRes.DeleteSuccess })
                    : this.ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error JSON,
                // keeping the same response shape.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Remove Onboarding Checklist Type  Error");
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Cached on the client for 60 seconds, so repeated lookups within that window do not reach
        /// the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        
        public async Task<JsonResult> GetOnboardingChecklistType()
        {
            // The list is returned unfiltered, and a null Response is serialized as is.
            var types = (await _apiWorkFlowService.GetOnboardingChecklistTypeList()).Response;
            return Json(types, JsonRequestBehavior.AllowGet);
        }


    }
}
