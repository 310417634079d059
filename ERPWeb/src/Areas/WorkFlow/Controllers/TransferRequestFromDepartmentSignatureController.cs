/*
 * Runs the signature screen for transfer requests that come from a department, using the workflow
 * API service for every lookup and save. The index page loads the request type's comment-mandatory
 * flags, and the grid read action returns the signatures assigned to the current user one page at
 * a time. The GET Save shows one signature together with its request and employee, and the POST
 * Save stores a batch of signer decisions. The constructor sets the integration manager's header
 * data from this request type before any action runs.
 */
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Recruitment;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb;
using BLL.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TransferRequestFromDepartmentSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The same request type is kept in two forms: the int goes to the service calls and the
        /// header, and the enum goes to StartWorkFlowHub.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.TransferRequestFromDepartment;
        private const int RequestTypeInt = (int)RequestType.TransferRequestFromDepartment;

        private readonly IApiWorkFlowService _apiWorkFlowService;

        private bool TransferRequestTrackIsOrdered
        {
            get
            {
                // Peek reads the value without marking it for removal, so it lasts across later
                // requests, and a key that was never set reads as false.
                return (bool)(TempData.Peek("TransferRequestTrackIsOrdered") ?? false);
            }
            set
            {
                TempData["TransferRequestTrackIsOrdered"] = value;
            }
        }

        public TransferRequestFromDepartmentSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // This runs in the constructor, so the header is already set when any action reaches
            // the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Actions

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3445 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null response returns the failure view before the flags are read, so the next line
            // never dereferences null.
            if (requestTypeResponse == null)
                return View(ApiResponseFailure);
            var requestTypeDetails = requestTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeDetails.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeDetails.SignatureApprovedCommentMandatory;

            // Every visit to the index resets the stored flag to false.
            TransferRequestTrackIsOrdered = false;
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            return View();
        }
        public async Task<ActionResult> TransferRequestSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {

            // Whatever user and type the client sent are overwritten, so the grid only shows this
            // user's signatures of this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var result = response.Response;
            // A null result becomes an empty paging result, so the grid gets an empty set instead
            // of failing on null.
            if (result == null)
                result = new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3447, 3446 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids come encrypted in the URL and are decrypted before being converted to int.
            int intId = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(intId, requestId);
            var response = await _apiWorkFlowService.GetTransferRequestFromDepartmentDetails(model.MasterRequestCode);
            ApiMasterRequestsModel requestDetails = response.Response;
            // The step number is found by matching the decrypted signature id in the request's
            // signature list, and it falls back to 0 when there is no match.
            model.StepNumber = requestDetails.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == intId)?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;

            EmployeeRepository repositoryObj = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeResponse = await _apiWorkFlowService.GetEmployeeInfo(requestDetails.EmployeeCode.GetValueOrDefault());
            var employeeModel = employeeResponse.Response;
            // The photo is fetched in a separate call and attached to the employee model before it
            // goes into ViewBag.
            employeeModel.UserImage = await GetEmployeeImage(employeeModel.EmployeeCode);
            ViewBag.EmployeeModel = employeeModel;
            ViewBag.RequestModel = requestDetails;

            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var requestTypeDetails = requestTypeResponse.Response;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeDetails.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeDetails.SignatureRefusedComentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3447 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, string costCenter)
        {

            string message = string.Empty;
            Boolean anyException = false;
            Boolean anySaved = false;

            EmployeeRepository repositoryObj = new EmployeeRepository(ConnectionString, CurrentLanguage);

            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var requestTypeDetails = requestTypeResponse.Response;

            // One row still set to None rejects the whole batch before anything is saved: with
            // three rows and one undecided, none is stored.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)SignatureApproveStatus.None))
            {
                return Json(new { success = false, msg = ValidationMessageRes.SelectAnotherOption });
            }

            // All rows share one client-local timestamp, and the Hijri date is derived from it
            // with the month-and-day shift correction.
            DateTime dateTime = GetClientDateTime(DateTime.UtcNow);
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    model.SetFactorBeforeSaveSig(dateTime, DateUtilities.ConvertDateToHijri(dateTime, (int)HijriCorrectionType.ShiftMonthAndDay), CurrentUser.UserCode, RequestTypeInt);
                    // update request properties or default properties
                    model.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                    // The single cost center from the form is copied onto every row in the batch.
                    model.UpdateRequestExtraProperty.TransferRequestCostCenter = costCenter;

                    var saveResponse = await _apiWorkFlowService.SaveSignature(model);
                    // Each row is saved on its own, so a failure does not stop later rows, and
                    // only the last failed row's message is kept.
                    if (!saveResponse.IsSucceded)
                    {
                        anyException = true;
                        message = saveResponse.Message;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception ex)
                {
                    // A thrown exception is logged but leaves the message unchanged, so if every
                    // row throws, the generic SaveFailed text is returned.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Transfer Request From Department Signature Error", false);
                }

            }
            // A batch where some rows failed reports success with a partial-failure message, so the
            // hub still fires; a request where no row was saved reports failure outright, using the
            // service message when one was returned.
            if (anyException && !anySaved)
                return Json(new { success = false, msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            // Notifications are triggered when at least one row was saved.
            StartWorkFlowHub(RequestTypeEnum);
            // For example, three rows where two save and one fails return success with the
            // partial-error message, and three saved rows return plain success.
            if (anyException)
                return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            else
                return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        #endregion

    }
}
