/*
 * Manages on-campus location records through the academic API service: a Kendo grid read, a create
 * and edit form load and post, delete, and a plain JSON list cached for 60 seconds. A failed API
 * result goes to ResponseFailedMessage with the API's message and status code. An exception in
 * save or delete is logged and answered with a general error.
 */
using ERPWeb.Controllers;
using System;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using static BLL.Base.LogInterface;
using Models.Base.Resources;
using Models.Base;
using Models.WorkFlow.AcademicResources;
using Models.WorkFlow.AcademicDto;
using System.Threading.Tasks;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class OnCampusLocationController : BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public OnCampusLocationController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #region RKA

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicOnCampusLocation_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full list is fetched and Kendo's paging, sorting and filtering are applied in
            // memory by ToDataSourceResult.
            var cardsResult = await _apiWorkFlowAcademicService.GetAcademicOnCampusLocation();
            if (!cardsResult.IsSucceded)
            {
                return this.ResponseFailedMessage<AcademicCommonRes>(cardsResult.Message, cardsResult.StatusCode);
            }

            return Json(cardsResult.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicOnCampusLocationModel model;
            // With an id, the stored location is loaded for editing; a failed load returns the API
            // error instead of a form. Without an id, an empty model starts a new record.
            if (id != null)
            {
                var viewOrdersResult = await _apiWorkFlowAcademicService.GetAcademicOnCampusLocation(id);
                if (!viewOrdersResult.IsSucceded)
                {
                    return this.ResponseFailedMessage<AcademicCommonRes>(viewOrdersResult.Message, viewOrdersResult.StatusCode);
                }
                model = viewOrdersResult.Response;
            }
            else
            {
                model = new AcademicOnCampusLocationModel();
            }
            // Ajax callers get the partial view; direct navigation gets the full page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicOnCampusLocationModel model)
        {
            // Unlike the committee save, an invalid model is always rejected, even when
            // GetModelError returns no text.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
             
            try
            {
                // A present OnCampusLocationCode selects edit, otherwise add. Both branches return
                // directly, so the general error at the end is reached only after a logged
                // exception.
                if (model.OnCampusLocationCode != null)
                {
                    var result = await _apiWorkFlowAcademicService.EditAcademicOnCampusLocation(model, model.OnCampusLocationCode);
                    return result.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);

                }
                else
                {
                    var result = await _apiWorkFlowAcademicService.AddAcademicOnCampusLocation(model);
                    return result.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Save On Campus Location Error", false);
            }

            return Json(new { status = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]

        public async Task<ActionResult> Delete(int id)
        {
            // An API failure returns the service's message and status; a thrown exception falls
            // through to the general error below.
            try
            {
                var info = await _apiWorkFlowAcademicService.RemoveAcademicOnCampusLocation(id);
                return info.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(info.Message, info.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Delete On Campus Location Error", false);
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError });
        }

        #region Get Lists
        /// <summary>
        /// The response is cached for 60 seconds, so additions or deletions may not appear in this
        /// list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60)]
        public async Task<ActionResult> GetAcademicOnCampusLocation()
        {
            var cardsResult = await _apiWorkFlowAcademicService.GetAcademicOnCampusLocation();
            if (!cardsResult.IsSucceded)
            {
                return this.ResponseFailedMessage<AcademicCommonRes>(cardsResult.Message, cardsResult.StatusCode);
            }
            return Json(cardsResult.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #endregion
    }
}
