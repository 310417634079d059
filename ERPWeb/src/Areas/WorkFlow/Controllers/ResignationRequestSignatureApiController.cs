/*
 * Shows and saves the current user's signatures on resignation requests through a workflow API
 * service. The constructor tags the service's integration manager with the resignation request
 * type, so every later call carries that header. Index prepares the signature page and its
 * comment-mandatory flags. ResignationRequest_Read feeds a Kendo grid with the user's signatures,
 * a page at a time. The GET Save decrypts the ids and loads one request for the signing form, and
 * the POST Save stamps and submits a batch of decisions and then starts the workflow hub when at
 * least one row saved.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using Models.Personal;
using Models.Recruitment;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.CustomeExceptions;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Every action here works only with resignation requests, through the request-type constants
    /// and the header set in the constructor.
    /// </summary>
    public class ResignationRequestSignatureApiController : WorkFlowBaseController
    {
        #region Variables And Services

        #region Enum
        /// <summary>
        /// Passed to GetRequestType in Index so the service looks up the resignation request type's
        /// settings.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ResignationRequest;
        private const int RequestTypeInt = (int)RequestType.ResignationRequest;
        #endregion Enum
        #region Services

        /// <summary>
        /// Every action in this controller goes through this service, including the header-carrying
        /// integration manager it exposes.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        #endregion Services
        #endregion Variables And Services

        #region Properties       
        private PagingResult<ApiResignationRequestSignatureModel> resignationRequestSignatures
        {
            get
            {
                // Peek reads TempData without marking the entry for removal, so the stored page
                // lives on past this request; when nothing is stored an empty PagingResult is
                // returned instead of null.
                return (PagingResult<ApiResignationRequestSignatureModel>)TempData.Peek("resignationRequestSignatures") ?? new PagingResult<ApiResignationRequestSignatureModel>();
            }
            set { TempData["resignationRequestSignatures"] = value; }
        }

        #endregion Properties

        #region Constructors
        public ResignationRequestSignatureApiController(IApiWorkFlowService apiWFService, IntegrationManager integrationManager)
        {
            _apiWFService = apiWFService;
            // Sets the header on the integration manager held by the injected service, so any
            // other holder of that same instance also sees the resignation request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestType.ResignationRequest);
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Return resignation Request Signature Page
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.SignResignRequest })]
        [Audit]
        public async System.Threading.Tasks.Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWFService.GetRequestType(RequestTypeEnum);
            // A null response means the request-type settings could not be fetched, so the failure
            // view is shown instead of the page.
            if (response == null)
                return View(ApiResponseFailure);
            var requestTypeMode = response.Response;

            ViewBag.SignatureRefusedComentMandatory = requestTypeMode.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeMode.SignatureApprovedCommentMandatory;

            // The id is only put in the ViewBag when the caller supplied one, so the view can tell
            // a plain visit from one aimed at a single request.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }

        public async System.Threading.Tasks.Task<ActionResult> ResignationRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // Overwrites whatever user id the client sent, so the grid only asks the service for
            // the signed-in user's signatures.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search form fills SrchFromDate and SrchToDate, while the service filters on the
            // request-date fields, so the values are copied across.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            var result = await _apiWFService.GetResignationRequestSignaturesByUser(searchModel);

            PagingResult<ResignationRequestSignatureGridModel> pagingResult = result.Response;
            // AllowGet is needed because the Kendo grid may fetch with GET, which MVC otherwise
            // blocks for JSON results.
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }


        /// <param name="strId"></param>
        /// <param name="strRequestId"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.ResignSignatureEdit, (int)SecurityPrivileges.ResignSignatureDetails })]
        public async System.Threading.Tasks.Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive URL-encrypted and are decrypted and converted to numbers here; the
            // request id is read as a long and then narrowed to int for the model and the service
            // call.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            ApiResignationRequestSignatureModel model = new ApiResignationRequestSignatureModel() { ResignationRequestSignatureCode = id, ResignationRequestCode = (int)requestId };

            var response = await _apiWFService.GetResignationRequestFullDetails((int)requestId);

            var resignationRequestDetails = response.Response;

            var signatureModel = resignationRequestDetails.ResignationRequest.ResignationRequestSignatures.FirstOrDefault(p => p.ResignationRequestSignatureCode == id);
            // If the signature code is not among the request's signatures, the step number falls
            // back to 0.
            model.StepNumber = signatureModel?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = resignationRequestDetails.ResignationRequest.TrackCodeNavigation.IsOrdered;
            ViewBag.AttachementFilePath = resignationRequestDetails.ResignationRequest.AttachementFilePath;
            ViewBag.ResignationRequestModel = resignationRequestDetails.ResignationRequest;
            var employeeInfo = response.Response.EmployeeInfo;
            // The employee image is not part of the details response, so it is fetched on its own
            // by employee code.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            var requestTypeModel = response.Response.RequestType;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            // An AJAX call, such as a popup, gets only the partial form, while a direct visit gets
            // the full page with its layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <param name="lstRequestSignatureModel"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.ResignSignatureEdit })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiResignationRequestSignatureModel>))]
        public async System.Threading.Tasks.Task<ActionResult> Save(List<ApiResignationRequestSignatureModel> lstRequestSignatureModel)
        {

            bool anyException = false;
            bool anySaved = false;
            var message = string.Empty;
            foreach (ApiResignationRequestSignatureModel requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Checked.Void means no decision was picked. That row is counted as failed
                    // and the rest of the batch is still saved.
                    if (requestSignatureModel.Approved != Checked.Void)
                    {
                        // A single client-local timestamp taken once per row feeds the date, the
                        // "HH:mm:ss" time string (for example 14:05:09) and the Hijri date, so all
                        // three agree.
                        var clientDate = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = clientDate;
                        requestSignatureModel.SignatureTime = clientDate.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDate);
                        requestSignatureModel.UserCode = CurrentUser.UserCode;
                        // Every row is submitted with Turn set to 1.
                        requestSignatureModel.Turn = 1;
                        var isSucceded = false;
                        var result = await _apiWFService.SaveResignationRequestSignature(requestSignatureModel);
                        if (result.IsSucceded)
                        {
                            isSucceded = result.IsSucceded;
                            anySaved = true;
                            // The message is overwritten row by row, so the message finally
                            // returned comes from the last row that set one.
                            message = ValidationMessageRes.SaveSuccess;
                        }
                        else
                        {
                            isSucceded = result.IsSucceded;
                            // When the service gives no message of its own, the generic
                            // save-failed text is used.
                            message = !string.IsNullOrEmpty(result.Message) ? result.Message : message = ValidationMessageRes.SaveFailed;
                        }

                        if (!isSucceded)
                            anyException = true;
                    }
                    else
                    {
                        anyException = true;
                        message = ValidationMessageRes.SelectAnotherOption;
                    }
                }
                catch (Exception exception)
                {
                    anyException = true;
                    // A thrown row is logged and flagged but leaves the message unchanged, so the
                    // message returned can still belong to an earlier row.
                    LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Resignation Request Signature Error", false);
                }
            }

            // A batch in which no row saved returns the last failure's message with isSaved false
            // and the hub is not started. With several rows, failures are only flagged, and the rest
            // still count as saved.
            if (anyException && !anySaved)
                return Json(new { isSaved = false, message = message });

            //Update tables; start WorkFlowHub 
            StartWorkFlowHub(RequestType.ResignationRequest);
            // For example, with three rows where two save and one has no decision, the reply is
            // isSaved true with the partial-success text; when all three save, the plain success
            // text is returned.
            if (anyException)
                return Json(new { isSaved = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            return Json(new { isSaved = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }


        #endregion Methods
    }
}
