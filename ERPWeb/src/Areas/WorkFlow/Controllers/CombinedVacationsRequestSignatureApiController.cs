/*
 * Serves the screens where the current user signs combined vacation requests, passing everything
 * to the workflow API service. Index and IndexBridge render the list pages. The two read actions
 * turn Kendo grid requests into paged searches for the current user and convert the results back
 * for the grid. The GET Save decrypts ids from the URL and fills the signing form. The POST Save
 * submits a batch of signature decisions and then starts the workflow hubs. The constructor puts
 * request-type header data on the service's integration manager, so every later call in an action
 * carries it.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using Models.Base.Resources;
using ERPWeb.Areas.WorkFlow.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CombinedVacationsRequestSignatureApiController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for this controller; its integer form below is what the service calls
        /// and the header take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CombinedVacationRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;
        public CombinedVacationsRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Done in the constructor so the header is in place before any action calls the
            // service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Combined Vacation Request List
        /// <summary>
        /// The same privilege is checked by hand in IndexBridge.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3152 })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var res = await _apiWFService.GetRequestType(RequestTypeInt);
            if (res == null)
                return View(ApiResponseFailure);

            var apiRequestType = res.Response;
            // The view uses these flags to decide whether a refusal or an approval needs a
            // comment.
            ViewBag.SignatureRefusedComentMandatory = apiRequestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = apiRequestType.SignatureApprovedCommentMandatory;

            // RequestId is set only when supplied, so the view finds it null otherwise.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            var retval = await _apiWFService.GetRequestTypeRepoPrint(RequestTypeInt);
            ViewBag.RequestTypeRepoPrint = retval.Response;

            return View();
        }

        public async Task<ActionResult> CombinedVacationsRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {

            // The request type and the date ranges are always overwritten on the server. The
            // client's Srch dates are copied onto the creation-date and request-date fields that
            // the service searches on.
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;
            searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
            // SrchRequestToDate is copied into the request to-date field, like the three dates above.
            searchModel.ToRequestDate = searchModel.SrchRequestToDate;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The user code comes from the session, not from the client, so only the current
            // user's signatures are requested.
            searchModel.SrchUserId = CurrentUser.UserCode;

            var retval = await _apiWFService.GetCombinedVacationRequestSignaturesByUser(searchModel);
            var result = retval.Response;

            return Json(ConvertPagingResultToDataSourceResult(result));
        }
        #endregion

        #region W.F Request Home Screen
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3154, 3153 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {

            // Both ids arrive encrypted in the URL. A decrypted value that isn't numeric makes
            // Convert throw before the service is called.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));

            // One service call returns all the data for the signing screen; most of what follows
            // copies it into ViewBag.
            var retval = await _apiWFService.PrepareVacationRequestSignature(id, requestId);
            var prepareSignatureRes = retval.Response;

            ViewBag.IsReplacementEmployee = prepareSignatureRes.IsReplacementEmployee;
            ViewBag.RequestModel = prepareSignatureRes.CombinedVacationRequest;
            ViewBag.Annual = prepareSignatureRes.Annual;
            ViewBag.DayOff = prepareSignatureRes.DayOff;
            ViewBag.Holiday = prepareSignatureRes.Holiday;
            ViewBag.OtherBalance = prepareSignatureRes.OtherBalance;
            ViewBag.VacationConsumption = prepareSignatureRes.VacationConsumption;

            var employeeInfo = prepareSignatureRes.EmployeeInfo;
            // The photo is fetched separately by employee code and attached before the model goes
            // to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.VacationTypes = prepareSignatureRes.VacationTypes;
            ViewBag.MissionPlaces = prepareSignatureRes.MissionPlaces;
            // The "After" balances sit beside the current balances set above, so the view can show
            // both.
            ViewBag.AnnualAfter = prepareSignatureRes.AnnualAfter;
            ViewBag.DayOffAfter = prepareSignatureRes.DayOffAfter;
            ViewBag.HolidayAfter = prepareSignatureRes.HolidayAfter;
            ViewBag.OtherBalanceAfter = prepareSignatureRes.OtherBalanceAfter;

            //Vacation Details
            ViewBag.IsVacCollectCodeValid = prepareSignatureRes.IsVacCollectCodeValid;
            ViewBag.SalaryAdvanceRequired = prepareSignatureRes.SalaryAdvanceRequired;
            ViewBag.AirTicketRequired = prepareSignatureRes.AirTicketRequired;
            ViewBag.VisaRequired = prepareSignatureRes.VisaRequired;
            ViewBag.IsHaveDisclaimer = prepareSignatureRes.IsHaveDisclaimer;

            // These flags decide whether the view shows the air ticket, salary advance and visa
            // options.
            ViewBag.VacationShowAirTicketRequired = prepareSignatureRes.VacationShowAirTicketRequired;
            ViewBag.VacationShowSalaryAdvanceRequired = prepareSignatureRes.VacationShowSalaryAdvanceRequired;
            ViewBag.VacationShowVisaRequired = prepareSignatureRes.VacationShowVisaRequired;

            ViewBag.SignatureRefusedComentMandatory = prepareSignatureRes.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = prepareSignatureRes.SignatureApprovedCommentMandatory;

            // Seeds the form that posts back to Save: the decrypted ids are echoed back, and a
            // null VacationRequestId becomes 0.
            return View(new ApiCombinedVacationsRequestSignatureModel()
            {
                VacationRequestSignatureId = id,
                UnitNumber = requestId,
                RepacementName = prepareSignatureRes.ReplacementEmployeeName,
                StepNumber = prepareSignatureRes.StepNumber,
                AddTrackDisclaimer = prepareSignatureRes.AddTrackDisclaimer,
                VacationRequestId = prepareSignatureRes.CombinedVacationRequest.VacationRequestId ?? 0,
            });
        }
        #endregion

        #region New W.F Request Home Screen
        public ActionResult IndexBridge()
        {
            // Here the privilege is checked in code and returns the UnAuthorized view; Index
            // relies on the attribute instead.
            if (!CheckAuthorization(3152))
                return View(UnAuthorized);

            return View();
        }
        /// <summary>
        /// JsonFilter binds the posted JSON into the list parameter.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiCombinedVacationsRequestSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3154 })]
        public async Task<ActionResult> Save(List<ApiCombinedVacationsRequestSignatureModel> lstRequestSignatureModel, bool fromSaveIndex, bool isFromBridge)
        {
            bool anyException = false;
            // Overwritten on every item, so after the loop it holds only the last item's message.
            string message = string.Empty;
            // Read once, so every signature in the batch gets the same date, time and Hijri date.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // An Approved value of 0 on any item rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Succeeded = false, Message = ValidationMessageRes.SelectAnotherOption });

            // Items are saved one at a time. A failed result or an exception marks the batch and
            // moves on to the next item.
            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    requestSignatureModel.FromSaveIndex = fromSaveIndex;
                    requestSignatureModel.IsFromBridge = isFromBridge;
                    requestSignatureModel.SignatureDate = clientDateTime;
                    requestSignatureModel.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    requestSignatureModel.UserId = CurrentUser.UserCode;
                    requestSignatureModel.Turn = 1;

                    var retval = await _apiWFService.SaveCombinedVacationRequestSignature(requestSignatureModel);
                    bool retValue = retval.IsSucceded;
                    message = retval.Message;
                    if (!retValue)
                        anyException = true;
                }
                catch (Exception ex)
                {
                    anyException = true;
                    // The exception is logged but message is left as it was, so a later row's
                    // message can still be shown.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Combined Vacation Request Signature Error");
                }
            }

            // Only a single-item batch reports failure. For example, if one of three items fails,
            // the response still has Succeeded true with the mixed-result message.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { Succeeded = false, Message = (!string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveFailed) });

            // Reached by every batch except a failed single item, even one in which all rows
            // failed. Both the combined vacation hub and the replacement hub are started.
            StartWorkFlowHub(RequestType.CombinedVacationRequest);
            StartWorkFlowHub(RequestType.ReplacementRequest);

            if (anyException)
                return Json(new { Succeeded = true, Message = (!string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows) });
            else
                return Json(new { Succeeded = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        /// <summary>
        /// Unlike CombinedVacationsRequest_Read, this action does no date mapping and calls a
        /// different service method.
        /// </summary>
        public async Task<ActionResult> VacationRequest_ReadBridge([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {

            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var retval = await _apiWFService.GetVacationRequest_ReadBridge(searchModel);
            var result = retval.Response;

            // A null response becomes an empty paging result, so the grid gets an empty page.
            if (result == null)
                result = new PagingResult<ApiCombinedVacationsRequestModel>();

            return Json(ConvertPagingResultToDataSourceResult(result));
        }
        #endregion
    }
}
