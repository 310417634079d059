/*
 * Handles the approver side of change-day-off requests. It shows the signature page, feeds the
 * Kendo grid of the current user's pending signatures, shows the form for one signature, and saves
 * a batch of signatures. Every backend call goes through the injected workflow API service, whose
 * request header the constructor binds to this request type. The grid fetches from the API only on
 * page one or on an explicit search and caches the rows in TempData, so later page requests are
 * served from that cached list. A save stamps each signature with the client's date, time, Hijri
 * date, turn and user, posts the rows one at a time and returns one combined result.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Models.WorkFlow.ApiDto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeDayoffRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type. The constructor header and both request-type lookups use its integer
        /// form.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.ChangeDayOffRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        private List<ChangeDayoffRequestModel> ChangeDayOffRequestSignaturesList
        {
            get
            {
                // Peek reads the entry without marking it for removal, so it survives into later
                // requests. A missing entry yields a fresh empty list that is not stored back.
                return (List<ChangeDayoffRequestModel>)(TempData.Peek("ChangeDayOffRequestSignaturesList") ?? new List<ChangeDayoffRequestModel>());
            }
            set
            {
                TempData["ChangeDayOffRequestSignaturesList"] = value;
            }
        }

        public ChangeDayoffRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFService = apiWorkFlowService;
            // The header is set on the injected service's integration manager once, so every call
            // this controller makes afterwards carries this request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PRV_ChangeDayoffRequestSignaturePage })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // The request-type settings are loaded before the privilege check. A null response
            // shows the failure view at once.
            var apiResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            if (apiResponse == null)
            {
                return View(ApiResponseFailure);
            }
            var model = apiResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = model.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = model.SignatureApprovedCommentMandatory;

            if (!CheckAuthorization(SecurityPrivilege.PRV_ChangeDayoffRequestSignaturePage))
            {
                return View(UnAuthorized);
            }
            // A request id passed in the URL is handed to the view only when present.
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> ChangeDayoffRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The API is queried only for page one or when isSearch is true. SrchUserId is always
            // overwritten with the current user, so the client cannot list another user's
            // signatures. Example: a move to page 3 without searching reuses the list stored at
            // page 1.
            if (request.Page == 1 || isSearch == true)
            {
                searchModel.SrchUserId = CurrentUser.UserCode;
                var response = await _apiWFService.GetChangeDayOffRequestSignaturesByUser(searchModel);
                List<ChangeDayoffRequestSignatureGridModel> models = response.Response;
                TempData["ChangeDayoffRequestSignatures"] = models;
            }

            // Peek keeps the cached list for the next page request. ToDataSourceResult then pages,
            // sorts and filters it in memory.
            var ChangeDayoffRequestSignatures = TempData.Peek("ChangeDayoffRequestSignatures") as List<ChangeDayoffRequestSignatureGridModel>;
            return Json(ChangeDayoffRequestSignatures.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PRV_AddChangeDayoffRequestSignature, (int)SecurityPrivilege.PRV_EditChangeDayoffRequestSignature })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion. The
            // signature id is an int and the request id is a long.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var model = new ChangeDayoffRequestSignatureModel { ChangeDayoffRequestSignatureId = id, ChangeDayoffRequestId = requestId };

            var workflowApiResponse = await _apiWFService.GetChangeDayoffRequest(requestId);
            var changeDayoffRequest = workflowApiResponse.Response;
            var sigRecordApiResponse = await _apiWFService.GetChangeDayOffRequestSignaturesById(id);
            var sig = sigRecordApiResponse.Response;

            ViewBag.changeDayoffRequest = changeDayoffRequest;
            // The employee is looked up from the request's EmployeeId. The image is then attached
            // to that same employee object, which goes to the view.
            var empInfoResponse = await _apiWFService.GetEmployeeInfo(changeDayoffRequest.EmployeeId);
            EmployeeModel employeeInfo = empInfoResponse.Response;

            var employeeModel = employeeInfo;
            employeeModel.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            // The request's own signature collection is searched for this signature id. When it is
            // not found, StepNumber becomes 0.
            var trackSig = changeDayoffRequest.ChangeDayoffRequestSignatureCodeNavigation.FirstOrDefault(p => p.ChangeDayoffRequestSignatureId == id);
            model.StepNumber = trackSig?.StepNumber ?? 0;

            // Whether the request's track is ordered is passed to the view.
            ViewBag.TrackIsOrdered = changeDayoffRequest.WF_Track.IsOrdered;
            var requestTypeResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            var requestType = requestTypeResponse.Response;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            
            // The model's StepNumber comes from the signature record fetched by id.
            return View(
                 new ChangeDayoffRequestSignatureModel { ChangeDayoffRequestSignatureId = id, ChangeDayoffRequestId = requestId, StepNumber = sig.StepNumber });
        }

        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ChangeDayoffRequestSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.PRV_AddChangeDayoffRequestSignature })]
        public async Task<ActionResult> Save(List<ChangeDayoffRequestSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;
            // An Approved value of 0 on any row rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var Sigmodel in lstRequestSignatureModel)
            {
                try
                {
                    // The client-local time is taken again for each row, so rows saved in one
                    // batch can carry slightly different timestamps.
                    var now = GetClientDateTime(DateTime.UtcNow);
                    Sigmodel.SignatureDate = now;
                    Sigmodel.SignatureTime = now.ToString("HH:mm:ss");
                    Sigmodel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(now, 0);
                    Sigmodel.Turn = 1;
                    Sigmodel.UserId = CurrentUser.UserCode;

                    var ChangeDayoffRequestSignatureApiResponse = await _apiWFService.SaveChangeDayOffRequestSignature(Sigmodel);
                    var isSaved = ChangeDayoffRequestSignatureApiResponse.IsSucceded;
                    // The message is overwritten on every row, so only the last saved row's API
                    // message can reach the failure response.
                    message = ChangeDayoffRequestSignatureApiResponse.Message;
                    if (!isSaved)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown error is logged and counted like a failed save, and the loop goes
                    // on to the next row.
                    anyException = true;
                    LogInterface
                      .WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Change Day off Request Signature Error", false);
                }
            }
            // A failure fails the call only when no signature was saved; a batch still
            // reports success, with a message noting that some rows failed.
            if (anyException && !anySuccess)
            {
                // When the API gave no message, the generic save-failed text is used.
                return Json(new { success = false, message = String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // The workflow hub is started whenever the call does not fail outright. This includes
            // an empty list, because neither flag is set and the success path runs.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new
            {
                success = true,
                message = anyException ?
                 ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows :
                 ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }
    }
}
