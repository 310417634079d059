/*
 * MVC endpoints for approvers acting on helpdesk requests: the signature inbox page, its grid
 * data, the action form for a single signature, and the post that saves one or more signatures. As
 * in the request controller, the constructor sets the helpdesk request type header on the injected
 * service. Each action also forces the request type and the current user onto what it sends. The
 * form action gathers the request, its signature step, its work-item state and the type's comment
 * rules into the model and the ViewBag. The post stamps each signature with the client time and
 * user, saves the signatures one by one, and reports full, partial or no success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HelpdeskRequestSignatureController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.HelpdeskRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;
        readonly IApiWorkFlowService _apiService;

        public HelpdeskRequestSignatureController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
            _apiService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15686 })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            // A null result renders the failure view. Otherwise, the request type supplies flags
            // that tell the page whether refusal and approval comments are mandatory.
            var result = await _apiService.GetRequestType(RequestTypeInt);
            if (result == null)
            {
                return View(ApiResponseFailure);
            }
            ApiRequestTypeModel type = result.Response;

            ViewBag.SignatureRefusedComentMandatory = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = type.SignatureApprovedCommentMandatory;

            if (requestId != null)
            {
                // Passed to the view only when a request id is supplied.
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        public async Task<ActionResult> HelpdeskRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = this.CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // The posted SrchFromDate and SrchToDate are copied into FromRequestDate and
            // ToRequestDate.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;

            var result = await _apiService.GetRequestSignaturesByUser(searchModel);

            DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel> resultData = result.Response;

            return Json(this.ConvertPagingResultToDataSourceResult(resultData), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15688 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before use.
            var id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));


            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var helpdeskResult = await _apiService.GetHelpdeskRequest(model.MasterRequestCode);
            ApiMasterRequestsModel helpdeskModel = helpdeskResult.Response;

            // Finds this signature among the request's signatures to get its step number. When
            // none matches, the step number falls back to 0.
            var masterRequestsSignature = helpdeskModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = masterRequestsSignature?.StepNumber ?? 0;

            var requestModel = helpdeskModel.HelpdeskRequestNavigation;
            model.HasAzureDevOpsWorkItemId = requestModel.AzureDevOpsWorkItemId.HasValue;
            // The reopen button appears only when a request has a work item and its helpdesk
            // status is Resolved or Closed. For example, a linked request in Resolved shows it,
            // and a request without a work item never does.
            model.IsShowReopenButtonInActionWindow = requestModel.AzureDevOpsWorkItemId.HasValue && (requestModel.HelpdeskStatusCode == (int)HelpdeskStatusEnum.Resolved || requestModel.HelpdeskStatusCode == (int)HelpdeskStatusEnum.Closed);

            // The view reads the track's ordering flag and the whole request model from the
            // ViewBag.
            ViewBag.TrackIsOrdered = helpdeskModel.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = helpdeskModel;

            var result = await _apiService.GetRequestType(RequestTypeInt);
            ApiRequestTypeModel type = result.Response;

            ViewBag.SignatureRefusedComentMandatory  = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = type.SignatureApprovedCommentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15688, 15687 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            String message = string.Empty;

            // Any record with Approved equal to 0 rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return this.Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            // Each record is saved inside its own try, so a record that fails or throws does not
            // stop the others.
            foreach (ApiMasterRequestsSignatureModel record in lstRequestSignatureModel)
            {
                try
                {
                    // Client time is read again for each record, so signatures in one batch can
                    // carry slightly different times.
                    var clientDateTime = this.GetClientDateTime(DateTime.UtcNow);

                    record.SignatureDate = clientDateTime;
                    record.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    record.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    record.UserCode = this.CurrentUser.UserCode;
                    record.Turn = 1;
                    record.RequestTypeCode = RequestTypeInt;

                    var result =  await _apiService.SaveSignature(record);
                    bool isSucceded = result.IsSucceded;
                    // Only the latest service message is kept. It is the message shown when every
                    // record failed.
                    message = result.Message;

                    if (!isSucceded)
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
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Save Helpdesk Request Signature Error");

                }
            }

            // With three records where one fails, status is true with the partial-error message.
            // When all fail, status is false with the last message, or SaveFailed if that message
            // is empty. StartWorkFlowHub runs on every path that returns status true, including an
            // empty list.
            if (anyException && !anySuccess)
            {
                return this.Json(new { status = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            else
            {
                StartWorkFlowHub(RequestType.HelpdeskRequest);

                if (anyException)
                {
                    return this.Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
                }
                else
                {
                    return this.Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
                }
            }
        }
    }
}
