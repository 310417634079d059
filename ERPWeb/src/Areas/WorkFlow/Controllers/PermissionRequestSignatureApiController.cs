/*
 * Serves the workflow screens where a signer reviews and signs permission requests, with most data
 * fetched and saved through an injected workflow API service. The constructor sets that service's
 * integration header to the permission request type before any action runs. Index loads the type's
 * comment-mandatory flags for the view. PermissionRequest_Read fills a Kendo grid with the current
 * user's paged signatures. The GET Save builds the signing form from encrypted ids, and the POST
 * Save stamps each decision with one client-adjusted time and submits the rows one at a time.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PermissionRequestSignatureApiController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.PermissionRequest;
        private const int RequestTypeInt = (int)RequestType.PermissionRequest;
        private readonly IApiWorkFlowService _apiWFService;

        public PermissionRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets the header on the service's integration manager, so calls this controller makes
            // through the service carry the permission request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestType.PermissionRequest);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3040 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var res = await _apiWFService.GetRequestType((int)RequestType.PermissionRequest);
            // A null result sends the failure payload to the view instead of reading the flags
            // below.
            if (res == null)
            {
                return View(ApiResponseFailure);
            }
            var requestType = res.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            // ViewBag.RequestId stays unset when no id is given.
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> PermissionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // Always limits the search to the signed-in user and overwrites any user id the client
            // sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Turns Kendo's page, sort and filter settings into the service's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var res = await _apiWFService.GetPermissionRequestSignaturesByUser(searchModel);
            // A null response becomes an empty paging result, so the grid shows no rows.
            PagingResult<PermissionRequestSignatureGridModel> result = res.Response ?? new PagingResult<PermissionRequestSignatureGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3041, 3042 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted. The signature id is parsed as an int and the request id
            // as a long.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var res = await _apiWFService.GetPermissionRequestForSaveDetails(requestId);
            PermissionCustomDetailDto result = res.Response;
            var permissionRequest = result.PermissionRequestNavigation;

            // Finds the request's signature row with this id. Its StepNumber goes into the
            // returned model.
            var sig = permissionRequest.PermissionRequestSignatures.Where(p => p.PermissionRequestSignatureId == id).FirstOrDefault();
            ViewBag.permissionRequestDetails = permissionRequest;
            ViewBag.TimeAttendance = result.TimeAttendance;
            // The config value WFPermissionMissionNo is compared with the request's permission
            // code. Only on a match does the view also get the year and the month name.
            int timepermissionMissionNo = Convert.ToInt32(CommonHelper.GetConfigParameter("WFPermissionMissionNo").ConfigValue);
            ViewBag.TimePermissionCode = permissionRequest.TimePermissionCode;
            if (permissionRequest.TimePermissionCode == timepermissionMissionNo)
            {
                ViewBag.TimePermissionCode = permissionRequest.TimePermissionCode;
                ViewBag.PYear = permissionRequest.PYear;
                // Looks up the month whose LookupCode equals Period and takes its LookupName. With
                // no match, ViewBag.Period is null.
                ViewBag.Period = CommonHelper.GetMonths().Where(p => p.LookupCode == permissionRequest.Period).Select(p => p.LookupName).FirstOrDefault();
            }
            ViewBag.TrackIsOrdered = permissionRequest.TrackCodeNavigation.IsOrdered;
            EmployeeModel employeeInfo = result.EmployeeInfo;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.ShiftType = result.ShiftType;
            ViewBag.PermissionCountPerMonth = result.PermissionCountPerMonth;

            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = result.SignatureApprovedCommentMandatory;

            return View(new ApiPermissionRequestSignatureModel()
            {
                PermissionRequestSignatureId = id,
                PermissionRequestId = requestId,
                StepNumber = sig.StepNumber
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3042 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiPermissionRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiPermissionRequestSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            string message = string.Empty;
            // Computed once, so every row in the batch gets the same signature date, time and
            // Hijri date.
            DateTime date = GetClientDateTime(DateTime.UtcNow);
            // If any row has Approved equal to 0, the whole batch is rejected before any row is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new g<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    if (item.Approved != 0)
                    {
                        item.SignatureDate = date;
                        // Uses a 24-hour clock, for example 14:05:09.
                        item.SignatureTime = date.ToString("HH:mm:ss");
                        item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(date);
                        // Turn and UserId are set on the server, replacing whatever the client
                        // posted.
                        item.Turn = 1;
                        item.UserId = CurrentUser.UserCode;
                        var res = await _apiWFService.SavePermissionRequestSignature(item);
                        if (!res.IsSucceded)
                        {
                            anyException = true;
                            // Only the last failure message is kept. It is shown only when no
                            // row of the batch was saved.
                            message = res.Message;
                        }
                        else
                        {
                            anySaved = true;
                        }
                    }
                }
                catch (Exception e)
                {

                    // Exceptions mark a failure but leave the message unchanged. If every row
                    // throws, the generic SaveFailed text is returned.
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.EXCEPTION, "Save Permission Request Signature Error", false);
                }

            }
            // When no row was saved, any failure is reported as a failure, using the service message
            // if one was returned. With several rows, partial failure still counts as success, so
            // the grid refreshes for the rows that were saved.
            if (anyException && !anySaved)
            {
                return Json(new g<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }
            // Reached whenever the batch did not fail completely, including an empty list. The hub
            // for the permission request type is started before the reply is sent.
            StartWorkFlowHub(RequestType.PermissionRequest);
            if (anyException)
            {
                // At least one row was saved and at least one failed, so the reply is success with
                // the partial-error message.
                return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }
            return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
    }
}
