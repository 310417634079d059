/*
 * Serves the pages and JSON endpoints for change day-off requests. Every read and write goes to
 * the injected workflow API service, and its wrapped responses become views or {success, message}
 * JSON. The constructor stamps the service's integration header with this request type before any
 * action runs. Save (GET) builds the form model for add or edit, while Save (POST), Delete and
 * Cancel push changes. Each successful change then triggers the workflow hub notification for this
 * request type.
 */
using Models.Base;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base.Resources;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using BLL.Base;
using Models.WorkFlow.Resources;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using ApprovalStatusType = Models.WorkFlow.ApprovalStatus;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Change Dayoff Request Controller
    /// </summary>
    public class ChangeDayoffRequestController : WorkFlowBaseController
    {
        #region Data Members

        /// <summary>
        /// The request type is fixed for the whole controller. RequestTypeInt is the same value as
        /// an int, used for the header data and for looking up the employee's track.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ChangeDayOffRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        #endregion

        #region Constructors

        public ChangeDayoffRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // The header is set in the constructor, so it is in place on the service's integration
            // manager before any action calls the service. It is built from this controller's
            // request type number.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region Actions

        /// <summary>
        /// Plain page shell; the grid on it loads its rows through ChangeDayoffRequest_Read.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3315 })]
        public async Task<ActionResult> Index()
        {
            return View();
        }

        public async Task<ActionResult> ChangeDayoffRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever user id the client sent is overwritten, so the search always runs for the
            // logged-in user's code.
            searchModel.SrchUserId = CurrentUser.UserCode;

            // Kendo's page, sort and filter request is converted to the paging format the API
            // expects, and the reply is converted back by ConvertPagingResultToDataSourceResult.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var getResult = await _apiWFService.GetSearchChangeDayoffRequest(searchModel);

            PagingResult<ChangeDayOffRequestGridModel> changeDayoffRequestsViewModel = getResult.Response;
            // A null response becomes an empty paging result, so the grid receives an empty page
            // instead of a null.
            if (changeDayoffRequestsViewModel == null)
                changeDayoffRequestsViewModel = new PagingResult<ChangeDayOffRequestGridModel>();

            var result = ConvertPagingResultToDataSourceResult(changeDayoffRequestsViewModel);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3316, 3317 })]
        public async Task<ActionResult> Save(long? id)
        {
            // Audit and request dates use the client's local time derived from UTC, not the server
            // clock.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ChangeDayoffRequestModel changeDayoffRequestDto = new();
            // A non-null id means edit mode. The stored request is loaded and stamped as changed
            // by the current user, and its workflow details supply the track name and the edit
            // lock.
            if (id != null)
            {
                // Edit Mode Case
                var result = await _apiWFService.GetChangeDayoffRequest((long)id);
                changeDayoffRequestDto = result.Response;

                changeDayoffRequestDto.RecordLastChangeBy = CurrentUser.UserCode;
                changeDayoffRequestDto.RecordChangeDate = clientDateTime;

                var resultDetails = await _apiWFService.ChangeDayoffRequestGetDetails((long)id);

                var workFlowRequestDto = resultDetails.Response;
                // The track name follows the current UI language: the Arabic name for Arabic, the
                // English name otherwise.
                changeDayoffRequestDto.TrackName = CurrentLanguage == Languages.Arabic ? workFlowRequestDto.WF_Track.TrackName : workFlowRequestDto.WF_Track.TrackNameEn;

                // The form is locked when any approval exists, when the status is no longer
                // Pending, or when the current user did not add the request. For example, a
                // pending request added by user 15 and opened by user 20 compares "20" with "15"
                // and sets CantEdit.
                if (workFlowRequestDto.HaveAnyApproval == true || workFlowRequestDto.MainType != (int)ApprovalStatusType.Pending || workFlowRequestDto.RecordAddBy != CurrentUser.UserCode.ToString())
                    changeDayoffRequestDto.CantEdit = true;
            }
            else
            {
                // In add mode a new request starts as Pending, for both the main status and the
                // department approval. It is dated today in client time, with Hijri copies of the
                // request and add dates.
                changeDayoffRequestDto.RequestDate = clientDateTime.Date;
                changeDayoffRequestDto.MainType = (int)ApprovalStatusType.Pending;
                changeDayoffRequestDto.RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                changeDayoffRequestDto.DepartmentApproval = (byte)ApprovalStatusType.Pending;
                changeDayoffRequestDto.RecordAddBy = CurrentUser.UserCode.ToString();
                changeDayoffRequestDto.RecordAddDate = clientDateTime;
                changeDayoffRequestDto.AddDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);

                // Without an employee code the employee id falls back to 0 and no track is looked
                // up, so TrackCode and TrackName stay unset.
                changeDayoffRequestDto.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
                if (CurrentUser.EmployeeCode != null)
                {
                    var track = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);
                    changeDayoffRequestDto.WF_Track = track.Response;
                    if (changeDayoffRequestDto.WF_Track != null)
                    {
                        // A track whose TrackId is null gives TrackCode 0.
                        changeDayoffRequestDto.TrackCode = changeDayoffRequestDto.WF_Track.TrackId.GetValueOrDefault();
                        changeDayoffRequestDto.TrackName = CurrentLanguage == Languages.Arabic ? changeDayoffRequestDto.WF_Track.TrackName : changeDayoffRequestDto.WF_Track.TrackNameEn;
                    }
                }
            }

            // Ajax calls get the form as a partial for a popup; normal navigation gets the full
            // view.
            if (Request.IsAjaxRequest())
                return PartialView(changeDayoffRequestDto);
            else
                return View(changeDayoffRequestDto);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3320 })]
        public async Task<ActionResult> Save(ChangeDayoffRequestModel changeDayoffRequest)
        {
            var successMessage = string.Empty;

            // The posted model goes straight to the add endpoint, and the outcome is judged only
            // by IsSucceded.
            var result = await _apiWFService.AddChangeDayoffRequest(changeDayoffRequest);
            changeDayoffRequest = result.Response;

            if (result.IsSucceded)
            {
                successMessage = result.Message;
            }
            else
            {
                // On failure the service's own message is returned to the client.
                return Json(new { success = false, message = result.Message });
            }
            // On success the client is shown the save-with-email resource text.
            successMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;

            // Send signalR Quick Action After successful Add or Edit
            StartWorkFlowHub(RequestTypeEnum);

            return Json(new { success = true, message = successMessage });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3318 })]
        [HttpPost]
        public async Task<ActionResult> Delete(long id)
        {
            bool processedSuccessfully;
            string message;
            try
            {
                var result = await _apiWFService.RemoveChangeDayoffRequest(id);
                // Success here is the boolean Response of the remove call. A call that completes
                // but returns false is reported as a failed delete.
                if (result.Response)
                {
                    processedSuccessfully = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    processedSuccessfully = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (System.Exception exp)
            {
                // Any exception from the service call is logged with its full text and reported to
                // the client only as a general error.
                processedSuccessfully = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Delete Change Dayoff Request Error", false);
            }

            // The workflow hub is notified only when the delete went through.
            if (processedSuccessfully)
            {
                // Send signalR Quick Action After successful Delete
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new
            {
                success = processedSuccessfully,
                message
            });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3319 })]
        [HttpPost]
        public async Task<ActionResult> Cancel(long id)
        {
            bool processedSuccessfully;
            string message = string.Empty;
            try
            {

                var result = await _apiWFService.CancelChangeDayOffRequest(id);
                // Unlike Delete, cancel success is judged by IsSucceded rather than by the
                // response value.
                if (result.IsSucceded)
                {
                    processedSuccessfully = true;
                    message = ChangeDayoffRequestRes.CancelChangeDayoffSuccess;
                }
                else
                {
                    processedSuccessfully = false;
                    message = ChangeDayoffRequestRes.CancelChangeDayoffFailed;
                }
            }
            catch (System.Exception exp)
            {
                processedSuccessfully = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Cancel Change Dayoff Request Error", false);
            }
            if (processedSuccessfully)
            {
                // Send signalR Quick Action After successful Cancel
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { success = processedSuccessfully, message });
        }

        public async Task<ActionResult> Details(long id)
        {
            // Uses the same details call as the edit form.
            var result = await _apiWFService.ChangeDayoffRequestGetDetails(id);
            var changeDayoffRequestDto = result.Response;
            // A missing request returns a JSON error, allowed over GET, even to a normal page
            // request.
            if (changeDayoffRequestDto == null)
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);

            if (Request.IsAjaxRequest())
                return PartialView(changeDayoffRequestDto);
            else
                return View(changeDayoffRequestDto);

        }

        public async Task<ActionResult> ChangeDayoffRequestSignatures(long id)
        {
            var result = await _apiWFService.GetChangeDayOffRequestsSignatures(id);
            List<ChangeDayoffRequestSignatureModel> changeDayoffRequestSignatures = result.Response;

            // An empty signature list is reported as a general error instead of rendering an empty
            // view.
            if (changeDayoffRequestSignatures.Count == 0)
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);

            if (Request.IsAjaxRequest())
                return PartialView(changeDayoffRequestSignatures);
            else
                return View(changeDayoffRequestSignatures);

        }
        #endregion
    }
}
