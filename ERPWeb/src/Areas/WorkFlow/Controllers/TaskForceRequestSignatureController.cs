/*
 * Serves the signature screen for task force requests. Index prepares the page with the request
 * type's comment-mandatory flags and a branch list. TaskForceRequestSignature_Read feeds the Kendo
 * grid with the current user's signatures for this request type. The GET Save builds the signing
 * form for one encrypted signature id and request id. The POST Save takes a JSON list of
 * decisions, stamps each one and saves it through the workflow API service. Every action uses the
 * injected service, whose integration header the constructor sets once for this request type.
 */
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using WebBLL = BLL.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TaskForceRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The same request type is kept in two forms: the enum for the hub notification and the
        /// int for API calls and search fields.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.TaskForceRequest;
        const int RequestTypeInt = (int)RequestType.TaskForceRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private bool TaskForceRequestTrackIsOrdered
        {
            // Peek reads the TempData entry without marking it for removal, so the flag lasts
            // across requests until it is overwritten; a missing or non-bool value reads as false.
            get { return (TempData.Peek("TaskForceRequestTrackIsOrdered") as bool?) ?? false; }
            set { TempData["TaskForceRequestTrackIsOrdered"] = value; }
        }
        public TaskForceRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Header data built from the request type is set on the service's integration manager,
            // so later API calls from this controller carry the task force request type.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.HRSignatures_TaskForceRequest_View_TaskForceRequest })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var resultRequestType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            // A null result is treated as a failed API call, and the view is rendered with the
            // failure model instead of the page.
            if (resultRequestType == null)
            {
                return View(ApiResponseFailure);
            }

            var requestType = resultRequestType.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Each visit to Index resets the stored ordered-track flag to false.
            TaskForceRequestTrackIsOrdered = false;

            // RequestId is put in the ViewBag only when the caller passes it.
            if (requestId != null)
                ViewBag.RequestId = requestId;

            var branchRepo = new BLL.ConsolidatedDashboard.BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            ViewBag.Branchs = branchRepo.GetAll();
            return View();
        }
        public async Task<ActionResult> TaskForceRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the values the grid sends
            // for them are ignored and the grid only ever lists this user's task force signatures.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);

            var dbRecords = result.Response;
            // An empty paging result stands in for a null response, so the grid receives an empty
            // data set rather than a null.
            if (dbRecords == null) { dbRecords = new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>(); }
            return Json(ConvertPagingResultToDataSourceResult(dbRecords), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilegeEnum.HRSignatures_TaskForceRequest_Add_TaskForceRequest,
            (int)SecurityPrivilegeEnum.HRSignatures_TaskForceRequest_Edit_TaskForceRequest })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; if the decrypted text is not an integer,
            // Convert.ToInt32 throws.
            int masterRequestSignatureCode = Convert.ToInt32(WebBLL.EncryptionManager.DecryptUrl(strId));
            int masterRequestCode = Convert.ToInt32(WebBLL.EncryptionManager.DecryptUrl(strRequestId));

            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(masterRequestSignatureCode, masterRequestCode);

            var resultTaskForce = await _apiWorkFlowService.GetTaskForceRequest(model.MasterRequestCode);
            var request = resultTaskForce.Response;
            ApiMasterRequestsSignatureModel currentSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == masterRequestSignatureCode);
            // The step number comes from the request's signature whose code matches the decrypted
            // id; when none matches it falls back to 0.
            model.StepNumber = currentSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            BLL.Personal.EmployeeRepository empRepo = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = empRepo.GetEmployeeInfo(request.EmployeeCode ?? 0);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;

            // The comment-mandatory flags are read here by a direct query on WF_RequestType,
            // whereas Index reads them through the API service.
            var requestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, "select * from WF_RequestType where RequestTypeId =" + (int)RequestType.TaskForceRequest).FirstOrDefault();

            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;


            // Ajax calls get a partial view and other calls get the full view, both built on the
            // same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilegeEnum.HRSignatures_TaskForceRequest_Add_TaskForceRequest })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            string message = string.Empty;
            bool anyException = false;
            bool anySaved = false;

            // If any row is still on the empty choice, the whole batch is rejected before any row
            // is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)SignatureStatusEnum.EmptyValueIndex))
            {
                return Json(new
                {
                    Result = false,
                    Message = ValidationMessageRes.SelectAnotherOption
                });
            }

            // The client date and its Hijri form are worked out once, so every row in the batch
            // gets the same timestamps.
            DateTime todayDate = GetClientDateTime(DateTime.UtcNow);
            var todayDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(todayDate);

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    model.SetFactorBeforeSaveSig(todayDate, todayDateHijri, CurrentUser.UserCode, RequestTypeInt);

                    var result = await _apiWorkFlowService.SaveSignature(model);

                    var resulTest = result.Response;

                    // A response that did not succeed counts as a failure just like an exception,
                    // but only exceptions are written to the log.
                    if (!result.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    // After logging, the loop moves on, so one failing row does not stop the rows
                    // after it.
                    WebBLL.LogInterface.WriteLog(ex.ToString(), WebBLL.LogInterface.LogCategory.BLL, "Save TaskForce Request Signature Error", false);
                }
            }

            // When no row was saved, a failure is reported as a failure; when some rows saved the
            // batch still counts as a success and only the message says some rows failed.
            if (anyException && !anySaved)
            {
                return Json(new
                {
                    Result = false,
                    Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message
                });
            }
            // The notification goes out whenever at least one row may have been saved, so it runs
            // for mixed batches too; it is skipped only when no row was saved.
            StartWorkFlowHub(RequestTypeEnum);
            // For example, with three rows where two save and one throws, both flags are true, so
            // the result is true with the message that some rows failed; if all three save, only
            // anySaved is set and the plain success message is returned.
            if (anyException)
            {
                return Json(new
                {
                    Result = true,
                    Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }
            else
            {
                return Json(new
                {
                    Result = true,
                    Message = ValidationMessageRes.SaveSuccessWithSendingEmail
                });
            }
        }
    }
}
