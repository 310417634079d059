/*
 * Serves the place screens of the meeting area: a Kendo grid of places, an edit form, add, edit
 * and delete actions, and a JSON list of all places. Each action that calls the meeting service
 * turns a failed response into a failure reply carrying the service's message. The GET Save fills
 * the form from an existing place or leaves it empty. The POST Save chooses between adding and
 * editing based on the posted PlaceCode.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Meeting;
using DALTATO.Integration.Dto;
using Models.Base;

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class PlaceController : BaseController
    {

        #region Fields

        private readonly IApiMeetingService _apiMeetingService;
        #endregion


        #region Ctor

        public PlaceController(IApiMeetingService apiWorkFlowAcademicService)
        {
            _apiMeetingService = apiWorkFlowAcademicService;
        }
        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17019 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The grid request is converted into the search model's paging request, and the paged
        /// result is converted back into a grid result. A failure goes out through the base
        /// controller with the service's status code.
        /// </summary>
        public async Task<ActionResult> Place_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiMeetingService.GetPlace_read(search);
            if (!result.IsSucceded)
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17020, 17021 })]
        public async Task<ActionResult> Save(int? id)
        {
            PlaceModel model;

            if (id.HasValue)
            {

                var response = await _apiMeetingService.GetPlace(id);
                // On failure this GET returns the service message as JSON.
                if (!response.IsSucceded)
                {

                    return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
                }
                model = response.Response;
            }
            else
            {
                model = new PlaceModel();
            }
            // Ajax requests get a partial view, and other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17023 })]
        public async Task<ActionResult> Save(PlaceModel model)
        {
            // Invalid input is rejected before any service call, with the collected model errors
            // as the message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // A PlaceCode of 7 leads to EditPlace(model, 7), while a null PlaceCode means a
                // new place and goes to AddPlace.
                if (model.PlaceCode != null)
                {
                    var response = await _apiMeetingService.EditPlace(model, model.PlaceCode);
                    return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = response.Message });
                }

                var responses = await _apiMeetingService.AddPlace(model);
                return responses.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : Json(new { success = false, message = responses.Message });

            }
            catch (Exception ex)
            {
                // Exceptions are logged as fatal, and the client gets the general error message
                // below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Save  Place Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 17022 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // When the service refuses the removal, its own message is returned.
                var response = await _apiMeetingService.RemovePlace(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : Json(new { success = false, message = response.Message });

            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Fatal, "Delete  Place Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Place

        /// <summary>
        /// Client-side output caching lets the browser reuse this list for up to 60 seconds, so
        /// recent changes may not show at once.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetPlace()
        {
            var response = await _apiMeetingService.GetPlace();
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message }, JsonRequestBehavior.AllowGet);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion Place
    }
}
