/*
 * Runs the signing screen for dental-expense reimbursement requests through the injected workflow
 * API service. Index loads the request type's comment rules and resets a TempData flag, and the
 * Read action pages the current user's signatures for a Kendo grid. The GET Save builds a partial
 * view for one signature from encrypted ids. The POST Save stamps a batch of signatures with one
 * client time and submits them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Base;
using BLL.Personal;
using BLL.Recruitment;
using Models.Base;
using Models.Personal;
using Models.Recruitment;
using Models.WorkFlow;

using DALTATOArchitectureBase.Paging;


using Telerik.Reporting;
using Telerik.Reporting.Processing;

using Models.Payroll;


using DALTATO.Integration;
using DALTATO.Integration.Dto;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ReimbursementRequestSignatureController : WorkFlowBaseController
    {
        #region Request

        /// <summary>
        /// Every search, header and saved signature in this controller uses this one request type.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ReimbursementOfDentalExpenses;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private bool ReimbursementRequestTrackIsOrdered
        {
            get
            {
                // Peek reads the value without marking it for removal, so it persists across
                // requests; a missing key reads as false.
                return (bool)(TempData.Peek("ReimbursementRequestTrackIsOrdered") ?? false);
            }
            set
            {
                TempData["ReimbursementRequestTrackIsOrdered"] = value;
            }
        }
        #endregion

        #region Injection Code

        private readonly ERPWeb._ApiInjection.IApiWorkFlowService _apiWFService;

        public ReimbursementRequestSignatureController(ERPWeb._ApiInjection.IApiWorkFlowService apiWFService) : base()
        {
            _apiWFService = apiWFService;

            // The service's integration header data is built from this request type before any
            // action runs.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Actions Method

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15201 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var webApiResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null API response ends the action with the failure view, before the authorization
            // check is reached.
            if (webApiResponse == null)
            {
                return View(ApiResponseFailure);
            }

            var result = webApiResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = result.SignatureApprovedCommentMandatory;

            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }

            ReimbursementRequestTrackIsOrdered = false;

            // Authorization is checked only after the API call, so unauthorized users still cause
            // that request but get the UnAuthorized view.
            return !CheckAuthorization(15201) ? View(UnAuthorized) : View();
        }

        public async Task<ActionResult> ReimbursementRequestSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Any user or request type sent by the client is replaced with the current user and
            // this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // The grid's paging, sorting and filtering are converted into the API's paging
            // request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var webApiResponse = await _apiWFService.GetRequestSignaturesByUser(searchModel);
            var result = webApiResponse.Response;

            // A null result becomes an empty paging result, so the grid receives an empty set.
            result = result ?? new PagingResult<ApiDto.ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15202, 15203 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted; each is decrypted and then parsed with Convert.ToInt32.
            int id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));
            ApiDto.ApiMasterRequestsSignatureModel model = ApiDto.ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var webApiResponseResult = await _apiWFService.GetReimbursementDetailsForSignByReqId(model.MasterRequestCode);
            var result = webApiResponseResult.Response;

            var requestDetails = result.RequestDetails;
            // The signature is matched by its code among the signatures of the looked-up request.
            var signatureItem = requestDetails.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // StepNumber falls back to 0 when no signature matches id.
            model.StepNumber = signatureItem?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestDetails;
            // The view gets the same step fallback as the model, 0 when no signature matches.
            ViewBag.StepNumber = signatureItem?.StepNumber ?? 0;

            var employeeInfo = result.EmployeeInfo;
            // The employee image comes from a separate call keyed by the employee code.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            // TempData carries the residency fee types into the next request, unlike ViewBag.
            TempData["TypeResidencyFees"] = result.TypeResidencyFees;
            ViewBag.SignatureApprovedCommentMandatory = result.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;
            return PartialView(model);
        }

        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiDto.ApiMasterRequestsSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15203 })]
        public async Task<ActionResult> Save(List<ApiDto.ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            var message = string.Empty;

            // The client time is computed once, so every row in the batch gets the same date, time
            // and Hijri date.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            var status = false;
            // If any row has Approved equal to 0, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    item.SignatureDate = clientDateTime;
                    item.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    // Hijri form of the same client date.
                    item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                    item.UserCode = CurrentUser.UserCode;
                    item.Turn = 1;
                    item.RequestTypeCode = RequestTypeInt;

                    var webApiResponseObj = await _apiWFService.SaveSignature(item);
                    var rowSaved = webApiResponseObj.IsSucceded;
                    // status becomes true once any row saves and stays true. For example, with
                    // three rows where only the second fails, status is true and anyException is
                    // true.
                    status = status || rowSaved;

                    if (!rowSaved)
                    {
                        anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    // A row that throws is logged and marked as failed, and the loop moves on to
                    // the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BL, "Save Reimbursement Request Signature Error", false);
                }
            }

            // The batch reports failure only when no row was saved; if at least one row saved,
            // failures in other rows only change the success message.
            if (!status)
            {
                // Reached only when no row saved, whether rows returned a failure or threw.
                return Json(new { success = false, message = string.IsNullOrEmpty(message) ? Models.Base.Resources.ValidationMessageRes.SaveFailed : message });
            }
            else
            {
                // Other users are notified only when at least one save succeeded.
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            // In the three-row example, this returns success with the message that some rows had
            // errors.
            if (anyException)
            {
                return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            // Every row saved, so the plain success message is returned.
            return Json(new { success = true, message = string.IsNullOrEmpty(message) ? Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail : message });
        }
        #endregion

    }
}
