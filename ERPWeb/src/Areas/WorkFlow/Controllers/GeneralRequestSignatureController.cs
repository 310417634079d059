/*
 * Runs the screens for signing general workflow requests, with every back-end call going through
 * the injected workflow service. The constructor sets that service's integration header to the
 * general request type. The grid reads the current user's pending signatures a page at a time.
 * Opening one row decrypts its ids and loads the request, the requesting employee, the attached
 * files and the comment rules for the signing view. The posted batch of decisions is saved row by
 * row, and the workflow hub is notified once if any row was saved. A TempData flag for ordered
 * tracks is reset to false on each visit to the landing page.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class GeneralRequestSignatureController : WorkFlowBaseController
    {

        #region Configurations

        /// <summary>
        /// Every service call in this controller uses this request type, passed in its int form.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.GeneralRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;


        /// <summary>
        /// Peek reads TempData without marking the key for removal, so the value survives later
        /// requests; a missing key reads as false.
        /// </summary>
        private bool GeneralRequestTrackIsOrdered
        {
            get { return (bool)(TempData.Peek("GeneralRequestTrackIsOrdered") ?? false); }
            set { TempData["GeneralRequestTrackIsOrdered"] = value; }
        }

        #endregion


        #region Constructor
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public GeneralRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;

            // The header is set once per controller instance, before any action runs, so each
            // integration call carries the general request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region GeneralRequestSignature
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.GeneralRequestUserRequest })]
        public async System.Threading.Tasks.Task<ActionResult> Index(int? requestId)
        {
            // A null result returns the failure view before any ViewBag value or the TempData flag
            // is set.
            var requestTypeResult = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (requestTypeResult == null)
                return View(ApiResponseFailure);
            var requestType = requestTypeResult.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            GeneralRequestTrackIsOrdered = false;
           
            if (requestId != null) { ViewBag.RequestId = requestId; }
            // Authorization is checked only after the service lookup, so an unauthorized user
            // still causes that call but receives the UnAuthorized view.
            return !CheckAuthorization(SecurityPrivilegeIDs.GeneralRequestUserRequest) ? View(UnAuthorized) : View();
        }
        public async System.Threading.Tasks.Task<ActionResult> GeneralRequest_Read([DataSourceRequest] DataSourceRequest request, GeneralRequestSearch searchModel)
        {
            // The user and request type are overwritten on the server, so client values for them
            // are ignored; only the other search fields and the grid paging come from the client.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var requestSignatures = (await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel)).Response;

            // A null Response becomes an empty paging result, so the grid receives an empty page
            // rather than a null.
            if (requestSignatures == null)
                requestSignatures = new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(requestSignatures), JsonRequestBehavior.AllowGet);

        }

        // function to view signature request
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.GeneralRequestUserRequestSignAction, (int)SecurityPrivilegeIDs.GeneralRequestUserRequestDelegated })]
        public async System.Threading.Tasks.Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; Convert.ToInt32 throws if the decrypted text
            // is not a number.
            var requestSignatureCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(requestSignatureCode, requestCode);

            var rs = await _apiWorkFlowService.GetGeneralRequest(model.MasterRequestCode);
            var request = rs.Response;
            // The current step is looked up by signature code among the request's signatures; with
            // no match, StepNumber falls back to 0.
            var currentStep = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == requestSignatureCode);
            model.StepNumber = currentStep?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A null EmployeeCode is passed as 0 through GetValueOrDefault.
            var employeeInfo = employeeRepository.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), null);
            employeeInfo.UserImage= await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;
            ViewBag.MasterRequestsSignatureFiles = request.MasterRequestsSignatureFiles;

            //get signature setting from request type lkup
            var requestTypeResult = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // The two mandatory-comment flags are loaded again so the signing view can require a
            // comment on approve or refuse.
            ViewBag.SignatureApprovedCommentMandatory = requestTypeResult.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeResult.Response.SignatureRefusedComentMandatory;

            return View(model);
        }

        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.GeneralRequestUserRequestSignAction })]
        public async System.Threading.Tasks.Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            string message = string.Empty;
            var anyException = false;
            var anySuccess = false;
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The client time is taken once before the loop, so every row in the batch is stamped
            // with the same Gregorian and Hijri date.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // if there is any not selected option show error message
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                // Approved equal to 0 marks a row with no decision. One such row rejects the whole
                // batch before anything is saved, so a batch of 3 rows with one at 0 saves none.
                return Json(new { error = false, message = ValidationMessageRes.SelectAnotherOption });
            }
            // save each request if exception occured just give warning message
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // The date, Hijri date, signer's user code and request type are stamped on the
                    // model before it is sent.
                    model.SetFactorBeforeSaveSig(clientDateTime, Helper.DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, RequestTypeInt);
                    var rs = await _apiWorkFlowService.SaveSignature(model);
                    var id = rs.Response;
                    // A response that is not successful counts as a failed row even when no
                    // exception is thrown.
                    if (!rs.IsSucceded)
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
                    // The exception is logged and the loop moves on, so one bad row does not stop
                    // the rows after it.
                    LogInterface.WriteLog(e.ToString(),LogInterface.LogCategory.UI, "Save General Request Signature Error", false);
                }
            }

            if (anyException && !anySuccess)
            {
                // A save in which no row was saved returns before the workflow hub is notified, so
                // other users see no change; message is never assigned here, so the SaveFailed
                // text is what is sent.
                return Json(new { error = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }

            // Notification runs once after the loop whenever at least one row of the batch was
            // saved, even if some rows failed, because a partial save has still changed the
            // workflow.
            StartWorkFlowHub((RequestType) RequestTypeInt);
            // For example, with 3 rows where 2 save and 1 throws, both flags are true, so the hub
            // is notified and the partial-success message is returned.
            if (anyException == true)
            {
                return Json(new
                {
                    error = true,
                    message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }

            // Reached only when every row saved. Both success replies set error to true, while the
            // validation and failure replies set it to false.
            return Json(
                new { error = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        #endregion
    }
}
