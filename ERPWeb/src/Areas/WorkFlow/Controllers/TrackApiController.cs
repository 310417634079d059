/*
 * Backs the workflow track screens: a server-paged track grid, the track edit form, and add, edit,
 * delete and copy of tracks. It also handles a nested grid of TrackMaxDays day ranges and several
 * JSON lookups of tracks and levels for other pages. Each action forwards to the injected
 * IApiWorkFlowService and unwraps its Response, Message or IsSucceded. The write actions share one
 * pattern. They call the service and pass a success flag and message into g<bool, string>,
 * returned as JSON. On an exception they log an error and reply with the general-error message.
 */
using BLL.Base;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{

    public class TrackApiController : BaseController
    {
        #region Field
        private readonly IApiWorkFlowService _apiWfService;

        #endregion

        #region Constructor
        public TrackApiController(IApiWorkFlowService apiWfService )
        {
            _apiWfService = apiWfService;
        }
        #endregion
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3007 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> Track_Read([DataSourceRequest] DataSourceRequest request, SerchEmpTrackModel employeeSearch)
        {
            // The grid request is converted into the search model's PagingRequest so paging
            // settings travel to the API with the search filters, and the returned PagingResult is
            // converted back into the grid's result shape.
            employeeSearch.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<ApiCompleteTrackModel> pagingResult = (await _apiWfService.GetTrack_Read(employeeSearch)).Response;
            return Json(this.ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        #region Track
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3008, 3009 })]
        public async Task<ActionResult> Save(string strId)
        {
            // strId is an encrypted URL token; a decrypted value of 0 becomes null before calling
            // GetForSaveTrack, the same null TrackId that the POST Save treats as a new track.
            int? id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            if (id == 0) id = null;

            // LocationCode and the user-type list reach the view through ViewBag, not through the
            // model.
            ViewBag.LocationCode = CurrentUser.LocationCode;

            ApiCompleteTrackModel model;

            var response = (await _apiWfService.GetForSaveTrack(id)).Response;
            model = response.TrackNavigation;
            ViewBag.LstUserTypes = response.usertTypeNavigation;

            // Ajax requests receive only the partial view so it can be embedded in the calling
            // page; ordinary requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3011 })]
        public async Task<ActionResult> CheckTrackOptions(ApiCompleteTrackModel model)
        {
            // Sends the track's default and bridge flags, its id and its request-type codes to the
            // API for checking; the API's flag and message are returned unchanged, so the client
            // shows whatever text the API supplies.
            var result = await _apiWfService.CheckTrackOptions(model.IsDefault, model.IsBridge, model.RequestTypeId, model.TrackId, model.GeneralRequestTypeCode,model.VacationCode, model.TimePermissionCode, model.LetterAuthenticationCode);
            bool isSucceded = result.IsSucceded;
            string msg = result.Message;

            return Json(new g<bool, string>(isSucceded, msg));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3011 })]
        public async Task<ActionResult> Save(ApiCompleteTrackModel track)
        {
            // Invalid model state stops the save before any API call, and the reply carries the
            // text built by GetModelError.
            if (!ModelState.IsValid)
                return Json(new g<bool, string>(false, GetModelError()));
            try
            {
                // Every save from this form sets SkippSendEmailAfterTrack to true before the add
                // or edit call.
                track.SkippSendEmailAfterTrack = true;
                bool isSuccess;
                string message;
                // A null TrackId selects AddTrack; any value selects EditTrack with that id, and
                // both results are read the same way.
                if (track.TrackId != null)
                {
                    var result = await _apiWfService.EditTrack(track, track.TrackId);
                    isSuccess = result.IsSucceded;
                    message = result.Message;
                }
                else
                {
                    var result = await _apiWfService.AddTrack(track);
                    isSuccess = result.IsSucceded;
                    message = result.Message;
                }
                // The API message is kept when present, and the local text is used only when it is
                // null or empty. For example, a failed edit with an empty message yields (false,
                // SaveFailed), while one with a message yields (false, that message).
                if (isSuccess)
                    return Json(new g<bool, string>(isSuccess, String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message));
                // Together the two checks cover every outcome, so the general-error return below
                // is reached only after an exception.
                if (!isSuccess)
                    return Json(new g<bool, string>(isSuccess, String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Track Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3010 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Same message rule as Save: the API text wins, and DeleteSuccess or DeleteFailed
                // fills in only when it is empty.
                var result = await _apiWfService.RemoveTrack(id);
                string message = result.Message;
                bool isSuccess = result.IsSucceded;
                if (isSuccess)
                    return Json(new g<bool, string>(isSuccess, String.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message));
                if (!isSuccess)
                    return Json(new g<bool, string>(isSuccess, String.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Track Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        #region Additional Track
        public async Task<ActionResult> AddtionalTrack(int trackId, int? trackMaxDaysId)
        {
            var model = new TrackMaxDaysModel();
            // The user code and the client's current time, derived from UtcNow by
            // GetClientDateTime, go to the API. The response's WfTrackMaxDayNavigation replaces
            // the empty model created above, and its detail list goes to ViewBag.LstUserTypes.
            var response = (await _apiWfService.GetAdditionalTrack(trackId, trackMaxDaysId, CurrentUser.UserCode, GetClientDateTime(DateTime.UtcNow))).Response;
            model = response.WfTrackMaxDayNavigation;

            ViewBag.LstUserTypes = response.WfTrackMaxDaysDetailNavigation;

            return View(model);
        }

        public async Task<ActionResult> TrackMaxDays_Read([DataSourceRequest] DataSourceRequest request, int trackId)
        {
            // All max-days rows for the track are fetched and then paged in memory by
            // ToDataSourceResult, unlike Track_Read, which pages through the API.
            var response = (await _apiWfService.TrackMaxDays_Read(trackId)).Response;
            return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3011 })]
        public async Task<ActionResult> AddtionalTrack(TrackMaxDaysModel track)
        {
            // The range check runs only when MaxDaysCount has a value, so an open-ended range
            // passes. For example, Min 10 with Max 5 is rejected, while Min 10 with Max null is
            // sent on.
            if (track.MinDaysCount > track.MaxDaysCount && track.MaxDaysCount != null)
                return Json(new g<bool, string>(false, TrackRes.MaxDaysCountShouldBeMoreThanOrEqualMinDaysCount));
            try
            {
                bool isSuccess;
                string message;
                // A null TrackMaxDaysId adds a new range for the track; otherwise the row with
                // that id is edited.
                if (track.TrackMaxDaysId != null)
                {
                    var result = await _apiWfService.EditTrackMaxdays(track, track.TrackMaxDaysId);
                    isSuccess = result.IsSucceded;
                    message = result.Message;
                }
                else
                {
                    var result = await _apiWfService.AddTrackMaxdays(track);
                    isSuccess = result.IsSucceded;
                    message = result.Message;
                }
                // Unlike the track Save, the API message is discarded here and only the local
                // SaveSuccess or SaveFailed text is returned.
                if (isSuccess)
                {
                    isSuccess = true; message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccess = false; message = ValidationMessageRes.SaveFailed;
                }

                return Json(new g<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Track MaxDays Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #endregion

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15451 })]
        public async Task<ActionResult> CopyTrack(int trackId)
        {
            try
            {
                var isSuccess = false;
                var userCode = CurrentUser.UserCode;
                // Only IsSucceded decides the reply; success uses the copy-specific
                // TrackRes.SaveCopySuccess text rather than the generic save message.
                WebApiResponse<int> response = (await _apiWfService.CopyTrack(trackId));
                var request = response.Response;

                isSuccess = response.IsSucceded;
                string message;
                if (isSuccess)
                    message = TrackRes.SaveCopySuccess;
                else
                    message = ValidationMessageRes.SaveFailed;

                return Json(new g<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Copy Track Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3010 })]
        public async Task<ActionResult> DeleteAddtionalTrack(int id)
        {
            try
            {
                // As in the POST AddtionalTrack, the API message is replaced by the local
                // DeleteSuccess or DeleteFailed text.
                var result = await _apiWfService.RemoveTrackMaxDays(id);
                bool isSuccess = result.IsSucceded;
                string message = result.Message;
                if (isSuccess)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                return Json(new g<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Track MaxDays Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The browser caches each URL's result for 60 seconds, so a track change can take up to a
        /// minute to appear in this lookup.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTracksByRequestType(int requestTypeId, bool? isOverloadBudget)
        {
            // A missing isOverloadBudget is treated as false before the service call.
            isOverloadBudget = isOverloadBudget ?? false;
            var apiTracks = (await _apiWfService.GetTracksByRequestTypeisOverload(requestTypeId, isOverloadBudget??false)).Response;

            return Json(apiTracks, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This lookup has no OutputCache attribute, so each call reaches the API.
        /// </summary>
        public async Task<JsonResult> GetTrackByRequestTypeAndFinancialPaymentTypeCode(int requestTypeId, bool? isOverloadBudget,int financialPaymentTypeCode)
        {
            isOverloadBudget = isOverloadBudget ?? false;
            var apiTracks = (await _apiWfService.GetTrackByRequestTypeAndFinancialPaymentTypeCode(requestTypeId, isOverloadBudget ?? false, financialPaymentTypeCode)).Response;

            return Json(apiTracks, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<JsonResult> GetAppraisalTracksForBonusRequest()
        {
            // Both appraisal lookups fix the request type in the call and take no parameters, so
            // with the 60-second client cache every request to the URL gets the same list until it
            // expires.
            var apiTracks = (await _apiWfService.GetAppraisalTracksForBonusRequest(15 /*request type for bonus evaluation from appraisel*/)).Response;
            return Json(apiTracks, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAppraisalTracksPromotion()
        {           
            var apiTracks =  (await _apiWfService.GetAppraisalTracksPromotionByRequestType(10 /*request type for promotion evaluation from appraisel*/)).Response;
            return Json(apiTracks, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetLevelsByRequestType(int? requestTypeCode, int? trackId, byte isClosed)
        {
            var levels = (await _apiWfService.GetLevelsByRequestType(requestTypeCode, trackId, isClosed)).Response;

            return Json(levels, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetBranchTrack(int branchId, int requestTypeCode)
        {
            try
            {
                // A branchId of 0 returns an empty list at once without calling the API.
                if (branchId == 0)
                    return Json(new List<ApiTrackModel>(), JsonRequestBehavior.AllowGet);

                List<ApiTrackModel> list = (await _apiWfService.GetTrackByBranchandRequestTypeId(branchId, requestTypeCode)).Response.ToList();
                return Json(list, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                // On any exception the action returns the number 0 as JSON instead of a list and
                // writes no log, so callers must handle a non-array reply.
                return Json(0);
            }
        }

        public async Task<ActionResult> GetTracksFollowRequests(int requestTypeCode)
        {
            try
            {

                // No client cache applies here, so the tracks are fetched fresh on every call;
                // failures return 0, as in GetBranchTrack.
                List<ApiTrackModel> list = (await _apiWfService.GetTracksFollowRequests(requestTypeCode)).Response.ToList();
                return Json(list, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(0);
            }
        }
    }
}
