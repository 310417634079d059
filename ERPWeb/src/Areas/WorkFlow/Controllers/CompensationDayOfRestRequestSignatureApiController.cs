/*
 * Serves the screens for signing compensation-for-a-day-of-rest requests. Index loads the request
 * type's comment-mandatory flags for the view. The _Read action feeds the grid with the current
 * user's signatures one page at a time. The GET Save builds a single signature form from decrypted
 * ids, and the POST Save stamps and submits a batch of signatures. Every call goes through the
 * injected workflow service, whose integration header is set once in the constructor for this
 * request type. After a batch, StartWorkFlowHub is called and the outcome is reduced to one JSON
 * success flag and message.
 */
#region Refrences
using BLL.Base;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// WorkFlow class for Signature Request For Compensation Day Of Rest
    /// </summary>
    public class CompensationDayOfRestRequestSignatureApiController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixes the request type for every service call and hub notification here. RequestTypeInt
        /// is the numeric form passed to the service and the header.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CompensationRequestForADayOfRest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Keeps a paged result in TempData under a fixed key. Peek reads it without marking it for
        /// removal, so it survives to later requests. The getter falls back to an empty result when
        /// nothing is stored.
        /// </summary>
        private PagingResult<CompensationRequestForADayOfRestSignatureApiModel> CompensationRequestForADayOfRestSignatureModel
        {
            get
            {
                var model = (PagingResult<CompensationRequestForADayOfRestSignatureApiModel>)TempData.Peek("CompensationRequestForADayOfRestSignatureApiModel");
                return model ?? new PagingResult<CompensationRequestForADayOfRestSignatureApiModel>();
            }
            set
            {
                TempData["CompensationRequestForADayOfRestSignatureApiModel"] = value;
            }
        }
        public CompensationDayOfRestRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // The header is built from the request type before any action runs, so every later
            // service call from this controller carries it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3382 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            ViewBag.AllowanceType = CommonHelper.GetAllowanceType();

            var requestTypeDetail = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null reply or a failed one leaves both comment flags false and renders the failure
            // view instead of the page.
            if (requestTypeDetail == null || (!requestTypeDetail.IsSucceded))
            {
                ViewBag.SignatureRefusedComentMandatory = false;
                ViewBag.SignatureApprovedCommentMandatory = false;
                return View(ApiResponseFailure);
            }
            var requestTypeInfo = requestTypeDetail.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeInfo.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeInfo.SignatureApprovedCommentMandatory;
            // The optional id is passed on to the view only when it is given.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> CompensationRequestForADayOfRest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // User and request type are overwritten from the session and the constant, so the grid
            // lists only the current user's signatures of this type, whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Copies the search form's dates into the request-date fields of the same model before
            // it is sent to the service.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            // Kendo's paging and sorting request is converted to the service's paging form, and
            // the reply is converted back into a DataSourceResult for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var resp = await _apiWFService.GetCompensationDayOfRequestSignaturesByUser(searchModel);
            // A missing response yields an empty page rather than null, so the grid renders no
            // rows.
            var result = resp.Response ?? new PagingResult<CompensationRequestForADayOfRestSignatureGridModel>();

            return Json(ConvertPagingResultToDataSourceResult<CompensationRequestForADayOfRestSignatureGridModel>(result),
                                                                                 JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3384, 3383 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {

            // The attribute admits either privilege, but opening this form requires 3383
            // specifically. Holders of only 3384 get the unauthorized view.
            if (!CheckAuthorization(3383))
            {
                return View(UnAuthorized);
            }
            // Both ids arrive encrypted in the URL and are decrypted, then parsed. A decrypted
            // value that is not a number makes Convert throw.
            int Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long RequestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var result = await _apiWFService.GetCompensationRequestForADayOfRestDetails(RequestId);
            var requestModel = result.Response;
            // Looks for the signature row matching the id among the request's signatures. If none
            // matches, the step number below defaults to 0.
            var signature = requestModel.CompensationRequestForADayOfRestSignatures.FirstOrDefault(p => p.CompensationRequestForADayOfRestSignatureId == Id);
            ViewBag.requestModel = requestModel;
            var employeeInfo = requestModel.EmployeeInfo;
            // The employee photo is loaded separately by employee code and attached before the
            // model goes to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            var track = requestModel.TrackCodeNavigation;
            ViewBag.TrackIsOrdered = track.IsOrdered;

            var requestTypeInfo = requestModel.RequestType;
            // Here the comment flags come from the request's own type details rather than from a
            // separate GetRequestType call as in Index.
            ViewBag.SignatureRefusedComentMandatory = requestTypeInfo.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeInfo.SignatureApprovedCommentMandatory;
            return View(new CompensationRequestForADayOfRestSignatureApiModel()
            {
                CompensationRequestForADayOfRestSignatureId = Id,
                CompensationRequestForADayOfRestId = RequestId,
                StepNumber = signature?.StepNumber ?? 0,
            });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3384 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<CompensationRequestForADayOfRestSignatureApiModel>))]
        public async Task<ActionResult> Save(List<CompensationRequestForADayOfRestSignatureApiModel> lstRequestSignatureModel)
        {

            // anyException marks an entry that failed or threw, and anySuccess marks one that
            // saved. Together they pick the reply below.
            bool anyException = false;
            bool anySuccess = false;

            string message = string.Empty;
            // The whole batch is rejected if any entry still has Approved at 0. In that case
            // nothing is saved and the hub is not started.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    success = false,
                    message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption

                });
            }
            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    if (requestSignatureModel.Approved != 0)
                    {
                        // The signature is stamped with the client's local time derived from UTC
                        // now. For example, 14:05:09 client time gives SignatureTime "14:05:09",
                        // and the same moment is also stored as a Hijri date.
                        var currentDate = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = currentDate;
                        requestSignatureModel.SignatureTime = currentDate.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);

                        requestSignatureModel.UserId = CurrentUser.UserCode;
                        // Each entry is signed as the current user with Turn set to 1, overriding
                        // whatever the client posted.
                        requestSignatureModel.Turn = 1;

                        var result = await _apiWFService.SaveCompensationDayOfRequestSignature(requestSignatureModel);
                        bool isSaved = false;
                        if (result == null)
                        {
                            isSaved = false;
                        }
                        else
                        {
                            isSaved = result.IsSucceded;
                        }

                        if (result.IsSucceded)
                        {
                            anySuccess = true;
                            // message is overwritten on each entry, so it holds the text of the
                            // last entry processed. It is only returned to the caller when no
                            // entry of the batch was saved.
                            message = (!string.IsNullOrEmpty(result.Message) ? result.Message : Models.Base.Resources.ValidationMessageRes.SaveSuccess);
                        }
                        else
                        {
                            // A failed save keeps the service's message, or the generic
                            // save-failed text when that message is empty.
                            message = (!string.IsNullOrEmpty(result.Message) ? result.Message : Models.Base.Resources.ValidationMessageRes.SaveFailed);
                        }
                        if (!isSaved)
                        {
                            anyException = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged and counted as a failure, and the loop goes on with
                    // the next entry, so one bad row does not stop the rest.
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Compensation Request For A Day Of Rest Signature Error");
                }
            }

            // The hub is started for this request type after the loop whenever the batch passed
            // validation, even if no entry was saved.
            StartWorkFlowHub(RequestTypeEnum);
            // A single failed entry, or a batch where no entry saved, is reported as a failure with
            // the last message. With several entries, a partial failure still reports success = true
            // using the partial-error message, because the other rows were saved.
            if (anyException && !anySuccess)
            {
                return Json(new
                {
                    success = false,
                    message

                });
            }
            else if (anyException)
            {
                return Json(new
                {
                    success = true,
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }
            else
            {
                // Only a batch in which every entry saved reaches this reply.
                return Json(new
                {
                    success = true,
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail
                });
            }

        }

    }
}
