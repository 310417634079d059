/*
 * Serves the bonus-request signing screens. Index gives the view the request type's flags for
 * mandatory comments, and BonusRequest_Read pages the current user's bonus signatures for a Kendo
 * grid. The GET Save decrypts the URL ids and fills ViewBag with the request details, employee
 * info and step data. The POST Save stamps and submits a batch of approve or refuse decisions.
 * Every call goes through _apiWFService, whose header data the constructor sets for the bonus
 * request type before any action runs. The POST fails only when no row saved, so partial success
 * still reaches StartWorkFlowHub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.WorkFlow.ApiDto;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using Models.Base.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BonusRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Every API call and the header use the int form below, so this controller only touches
        /// bonus requests.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.Bonus;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        public BonusRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets the service's header once per controller instance, before any action uses the
            // service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Workflow.BonusSignature })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var apiResponse = await _apiWFService.GetRequestType(RequestTypeInt);

            // A null response returns the Index view with ApiResponseFailure as its model instead
            // of reading the comment flags.
            if (apiResponse == null)
            {
                return View(ApiResponseFailure);
            }

            var requestType = apiResponse.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // ViewBag.RequestId is left unset when no request id is passed.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        public async Task<ActionResult> BonusRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type are overwritten on the server, so the grid lists only the
            // current user's bonus signatures, whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search form's date range is copied into the request-date fields the API filter
            // reads.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;

            var apiResult = await _apiWFService.GetRequestSignaturesByUser(searchModel);
            var signatures = apiResult.Response;

            return Json(ConvertPagingResultToDataSourceResult(signatures), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Workflow.BonusSignatureSave, (int)Security.Workflow.BonusSignatureHistory })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; a decrypted value that is not numeric makes
            // Convert.ToInt32 throw a FormatException.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var requestsSignatureModel = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var apiResponse = await _apiWFService.GetBonusRequestDetailsForSign(id, requestId);

            var allRequestDetailsForSign = apiResponse.Response;
            var requestDetails = allRequestDetailsForSign.RequestDetails;

            // For a request with MainType above 0, the bonus rows are lifted from the parent
            // request and the parent link is cleared, so the view reads bonuses from
            // requestDetails itself; a null parent leaves them null.
            if (requestDetails != null && requestDetails.MainType > 0)
            {
                requestDetails.BonusesRequestNavigations = requestDetails.ParentRequestNavigation?.BonusesRequestNavigations;
                requestDetails.ParentRequestNavigation = null;
            }

            // Picks the signature step this approver is on; with no step matching id it is 0.
            var requestStep = requestDetails.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            // If the signatures hold codes 5 and 7 with steps 1 and 2, an id of 7 gives StepNumber
            // 2.
            ViewBag.StepNumber = requestStep?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = requestDetails.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestDetails;

            var employeeInfo = allRequestDetailsForSign.EmployeeInfo;
            // The image is fetched separately and attached before the employee info goes to
            // ViewBag.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.SignatureApprovedCommentMandatory = allRequestDetailsForSign.SignatureApprovedCommentMandatory;

            ViewBag.SignatureRefusedComentMandatory = allRequestDetailsForSign.SignatureRefusedCommentMandatory;

            // An AJAX call gets the partial view, for example for a dialog; a normal request gets
            // the full page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(requestsSignatureModel) : View(requestsSignatureModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Workflow.BonusSignatureSave })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            string message = string.Empty;

            // One row with Approved 0 (no choice made) rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    success = false,
                    responseText = ValidationMessageRes.SelectAnotherOption
                });
            }

            // Rows are saved one at a time, and a failed or throwing row does not stop the rest.
            foreach (var reqSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // The client time is taken per row, so each row's date, time and Hijri date
                    // come from the same instant.
                    var currentClientDateTime = GetClientDateTime(DateTime.UtcNow);
                    reqSignatureModel.SignatureDate = currentClientDateTime;
                    reqSignatureModel.SignatureTime = currentClientDateTime.ToString("HH:mm:ss");
                    reqSignatureModel.SignatureDateHijri =
                        DateUtilities.ConvertDateToHijri(currentClientDateTime, 0);
                    reqSignatureModel.UserCode = CurrentUser.UserCode;
                    // Turn is always sent as 1, and the request type is forced to bonus whatever
                    // the client posted.
                    reqSignatureModel.Turn = 1;
                    reqSignatureModel.RequestTypeCode = RequestTypeInt;

                    var apiSaveResponse = await _apiWFService.SaveSignature(reqSignatureModel);

                    var isSucceed = apiSaveResponse.IsSucceded;
                    // The message is overwritten on each row, so any error text shown comes from
                    // the last row processed.
                    message = apiSaveResponse.Message;

                    if (!isSucceed)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Bonus Request Signature Error");
                }
            }

            // A batch where no row saved reports an error and skips the hub call, since nothing was
            // saved.
            if (anyException && !anySuccess)
            {
                return Json(new
                {
                    success = false,
                    responseText = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message
                });
            }

            // Reached when at least one row saved, or when the list is empty, which also returns
            // success.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            // Some rows failed and some saved, so the result is success with a partial-error
            // message.
            if (anyException)
            {
                return Json(new
                {
                    success = true,
                    responseText = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }
            
            return Json(new
            {
                success = true,
                responseText = ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }
    }
}
