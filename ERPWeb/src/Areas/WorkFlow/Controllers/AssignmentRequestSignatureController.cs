/*
 * MVC controller for the signing screens of assignment request tracks, backed by the workflow web
 * API. Index loads the request type's comment rules and clears an ordering flag; the grid read
 * action pages the signed-in user's pending signatures; the GET Save builds the signing view for
 * one signature; the POST Save submits a batch of decisions and reports one combined status. Every
 * call goes through _apiWorkFlowService, whose integration header the constructor sets to this
 * request type.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.WebModels;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class AssignmentRequestSignatureController : WorkFlowBaseController
    {
        private const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.AssignmentRequestTrack;
        /// <summary>
        /// Integer form of the request type, used for every API call, the integration header and
        /// the signature rows.
        /// </summary>
        private const int RequestTypeInt = (int)Models.Base.RequestType.AssignmentRequestTrack;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        
        /// <summary>
        /// Kept in TempData and read with Peek, so the value is not marked for removal and survives
        /// to the next request; a missing entry reads as false.
        /// </summary>
        private bool AssignmentRequestTrackIsOrdered
        {
            set { TempData["AssignmentRequestTrackIsOrdered"] = value; }
            get
            {
                return TempData.Peek("AssignmentRequestTrackIsOrdered") == null ? false : (bool)TempData.Peek("AssignmentRequestTrackIsOrdered");
            }
        }
        public AssignmentRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Setting the header on the shared integration manager here means every later call
            // from this controller carries this request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15353 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var res = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // Returns before res.Response is read when the API gave nothing back.
            if (res is null)
                return View(ApiResponseFailure);
            
            ApiRequestTypeModel apiRequestTypeModel = res.Response;
            ViewBag.SignatureRefusedComentMandatory = apiRequestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = apiRequestTypeModel.SignatureApprovedCommentMandatory;

            // Each visit to Index resets the ordering flag to false.
            AssignmentRequestTrackIsOrdered = false;
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> AssignmentRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the grid only lists this
            // user's signatures for this request type, whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var res = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);

            PagingResult<ApiMasterRequestsSignatureModel> apiMasterRequestSignatureModel = res.Response;

            // A null page becomes an empty result, so the grid shows no rows instead of failing.
            if (apiMasterRequestSignatureModel is null)
                apiMasterRequestSignatureModel = new PagingResult<ApiMasterRequestsSignatureModel>();
            
            return Json(ConvertPagingResultToDataSourceResult(apiMasterRequestSignatureModel),JsonRequestBehavior.AllowGet);
        }
        
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.Approving,
            (int)SecurityPrivilege.Refusing})]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; after decryption a non-numeric value makes
            // Convert.ToInt32 throw.
            int _Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int _RequestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(_Id, _RequestCode);

            WebApiResponse<ApiMasterRequestsModel> apiMasterRequestResponse = await _apiWorkFlowService
                .GetAssignmentRequest(model.MasterRequestCode);
            ApiMasterRequestsModel request = apiMasterRequestResponse.Response;
            
            // The step number comes from the request's own signature with the same code; if none
            // matches, StepNumber is 0.
            ApiMasterRequestsSignatureModel sig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == _Id);
            model.StepNumber = (sig is null) ? 0 : sig.StepNumber;
            
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            
            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request without an employee code is looked up as employee 0.
            var employeeInfo = employeeRepo.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            //Get the employee profile picture.
            ViewBag.EmployeeModel = employeeInfo;
            
            ViewBag.RequestModel = request;

            // The request type is fetched again here so the signing view gets the same comment
            // rules as Index.
            var res = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = res.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = res.Response.SignatureRefusedComentMandatory;
            return View(model);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.Approving })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            string message = string.Empty;
            bool? anyException = false;
            bool anySuccess = false;
            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // Approved equal to 0 marks a row with no decision chosen; one such row rejects the
            // whole batch before anything is saved.
            var isSelectAnotherOptionExists = lstRequestSignatureModel.Any(p => p.Approved == 0);

            if (isSelectAnotherOptionExists)
            {
                return Json(new { saveStatus = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (ApiMasterRequestsSignatureModel row in lstRequestSignatureModel)
            {
                try
                {
                    // Client time and its Hijri form (offset 0) are computed per row, just before
                    // that row is saved.
                    DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                    row.SetFactorBeforeSaveSig(clientDateTime,
                        DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentUser.UserCode, RequestTypeInt);

                    
                    // Rows are saved one after another, each awaited, so a failed row does not
                    // stop the rest.
                    var res = await _apiWorkFlowService.SaveSignature(row);

                    int signatureCode = res.Response;
                    if (!res.IsSucceded)
                    {
                        anyException = true;
                        message = res.Message;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                    
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, 
                        "Save  Assignment Request Signature Error");

                }
            }
            // When no row was saved, the failure is reported as a failed save, using the service
            // message if one was returned, otherwise the generic one. With several rows the batch
            // counts as saved even if some rows failed, and only the message changes.
            if (anyException == true && !anySuccess)
                return Json(new { saveStatus = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            // Reached when at least one row saved or no failure occurred; an empty list also ends
            // here and reports success.
            StartWorkFlowHub((Models.Base.RequestType)RequestTypeInt);

            // Some rows failed but at least one saved, so the status stays true with a
            // partial-success message.
            if (anyException == true)
                return Json(new { saveStatus = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            return Json(new { saveStatus = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
    }
}
