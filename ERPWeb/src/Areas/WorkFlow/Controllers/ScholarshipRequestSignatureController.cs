/*
 * Handles the scholarship-request signing screens: an index page, a paged grid of signatures
 * assigned to the current user, a form for one signature, and a batch post of decisions. Every
 * action goes through the injected workflow service, whose integration header the constructor
 * stamps with the scholarship request type before any action runs. The index page resets a
 * TempData flag about track ordering. The form decrypts ids from the URL and loads the request,
 * the employee and the request-type comment rules into ViewBag. The post saves each signature on
 * its own, then starts the workflow hub.
 */
using System.Linq;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Collections.Generic;
using System;
using System.Web;
using Models.Base.Resources;
using BLL.Personal;
using ERPWeb.Helper;
using Models.Base;
using BLL.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using Models.Personal;
using DALTATO.Integration.Services;
using DALTATOArchitectureBase.Paging;
using Models.Appraisal;
using KendoModels = Kendo.Mvc.UI;
using System.Threading.Tasks;
using System.Security.Principal;
using Models.Personal.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ScholarshipRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Enum and integer forms of the same request type: the integer goes to the service calls
        /// and the header, the enum to StartWorkFlowHub.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.Scholarship;
        private const int RequestTypeInt = (int)RequestType.Scholarship;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Stored in TempData under its own name. Peek reads without marking the entry for removal,
        /// so the value lasts past the next request, and a missing or non-bool entry reads as
        /// false.
        /// </summary>
        private bool ScholarshipRequestTrackIsOrdered
        {
            get { return TempData.Peek(nameof(ScholarshipRequestTrackIsOrdered)) as bool? ?? false; }
            set { TempData[nameof(ScholarshipRequestTrackIsOrdered)] = value; }
        }

        public ScholarshipRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Set once per controller instance, before any action, on the service's integration
            // manager.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.ScholarshipRequestSignatures })]
        public async Task<ActionResult> Index()
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (response == null)
            {
                // A null response renders the view with the shared failure model instead of the
                // signature page.
                return View(ApiResponseFailure);
            }
            var requestType = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            // Reset on every visit to the index page.
            ScholarshipRequestTrackIsOrdered = false;
            return View();
        }

        #region Scholarship Request List Signatures

        public async Task<ActionResult> ScholarshipRequestSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is always narrowed to the signed-in user and the scholarship type,
            // overriding whatever the client sent for those fields.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's paging and sorting request is converted into the service's paging form, and
            // the result is converted back below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);

            var pagedModel = response.Response;
            // A missing result is replaced with an empty paging result before conversion, so the
            // grid still gets a well-formed reply.
            if (pagedModel == null)
            {
                pagedModel = new PagingResult<ApiMasterRequestsSignatureModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(pagedModel), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int)SecurityPrivilegeIDs.SaveRequestSignatures, (int)SecurityPrivilegeIDs.ViewRequestSignatures
        })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted, then parsed to integers,
            // before the model is built.
            var signatureCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(signatureCode, requestCode);

            var request = await _apiWorkFlowService.GetScholarshipRequest(model.MasterRequestCode);
            var apiRequest = request.Response;
            if (apiRequest == null)
            {
                return View(ApiResponseFailure);
            }
            // When MainType is positive, the scholarship details live on the parent request. They
            // are copied onto this request and the parent link is cleared before the model reaches
            // the view.
            if ((apiRequest != null) && (apiRequest.MainType > 0))
            {
                apiRequest.ScholarshipRequest = apiRequest.ParentRequestNavigation.ScholarshipRequest;
                apiRequest.ParentRequestNavigation = null;
            }
            // Finds the signature being opened among the request's signatures. If none matches,
            // StepNumber falls back to 0.
            var currentSignature = apiRequest.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == signatureCode);
            model.StepNumber = currentSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = apiRequest.TrackCodeNavigation.IsOrdered;

            // Employee details come from the local repository rather than from the workflow
            // service, and the photo is fetched separately by employee code.
            var empRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeInfo = empRep.GetEmployeeInfo(apiRequest.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = apiRequest;
            // Request-type settings are read again so the form knows whether a comment is required
            // for approval or for refusal.
            var requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var requestType = requestTypeResponse.Response;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.SaveRequestSignatures })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            var anySaved = false;

            // Every row must carry a decision. A single NotSpecified row rejects the whole batch
            // before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)Status.NotSpecified))
            {
                return Json(new { state = false, msg = ValidationMessageRes.SelectAnotherOption });
            }
            foreach (var requestSignature in lstRequestSignatureModel)
            {
                try
                {
                    // The time is taken per row. The client-local time, its Hijri form and the
                    // current user are stamped on each signature before sending.
                    var datetime = GetClientDateTime(DateTime.UtcNow);
                    requestSignature.SetFactorBeforeSaveSig(datetime, DateUtilities.ConvertDateToHijri(datetime), CurrentUser.UserCode, RequestTypeInt);
                    var response = await _apiWorkFlowService.SaveSignature(requestSignature);
                    var saved = response.Response;
                    // A failed response and a thrown exception count alike, and the loop carries
                    // on to the remaining rows either way.
                    if (!response.IsSucceded) { anyException = true; }
                    else { anySaved = true; }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save  ScholarshipRequest Request Signature Error");
                }
            }

            // A batch in which no row saved is reported as a plain failure and nobody is notified;
            // when some rows saved, the hub still runs.
            if (anyException && !anySaved)
            {
                return Json(new { state = false, msg = ValidationMessageRes.SaveFailed });
            }
            StartWorkFlowHub(RequestTypeEnum);

            // Example: three rows where one fails leave anyException and anySaved both true, so
            // the hub runs and the partial-success message is returned.
            if (anyException)
            {
                return Json(new { state = true, msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }

            return Json(new { state = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion
    }
}
