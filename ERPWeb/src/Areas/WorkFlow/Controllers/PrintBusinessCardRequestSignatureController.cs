/*
 * Serves the signature screen for print business card requests: an index page, a Kendo grid data
 * source listing the current user's signatures, a form that loads one signature with its request
 * and employee details, and a POST that saves a batch of signatures. Every action goes through the
 * injected workflow service. The constructor sets that service's integration header for this
 * request type. The batch save notifies the workflow hub only after at least one row has been
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PrintBusinessCardRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.PrintBusinessCardRequest;
        private const int RequestTypeInt = (int)RequestType.PrintBusinessCardRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Backed by TempData. Peek reads the value without marking it for removal, so it survives
        /// to later requests, and a missing entry reads as false.
        /// </summary>
        bool PrintBusinessCardRequestTrackIsOrdered
        {
            get
            {
                return (bool)(TempData.Peek("PrintBusinessCardRequestTrackIsOrdered") ?? false);
            }
            set
            {
                TempData["PrintBusinessCardRequestTrackIsOrdered"] = value;
            }
        }
        public PrintBusinessCardRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // The header is built once per controller instance, so every service call the actions
            // make carries this request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            15142
        })]
        public async Task<ActionResult> Index(int? requestId)
        {
            WebApiResponse<ApiRequestTypeModel> response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null service response renders the failure view in place of the page.
            if (response is null)
            {
                return View(ApiResponseFailure);
            }
            ApiRequestTypeModel requestTypeModel = response.Response;
            // These flags tell the view whether a comment is required when refusing or approving.
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            PrintBusinessCardRequestTrackIsOrdered = false;
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> PrintBusinessCardRequestSignature_Read(
[DataSourceRequest] DataSourceRequest request,
RequestSearch searchModel
)
        {
            // The user and request type are overwritten on the server, whatever the client posted,
            // so the grid only lists this user's signatures for this request type. Kendo's paging
            // and sorting request is then translated into the service's paging format.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<ApiMasterRequestsSignatureModel> response = (await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel)).Response;
            // A null result becomes an empty paging result, so the grid gets an empty data set.
            if (response is null)
            {
                response = new PagingResult<ApiMasterRequestsSignatureModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            15143,
            15144
        })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL. Convert.ToInt32 throws if a decrypted value is
            // not numeric.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            WebApiResponse<ApiMasterRequestsModel> requestResponse = await _apiWorkFlowService.GetPrintBusinessCardRequest(model.MasterRequestCode);
            ApiMasterRequestsModel request = requestResponse.Response;
            // Picks the signature row whose code matches the decrypted id. If no row matches, the
            // step number falls back to 0.
            ApiMasterRequestsSignatureModel userRequestSignature = request.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = userRequestSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            #region Required Items
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request with no employee code is looked up with 0.
            EmployeeModel employeeInfo = employeeRepository.GetEmployeeInfo(request.EmployeeCode ?? 0, null);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;
            WebApiResponse<ApiRequestTypeModel> requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ApiRequestTypeModel requestTypeModel = requestTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            #endregion
            // Ajax calls receive a partial view without the layout, and normal navigation receives
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            15144
        })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            // If any item is still NotApproved, the whole batch is rejected before anything is
            // saved, so the user must pick another option for every row.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)ApprovementStatus.NotApproved))
            {
                return Json(
                        new { status = false, message = ValidationMessageRes.SelectAnotherOption }
                    );
            }
            foreach (ApiMasterRequestsSignatureModel userSign in lstRequestSignatureModel)
            {
                try
                {
                    if (userSign.Approved != (int)ApprovementStatus.NotApproved)
                    {
                        // The client's local time is derived from UTC and stamped in both
                        // Gregorian and Hijri form, together with the user code and request type,
                        // before the row is sent.
                        DateTime currentTime = GetClientDateTime(DateTime.UtcNow);
                        userSign.SetFactorBeforeSaveSig(currentTime, currentTime.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                        WebApiResponse<int> response = await _apiWorkFlowService.SaveSignature(userSign);
                        int resMasterReqSigCode = response.Response;
                        // A failed service result flags the batch and moves on to the next row.
                        // Thrown exceptions are logged and flagged the same way, so one bad row
                        // does not stop the others.
                        if (!response.IsSucceded)
                        {
                            anyException = true;
                            continue;
                        }
                        anySaved = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save PrintBusinessCard Request Signature Error", false);
                }
            }
            // When no row was saved, a failure is reported as a plain failure and connected users
            // are not notified.
            if (anyException && !anySaved)
            {
                return Json(
                    new { status = false, message = ValidationMessageRes.SaveFailed }
                );
            }
            // Reached only when at least one row saved. For example, with three rows where one
            // fails, the hub is notified and the partial-error success message is returned. If all
            // three fail, the earlier branch returns a failure and the hub is not notified.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            if (anyException)
            {
                return Json(
                        new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows }
                    );
            }
            else
            {
                return Json(
                        new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail }
                    );
            }
        }
        #endregion
    }
}
