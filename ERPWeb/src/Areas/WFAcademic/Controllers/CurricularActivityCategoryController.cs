/*
 * Backs the curricular activity category pages. It renders the index, serves the Kendo grid from
 * the full category list, loads and saves the edit form, deletes by id, and offers a client-cached
 * JSON list. Each action calls the injected academic workflow service and checks IsSucceded before
 * touching Response. Failures go through the base controller's ResponseFailedMessage with the
 * service's Message and StatusCode. Save exists twice: the GET prepares the model, and the POST
 * adds or edits depending on CurricularActivityCategoryCode.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CurricularActivityCategoryController : BaseController
    {
        /// <summary>
        /// The controller's only state. All reads and writes pass through it.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        #region CTor

        public CurricularActivityCategoryController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #endregion

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicCAC_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole category list is fetched and then paged, sorted, filtered and grouped in
            // memory by ToDataSourceResult from the grid's request.
            var curricularActCatResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityCategory();
            if (!curricularActCatResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(curricularActCatResponse.Message, curricularActCatResponse.StatusCode);

            // AllowGet is required for MVC to serve JSON to a GET request.
            return Json(curricularActCatResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCurricularActivityCategoryModel model;

            // With no id the form starts from a new, empty model. With an id, for example 5,
            // category 5 is loaded, and a failed load returns the failure response instead of the
            // form.
            if (id != null)
            {
                var curricularActCategoryResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityCategory(id);
                if (!curricularActCategoryResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(curricularActCategoryResponse.Message, curricularActCategoryResponse.StatusCode);

                model = curricularActCategoryResponse.Response ;
            }
            else
                model = new AcademicCurricularActivityCategoryModel ();

            // Ajax requests receive the form as a partial view without the layout; other requests
            // receive the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCurricularActivityCategoryModel model)
        {
            // Model-binding and validation errors end the request before the service is called.
            // They are returned as errormessages, not message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errormessages = GetModelError() });
            }

            try
            {
                // CurricularActivityCategoryCode decides the call. A value such as 9 edits
                // category 9 with the posted fields, and null adds a new category.
                if (model.CurricularActivityCategoryCode != null)
                {
                    var curricularActCategoryResponse = await _apiWorkFlowAcademicService.EditAcademicCurricularActivityCategory (model, model.CurricularActivityCategoryCode);
                    if (!curricularActCategoryResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(curricularActCategoryResponse.Message, curricularActCategoryResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var curricularActCategoryResponse = await _apiWorkFlowAcademicService.AddAcademicCurricularActivityCategory (model);
                    if (!curricularActCategoryResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(curricularActCategoryResponse.Message, curricularActCategoryResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // Any exception from the add or edit call is logged with its full text. Control
                // then drops to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save  Curricular Activity Category Error");
            }

            // Only reached after an exception, because both branches in the try return.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var curricularActCategoryResponse = await _apiWorkFlowAcademicService.RemoveAcademicCurricularActivityCategory(id);
                if (!curricularActCategoryResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(curricularActCategoryResponse.Message, curricularActCategoryResponse.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                // Logged exceptions end in the general-error reply below. Service-side failures
                // have already returned above.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete  Curricular Activity Category Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached in the browser only, for 60 seconds. After a save or delete, a user may get the
        /// older list for up to a minute.
        /// </summary>
        [OutputCache(Duration =60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCurricularActivityCategory()
        {
            var curricularActCategoryResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityCategory();
            if (!curricularActCategoryResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(curricularActCategoryResponse.Message, curricularActCategoryResponse.StatusCode);

            // Returns every category as-is, without the grid processing the Read action applies.
            return Json(curricularActCategoryResponse.Response , JsonRequestBehavior.AllowGet);
        }
    }
}
