/*
 * Serves the final-signature step for overtime requests, passing every data operation to the
 * injected workflow API service. Index and CalculateEmployeesOvertime load settings into ViewBag
 * for their pages. Their grid read actions add the current user to the search model, call the
 * service and return the results in Kendo grid format. The GET Save prepares a single request for
 * signing. The POST Save stamps each decision with the time and signer, saves the decisions one at
 * a time and sums up the outcome in one JSON message. The constructor attaches the overtime
 * request type to the service's integration header before any action runs.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using PagingRequest = Kendo.Mvc.UI.DataSourceRequest;
using EncryptionBLL = BLL.Base.EncryptionManager;
using LogBLL = BLL.Base.LogInterface;
using Models.ERP;
using BLL.Base;
using ERPWeb.Helper;
using DateUtilities = ERPWeb.Helper.DateUtilities;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OverTimeRequestFinalSignatureApiController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.OverTimeRequest;
        /// <summary>
        /// This integer form of the request type is what gets passed to the integration header and
        /// to GetRequestType.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;//Do not rename
        private readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// The grid result is kept in TempData under a fixed key. Peek reads it without marking it
        /// for removal, so it survives into the next request. When nothing is stored, an empty
        /// PagingResult is returned instead of null.
        /// </summary>
        private PagingResult<OverTimeRequestFinalSignatureGridModel> OverTimeRequestFinalSignaturesModel
        {
            get { return (PagingResult<OverTimeRequestFinalSignatureGridModel>)TempData.Peek("OverTimeRequestFinalSignatureGridModel") ?? new PagingResult<OverTimeRequestFinalSignatureGridModel>(); }
            set { TempData["OverTimeRequestFinalSignatureGridModel"] = value; }
        }

        public OverTimeRequestFinalSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // The header data is set on the service's integration manager when the controller is
            // built, so later service calls from this controller go out with the overtime request
            // type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Index

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3387 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestTypeResponse = await _apiWFService.GetRequestType(RequestTypeInt);

            // Only a missing response object is checked here; in that case the view is rendered
            // with the ApiResponseFailure model.
            if (requestTypeResponse == null)
            {
                return View(ApiResponseFailure);
            }

            var requestType = requestTypeResponse.Response;

            // These two flags tell the index view whether the signer must write a comment when
            // refusing or when approving.
            ViewBag.SignatureRefusedCommentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // This configuration flag, parsed as a boolean, decides which overtime allowance types
            // GetOverTimeAllowanceType offers to the view.
            var WorkingByAllowanceTypeMoneyAndBalance = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(WorkingByAllowanceTypeMoneyAndBalance);

            // A request id is exposed to the view only when the caller supplied one. The plain
            // index leaves ViewBag.RequestId unset.
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        public async Task<ActionResult> OverTimeRequestFinal_Read([DataSourceRequest] PagingRequest request, RequestSearch searchModel, bool? isSearch)
        {

            // The Kendo paging request is converted into the service's own paging request, so
            // paging is done by the service. The user's from/to search dates are copied into the
            // request-date fields that the service filters on.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.SrchUserId = this.CurrentUser.UserCode;
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            var overTimeFinalListResponse = await _apiWFService.GetOverTimeRequestFinalSignaturesByUser(searchModel);

            var pagingResult =  overTimeFinalListResponse.Response;

            // The service's paging result is converted back into the DataSourceResult shape the
            // Kendo grid expects.
            return this.Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        #endregion




        #region Calculate Employees Overtime
        public ActionResult CalculateEmployeesOvertime()
        {

            // Access is checked in code against privilege 3987 instead of through the permission
            // attribute. A failed check renders the UnAuthorized view.
            if (!CheckAuthorization(3987))
                return View(UnAuthorized);
            var WorkingByAllowanceTypeMoneyAndBalance = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.AllowanceType = CommonHelper.GetOverTimeAllowanceType(WorkingByAllowanceTypeMoneyAndBalance);

            return View();
        }

        public async Task<ActionResult> CalculateEmployeesOvertimeFinal_Read([DataSourceRequest] PagingRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // No paging request is set on the search model here. Instead, the dates are copied the
            // other way round, from the request-date fields into SrchFromDate/SrchToDate.
            searchModel.SrchUserId = this.CurrentUser.UserCode;
            searchModel.SrchFromDate = searchModel.SrchRequestFromDate;
            searchModel.SrchToDate = searchModel.SrchRequestToDate;
            var overTimeFinalListResponse = await _apiWFService.CalculateEmployeesOvertimeFinal(searchModel);

            var pagingResult =  overTimeFinalListResponse.Response;

            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory to
            // whatever the service returned.
            return this.Json(pagingResult.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Over Time Request Final Signature Details (Add\Edit)
        
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3388, 3389 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion. The
            // request id is a long, while the signature id is an int.
            var OverTimeRequestFinalSignatureId = Convert.ToInt32(EncryptionBLL.DecryptUrl(strId));
            var OverTimeRequestId = Convert.ToInt64(EncryptionBLL.DecryptUrl(strRequestId));
            ApiOverTimeRequestFinalSignatureModel OverTimeRequestFinalSignatureModel = new ApiOverTimeRequestFinalSignatureModel();
            // The signing form is built from the overtime request id alone. The signature id from
            // the URL is written onto the prepared model afterwards.
            var overTimeFinalSigDetailSModelResponse = await _apiWFService.PrepareOverTimeRequestFinalSignature(OverTimeRequestId);

            var overTimeFinalSigDetailSModel = overTimeFinalSigDetailSModelResponse.Response;

            ViewBag.EmployeeModel = overTimeFinalSigDetailSModel.EmployeeInfo;

            // The employee image is fetched separately and assigned onto the employee model that
            // was just placed in ViewBag.
            ViewBag.EmployeeModel.UserImage = await GetEmployeeImage(overTimeFinalSigDetailSModel.EmployeeInfo.EmployeeCode);

            ViewBag.OverTimeRequestModel = overTimeFinalSigDetailSModel.OverTimeRequest;

            ViewBag.OvertimeTypeName = overTimeFinalSigDetailSModel.OvertimeTypeName;
            ViewBag.OverMinutes = overTimeFinalSigDetailSModel.OverMinutes;
            ViewBag.MsgOverTimeDependOn = overTimeFinalSigDetailSModel.MsgOverTimeDependOn;
            ViewBag.DependOnTimeFrom = overTimeFinalSigDetailSModel.DependOnTimeFrom;
            ViewBag.DependOnTimeTo = overTimeFinalSigDetailSModel.DependOnTimeTo;
            ViewBag.ShiftName = overTimeFinalSigDetailSModel.ShiftName;
            ViewBag.ShiftFromTime = overTimeFinalSigDetailSModel.ShiftFromTime;
            ViewBag.ShiftToTime = overTimeFinalSigDetailSModel.ShiftToTime;

            ViewBag.OverMinutesEvening = overTimeFinalSigDetailSModel.OverMinutesEvening;
            ViewBag.OverMinutesMorning = overTimeFinalSigDetailSModel.OverMinutesMorning;

            ViewBag.AttandanceOverMinutesEvening = overTimeFinalSigDetailSModel.AttandanceOverMinutesEvening;
            ViewBag.AttandanceOverMinutesMorning = overTimeFinalSigDetailSModel.AttandanceOverMinutesMorning;

            ViewBag.Factor = overTimeFinalSigDetailSModel.Factor;
            ViewBag.FactorMorning = overTimeFinalSigDetailSModel.FactorMorning;
            ViewBag.FactorEvening = overTimeFinalSigDetailSModel.FactorEvening;

            ViewBag.BalanceDueDay = overTimeFinalSigDetailSModel.BalanceDueDay;

            // The model passed to the view is the one the service prepared; the empty instance
            // created earlier is replaced.
            OverTimeRequestFinalSignatureModel = overTimeFinalSigDetailSModel.OverTimeRequestFinalSignature;

            OverTimeRequestFinalSignatureModel.OverTimeRequestFinalSignatureId = OverTimeRequestFinalSignatureId;
            OverTimeRequestFinalSignatureModel.CantEdit = overTimeFinalSigDetailSModel.CantEdit;

            ViewBag.ErrorMessage = overTimeFinalSigDetailSModel.ErrorMessage;
            ViewBag.SignatureRefusedComentMandatory = overTimeFinalSigDetailSModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedcommentMandatory = overTimeFinalSigDetailSModel.SignatureApprovedCommentMandatory;

            // Ajax callers get a partial view to embed in the page, while direct navigation gets
            // the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(OverTimeRequestFinalSignatureModel);
            }

            return View(OverTimeRequestFinalSignatureModel);
        }

        #endregion





        #region Save OverTime Request Final Signature
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3389 })]
        [JsonFilter(Param = nameof(lstOverTimeRequestFinalModel), JsonDataType = typeof(List<ApiOverTimeRequestFinalSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiOverTimeRequestFinalSignatureModel> lstOverTimeRequestFinalModel, bool fromSaveIndex)
        {
            // These two values decide the final response: whether any item failed, and the message
            // of the most recently saved item.
            var anyException = false;
            var errorMessage = string.Empty;
            try
            {
                // The client-local time is computed once, so every item in the batch gets the same
                // signature date, time and Hijri date.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                foreach (var overTimeFinalModel in lstOverTimeRequestFinalModel)
                {
                    // The message is cleared for each item, so after the loop it holds only the
                    // last saved item's message. For example, if item 2 of 3 fails and item 3
                    // succeeds with no message, errorMessage is empty but anyException is true.
                    errorMessage = string.Empty;
                    // An Approved value of 0 ends the whole batch at once with Saved false. Items
                    // saved before it stay saved, and the workflow hub is not started.
                    if (overTimeFinalModel.Approved != 0)
                    {
                        overTimeFinalModel.SignatureDate = clientDateTime;
                        overTimeFinalModel.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                        overTimeFinalModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                        overTimeFinalModel.UserId = this.CurrentUser.UserCode;
                        overTimeFinalModel.Turn = 1;
                        overTimeFinalModel.FromSaveIndex = fromSaveIndex;

                        var saveResponse = await _apiWFService.SaveOverTimeRequestFinalSignature(overTimeFinalModel);

                        var issucesded = saveResponse.IsSucceded;
                        // The message is kept even on success, so a non-empty message from a
                        // successful save still leads to the error branches below.
                        errorMessage = saveResponse.Message;
                        if (!issucesded)
                        {
                            anyException = true;
                            // A failed save does not stop the loop; the remaining items are still
                            // processed.
                            continue;
                        }
                    }
                    else
                    {
                        return Json(new { Saved = false, ResultMessage = ValidationMessageRes.SelectAnotherOption });
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so items after the failing one are not attempted. It
                // is logged with forceLog false.
                anyException = true;
                LogBLL.WriteLog(ex.ToString(), LogBLL.LogCategory.Exception, "Save OverTime Request Final Signature Error", forceLog: false);
            }
            if (anyException || !string.IsNullOrEmpty(errorMessage))
            {
                // Only a single-item batch reports failure. A batch of several items with errors
                // falls through and reports a partial success.
                if (lstOverTimeRequestFinalModel.Count == 1)
                {
                    return Json(new { Saved = false, ResultMessage = string.IsNullOrEmpty(errorMessage) ? ValidationMessageRes.SaveFailed : errorMessage });
                }
            }
            // The workflow hub is started whenever this point is reached, including when every
            // item in a batch of several failed.
            StartWorkFlowHub(RequestTypeEnum);
            if (anyException || !string.IsNullOrEmpty(errorMessage))
            {
                return Json(new { Saved = true, ResultMessage = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { Saved = true, ResultMessage = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion

        /// <summary>
        /// Fetches the final-signature details for the given id. Ajax requests get them as a
        /// partial view, other requests as a full page.
        /// </summary>
        public async Task<ActionResult> Details(long id)
        {
            var letterVacationModelResponse = await _apiWFService.GetDetailsForFinalSign(id);

            var letterVacationModel = letterVacationModelResponse.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(letterVacationModel);
            }

            return View(letterVacationModel);
        }
    }
}
