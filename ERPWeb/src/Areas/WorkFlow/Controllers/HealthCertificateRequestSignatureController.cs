/*
 * Serves the approval screens for health certificate requests through the workflow API. Index
 * loads the request-type settings for the page, and the Read action feeds a Kendo grid with the
 * current user's signatures as paged data. The GET Save opens one signature with its request and
 * employee details. The POST Save submits a batch of signatures with the edited certificate
 * fields, folds the results into one JSON answer and notifies the workflow hub. Every action uses
 * the one _apiService, whose header data the constructor sets for this request type.
 */
using BLL.Base;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HealthCertificateRequestSignatureController : WorkFlowBaseController
    {

        /// <summary>
        /// The enum form is passed to the hub and the int form to the API calls and search filters,
        /// so every call targets the health certificate request type.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.HealthCertificateRequest;
        private const int RequestTypeInt = (int)RequestType.HealthCertificateRequest;

        private readonly IApiWorkFlowService _apiService;

        public HealthCertificateRequestSignatureController( IApiWorkFlowService apiService)
        {
            _apiService = apiService;
            // The header is set once per controller instance, before any action runs, so every
            // later call through the integration manager carries this request type.
            _apiService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.HealthCertificateRequestApproval })]
        [Audit()]
        #region Action Results
        public async Task<ActionResult> Index(int? requestId)
        {
            var apiResponse = await _apiService.GetRequestType(RequestTypeInt);
            // When the lookup returns null, the view is rendered with ApiResponseFailure as its
            // model instead of the normal page.
            if (apiResponse == null)
            {
                return View(ApiResponseFailure);
            }

            var requestTypeInfo = apiResponse.Response;
            // These flags tell the view whether a comment is required when refusing or approving.
            ViewBag.SignatureRefusedComentMandatory = requestTypeInfo.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeInfo.SignatureApprovedCommentMandatory;

            // RequestId is put in the ViewBag only when the URL supplies one, so otherwise the
            // view finds nothing there.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }


            return View();
        }

        public async Task<ActionResult> HealthCertificateRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type are overwritten on the server, so the grid lists only the
            // current user's signatures of this type whatever the client sends.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search form's date range is copied into the request-date fields of the search
            // model.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            PagingResult<ApiMasterRequestsSignatureModel> result = (await _apiService.GetRequestSignaturesByUser(searchModel)).Response;

            // The paging result is converted back to a Kendo DataSourceResult, and AllowGet lets
            // the grid read it with a GET.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.HealthCertificateRequestApprovalDetails })]

        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both parameters are encrypted URL tokens that are decrypted and then parsed as
            // integers. The first is the signature code used for the lookup below, and the second
            // goes into the factory.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var strId2 = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, strId2);

            var request = (await _apiService.GetHealthCertificateRequestDetails(model.MasterRequestCode)).Response;
            // The step number comes from the request's signature whose code equals id. It is 0
            // when the request is null or no signature matches; for example, a signature at step 2
            // yields 2.
            model.StepNumber = (request?.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id))?.StepNumber ?? 0;

            // From here on the request is dereferenced without a null check.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // GetValueOrDefault passes 0 when the request has no employee code.
            var employeeInfo = empRepo.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), null);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;

            var requestTypeInfo = (await _apiService.GetRequestType(RequestTypeInt)).Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeInfo.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeInfo.SignatureApprovedCommentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.HealthCertificateRequestApprovalDetails, (int)SecurityPrivilege.HealthCertificateRequestApprovalSave })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [JsonFilter(Param = "healthCertificateRequest", JsonDataType = typeof(HealthCertificateRequestModel))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, HealthCertificateRequestModel healthCertificateRequest)
        {
            bool anyException = false;
            bool anySuccess = false;
            string message = string.Empty;

            // If any row is still WaitingApproval, the whole batch is rejected before anything is
            // saved, so the user must pick approve or refuse for every row.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)ApprovedType.WaitingApproval))
            {
                return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var signature in lstRequestSignatureModel)
            {
                //handle exception here to not interfere with other saves
                try
                {
                    // Each row is stamped with the client's local time. The same moment is also
                    // stored as a 24-hour HH:mm:ss string and as a Hijri date, and Turn is fixed
                    // at 1.
                    DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);
                    signature.SignatureDate = currentDateTime;
                    signature.SignatureTime = currentDateTime.ToString("HH:mm:ss");
                    signature.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
                    signature.UserCode = CurrentUser.UserCode;
                    signature.Turn = 1;
                    signature.RequestTypeCode = RequestTypeInt;

                    // Every row in the batch carries the same certificate values. Each Hijri date
                    // is computed only when its Gregorian date has a value and is null otherwise.
                    signature.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel
                    {
                        UpdateHealthCertificateRequestProperty = new ApiUpdateHealthCertificateRequestPropertyModel
                        {
                            HealthCertificateTypeCode = healthCertificateRequest.HealthCertificateTypeCode,
                            CardNumber = healthCertificateRequest.CardNumber,
                            IssuePlace = healthCertificateRequest.IssuePlace,
                            ExpireDate = healthCertificateRequest.ExpireDate,
                            IssueDate = healthCertificateRequest.IssueDate,
                            EndTrainingDate = healthCertificateRequest.EndTrainingDate,
                            ExpireDateHijri = healthCertificateRequest.ExpireDate.HasValue ? DateUtilities.ConvertDateToHijri(healthCertificateRequest.ExpireDate.Value) : null,
                            IssueDateHijri = healthCertificateRequest.IssueDate.HasValue ? DateUtilities.ConvertDateToHijri(healthCertificateRequest.IssueDate.Value) : null,
                            EndTrainingDateHijri = healthCertificateRequest.EndTrainingDate.HasValue ? DateUtilities.ConvertDateToHijri(healthCertificateRequest.EndTrainingDate.Value) : null,
                        }
                    };

                    WebApiResponse<int>  messageResult = await _apiService.SaveSignature(signature);
                    bool isSucceded = messageResult.IsSucceded;
                    // The message is overwritten on each iteration, so only the last row's service
                    // message reaches the failure reply.
                    message = messageResult.Message;
                    if (!isSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    // The error is logged and the loop goes on to the next row, leaving message as
                    // it was.
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Health Certificate Request Signature Error");
                }
            }

            // When no row saved a failure is reported as a failure, using the service message when
            // there is one; with several rows the batch still counts as a success and the message
            // notes that some rows failed.
            if (anyException && !anySuccess)
            {
                return Json(new { success = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }

            // The hub is notified when at least one row may have been saved, i.e. always except a
            // save in which no row was saved.
            StartWorkFlowHub(RequestTypeEnum);

            // This is the mixed outcome: for example, with three rows where one fails,
            // anyException and anySuccess are both true, so the reply reports success with the
            // partial-error message.
            if (anyException)
            {
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }

            // This is reached when every row saved, or when the list was empty.
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion
    }
}
