/*
 * Lets the current user list the fingerprint requests waiting for their signature and approve or
 * refuse them through the workflow API service. The constructor stamps the service's integration
 * header with the fingerprint request type, so every later call through that service carries it.
 * Index loads the request-type comment rules for the view. FingerPrintRequest_Read feeds the Kendo
 * grid with one page of the user's signatures and caches that page in TempData. The GET Save
 * builds the sign-off screen for one signature, and the POST Save submits a batch of decisions row
 * by row, notifies the workflow hub and reports full, partial or failed success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FingerPrintRequestSignatureApiController : WorkFlowBaseController
    {
        #region Fields
        /// <summary>
        /// The enum sets the integration header and the hub notification, while the integer
        /// constant below is what the request-type lookups receive.
        /// </summary>
        private const RequestType RequestTypeEnum= RequestType.FingerPrintRequest;
        private const int RequestTypeInt = 6;
        #endregion Fields

        #region Models
        private DALTATOArchitectureBase.Paging.PagingResult<FingerPrintRequestSignatureGridModel> FingerPrintRequestSignaturesModel
        {
            get
            {
                // Peek reads the cached page without marking it for removal, so it survives into
                // later requests; with nothing cached, an empty paging result comes back instead
                // of null.
                return (DALTATOArchitectureBase.Paging.PagingResult<FingerPrintRequestSignatureGridModel>)(TempData.Peek("FingerPrintRequestSignatureGridModel")
                       ?? new DALTATOArchitectureBase.Paging.PagingResult<FingerPrintRequestSignatureGridModel>());
            }
            set { TempData["FingerPrintRequestSignatureGridModel"] = value; }
        }
        #endregion Models

        #region Service
        private readonly IApiWorkFlowService _apiWFService;
        #endregion Service

        #region Constructors
        // GET: /WorkFlow/FingerPrintRequestSignatureApi/
        public FingerPrintRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // This runs once per controller instance, before any action, so every service call
            // made here goes out with the fingerprint request-type header.
            _apiWFService._integrationManager.HeaderData =HeaderData.CreateHeaderData((int)RequestTypeEnum);
        }
        #endregion Constructors

        #region UI Methods
        #region Initialization Methods
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityResources.Security_Privilege.FingerPrintRequestSignature_Read })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWFService.GetRequestType(RequestTypeInt);
            if(response == null)
            {
                // When no response comes back, the view gets the failure model and no settings are
                // read.
                return View(ApiResponseFailure);
            }
            var requestType = response.Response;
            // These flags tell the view whether a comment is required when refusing or approving.
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;

            }
            return View();
        }

        public async Task<ActionResult> FingerPrintRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            #region Search
            // Grid paging and sorting become the service's paging request, and the user id is
            // always the current user's, whatever the client sent.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.SrchUserId = CurrentUser.UserCode;
            // The form's Srch date fields are copied into the fields the service filters on: the
            // request-date range and the creation-date range.
            searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
            searchModel.ToRequestDate = searchModel.SrchRequestToDate;
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;
            #endregion

            var response = await _apiWFService.GetFingerPrintRequestSignaturesByUser(searchModel);
            // The assignment stores the page in TempData, and the next line reads it back through
            // Peek, so the page stays cached.
            FingerPrintRequestSignaturesModel = response.Response;

            var result = ConvertPagingResultToDataSourceResult(FingerPrintRequestSignaturesModel);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion Initialization Methods

        #region Update Methods
        /// <summary>
        ///  Save approve or refuse fingerPrint request
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityResources.Security_Privilege.FingerPrintRequestSignature_Modify, SecurityResources.Security_Privilege.FingerPrintRequestSignature_Execute })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion; the
            // signature id becomes an int and the request id a long.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var response = await _apiWFService.GetFingerPrintRequestTotalDetailsWithNav(requestId);
            var result = response.Response;
            var fingerPrintRequest = result.FingerPrintNavigation;
            var fingerPrintType = result.FingerPrintTypeNavigation;
            // The Arabic type name is shown only when the current language is Arabic; otherwise
            // the default name is used.
            fingerPrintRequest.FingerPrintTypeName = CurrentLanguage == Languages.Arabic ? fingerPrintType.Arabic_Name : fingerPrintType.Name;
            // Picks the one signature matching the given id from all of the request's signatures;
            // its step number goes to the view.
            var requestSignature = fingerPrintRequest.FingerPrintRequestSignature.FirstOrDefault(x => x.FingerPrintRequestSignatureId == id);
            ViewBag.StepNumber = requestSignature.StepNumber;
            ViewBag.TrackIsOrdered = result.IsOrderTrack;
            var employee = result.EmployeeInfo;
            employee.UserImage = await GetEmployeeImage(employee.EmployeeCode);
            ViewBag.EmployeeModel = employee;
            ViewBag.FingerPrintRequest = fingerPrintRequest;

            ViewBag.RequestNumPerMonth = result.RequestNumPerMonth;
            ViewBag.SignatureApprovedCommentMandatory = result.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;
            // The view model carries only the two ids, and everything else the screen shows
            // travels in ViewBag.
            return View(new ApiFingerPrintRequestSignatureModel
            {
                FingerPrintRequestSignatureId = id,
                FingerPrintRequestId = requestId
            });
        }

        /// <summary>
        ///  FingerPrint request Result Save (approve or refuse) 
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiFingerPrintRequestSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityResources.Security_Privilege.FingerPrintRequestSignature_Modify })]
        public async Task<ActionResult> Save(List<ApiFingerPrintRequestSignatureModel> lstRequestSignatureModel)
        {
            var status = false;
            GetClientDateTime(DateTime.UtcNow);
            var anyException = false;
            var message = string.Empty;

            // An Approved value of 0 on any row means no decision was chosen, so the whole batch
            // is rejected before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.SelectAnotherOption));

            var requestTypeResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            var requestType = requestTypeResponse.Response;

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Each row is saved in its own call, so one failing row does not stop the
                    // others; message keeps only the latest row's text.
                    var response = await _apiWFService.SaveFingerPrintRequestSignature(requestSignatureModel);
                    message = response.Message;

                    // status becomes true once any row succeeds, and anyException marks any row
                    // that failed or threw.
                    if (response.IsSucceded)
                        status = true;
                    else
                        anyException = true;
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Fingerprint Request Signature Error");
                }
            }

            // A single failed row returns its message, or the generic save-failed text, without
            // notifying the hub.
            if (anyException && lstRequestSignatureModel.Count == 1)
            {
                return Json(new Tuple<bool, string>(false, String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }

            // An empty list also reaches this point and then fails at the next check with the
            // generic save-failed text.
            StartWorkFlowHub(RequestTypeEnum);

            // When no row succeeded, failure is reported with the last message.
            if (!status)
            {
                return Json(new Tuple<bool, string>(false, String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }

            // For example, three rows where one throws leave status and anyException both true, so
            // the partial-success message is returned; three successes return the plain success
            // message.
            return anyException
                ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows))
                : Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

        #endregion Update Methods
        #endregion UI Methods

        #region Api Integration Methods
        /// <summary>
        /// Returns only the count from the service's response wrapper for the given year, month and
        /// employee.
        /// </summary>
        public async Task<int> GetEmpFingerPrintRequestNumPerMonth(int year,int month , int employeeId)
        {
            var result = (await _apiWFService.GetEmployeeFingerPrintRequestNumPerMonth(year, month , employeeId)).Response;
            return result;
        }
        #endregion Api Integration Methods
    }
}
