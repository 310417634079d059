/*
 * Serves the signature screen for client transfer requests. It loads request-type settings for the
 * index view, feeds a Kendo grid with the current user's signatures, shows a partial form for one
 * signature, and posts a batch of signature decisions. Every call goes through the injected
 * workflow service, whose header is set at construction for this request type. The batch save
 * handles each row on its own, then reports full failure, partial success or success, and starts
 * the workflow hub when not every row failed.
 */
#nullable enable
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ClientRequestsDto = Models.WorkFlow.ClientRequestsDto;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientTransferRequestSignatureController : WorkFlowBaseController
    {
        #region Properties
        /// <summary>
        /// Workflow API client shared by every action; its integration header is fixed in the
        /// constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private const RequestType RequestTypeEnum = RequestType.ClientTransferRequest;
        /// <summary>
        /// Integer form of the request type, passed to the API for request-type lookups, searches
        /// and saves.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Peek reads TempData without marking it for removal, so the flag survives later requests;
        /// a missing entry reads as false.
        /// </summary>
        private bool ClientTransferRequestTrackIsOrdered
        {
            get { return (bool?)TempData.Peek("ClientTransferRequestTrackIsOrdered") ?? false; }
            set { TempData["ClientTransferRequestTrackIsOrdered"] = value; }
        }
        /// <summary>
        /// Peek keeps the stored list across requests; when nothing is stored, a new empty list is
        /// returned instead of null.
        /// </summary>
        private List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel> ClientMatserRequestSignaturesList
        {
            get { return (List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>?)TempData.Peek("ClientMatserRequestSignaturesList") ?? new(); }
            set { TempData["ClientMatserRequestSignaturesList"] = value; }
        }
        #endregion

        #region Constructors and overrided methods
        public ClientTransferRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Sets the header once per controller instance, before any action calls the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Signatures
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15400 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            DALTATO.Integration.Dto.WebApiResponse<ApiRequestTypeModel> requestType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // Only a null response falls back to the failure view; a non-null response with a null
            // Response would throw on the next lines.
            if (requestType == null)
            {
                return View(ApiResponseFailure);
            }
            var requestModel = requestType.Response;
            ViewBag.SignatureRefusedComentMandatory = requestModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestModel.SignatureApprovedCommentMandatory;
            // Each visit to the index resets the ordered-track flag to false.
            ClientTransferRequestTrackIsOrdered = false;
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }
        public async Task<ActionResult> ClientTransferRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are always overwritten on the server, so values posted by the
            // client for these fields are ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel> requestSignaturesList = (await _apiWorkFlowService.GetClientRequestSignaturesByUser(searchModel)).Response;
            // A null API result becomes an empty grid instead of an error.
            if (requestSignaturesList == null)
                requestSignaturesList = new();
            // Kendo paging, sorting and filtering are applied in memory to the full list returned
            // by the API.
            var objResult = requestSignaturesList.ToDataSourceResult(request);
            return Json(objResult, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        #region Signatures
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15402, 15401 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive URL-encrypted; a decrypted value that is not a number makes
            // Convert.ToInt32 throw.
            int requestSignatureCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestMasterCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            ClientRequestsDto.ApiClientMasterRequestsSignatureModel model = ClientRequestsDto.ApiClientMasterRequestsSignatureModel
                .CreateFactory(MasterRequestSignatureCode: requestSignatureCode, MasterRequestCode: requestMasterCode);

            var requestDetails = (await _apiWorkFlowService.GetClientTransferRequestDetails(model.MasterRequestCode)).Response;
            // Finds this signature among the request's signatures; when none matches, the step
            // number falls back to 0.
            var signatureInstance = requestDetails.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == requestSignatureCode);
            model.StepNumber = signatureInstance?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;
            ViewBag.EmployeeModel = requestDetails.EmployeeCodeNavigation;
            ViewBag.RequestModel = requestDetails;
            ApiRequestTypeModel requestType = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15402 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ClientRequestsDto.ApiClientMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;

            // One row with Approved equal to 0 rejects the whole batch before any row is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { IsSucceeded = false, Message = ValidationMessageRes.SelectAnotherOption });

            foreach (ClientRequestsDto.ApiClientMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    // The date is taken per row inside the try, so a failure in date or Hijri
                    // conversion only fails that row.
                    DateTime currDate = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(
                        SignatureDate: currDate,
                        SignatureHijriDate: Helper.DateUtilities.ConvertDateToHijri(currDate, 0),
                        SignedBy: CurrentUser.UserCode,
                        _RequestTypeInt: RequestTypeInt);

                    // An unsuccessful response marks the row as failed without throwing;
                    // exceptions are logged and also counted as failures.
                    WebApiResponse<int> saveSignatureAPIResponse = await _apiWorkFlowService.SaveClientMasterRequestSignature(model);
                    if (!saveSignatureAPIResponse.IsSucceded)
                        anyException = true;
                    else
                        anySuccess = true;
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Save Employee Transfer Signature Error", false);
                }
            }

            // Example: three rows with one failure give anyException and anySuccess both true, so
            // the hub starts and the partial-success message is returned; three failures return
            // SaveFailed without starting the hub. An empty list sets neither flag and returns
            // plain success.
            if (anyException == true && !anySuccess)
                return Json(new { IsSucceeded = false, Message = ValidationMessageRes.SaveFailed });

            StartWorkFlowHub(RequestTypeEnum);
            if (anyException == true)
                return Json(new { IsSucceeded = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            return Json(new { IsSucceeded = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }

        #endregion
        #endregion
    }
}
