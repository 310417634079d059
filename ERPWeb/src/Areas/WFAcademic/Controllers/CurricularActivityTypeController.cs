/*
 * Backs the curricular activity type pages. Index also loads the category list into ViewBag for
 * the view. The other actions read, load, save and delete types through the injected academic
 * workflow service. Every action except Index checks IsSucceded before using Response, and on
 * failure hands the Message and StatusCode to the base controller's ResponseFailedMessage. The GET
 * Save prepares the form model. The POST Save sends an edit when CurricularActivityTypeCode is set
 * and an add when it is null.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CurricularActivityTypeController : BaseController
    {
        /// <summary>
        /// Only state in the controller. Every action goes through this service instance.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        #region CTor

        public CurricularActivityTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #endregion

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Index()
        {
            // Unlike the other service calls here, IsSucceded is not checked, so the page renders
            // even when the category lookup reports a failure.
            var responseCAC = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityCategory();

            // The null-coalescing fallback means the view always receives a list, never null. When
            // Response is null the list is simply empty.
            ViewBag.CurricularActivityCategoryList = responseCAC.Response ?? new List<AcademicCurricularActivityCategoryModel>();

            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicCurricularActivityType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Loads every activity type. The grid's paging, sorting, filtering and grouping are
            // then applied in memory by ToDataSourceResult.
            var academicCurricularActivityTypeResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityType();
            if (!academicCurricularActivityTypeResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCurricularActivityTypeResponse.Message, academicCurricularActivityTypeResponse.StatusCode);

            // AllowGet is needed because MVC refuses to return JSON to GET requests by default.
            return Json(academicCurricularActivityTypeResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCurricularActivityTypeModel model;

            // A null id yields a blank model for a new type. An id such as 2 loads type 2 first,
            // and a failed load returns the failure response instead of the form.
            if (id != null)
            {
                var academicCAActivityTypeResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityType(id);
                if (!academicCAActivityTypeResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCAActivityTypeResponse.Message, academicCAActivityTypeResponse.StatusCode);

                model = academicCAActivityTypeResponse.Response ;
            }
            else
                model = new AcademicCurricularActivityTypeModel ();

            // Ajax requests get the form without the layout. Direct navigation gets the full page
            // built on the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCurricularActivityTypeModel model)
        {
            // Validation errors stop the request before any service call. They are returned under
            // errormessages rather than message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errormessages = GetModelError() });
            }

            try
            {
                // A set CurricularActivityTypeCode, for instance 6, edits type 6 with the posted
                // values. A null code adds a new type.
                if (model.CurricularActivityTypeCode != null)
                {
                    var academicCAActivityTypeResponse = await _apiWorkFlowAcademicService.EditAcademicCurricularActivityType (model, model.CurricularActivityTypeCode);
                    if (!academicCAActivityTypeResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCAActivityTypeResponse.Message, academicCAActivityTypeResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var academicCAActivityTypeResponse = await _apiWorkFlowAcademicService.AddAcademicCurricularActivityType (model);
                    if (!academicCAActivityTypeResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCAActivityTypeResponse.Message, academicCAActivityTypeResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the add or edit call are logged with their full text, then
                // execution reaches the general-error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Curricular Activity Type Error");
            }

            // Only reached after a caught exception, since every branch inside the try returns.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var academicCAActivityTypeResponse = await _apiWorkFlowAcademicService.RemoveAcademicCurricularActivityType(id);
                if (!academicCAActivityTypeResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCAActivityTypeResponse.Message, academicCAActivityTypeResponse.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                // A service-reported failure has already returned above, so only thrown exceptions
                // are logged here before the general error.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Curricular Activity Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached only in the browser, for 60 seconds. A user may see a list up to a minute old
        /// after a save or delete.
        /// </summary>
        [OutputCache(Duration =60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCurricularActivityType()
        {
            var academicCAActivityTypeResponse = await _apiWorkFlowAcademicService.GetAcademicCurricularActivityType();
            if (!academicCAActivityTypeResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCAActivityTypeResponse.Message, academicCAActivityTypeResponse.StatusCode);

            // Returns the full, unprocessed list, unlike the grid Read action.
            return Json(academicCAActivityTypeResponse.Response , JsonRequestBehavior.AllowGet);
        }
    }
}
