/*
 * Serves the signer side of renew-contract workflow requests: an index page, a paged grid of
 * signatures assigned to the current user, a signature form, and a POST that saves one or more
 * signatures. Calls go through the injected workflow API service, whose integration header the
 * constructor sets to this request type. The form also reads employee data and request-type
 * settings straight from the database. The POST attaches the chosen contract code and dates to
 * each signature before saving, then notifies the workflow hub unless nothing was saved.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Personal;
using BLL.Personal;
using ERPWeb.Helper;
using Models.Common;
using DAL.Base45;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RenewContractRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type used for the service header, the grid search, the settings query and
        /// each saved signature.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.RenewContractRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Peek reads the value without marking it for removal, so it stays in TempData for later
        /// requests. A missing value reads as false.
        /// </summary>
        private bool RenewContractRequestTrackIsOrdered { get { return (bool?)TempData.Peek("RenewContractRequestTrackIsOrdered") ?? false; } set { TempData["RenewContractRequestTrackIsOrdered"] = value; } }
        

        public RenewContractRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Set once per controller instance, so each later service call from this controller
            // carries this request type in its header.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15370 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null service response shows the failure view, so no ViewBag settings or contracts
            // are loaded.
            if (response == null)
                return View(ApiResponseFailure);

            var requestType = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Each visit to the index resets the stored track-ordered flag to false.
            RenewContractRequestTrackIsOrdered = false;

            // The view only gets a request id when one came in the query.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            var contracts = await _apiWorkFlowService.GetContracts();
            ViewBag.Contracts = contracts.Response;

            return View();
        }

        public async Task<ActionResult> RenewContractRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever the client sent, the search is forced to the current user and this request
            // type, so the grid lists only that user's signatures of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var pagingResult = response.Response;
            // A null result becomes an empty paging result, so the grid gets an empty data set
            // rather than null.
            if (pagingResult == null)
                pagingResult = new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15372, 15371 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL. Each is decrypted, then parsed to an int.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var result = await _apiWorkFlowService.GetRenewContractRequest(model.MasterRequestCode);
            var request = result.Response;
                        
            // Picks the signature row whose code matches the decrypted id. If none matches,
            // StepNumber falls back to 0 and IsRecommandOnly to false.
            var signature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = signature?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            EmployeeRepository empRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request with no employee code is looked up with code 0.
            EmployeeModel employeeInfo = empRep.GetEmployeeInfo(request.EmployeeCode ?? 0, null);

            EmployeeModel employeeModel = employeeInfo;
            employeeModel.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.RequestModel = request;
            ViewBag.MasterRequestsSignatureFiles = request.MasterRequestsSignatureFiles;

            // The comment-mandatory settings come from the first WF_RequestType row with this
            // type's id, not from the service call the index uses.
            var requestType = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
            
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.IsRecommandOnly = signature?.IsRecommandOnly ?? false;

            var requestSignatures = await _apiWorkFlowService.GetMasterRequestsSignatures(model.MasterRequestCode);
            ViewBag.RequestSignatures = requestSignatures.Response;

            
            var recommendationTypes = await _apiWorkFlowService.GetRecommendationType();
            ViewBag.RecommendationTypes = recommendationTypes.Response.ToList();

            // True when the request's employee is in the current user's full-option employee list.
            ViewBag.IsFinancialPrivilege = CurrentUser.UserEmployeesFullOption.Contains(employeeInfo.EmployeeCode);

            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15372 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel,
                                            byte? contractCode,
                                            DateTime? contractFromDate,
                                            DateTime? contractToDate)
        {
            var message = string.Empty;
            bool anyException = false;
            bool anySaved = false;

            // One signature with Approved equal to 0 rejects the whole batch before any is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new JsonResponse(false, ValidationMessageRes.SelectAnotherOption));

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Client time is taken per signature inside the loop. It is passed with its
                    // Hijri date, the user code and the request type.
                    var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                    requestSignatureModel.SetFactorBeforeSaveSig(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, (int)RequestTypeEnum);

                    // Every signature in the list gets the same contract code and date range.
                    requestSignatureModel.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                    requestSignatureModel.UpdateRequestExtraProperty.RenewContractRequestRenewContractCode = contractCode;
                    requestSignatureModel.UpdateRequestExtraProperty.RenewContractRequestRenewContractFromDate = contractFromDate;
                    requestSignatureModel.UpdateRequestExtraProperty.RenewContractRequestRenewContractToDate = contractToDate;

                    var response = await _apiWorkFlowService.SaveSignature(requestSignatureModel);
                    var requestId = response.Response;
                    
                    // A failed save keeps the loop going. The message holds the last failing
                    // service message.
                    if (!response.IsSucceded)
                    {
                        anyException = true;
                        message = response.Message;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and the loop goes on with the next signature. The
                    // message is left as it was.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase, "Save  RenewContract Request Signature Error");
                }
            }

            // When no signature was saved, any failure is reported as a plain failure. That response
            // returns before the hub is notified, and the service's message is used when it gave
            // one.
            if (anyException && !anySaved)
                return Json(new JsonResponse(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));

            // Activate Workflow Hub
            StartWorkFlowHub(RequestTypeEnum);

            // Some saved and some failed. For example, with three signatures where one fails, both
            // flags are true, so the hub is notified and this partial-success message is returned.
            if (anyException)
                return Json(new JsonResponse(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            
            // Reached when every signature saved. It is also reached for an empty list, since
            // neither flag is set.
            return Json(new JsonResponse(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
    }
}
