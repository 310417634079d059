/*
 * Serves the workflow screens where the current user signs requests of request type code 67. Index
 * loads that type's comment rules into ViewBag. The grid read action lists the user's pending
 * signatures through the workflow API. The GET Save builds a partial view for one signature row,
 * and the POST Save stamps and submits each signed row, then reports the combined outcome. The
 * constructor fixes the request type on the service's integration header, so every later API call
 * from these actions carries it.
 */
using BLL.Base;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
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
    public class FingerAreaEmployeeRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Single request type code: passed as an int to API calls and the header, and cast to the
        /// enum for the hub notification.
        /// </summary>
        private const int RequestTypeInt = 67;
        private const RequestType RequestTypeEnum = (RequestType)RequestTypeInt;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Kept in TempData and read with Peek, so reading it does not consume it across requests.
        /// A missing value reads as false.
        /// </summary>
        private bool FingerAreaEmployeeRequestTrackIsOrdered
        {
            get { return (bool?)TempData.Peek("FingerAreaEmployeeRequestTrackIsOrdered") ?? false; }
            set { TempData["FingerAreaEmployeeRequestTrackIsOrdered"] = value; }
        }

        public FingerAreaEmployeeRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Written on the injected service's shared integration manager before any action runs,
            // so every call made through it carries this request type.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15497 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null response shows the view with the failure model instead of the normal page.
            if (response == null)
                return View(ApiResponseFailure);
            var requestTypeModel = response.Response;

            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            // Cleared each time the main page loads.
            FingerAreaEmployeeRequestTrackIsOrdered = false;

            if (requestId.HasValue)
            {
                // Passed to the view only when a request id was supplied in the URL.
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> FingerAreaEmployeeRequestSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the grid only lists
            // signatures for the current user and this request type, whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            #region Params
            // Kendo paging and sorting are converted into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            #endregion
            var apiSrchResult = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var result = apiSrchResult.Response;
            if (result == null)
                result = new PagingResult<ApiMasterRequestsSignatureModel>();


            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15499, 15498 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var requestSignResponse = await _apiWorkFlowService.GetFingerAreaEmployeeRequest(requestId);
            var responseModel = requestSignResponse.Response;
            var requestModel = responseModel.MasterRequest;
            ViewBag.RequestModel = requestModel;

            ViewBag.SignatureRefusedComentMandatory = responseModel.SignatureRefusedCommentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = responseModel.SignatureApprovedCommentMandatory;

            // Looks up the existing signature row with this id among the request's signatures.
            // When none matches, the step number becomes 0.
            ApiMasterRequestsSignatureModel prevRqSig = requestModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = prevRqSig?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = requestModel.TrackCodeNavigation.IsOrdered;
            // True when the step number equals the number of signature rows; for example, 3 rows
            // and step 3 gives true, while step 2 gives false.
            ViewBag.IsLastStepNumber = requestModel.WfMasterRequestsSignatures.Count == model.StepNumber;

            #region Get Employee Image And Email
            var employeeInfo = responseModel.EmployeeInfoNavigations;
            // The image is fetched separately by employee code and attached before the model goes
            // to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            #endregion

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15499 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, int? projectCode, string unitCode, string positionTaskCode, bool addEmployeeToFingerArea)
        {
            var anyException = false;
            var anySuccess = false;
            // One row left at Approved 0 rejects the whole batch before any row is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Success = false, Msg = ValidationMessageRes.SelectAnotherOption });

            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // The time is taken per row, so each row gets its own stamp; the Hijri date is
                    // derived from that same value.
                    var serverDateTime = GetClientDateTime(DateTime.UtcNow);
                    item.SetFactorBeforeSaveSig(serverDateTime, DateUtilities.ConvertDateToHijri(serverDateTime), CurrentUser.UserCode, RequestTypeInt);
                    // Every row receives the same extra properties from the form; a null project
                    // code becomes 0.
                    item.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                    item.UpdateRequestExtraProperty.ProjectCode = projectCode.GetValueOrDefault();
                    item.UpdateRequestExtraProperty.UnitCode = unitCode;
                    item.UpdateRequestExtraProperty.PositionTaskCode = positionTaskCode;
                    item.UpdateRequestExtraProperty.AddEmployeeToFingerArea = addEmployeeToFingerArea;

                    #region Send To BllForwardSignature
                    var signResponse = await _apiWorkFlowService.SaveSignature(item);
                    // Outcomes are only recorded per row, so a failed row does not stop the
                    // remaining rows from being sent.
                    if (!signResponse.IsSucceded)
                        anyException = true;
                    else
                        anySuccess = true;
                    #endregion
                }
                catch (Exception ex)
                {
                    // A thrown exception is logged and counted the same way as a failed response.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Introduction Letter Request Signature Error");
                }
            }
            // When no row was saved, the failure is reported as a failed save; with several rows the
            // save still counts as a success, and partial failures only change the message.
            if (anyException && !anySuccess)
                return Json(new { Success = false, Msg = ValidationMessageRes.SaveFailed });
            else
            {
                // Reached when at least one row succeeded, or when the list was empty and neither
                // flag was set; only then is the hub started.
                StartWorkFlowHub(RequestTypeEnum);
                if (anyException)
                    return Json(new { Success = true, Msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
                else
                    return Json(new { Success = true, Msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
            }
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signatures for the given request id are passed straight to the status partial
            // view.
            var response = await _apiWorkFlowService.GetMasterRequestsSignatures(id);
            var model = response.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }
    }
}
