/*
 * Serves approvers of training course requests: it lists the signatures waiting for the current
 * user, renders the signing form for one request and saves a batch of signature decisions. The
 * constructor sets the service header to this request type, as the request controller does. The
 * signing form decrypts the ids from the URL and loads the request and its matching signature row.
 * It also loads the requesting employee's info and photo and the request type's comment rules, all
 * handed to the view through ViewBag. The POST saves each signature on its own and reports full,
 * partial or no success.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TrainingCourseRequestSignatureController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.TrainingCourseRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiService;
        public TrainingCourseRequestSignatureController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
            _apiService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.TrainingCourseRequestSignature })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestTypeResponse = await _apiService.GetRequestType(RequestTypeInt);
            // Only a null response wrapper is handled; the failure view is returned with
            // ApiResponseFailure as its model.
            if (requestTypeResponse == null)
            {
                return this.View(ApiResponseFailure);
            }

            var requestType = requestTypeResponse.Response;
            // These flags tell the view whether a comment is mandatory when refusing or approving.
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            if (requestId.HasValue)
            {
                // RequestId is put in ViewBag only when a value is supplied.
                ViewBag.RequestId = requestId;
            }
            return View();
        }
        public async Task<ActionResult> TrainingCourseRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and type are forced on the server. The Srch date range is copied into the
            // request-date fields that this search reads.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            var result = await _apiService.GetRequestSignaturesByUser(searchModel);
            // Unlike the request grid, there is no fallback here when the response is null.
            PagingResult<ApiMasterRequestsSignatureModel> dataSource = result.Response;
            return Json(ConvertPagingResultToDataSourceResult<ApiMasterRequestsSignatureModel>(dataSource), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.AddNewTrainingCourseRequestSignature })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before being parsed as
            // integers.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int RequestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, RequestId);
            var request = (await _apiService.GetTrainingCourseRequest(model.MasterRequestCode)).Response;
            // Finds the signature row whose code matches the decrypted id; if none matches,
            // StepNumber becomes 0.
            var requestSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = requestSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            //Employee Info
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request with no employee code looks up employee 0.
            var employeeInfo = employeeRepository.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), null);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;
            var requestType = (await _apiService.GetRequestType(RequestTypeInt)).Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.AddNewTrainingCourseRequestSignature , (int) PrivilegeIds.EditTrainingCourseRequestSignature })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            string message = string.Empty;

            // If any row has Approved equal to 0, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { status = false, msg = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // The timestamp is taken per row, so rows in one batch can carry slightly
                    // different times.
                    var cDate = GetClientDateTime(DateTime.UtcNow);
                    requestSignatureModel.SignatureDate = cDate;
                    requestSignatureModel.SignatureTime = cDate.ToString("HH:mm:ss");
                    requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(cDate, 0);
                    requestSignatureModel.UserCode = CurrentUser.UserCode;
                    requestSignatureModel.Turn = 1;
                    requestSignatureModel.RequestTypeCode = RequestTypeInt;
                    var result = await _apiService.SaveSignature(requestSignatureModel);
                    bool requestSignatureSaved = result.IsSucceded;
                    // The message is overwritten on each returned result. The final message
                    // therefore comes from the last row that got a response; thrown rows leave it
                    // unchanged.
                    message = result.Message;
                    if (!requestSignatureSaved)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Internal, "Save Training Course Request Signature Error", false);
                }
            }
            // With 3 rows where 1 fails, status is true with the partial-error message. If all 3
            // fail, status is false with the last message, or SaveFailed when that message is
            // empty. An empty list sets neither flag and ends in full success.
            if (anyException && !anySaved)
            {
                return Json(new { status = false, msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // Reached when at least one row saved or the list was empty.
            StartWorkFlowHub(RequestTypeEnum);
            return anyException ?
               Json(new { status = true, msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows })
               :
               Json(new { status = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail }) ;
        }
    }
}
