/*
 * Manages academic committee types through the injected academic workflow API service, and also
 * draws on committee categories to link each type to a category. Index loads the category list
 * into ViewBag for the page before rendering it, and the grid action fetches all types and applies
 * the Kendo request's paging, sorting and filtering in memory. The two Save actions load a form
 * model and then edit or add depending on whether a type code is posted, and Delete removes by
 * numeric id; these writes log any exception and reply with a general error. The lookup action
 * returns every type or only those of one category, with browser caching for 60 seconds.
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
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CommitteeTypeController : BaseController
    {
        /// <summary>
        /// The single service client for committee types and, in Index, for committee categories.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public CommitteeTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // The category list is fetched before the view renders so the page can offer
            // categories to choose from.
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeCategoryModel>> result = await _apiWorkFlowAcademicService.GetAcademicCommitteeCategory();

            // IsSucceded is not checked here; if the call fails and Response is null, the page
            // still renders with an empty category list.
            ViewBag.CommitteeCategoryList = result.Response ?? new System.Collections.Generic.List<AcademicCommitteeCategoryModel>();

            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicCommitteeType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // All types are fetched on each grid read and only then paged, sorted and filtered for
            // the grid.
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeTypeModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeType();
            if (!apiResult.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            // AllowGet lets MVC send this JSON in reply to a GET request, which it would refuse by
            // default.
            return Json(apiResult.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCommitteeTypeModel model;

            // An id loads the existing type, and a failed load stops with the service's error; no
            // id gives an empty model for a new type.
            if (id.HasValue)
            {
                WebApiResponse<AcademicCommitteeTypeModel> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeType(id);
                if (!apiResult.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
                }

                model = apiResult.Response;
            }
            else
            {
                model = new AcademicCommitteeTypeModel();
            }

            // A script request returns only the form markup; a direct request returns the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCommitteeTypeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMessage = GetModelError() });
            }

            try
            {
                // Whether CommitteeTypeCode is set chooses the call: set edits that type, null
                // adds a new one.
                if (model.CommitteeTypeCode != null)
                {
                    WebApiResponse<AcademicCommitteeTypeModel> result = await _apiWorkFlowAcademicService.EditAcademicCommitteeType(model, model.CommitteeTypeCode);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    WebApiResponse<AcademicCommitteeTypeModel> result = await _apiWorkFlowAcademicService.AddAcademicCommitteeType(model);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }

            }
            catch (Exception e)
            {
                // Only exceptions thrown by the service calls are caught here; failures it reports
                // go back through IsSucceded above.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Committee Type Error");
            }

            // Every path in the try block returns, so this general error follows only a caught
            // exception.
            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only IsSucceded decides the reply; the bool inside the response is ignored.
                WebApiResponse<bool> apiResult = await _apiWorkFlowAcademicService.RemoveAcademicCommitteeType(id);
                return apiResult.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.DeleteSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Committee Type Error");
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Responses are cached by the browser per URL for 60 seconds, so each categoryCode value
        /// is cached on its own.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCommitteeType(int? categoryCode)
        {
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeTypeModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeType();
            if (!apiResult.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            // With a categoryCode only matching types are returned; for example categoryCode 3
            // keeps just types whose CommitteeCategoryCode is 3, and no match gives an empty list.
            // Without one, every type is returned.
            if (categoryCode.HasValue)
            {
                return Json(apiResult.Response.Where(p => p.CommitteeCategoryCode == categoryCode).ToList(), JsonRequestBehavior.AllowGet);
            }

            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
