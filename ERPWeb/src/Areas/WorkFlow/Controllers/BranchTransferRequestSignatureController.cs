/*
 * Serves the signature screen for branch transfer requests of one fixed request type. Index loads
 * that type's comment rules into the view, TransferRequestSignature_Read fills the grid with the
 * signed-in user's signature records, the GET Save builds the form for one encrypted signature,
 * and the POST Save records a batch of decisions. Every call goes through the injected workflow
 * API service, whose header data the constructor binds to the request type before any action runs.
 * The workflow hub is started only after at least one signature in a batch has saved.
 */
using Kendo.Mvc.UI;
using Models.Base;
using BLL.Base;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using Models.Personal;
using Kendo.Mvc.Extensions;
using Models.Base.Resources;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BranchTransferRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum and the integer describe the same request type; RequestTypeInt drives the API
        /// calls and header data, while RequestTypeEnum is used only for StartWorkFlowHub.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.مطالبة_طلب_تحويل_فرع_الى_قسم;
        private const int RequestTypeInt = 25;
        readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Kept in TempData across requests; Peek reads the entry without consuming it, and a
        /// missing entry reads as false.
        /// </summary>
        private bool TransferRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek("TransferRequestTrackIsOrdered") ?? false;
            set => TempData["TransferRequestTrackIsOrdered"] = value;
        }

        public BranchTransferRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Binds the service's integration header to this request type once per controller
            // instance, so later service calls in the actions carry it.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15561 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            WebApiResponse<ApiRequestTypeModel> responseData = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            // A null response from the request-type lookup shows the API-failure view instead of
            // the screen.
            if (responseData is null)
                return View(ApiResponseFailure);

            ApiRequestTypeModel data = responseData.Response;
            ViewBag.SignatureRefusedComentMandatory = data.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = data.SignatureApprovedCommentMandatory;
            TransferRequestTrackIsOrdered = false;
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }

            // Authorization is checked only after the ViewBag is filled; a user without privilege
            // 15561 gets the unauthorized view.
            return !CheckAuthorization(15561) ? View(UnAuthorized) : View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15561 })]
        public async Task<ActionResult> TransferRequestSignature_Read([DataSourceRequest] DataSourceRequest request
                                                         , RequestSearch searchModel)
        {
            // Overwrites whatever user and request type the client sent, so the grid is always
            // queried for the signed-in user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            List<ApiMasterRequestsSignatureModel> result
                = (await _apiWorkFlowService.GetBranchRequestSignaturesByUser(searchModel)).Response;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15562 })]
        public async Task<ActionResult> Save(string strId, string strRequestId, string strBranchId)
        {
            // All three identifiers arrive encrypted in the URL and are decrypted before parsing,
            // so a decrypted value that is not a number makes Convert.ToInt32 throw.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            int branchId = Convert.ToInt32(EncryptionManager.DecryptUrl(strBranchId));
            ApiMasterRequestsSignatureModel model
                = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            WebApiResponse<ApiMasterRequestsModel> requestResponse = await _apiWorkFlowService
                .GetRequestWithBusinessDetails(model.MasterRequestCode, branchId);
            ApiMasterRequestsModel request = requestResponse.Response;


            // Picks the signature being edited out of the request's signature list; when none
            // matches, StepNumber falls back to 0.
            ApiMasterRequestsSignatureModel currentEmpSignature = request.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = currentEmpSignature?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;


            #region EmployeeData

            EmployeeModel employeeModel = request.EmployeeInfo;
            employeeModel.UserImage = await GetEmployeeImage(employeeModel.EmployeeCode);
            ViewBag.EmployeeModel = employeeModel;

            #endregion EmployeeData

            #region Request Data

            ViewBag.RequestModel = request;
            // Reads the request type again with the literal 25, the same value as RequestTypeInt,
            // to give the form both comment-mandatory flags.
            ApiRequestTypeModel data = (await _apiWorkFlowService.GetRequestType(25)).Response;
            ViewBag.SignatureApprovedCommentMandatory = data.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = data.SignatureRefusedComentMandatory;

            #endregion Request Data

            return View(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15563 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, string costCenter)
        {
            string message = string.Empty;
            bool anyException = false;
            bool anySuccess = false;
            // The whole batch is rejected before anything is saved if any row still has Approved
            // equal to 0.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                // خيار واحد على الأقل من الخيارات المحددة غير صحيح
                return Json(new G<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }
            // One client-local timestamp, along with its Hijri form, is stamped on every row, and
            // every row gets the same cost center.
            DateTime now = GetClientDateTime(DateTime.UtcNow);
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    model.SetFactorBeforeSaveSig(now, DateUtilities.ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);
                    model.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                    model.UpdateRequestExtraProperty.TransferRequestCostCenter = costCenter;
                    WebApiResponse<int> result = await _apiWorkFlowService.SaveSignature(model);
                    int id = result.Response;

                    if (!result.IsSucceded)
                    {
                        anyException = true;
                        // Only the last failure message is kept; an exception sets the flag but
                        // leaves the message unchanged.
                        message = result.Message;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Transfer Request From Department Signature Error");
                }
            }

            // Example: with three rows where only the second fails, anyException and anySuccess
            // are both true, so the hub starts and the partial-success text is returned without
            // the failure message. If every row fails, the last API message (or SaveFailed) is
            // returned and the hub is not started. An empty list passes the Approved check, runs
            // no loop and reports full success.
            if (anyException && !anySuccess)
                return Json(new G<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));

            StartWorkFlowHub(RequestTypeEnum);

            if (anyException)
                return Json(new G<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));

            return Json(new G<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
    }
}
