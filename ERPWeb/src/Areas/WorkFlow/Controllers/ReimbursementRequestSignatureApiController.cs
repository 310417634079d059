/*
 * Handles signing of reimbursement requests in the workflow area, with every data call going
 * through the injected workflow API service. Index loads this request type's comment rules and
 * checks permission before showing the page. The read action returns the current user's pending
 * signatures as a paged grid result. GET Save loads one request with its employee info into
 * ViewBag for a partial view. POST Save stamps each submitted signature with the client time and
 * the current user, saves them one by one, and folds the outcomes into a single JSON result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Helper;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{

    public class ReimbursementRequestSignatureApiController : WorkFlowBaseController
    {
        #region Properties

        private const RequestType RequestTypeEnum = RequestType.ReimbursementRequest;
        /// <summary>
        /// Numeric request type used for the integration header, the type configuration lookup and
        /// the signature search filter.
        /// </summary>
        private const int RequestTypeInt = 52;

        #endregion Properties
        #region Conctructors

        private readonly ApiWorkFlowService apiWFService;
        public ReimbursementRequestSignatureApiController(ApiWorkFlowService _apiWFService)
        {
            apiWFService = _apiWFService;

            // Runs once per controller instance, before any action, so the integration manager
            // holds this request type's header data.
            apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Conctructors
        #region HelpingProperties
        bool ReimbursementRequestTrackIsOrdered
        {
            // Peek reads the value without marking it for removal, so it survives into later
            // requests. A missing key reads as false.
            get { return (bool)(TempData.Peek("ReimbursementRequestTrackIsOrdered") ?? false); }
            set { TempData["ReimbursementRequestTrackIsOrdered"] = value; }
        }
        #endregion HelpingProperties
        #region Actions

        // GET: WorkFlow/ReimbursementRequestSignature
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var signatureAdjustPayCfg = await apiWFService.GetRequestType(RequestTypeInt);
            // Only a null result from the service is treated as failure here; its Response is read
            // without a further check.
            if (signatureAdjustPayCfg == null)
                return View(ApiResponseFailure);
            var socialInsuranceCfg = signatureAdjustPayCfg.Response;
            ViewBag.SignatureRefusedComentMandatory = socialInsuranceCfg.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = socialInsuranceCfg.SignatureApprovedCommentMandatory;
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            // Opening the page resets the ordering flag stored in TempData.
            ReimbursementRequestTrackIsOrdered = false;
            // Permission is checked after the configuration has already been loaded into ViewBag.
            return CheckAuthorization(15201) ? View() : View(UnAuthorized);
        }

        public async Task<ActionResult> ReimbursementRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites any user code and request type sent by the client, so the search covers
            // only the signed-in user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var reimbursementReqtCfg = await apiWFService.GetRequestSignaturesByUser(searchModel);

            var res = reimbursementReqtCfg.Response;
            if (res == null)
                res = new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(res), JsonRequestBehavior.AllowGet); 
        }

        // Get: WorkFlow/ReimbursementRequestSignature/Save
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var reimbursementReqtCfg = await apiWFService.GetReimbursementDetailsForSignByReqId(model.MasterRequestCode);

            var fullModel = reimbursementReqtCfg.Response;

            var requestDetails = fullModel.RequestDetails;
            // For a request with MainType above zero, the reimbursement data is taken from the
            // parent request and the parent link is cleared. The view then gets one flat request
            // model.
            if (requestDetails!=null && requestDetails.MainType > 0)
            {
                requestDetails.ReimbursementRequest = requestDetails.ParentRequestNavigation.ReimbursementRequest;
                requestDetails.ParentRequestNavigation = null;
            }

            var currentSignature = requestDetails.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // If no signature in the request matches the given id, the step number falls back to
            // 0.
            model.StepNumber = currentSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestDetails;

            if (requestDetails != null && requestDetails.MainType > 0 && requestDetails.ParentRequestNavigation != null)
            {
                requestDetails.ReimbursementRequest = requestDetails.ParentRequestNavigation.ReimbursementRequest;
                requestDetails.ParentRequestNavigation = null;
            }
            ViewBag.StepNumber = model.StepNumber;

            string userImage = await GetEmployeeImage(fullModel.EmployeeInfo.EmployeeCode);
            fullModel.EmployeeInfo.UserImage = userImage;
            ViewBag.EmployeeModel = fullModel.EmployeeInfo;
            // Stored in TempData rather than ViewBag, so a following request can still read it.
            TempData["TypeResidencyFees"] = fullModel.TypeResidencyFees;
            ViewBag.SignatureApprovedCommentMandatory = fullModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = fullModel.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        // Post: WorkFlow/ReimbursementRequestSignature/Save
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            bool status = false;


            // Approved equal to 0 means no decision was chosen. One such item rejects the whole
            // batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    isvalid = false,
                    errorMessage = Resources.ValidationMessageRes.SelectAnotherOption
                });
            }
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // Every item gets the same timestamp, because the client time is computed once
                    // before the loop.
                    item.SignatureDate = clientDateTime;
                    item.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    item
                        .UserCode = CurrentUser.UserCode;
                    item
                        .Turn = 1;
                    // Items are saved one at a time, in list order. A failed or throwing item only
                    // sets the error flag, and the loop goes on with the rest.
                    var saveResponse = await apiWFService.SaveSignature(item);
                    var response = saveResponse.Response;
                    if (saveResponse.IsSucceded)
                        status = true;
                    else
                        anyException = true;
                }
                catch (Exception ex)
                {
                    anyException = true;
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Database, "Save Reimbursement Request Signature Error");
                }
            }
            // status becomes true if at least one item was saved. Example: three items, one saved
            // and two failed, gives isvalid true with the partial-error message. Three failures
            // give isvalid false.
            if (!status)
            {
                return Json(new
                {
                    isvalid = false,
                    errorMessage = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveFailed : message
                });
            }
            else
            {
                // The workflow hub is started only when at least one signature was saved.
                StartWorkFlowHub(RequestTypeEnum);
                if (anyException)
                    return Json(new
                    {
                        isvalid = true,
                        errorMessage = Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                    });
                else
                    return Json(new
                    {
                        isvalid = true,
                        errorMessage = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveSuccessWithSendingEmail : message
                    });
            }

        }

        #endregion Actions


    }
}
