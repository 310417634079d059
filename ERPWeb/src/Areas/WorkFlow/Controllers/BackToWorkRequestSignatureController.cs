/*
 * Serves the approver side of back-to-work requests through the workflow API service. Index
 * prepares the page and Read feeds its grid with the current user's signatures for this request
 * type, one page at a time. The GET Save loads one request, its employee and the employee's
 * attendance for the signing view. The POST Save saves a batch of signatures row by row and
 * notifies the workflow hub. The constructor sets request-type header data on the service's
 * integration manager, so every later call carries it.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using BLL.Personal;
using BLL.Recruitment;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using Models.Payroll;
using Models.Personal;
using Models.Recruitment;
using DALTATOArchitectureBase.Paging;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.BasicData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages.Html;
using Telerik.Reporting.Processing;
using Models.ERP;
using Models.ConsolidatedDashboard;
using Models.AdminComm;
using ERPWeb.Areas.AdminComm.Controllers;
using Models.Archive;
using System.Web.UI;
using System.Web.UI.WebControls;
using DALTATO.Integration.Dto;
using DALTATO.Integration;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BackToWorkRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Every workflow call goes through this service; the constructor sets its integration
        /// manager header before any action runs.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;

        private const RequestType RequestTypeEnum = RequestType.backtoWorkRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        /// <summary>
        /// Peek reads the value without marking it for removal, so it survives into the next
        /// request; when the key is absent it reads as false.
        /// </summary>
        private bool BackToWorkRequestTrackIsOrdered
        {
            get { return (bool)(TempData.Peek("BackToWorkRequestTrackIsOrdered") ?? false); }
            set { TempData["BackToWorkRequestTrackIsOrdered"] = value; }
        }

        public BackToWorkRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // The header is built from this controller's request type, so calls made through the
            // service's integration manager are tied to back-to-work requests.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Index,Read

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15157 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // A null response shows the failure view before any ViewBag value is set and before
            // authorization is checked.
            var reqTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (reqTypeResponse == null)
            {
                return View(ApiResponseFailure);
            }
            var reqType = reqTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = reqType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = reqType.SignatureApprovedCommentMandatory;
            // Each visit to Index resets the ordered-track flag held in TempData.
            BackToWorkRequestTrackIsOrdered = false;
            if (requestId != null)
                ViewBag.RequestId = requestId;
            // Authorization is checked only after the request-type call, so an unauthorized user
            // still triggers that call before getting the UnAuthorized view.
            return CheckAuthorization(15157) ? View() : View(UnAuthorized);
        }

        public async Task<ActionResult> BackToWorkRequestSignature_Read([DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel)
        {
            // Any user or request type sent by the client is replaced with the current user's code
            // and this controller's request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // When the service returns no data, an empty paging result is used so the grid gets an
            // empty page rather than a null.
            var dataSource = result.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(dataSource), JsonRequestBehavior.AllowGet);
        }
        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15159, 15158 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion; the
            // signature id is also used below to find the current signature.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var result = await _apiWorkFlowService.GetBackToWorkRequest(model.MasterRequestCode);
            ApiMasterRequestsModel request = result.Response;
            // When MainType is above zero, the back-to-work details sit on the parent request, so
            // they are copied onto this request and the parent link is dropped before the view
            // gets it.
            if (request != null && request.MainType > 0)
            {
                request.BackToWorkRequest = request.ParentRequestNavigation.BackToWorkRequest;
                request.ParentRequestNavigation = null;
            }
            ApiMasterRequestsSignatureModel currSig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // If no signature on the request matches the id, the step number becomes 0.
            model.StepNumber = currSig?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = request;
            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A missing employee code on the request is passed as 0.
            var employeeInfo = employeeRepo.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), CurrentCountry); ;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            var reqTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = reqTypeResponse.Response.SignatureApprovedCommentMandatory; ;
            ViewBag.SignatureRefusedComentMandatory = reqTypeResponse.Response.SignatureRefusedComentMandatory;
            // Attendance is fetched for the request's employee using the back-to-work date, so it
            // relies on the BackToWorkRequest copied up above for child requests.
            var employeeAttendanceResponse = await _apiWorkFlowService.GetEmployeeAttendanceFromDate(request.EmployeeCode.GetValueOrDefault(), request.BackToWorkRequest.BackToWorkDate);
            ViewBag.EmployeeAttendance = employeeAttendanceResponse.Response;
            return View(model);
        }

        #region Save

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15159 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            string message = string.Empty;
            // One row with Approved equal to 0 rejects the whole batch before any row is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    success = false,
                    responseText = ValidationMessageRes.SelectAnotherOption
                });
            }
            // Rows are saved one at a time, so a failure in one row does not stop the others; the
            // two flags record the mixed outcome for the reply.
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // clientDateTime is taken once before the loop, so every row in the batch gets
                    // the same Gregorian and Hijri timestamp and the same signing user.
                    model.SetFactorBeforeSaveSig(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, RequestTypeInt);
                    var response = await _apiWorkFlowService.SaveSignature(model);
                    int code = response.Response;

                    // A reply that reports failure counts as a failed row, the same as a thrown
                    // exception.
                    if (response.IsSucceded)
                    {
                        anySuccess = true;
                        var users1 = empRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Approver, CurrentUser.UserCode, "", "");
                        var getRequestResponse = await _apiWorkFlowService.GetBackToWorkRequest(model.MasterRequestCode);
                        var request = getRequestResponse.Response;
                        if (request != null && request.MainType > 0)
                        {
                            request.BackToWorkRequest = request.ParentRequestNavigation.BackToWorkRequest;
                            request.ParentRequestNavigation = null;
                        }
                    }
                    else
                    {
                        anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    // The exception is logged and the loop goes on to the next row.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Back To Work Request Signature Error");
                }

            }

            // A single failed row, or a batch where no row saved, is reported as a failure; with
            // several rows the call still reports success, and the message says only that some
            // rows failed, because the other signatures are already saved.
            if (anyException && (lstRequestSignatureModel.Count == 1 || !anySuccess))
                return Json(new { success = false, responseText = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            // An empty list also reaches this point: it passes the Approved check, skips the loop
            // and returns success. For example, three rows with one failure end here with the
            // message about errors in some rows.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new { success = true, responseText = anyException ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : ValidationMessageRes.SaveSuccessWithSendingEmail });

        }


        #endregion
    }
}
