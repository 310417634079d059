/*
 * Serves the penalty-request screens of the workflow area: a grid list, a create/edit form with
 * its post, delete, cancel, signatures, details, an employee penalty history grid and a report
 * page. Every read and write goes through the injected workflow service. The constructor stamps
 * that service's integration header with the request type before any action runs. A request counts
 * as editable only while it has no approval, its main type is InProgress and the current user
 * created it; this is checked when the form is built and again when it is posted. Successful saves
 * and deletes then notify the workflow hub.
 */
using BLL.Base;
using ERPWeb.WebModels;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.WorkFlow.ApiDto;
using Models.Base.Resources;
using Models.Logging;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PenaltyRequestApiController : WorkFlowBaseController
    {
        #region Constants
        /// <summary>
        /// The enum form is used only for the workflow hub notification; the numeric form goes to
        /// the header data and to the service lookups that take a request type.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.PenaltyRequest;
        private const int RequestTypeInt = 13;
        #endregion

        #region Properties
        private readonly IApiWorkFlowService _apiWFService;
        #endregion

        #region CTor
        public PenaltyRequestApiController(IApiWorkFlowService apiWFService) : base()
        {
            _apiWFService = apiWFService;
            // Set once per controller instance on the service's integration manager, so later
            // service calls from this controller go out with this request type's header.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.PenaltyRequestRead })]
        public async Task<ActionResult> Index()
        {
            // A null result returns the failure view; otherwise the request type's print setting
            // reaches the view through ViewBag.
            var requestTypeResult = await _apiWFService.GetRequestType(RequestTypeInt);
            if (requestTypeResult == null)
                return View(ApiResponseFailure);
            int ReqPrint = requestTypeResult.Response.RequsetPrint;
            ViewBag.RequestTypeRepoPrint = ReqPrint;
            return View();
        }
        public async Task<ActionResult> PenaltyRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Kendo's paging and sorting are translated into the service's paging request, and the
            // search carries the current user's code.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.SrchUserId = CurrentUser.UserCode;
            var result = (await _apiWFService.GetSearchPenaltyRequest(searchModel)).Response;
            // A null response becomes an empty page, so the grid gets an empty result instead of a
            // failed request.
            if (result == null)
                result = new PagingResult<PenaltyRequestGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.PenaltyRequestCreate, (int)SecurityPrivilegeIDs.PenaltyRequestEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time, derived from UTC, stamps both the Gregorian and the Hijri
            // creation, modification and penalty dates below.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // Stays false unless the skippable-track branch for a new request replaces it.
            ViewBag.SkippableMainTrack = default(bool);
            ApiPenaltyRequestModel model;
            if (id != null)
            {
                var response = await _apiWFService.GetPenaltyRequestDetails(id.Value);
                model = response.Response;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // A missing track id on the loaded request becomes 0.
                model.TrackCode = model.TrackCodeNavigation.TrackId ?? default(int);
                model.TrackName = CurrentLanguage == Languages.Arabic ? model.TrackCodeNavigation.TrackName : model.TrackCodeNavigation.TrackNameEn;
                // Any one condition locks the form. For example, a request still InProgress with
                // no approvals but created by another user still gets CantEdit set.
                if (model.HaveAnyApproval || model.MainType != (byte)MainTrackType.InProgress || model.CreatedBy != CurrentUser.UserCode)
                    model.CantEdit = true;
            }
            else
            {
                model = new ApiPenaltyRequestModel();
                // A new request starts in progress, with both department and HR approval not
                // responded.
                model.MainType = (byte)MainTrackType.InProgress;
                model.DepartmentApproval = (byte)ApprovalType.NotResponded;
                model.HRApproval = (byte)ApprovalType.NotResponded;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.PenaltyDate = clientDateTime;
                model.PenaltyDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // A user without an employee code gets employee code 0 and skips the track lookup
                // below, leaving the track fields at their defaults.
                model.EmployeeCode = CurrentUser.EmployeeCode ?? default(int);

                if (CurrentUser.EmployeeCode.HasValue)
                {
                    // Users holding the skip privilege get the skippable main track and the flag
                    // the view reads. Other users get their ordinary employee track.
                    if (CheckAuthorization(SecurityPrivilegeIDs.CanSkipMainTrack))
                    {
                        var employeeTrack = (await _apiWFService.GetSkippableMainTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt)).Response;
                        model.TrackName = CurrentLanguage == Languages.Arabic ? employeeTrack.TrackName : employeeTrack.TrackNameEn;
                        model.TrackCode = employeeTrack.TrackId ?? default(int);
                        ViewBag.SkippableMainTrack = employeeTrack.AllowSkipMainTrack;
                    }
                    else 
                    {
                        var employeeTrack = (await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt))
                            .Response;

                        // A missing employee track leaves TrackCode at 0 and TrackName unset
                        // rather than failing the page.
                        if (employeeTrack != null)
                        {
                            model.TrackName = CurrentLanguage == Languages.Arabic ? employeeTrack.TrackName : employeeTrack.TrackNameEn;
                            model.TrackCode = employeeTrack.TrackId ?? default(int);
                        }
                    }
                }
            }
            // Ajax callers get the partial form for embedding; direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3211 })]
        public async Task<ActionResult> Save(ApiPenaltyRequestModel model)
        {
            // The editability rule is re-checked against the stored request, not the posted
            // fields. This runs before model validation, so a locked request is refused even when
            // the posted data is also invalid.
            if (model.PenaltyRequestCode != null)
            {
                var requestInfo = (await _apiWFService.GetPenaltyRequestDetails(model.PenaltyRequestCode.Value)).Response;
                if (requestInfo.HaveAnyApproval || requestInfo.MainType != (byte)MainTrackType.InProgress || requestInfo.CreatedBy != CurrentUser.UserCode)
                    return Json(new { Issucceeded = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            if (!ModelState.IsValid)
                return Json(new { Issucceeded = false, Message = GetModelError() });

            var isSucceeded = false;
            var message = string.Empty;

            // A posted PenaltyRequestCode means an edit of that request; without one, a new
            // request is added.
            if (model.PenaltyRequestCode != null)
            {
                var res = await _apiWFService.EditPenaltyRequest(model, model.PenaltyRequestCode);
                isSucceeded = res.IsSucceded;
                message = res.Message;
            }
            else
            {
                var res = await _apiWFService.AddPenaltyRequest(model);
                isSucceeded = res.IsSucceded;
                message = res.Message;

            }
            if (isSucceeded)
            {
                // The hub is notified only after a successful add or edit.
                StartWorkFlowHub(RequestTypeEnum);

                // A non-empty service message wins; otherwise the generic success text (saved,
                // with email sent) is shown.
                return Json(new { Issucceeded = isSucceeded, Message = string.IsNullOrEmpty(message) == false ? message : ValidationMessageRes.SaveSuccessWithSendingEmail });
            }
            else
                return Json(new { Issucceeded = isSucceeded, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.PenaltyRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool isSucceeded;
            string message;
            try
            {

                // Only the service's success flag is used here. Its message is replaced by fixed
                // delete texts.
                if ((await _apiWFService.RemovePenaltyRequest(id)).IsSucceded)
                {
                    isSucceeded = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceeded = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                isSucceeded = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EventLog, subject: "Delete Penalty Request Error");
            }
            if (isSucceeded)
            {

                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { Issucceeded = isSucceeded, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.PenaltyRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool Issucceded;
            var message = string.Empty;
            var ClientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {

                // Unlike delete, cancel passes the service's own message through when it has one,
                // falling back to the penalty-specific texts below. It does not notify the
                // workflow hub.
                var response = await _apiWFService.CancelPenaltyRequest(id);
                message = response.Message;
                Issucceded = response.IsSucceded;

            }
            catch (Exception ex)
            {
                Issucceded = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EventLog, subject: "Cancel Penalty Request Error");
            }
            if (Issucceded) return Json(new
            {
                Issucceeded = Issucceded,
                Message = string.IsNullOrEmpty(message) ? PenaltyRequestRes.CancelPenaltySuccess : message
            });
            else
            {
                return Json(new
                {
                    Issucceeded = Issucceded,
                    Message = string.IsNullOrEmpty(message) ? PenaltyRequestRes.CancelPenaltyFailed : message
                });
            }
        }

        public async Task<ActionResult> PenaltyRequestSignatures(int id)
        {
            // The service response is handed to the view as is, partial for Ajax and full page
            // otherwise.
            var lstModel = (await _apiWFService.GetPenaltyRequestSignatures(id)).Response;

            if (Request.IsAjaxRequest())
                return PartialView(lstModel);
            return View(lstModel);
        }

        public async Task<ActionResult> Details(int id)
        {
            // The same details call used by the edit form feeds a read-only view here, without the
            // editability flags.
            var model = (await _apiWFService.GetPenaltyRequestDetails(id)).Response;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public async Task<ActionResult> GetEmployeePenaltyHistory([DataSourceRequest] DataSourceRequest request, int? employeeCode, byte? period, short? year)
        {
            // Without an employee the grid receives an empty result shaped by the same request, so
            // paging still works.
            if (employeeCode == null)
                return Json(new List<EmployeePenaltyHistoryModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

            // Period and year are forwarded as given, including null; a null response becomes an
            // empty list before Kendo applies the grid request.
            var result = (await _apiWFService.GetEmployeePenaltyHistory(employeeCode.Value,period, year)).Response;
            if (result == null)
                result = new List<EmployeePenaltyHistoryModel>();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult PenaltyRequestReportDetails(Int64 id)
        {
            // The report view receives only the request id, through ViewBag. Both Ajax and full
            // requests render the same "Report" view.
            ViewBag.PenaltyRequestId = id;
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }
    }
}
