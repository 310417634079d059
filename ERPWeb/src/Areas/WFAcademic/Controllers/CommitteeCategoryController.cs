/*
 * Serves the screens for maintaining academic committee categories by passing every read, add,
 * edit and delete to the injected academic workflow API service and shaping its replies for the
 * browser. Grid reads fetch the full list and run it through Kendo's ToDataSourceResult, so the
 * request's paging, sorting and filtering happen in memory after the service returns. Writes
 * answer with a JSON object holding a success flag and a message, and an exception they raise is
 * logged and turned into a general error reply. The undecorated list action returns the raw list
 * for lookups and lets the browser cache it for a minute.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CommitteeCategoryController : BaseController
    {
        /// <summary>
        /// The one client every action reads and writes through; the controller keeps no other
        /// state.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public CommitteeCategoryController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicCommitteeCategory_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole list is fetched on each grid request; the grid's page, sort and filter
            // settings are applied only afterwards, in memory.
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeCategoryModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeCategory();
            if (!apiResult.IsSucceded)
            {
                // A failed call hands the service's message and status code to the base-class
                // helper instead of returning grid data.
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            // AllowGet is required because MVC otherwise refuses to send JSON in reply to a GET
            // request.
            return Json(apiResult.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCommitteeCategoryModel model;

            // With an id the form is filled from the service; without one an empty model is shown
            // for a new entry.
            if (id.HasValue)
            {
                WebApiResponse<AcademicCommitteeCategoryModel> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeCategory(id);
                if (!apiResult.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
                }

                model = apiResult.Response;
            }
            else
            {
                model = new AcademicCommitteeCategoryModel();
            }

            // Ajax callers get only the form markup, which suits a popup; a normal navigation gets
            // the full page layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCommitteeCategoryModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMessage = GetModelError() });
            }

            try
            {
                // Add or edit is chosen by whether the posted CommitteeCategoryCode is set, not by
                // the id the form was opened with; a null code creates a new record.
                if (model.CommitteeCategoryCode != null)
                {
                    WebApiResponse<AcademicCommitteeCategoryModel> result = await _apiWorkFlowAcademicService.EditAcademicCommitteeCategory(model, model.CommitteeCategoryCode);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    WebApiResponse<AcademicCommitteeCategoryModel> result = await _apiWorkFlowAcademicService.AddAcademicCommitteeCategory(model);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }

            }
            catch (Exception e)
            {
                // Only thrown exceptions reach here; failures the service reports come back
                // through IsSucceded and are answered above.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Committee Category Error");
            }

            // Reached only after a caught exception, since every path inside the try block
            // returns.
            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> apiResult = await _apiWorkFlowAcademicService.RemoveAcademicCommitteeCategory(id);
                return apiResult.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.DeleteSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Committee Category Error");
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this reply for 60 seconds, so a category saved in that window can
        /// be missing from lookups until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCommitteeCategory()
        {
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeCategoryModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeCategory();
            if (!apiResult.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
