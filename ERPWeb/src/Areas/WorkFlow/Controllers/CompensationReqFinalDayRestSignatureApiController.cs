/*
 * MVC controller for the final-signature step of compensation requests for a day of rest, with all
 * data going through IApiWorkFlowService. The constructor stamps the service's integration header
 * with request type 22 before any action runs. Index and the form-building Save read that request
 * type's mandatory-comment flags into ViewBag. The grid read action lists signature rows for the
 * signed-in user. The posted Save signs each submitted row as the final turn and folds the per-row
 * outcomes into one JSON status, while Details renders a request as a partial or full view.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
public class CompensationReqFinalDayRestSignatureApiController : WorkFlowBaseController
{
    private readonly IApiWorkFlowService _apiWFService;
    private const RequestType RequestTypeEnum = RequestType.CompensationRequestForADayOfRest;
    private const int RequestTypeInt = 22;

        /// <summary>
        /// Backed by TempData under a fixed key; Peek reads the entry without marking it for
        /// removal, and the getter falls back to an empty PagingResult when nothing is stored.
        /// </summary>
        private PagingResult<CompensationRequestFinalDayRestSignatureApiModel> CompensationRequestFinalDayRestSignature
        {
            get => (PagingResult<CompensationRequestFinalDayRestSignatureApiModel>)TempData.Peek("CompensationRequestFinalDayRestSignatureApiModel") ?? new PagingResult<CompensationRequestFinalDayRestSignatureApiModel>();
            set => TempData["CompensationRequestFinalDayRestSignatureApiModel"] = value;
        }

        public CompensationReqFinalDayRestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set once per controller instance, so every service call made by the actions goes out
            // with request type 22 in its header data.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

    [Audit]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3391 })]
    public async Task<ActionResult> Index(int? requestId)
    {
        ViewBag.AllowanceType = CommonHelper.GetAllowanceType();
        var resultWF = await _apiWFService.GetRequestType(RequestTypeInt);
        // A null or failed response still renders the view, with both comment flags forced to
        // false and ApiResponseFailure as the model.
        if (resultWF == null || !resultWF.IsSucceded)
        {
            ViewBag.SignatureRefusedComentMandatory = false;
            ViewBag.SignatureApprovedCommentMandatory = false;
            return View(ApiResponseFailure);
        }
        ApiRequestTypeModel requestType = resultWF.Response;
        ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
        ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

        // RequestId is put in ViewBag only when the query string supplies one.
        if (requestId.HasValue)
            ViewBag.RequestId = requestId;
        return View();
    }

    /// <summary>
    /// Read CompensationRequestFinalDayRestSignature by signature User
    /// </summary>
    /// <param name="request"></param>
    /// <param name="searchModel"></param>
    /// <param name="isSearch"></param>
    /// <returns></returns>
    public async Task<ActionResult> CompensationRequestFinal_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
    {
        // The user id is overwritten with the current user's code, so any value posted by the
        // client for SrchUserId is discarded.
        searchModel.SrchUserId = CurrentUser.UserCode;
        searchModel.SrchRequestType = searchModel.SrchRequestType;
        // Copies the search form's date fields into the request-date and creation-date range
        // properties of the search model.
        searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
        searchModel.ToRequestDate = searchModel.SrchRequestToDate;
        searchModel.FromCreationDate = searchModel.SrchFromDate;
        searchModel.ToCreationDate = searchModel.SrchToDate;
        // Translates the Kendo grid's page, sort and filter request into the paging request the
        // service expects.
        searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

        var result = await _apiWFService.GetCompensationRequestFinalDayRestSignatureByUser(searchModel);
        var pagingResult = result.Response;
        // A missing response body becomes an empty paging result, so the grid receives an empty
        // data set instead of a null.
        if (pagingResult == null)
            pagingResult = new PagingResult<CompensationRequestFinalDayRestSignatureGridModel>();

        return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// fill Compensation Final Sign Model
    /// </summary>
    /// <param name="strId"></param>
    /// <param name="strRequestId"></param>
    /// <returns></returns>
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3393, 3392 })]
    public async Task<ActionResult> Save(string strId, string strRequestId)
    {
        // Both ids arrive encrypted in the URL; after decryption, Convert.ToInt32 and
        // Convert.ToInt64 throw if the text is not a valid number.
        int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
        long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));

        var resultSignature = await _apiWFService.GetCompensationRequestFinalSigWithDetails(id);
        var compensationRequestFinalSignModel = resultSignature.Response;
        var employeeInfo = compensationRequestFinalSignModel.EmployeeInfo;
        employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

        ViewBag.EmployeeModel = employeeInfo;
        ViewBag.CompensationRequestModel = compensationRequestFinalSignModel.CompensationRequestForAdayOfRest;
        ViewBag.WorkingHourAttandance = compensationRequestFinalSignModel.WorkingHourAttandance;
        ViewBag.acTimeIn = compensationRequestFinalSignModel.AcTimeIn;
        ViewBag.acTimeOut = compensationRequestFinalSignModel.AcTimeOut;
        ViewBag.msgCompensationDependOn = compensationRequestFinalSignModel.MsgCompensationDependOn;

        // The form model carries the decrypted ids plus the four after-factor compensation values
        // returned by the service.
        var model = new CompensationRequestFinalDayRestSignatureModel
        {
            CompensationRequestFinalDayRestSignatureId = id,
            CompensationRequestForADayOfRestId = requestId,
            CompensationDayAfterFactor = compensationRequestFinalSignModel.CompensationDayAfterFactor,
            CompensationBalanceAfterFactor = compensationRequestFinalSignModel.CompensationBalanceAfterFactor,
            CompensationMoneyAfterFactor = compensationRequestFinalSignModel.CompensationMoneyAfterFactor,
            CompensationOverTimeAfterFactor = compensationRequestFinalSignModel.CompensationOverTimeAfterFactor
        };

        // Fetches the request type again so the signing form knows whether approve or refuse
        // comments are mandatory.
        var requestType = (await _apiWFService.GetRequestType(RequestTypeInt)).Response;
        ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
        ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

        return View(model);
    }

    /// <summary>
    /// Approving CompensationRequestFinal signed by user
    /// </summary>
    /// <param name="lstCompensationRequestFinalModel"></param>
    /// <param name="fromSaveIndex"></param>
    /// <returns></returns>
    [HttpPost]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3393 })]
    [JsonFilter(Param = "lstCompensationRequestFinalModel", JsonDataType = typeof(List<CompensationRequestFinalDayRestSignatureApiModel>))]
    public async Task<ActionResult> Save(List<CompensationRequestFinalDayRestSignatureApiModel> lstCompensationRequestFinalModel, bool fromSaveIndex)
    {
        // anyException turns true if any row fails, and message keeps only the outcome text of the
        // last row processed.
        bool anyException = false;
        // One client timestamp is taken for the whole batch, so every row signed in this call
        // shares the same date, time and Hijri date.
        var clientDateTime = GetClientDateTime(DateTime.UtcNow);
        string message = string.Empty;

        foreach (var compensationRequestFinalSignModel in lstCompensationRequestFinalModel)
        {
            compensationRequestFinalSignModel.FromSaveIndex = fromSaveIndex;
            try
            {
                //if Final signed  or Final Refused
                if (compensationRequestFinalSignModel.Approved != 0)
                {
                    compensationRequestFinalSignModel.SignatureDate = clientDateTime;
                    // Formats the time on a 24-hour clock, for example 14:05:09.
                    compensationRequestFinalSignModel.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    compensationRequestFinalSignModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                    compensationRequestFinalSignModel.UserId = CurrentUser.UserCode;

                    compensationRequestFinalSignModel.Turn = 1;//final
                    var result = await _apiWFService.SaveCompensationRequestFinalDayRestSignature(compensationRequestFinalSignModel);
                    var isSucceeded = result.IsSucceded;

                    // The service's own message is preferred, and the resource text is used only
                    // when that message is empty.
                    if (result.IsSucceded)
                        message = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.SaveSuccess;
                    else
                        message = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.SaveFailed;

                    if (!isSucceeded) anyException = true;
                }
                else
                    return Json(new { Status = false, Message = ValidationMessageRes.SelectAnotherOption });
            }
            catch (Exception myException)
            {
                // The exception is logged and the row is counted as failed, then the loop goes on
                // with the next row.
                LogInterface.WriteLog(myException.ToString(), LogInterface.LogCategory.Exception, "Save Compensation Request  Final Signature Error");
                anyException = true;
                message = ValidationMessageRes.SaveFailed;
            }
        }
                // Runs after every row has been handled, whether or not any row failed.
                StartWorkFlowHub((RequestType)RequestTypeInt);
                // One row that fails returns Status false with that row's message. Three rows with
                // one failure return Status true with the partial-error text. No failures,
                // including an empty list, return the success-with-email text.
                if (anyException && lstCompensationRequestFinalModel.Count == 1)
                    return Json(new { Status = false, Message = message });
                else if (anyException)
                    return Json(new { Status = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
                else
                    return Json(new { Status = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
    }

    /// <summary>
    /// get  CompensationRequestFinalDayRestSignature  Details by Id
    /// </summary>
    /// <param name="id">CompensationRequestFinalDayRestSignature Id - @requestId</param>
    /// <returns></returns>
    public async Task<ActionResult> Details(long id)
    {
        var resultCRFDRD = await _apiWFService.GetCompensationRequestForADayOfRestDetails(id);
        var crfdrdModel = resultCRFDRD.Response;
        // AJAX callers get a partial view, while normal navigation gets the full view with the
        // same model.
        if (Request.IsAjaxRequest())
            return PartialView(crfdrdModel);
        return View(crfdrdModel);
    }

}
}
