/*
 * Serves the screens where the current user signs financial payment requests, and talks to the
 * workflow API only through the injected service. The constructor stamps that service's
 * integration header with this request type before any action runs. Index reads the request-type
 * settings that say when a signing comment is required. The grid read action always searches with
 * the current user and this request type. The GET Save fills ViewBag for one signature form, the
 * POST Save stores a batch of signatures one by one and sums up the outcome, and Details renders a
 * partial view of a request.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FinancialPaymentRequestSignatureController : WorkFlowBaseController
    {
        #region Properities
        private const RequestType RequestTypeEnum = RequestType.FinancialPaymentRequest;
        /// <summary>
        /// Integer form of the request type, passed to the API calls and put into search and
        /// signature models.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.FinancialPaymentRequest;
        private readonly IApiWorkFlowService _apiWFService;
        #endregion Properities

        #region Constructors
        public FinancialPaymentRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set once per controller instance, so every later service call from these actions
            // carries this request type in its header.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion Constructors

        #region Actions

        // GET: WorkFlow/FinancialPaymentRequestSignature
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3609 })]
        public async Task<ActionResult> Index(int? requestId)
        {

            var requestTypeResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null response returns the view with ApiResponseFailure as its model instead of the
            // settings.
            if (requestTypeResponse == null) return View(ApiResponseFailure);

            var requestType = requestTypeResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // The view gets RequestId only when one was passed in.
            if (requestId != null) ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> FinancialPaymentRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel )
        {
            //set searching default values / make sure that the search by the current user only
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Any request type sent by the client is overwritten here, just like the user code
            // above.
            searchModel.SrchRequestType = RequestTypeInt;
            // Turns the Kendo grid's paging and sorting into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The date range typed into the search form is copied into the fields that filter by
            // request date.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;

            var resultResponse = await _apiWFService.GetRequestSignaturesByUser(searchModel);

            var result = resultResponse.Response;
            // AllowGet lets the grid read this JSON with a GET request.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3611, 3610 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL. A value that is not numeric after decryption
            // throws here, outside the try below.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            // The model is built before the try, so the view always gets it even when loading the
            // request fails.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            try
            {
                var requestResponse = await _apiWFService.GetFinancialPaymentRequestDetails(requestId);

                var request = requestResponse.Response;
                ViewBag.FinancialPaymentSignatures = request.WfMasterRequestsSignatures;
                var currentSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
                // If no signature in the request has this id, the step number falls back to 0.
                model.StepNumber = currentSignature?.StepNumber ?? 0;
                ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
                ViewBag.StepNumber = model.StepNumber;

                ViewBag.PreviousMasterRequestsSignatureFiles = request.MasterRequestsSignatureFiles;

                request.CreatedByUser = CurrentLanguage == Languages.Arabic ? request.CreatedByNavigation.Arabic_Name : request.CreatedByNavigation.Name;
                ViewBag.RequestModel = request;

                var employeeInfo = request.EmployeeInfo;
                employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
                ViewBag.EmployeeModel = employeeInfo;

                ViewBag.SignatureRefusedComentMandatory = request.RequestTypeCodeNavigation.SignatureRefusedComentMandatory;
                ViewBag.SignatureApprovedCommentMandatory = request.RequestTypeCodeNavigation.SignatureApprovedCommentMandatory;


            }
            catch (Exception)
            {

            }

            // After a failure in the try block, the view still renders, with only the ViewBag
            // entries set before the failure.
            return View(model);
        }

        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3611 })]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            string message = string.Empty;
            bool status = false;
            bool anySucceeded = false;
            // An item with Approved equal to 0 means no option was chosen, and the whole batch is
            // rejected before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption });
            }
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // Each item is stamped with the client's local time at the moment it is saved,
                    // in Gregorian, time-of-day and Hijri forms.
                    var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                    item.SignatureDate = clientDateTime;
                    item.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    item.UserCode = CurrentUser.UserCode;
                    item.Turn = 1;
                    item.RequestTypeCode = RequestTypeInt;

                    var result = await _apiWFService.SaveSignature(item);
                    status = result.IsSucceded;
                    // anySucceeded records whether any item was saved, while message keeps only
                    // the last item's message.
                    anySucceeded |= status;
                    message = result.Message;
                    if (!status)
                    {
                        anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Financial Payment Request Signature Error", false);
                }
            }
            // For example, if every item threw an exception, message stays empty and the reply is
            // a failure with an empty message.
            if (!anySucceeded && string.IsNullOrEmpty(message))
                return Json(new { status = false, message });
            // A failed single item, or a batch where nothing succeeded, is a failure. With three
            // items where one fails, the code goes on and reports partial success.
            if (anyException && (lstRequestSignatureModel.Count == 1 || !anySucceeded))
            {
                return Json(new { status = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // The hub is started only when at least one signature was saved.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            if (anyException)
            {
                return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            else
                return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        /// <summary>
        /// Looks the request up by its request id and renders the same signatures, files and
        /// employee data as a partial view.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var detailsResponse = await _apiWFService.GetFinancialPaymentRequestDetailsForSignByReqId(id);

            var details = detailsResponse.Response;
            var requestDetails = details.RequestDetails;
            ViewBag.FinancialPaymentSignatures = requestDetails.WfMasterRequestsSignatures;
            ViewBag.masterRequestsSignatureFiles = details.PreviousMasterRequestsSignatureFiles;

            requestDetails.CreatedByUser = CurrentLanguage == Languages.Arabic ? requestDetails.CreatedByNavigation.Arabic_Name : requestDetails.CreatedByNavigation.Name;
            ViewBag.RequestModel = requestDetails;

            var employeeInfo = details.EmployeeInfo;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            return PartialView();
        }
        #endregion ActionResults
    }
}
