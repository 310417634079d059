/*
 * Handles the signing of rehire-employee requests, which use request type 69, through a remote
 * workflow API. Index reads the request type's comment-mandatory flags for the page, and
 * RehireEmployeeRequest_Read feeds a Kendo grid with the current user's signatures for this type.
 * The GET Save decrypts the signature and request ids, then gathers request details, attachments,
 * employee data and image into ViewBag for the signing form. The POST Save stamps each submitted
 * signature with the client time and the user, saves the rows one by one, and then notifies the
 * workflow hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using Models.Common;
using Models.Recruitment;
using Models.Personal;
using BLL.Personal;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RehireEmployeeRequestSignatureController : WorkFlowBaseController
    {
        #region Constructor

        /// <summary>
        /// Both constants hold the same code: the enum form is passed to the hub and the int form
        /// goes to API calls and headers.
        /// </summary>
        private const RequestType RequestTypeEnum = (RequestType)RequestTypeInt;
        private const int RequestTypeInt = 69;

        private readonly IApiWorkFlowService _apiService;

        public RehireEmployeeRequestSignatureController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
            // The integration manager gets header data for this request type here, before any
            // action calls the service.
            _apiService._integrationManager.HeaderData =
                HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15597 })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiService.GetRequestType(RequestTypeInt);
            // Only a null wrapper counts as failure; the Response inside it is used directly.
            if(response == null)
                return View(ApiResponseFailure);

            var requestType = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            if(requestId.HasValue)
                ViewBag.RequestId = requestId;  

            return View();
        }

        public async Task<ActionResult> RehireEmployeeRequest_Read([DataSourceRequest] DataSourceRequest request
            , RequestSearch searchModel)
        {
            // The user and request type are set on the server, overwriting any posted values, so
            // the query is always built for the current user and this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // The dates from the search form are copied into the request-date fields that the API
            // filters on.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;

            var data = await _apiService.GetRequestSignaturesByUser(searchModel);
            var result = data.Response;
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15599 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive URL-encrypted; Convert.ToInt32 throws if the decrypted text is not a
            // number.
            var lngId = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var lngRequestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(lngId, lngRequestId);
            var response = await _apiService.GetRehireEmployeeRequestDetailsForSign(lngId, lngRequestId);

            var allRequestDetailsForSign = response.Response;
            var requestDetails = allRequestDetailsForSign.RequestDetails;
            // Picks the signature row being opened by its own code; if that row is absent the
            // step number is 0.
            var lastRequestSignature = requestDetails.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == lngId);

            ViewBag.StepNumber = lastRequestSignature?.StepNumber ?? 0;
            // TrackIsOrdered comes from the request's track and is passed to the view as it
            // stands.
            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;

            ViewBag.RequestModel = requestDetails;
            ViewBag.MasterRequestsSignatureFiles = allRequestDetailsForSign.MasterRequestsSignatureFiles;

            var emp = allRequestDetailsForSign.EmployeeInfo;
            // The image is fetched in a separate call and attached to the employee model before
            // the model goes to ViewBag.
            emp.UserImage = await GetEmployeeImage(emp.EmployeeCode);

            ViewBag.EmployeeModel = emp;

            // This second API call is keyed by the employee code returned in the first response.
            var otherInfoResponse = await _apiService.GetEmployeeInfoForRehireRequest(emp.EmployeeCode);
            ViewBag.EmployeeOtherInfoModel = otherInfoResponse.Response;

            // On the form these flags come from the details response, not from GetRequestType as
            // in Index.
            ViewBag.SignatureApprovedCommentMandatory = allRequestDetailsForSign.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = allRequestDetailsForSign.SignatureRefusedCommentMandatory;
             
            // AJAX callers get the form as a partial view for embedding; other requests get the
            // full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        #endregion

        #region ApproveOrRefuseRequest
        /// <summary>
        /// This POST overload takes the whole batch as JSON, which JsonFilter binds to the list
        /// parameter.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15599, 15598 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            string message = string.Empty;
            // A single row with Approved equal to 0 rejects the whole batch before any row is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { success = false, data = ValidationMessageRes.SelectAnotherOption });

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // The time is taken once per row and converted to the client's time;
                    // SignatureTime uses 24-hour format, so 2:05:09 PM gives "14:05:09".
                    var myDate = GetClientDateTime(DateTime.UtcNow);
                    requestSignatureModel.SignatureDate = myDate;  
                    requestSignatureModel.SignatureTime = myDate.ToString("HH:mm:ss"); 
                    requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(myDate);
                    requestSignatureModel.UserCode = CurrentUser.UserCode; 
                    // Turn is always sent as 1, and the request type is forced to 69 whatever the
                    // client posted.
                    requestSignatureModel.Turn = 1;
                    requestSignatureModel.RequestTypeCode = RequestTypeInt;

                    var response = await _apiService.SaveSignature(requestSignatureModel);
                    var succeded = response.IsSucceded;
                    // The message is overwritten on each row, so the failure text returned below
                    // comes from the last row that got a response.
                    message = response.Message;

                    if (!succeded)
                        anyException = true;
                    else
                        anySaved = true;
                   
                }
                catch (Exception exp)
                {
                    // A thrown exception marks the row as failed and is logged, and the loop goes
                    // on to the next row; message keeps its earlier value.
                    anyException = true;
                    LogInterface.WriteLog(exp.ToString(),
                        LogInterface.LogCategory.E_Error,
                        "Save Rehire Employee Request Signature Error");
                }
            }

            // A batch in which no row saved returns the failure and skips the hub notification; with
            // several rows the loop keeps going past failures, the hub is notified, and the response
            // still reports success with a partial-error message.
            if (anyException && !anySaved)
                return Json(new
                {
                    success = false,
                    data = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message
                });

            #region Notify Employee to Sign Request

            // Generate Notification to Client Requests.
            StartWorkFlowHub(RequestTypeEnum);

            #endregion

            if (anyException)
                return Json(new { success = true, data = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            // Only a batch in which every row saved without an exception or failure reaches this
            // point.
            return Json(new
            {
                success = true,
                data = ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }
        #endregion
    }
}
