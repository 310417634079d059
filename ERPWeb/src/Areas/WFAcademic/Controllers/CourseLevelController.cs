/*
 * Backs the course level pages: a grid read endpoint, a load-then-save form, delete, and a cached
 * plain list. All of them call the injected academic workflow service. Each service result is
 * tested with IsSucceded before its Response is used. A failure is handed with its Message and
 * StatusCode to the base controller's ResponseFailedMessage. The GET Save fills the form, and the
 * POST Save chooses edit or add from LevelCode.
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
    public class CourseLevelController : BaseController
    {
        /// <summary>
        /// Shared by every action. The controller keeps no other state, so each request starts
        /// fresh.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        #region CTor

        public CourseLevelController(IApiWFAcademicService apiWorkFlowAcademicService)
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
        public async Task<ActionResult> AcademicCourseLevel_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Loads every course level. ToDataSourceResult then pages, sorts, filters and groups
            // that list in memory according to the Kendo grid request.
            var academicCourseLevelResponse = await _apiWorkFlowAcademicService.GetAcademicCourseLevel();
            if (!academicCourseLevelResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

            // Without AllowGet, MVC blocks JSON results on GET requests.
            return Json(academicCourseLevelResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCourseLevelModel model;

            // id null gives an empty model for creating a record. Otherwise the record is fetched
            // first, for example id 12 loads level 12, and a failed fetch skips the view entirely.
            if (id != null)
            {
                var academicCourseLevelResponse = await _apiWorkFlowAcademicService.GetAcademicCourseLevel(id);
                if (!academicCourseLevelResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

                model = academicCourseLevelResponse.Response ;
            }
            else
                model = new AcademicCourseLevelModel ();

            // An Ajax request gets a partial view without the layout; any other request gets the
            // full view around the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCourseLevelModel model)
        {
            // Invalid input is rejected here before the service is called. The errors go out under
            // errormessages, unlike the message key used by the other replies.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errormessages = GetModelError() });
            }

            try
            {
                // A set LevelCode, say 4, edits level 4 with the posted values. A null LevelCode
                // creates a new level.
                if (model.LevelCode != null)
                {
                    var academicCourseLevelResponse = await _apiWorkFlowAcademicService.EditAcademicCourseLevel (model, model.LevelCode);
                    if (!academicCourseLevelResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var academicCourseLevelResponse = await _apiWorkFlowAcademicService.AddAcademicCourseLevel (model);
                    if (!academicCourseLevelResponse.IsSucceded)
                        return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text. Execution then continues to the general-error
                // reply, because the catch does not return.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Course Level Error");
            }

            // Reached only when an exception was caught, since each branch in the try returns.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A service-reported failure returns at once. Only thrown exceptions reach the
                // catch below.
                var academicCourseLevelResponse = await _apiWorkFlowAcademicService.RemoveAcademicCourseLevel(id);
                if (!academicCourseLevelResponse.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Course Level Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached in the browser only, for 60 seconds. A user can see a list up to a minute old
        /// after saving or deleting, while the server still calls the service for each uncached
        /// request.
        /// </summary>
        [OutputCache(Duration =60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCourseLevel()
        {
            var academicCourseLevelResponse = await _apiWorkFlowAcademicService.GetAcademicCourseLevel();
            if (!academicCourseLevelResponse.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(academicCourseLevelResponse.Message, academicCourseLevelResponse.StatusCode);

            // Sends the unprocessed list, without the paging and filtering the Read action
            // applies.
            return Json(academicCourseLevelResponse.Response , JsonRequestBehavior.AllowGet);
        }
    }
}
