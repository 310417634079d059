/*
 * Serves the signing screens for monthly-effects workflow requests, with every call going through
 * one injected workflow service whose integration header is set for request type 27 in the
 * constructor. Index loads the type's comment-mandatory flags into the view and resets a TempData
 * flag. The grid read action pages the current user's signatures of this type. The GET Save
 * decrypts the ids and builds one signature form from the request details. The POST Save submits a
 * batch of signatures row by row and picks one of three JSON outcomes from per-row success and
 * failure flags.
 */
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MonthlyEffectsRequestSignatureApiController : WorkFlowBaseController
    {
        private const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.MonthlyEffectsRequest;
        /// <summary>
        /// Numeric request type sent to the service calls and the integration header; the POST Save
        /// casts it to the enum to start the workflow hub.
        /// </summary>
        private const int RequestTypeInt = 27;

        /// <summary>
        /// Peek reads the TempData value without marking it for removal, so it survives later
        /// requests; a missing entry reads as false.
        /// </summary>
        private bool MonthlyEffectsRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek(nameof(MonthlyEffectsRequestTrackIsOrdered)) ?? false;
            set => TempData[nameof(MonthlyEffectsRequestTrackIsOrdered)] = value;

        }

        #region Constructor

        private readonly IApiWorkFlowService _apiWorkFlowService;
        public MonthlyEffectsRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            // The header is assigned on every controller construction, so each service call made
            // by this instance carries the header for this request type.
            _apiWorkFlowService = apiWFService;

            // Set integration header context
            _apiWorkFlowService._integrationManager.HeaderData =
                HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Constructor

        //************************Index************************
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3479 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var respReq = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null service response returns the failure view instead of the index; the flags
            // below are read only after this check.
            if (respReq is null)
                return View(ApiResponseFailure);

            var requestType = respReq.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Reset on every visit to Index, so a value left from an earlier visit does not carry
            // over.
            MonthlyEffectsRequestTrackIsOrdered = false;

            // The view gets a request id only when the caller supplied one.
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        //************************MonthlyEffectsRequestSignature_Read************************
        public async Task<ActionResult> MonthlyEffectsRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server whatever the client posted, so
            // the grid can list only this user's signatures of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo page, sort and filter settings are translated into the service's paging
            // request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var respSig = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // A null response becomes an empty page, so the grid renders no rows instead of
            // failing.
            var result = respSig.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();

            // DenyGet makes the JSON result refuse GET requests, so the grid must read with POST.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.DenyGet);
        }

        //************************Save************************
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3481, 3480 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; the decrypted text is parsed with
            // Convert.ToInt32, which throws on non-numeric text.
            int signatureId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(signatureId, requestId);

            var respReqInfo = await _apiWorkFlowService.GetMonthlyEffectsRequestDetails(requestId);
            var requestInfo = respReqInfo.Response;

            var request = requestInfo;
            ViewBag.PreviousMasterRequestsSignatureFiles = requestInfo.MasterRequestsSignatureFiles;

            // Finds the row for this signature among all signatures of the request; when none
            // matches, the step number below falls back to 0.
            var signatureOfOneStep = request.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == signatureId);

            model.StepNumber = signatureOfOneStep?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            EmployeeModel employeeInfo =
                requestInfo.EmployeeInfo;

            // The employee image is fetched separately and attached to the employee model before
            // the model is handed to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;

            // These flags come from the request's own type navigation, not from the separate
            // request-type lookup that Index uses.
            ViewBag.SignatureRefusedComentMandatory = requestInfo.RequestTypeCodeNavigation.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestInfo.RequestTypeCodeNavigation.SignatureApprovedCommentMandatory;

            return View(model);
        }

        //************************Save (bulk)************************
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3481 })]

        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [JsonFilter(Param = "monthlyEffectsHistory", JsonDataType = typeof(MonthlyEffectsHistoryModel))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel,
                                             MonthlyEffectsHistoryModel monthlyEffectsHistory, bool fromSaveIndex)
        {
            // Keeps only the message of the last row the service rejected; rows that throw leave
            // it unchanged.
            string message = string.Empty;
            var anyException = false;
            var anySuccess = false;

            // One row with Approved equal to 0 rejects the whole batch before any row is saved,
            // e.g. three rows with values 1, 0, 1 save nothing.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { Success = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            CommonHelper.CheckAuthorization(3994);

            // Rows are saved one at a time; a failed or throwing row is recorded and the loop
            // moves on to the next.
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    var respReq = await _apiWorkFlowService.GetMonthlyEffectsRequest(model.MasterRequestCode);
                    var requestInfo = respReq.Response;

                    // The signature date is the client's local time derived from UTC, and a Hijri
                    // form of it is stored alongside.
                    DateTime today = GetClientDateTime(DateTime.UtcNow);

                    model.SetFactorBeforeSaveSig(today, DateUtilities.ConvertDateToHijri(today),
                        CurrentUser.UserCode, RequestTypeInt);

                    // Extra props init
                    model.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();

                    // Approval from the list stores only creation fields; otherwise users holding
                    // privilege 3994 also submit the edited history values, and anyone else leaves
                    // the extra property as an empty object.
                    if (fromSaveIndex)
                    {
                        // موافقة مباشرة من القائمة
                        model.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty =
                            new ApiUpdateMonthlyEffectReqPropertyModel
                            {
                                CreationDate = model.SignatureDate.GetValueOrDefault(),
                                CreatedBy = model.UserCode,
                                fromSaveIndex = fromSaveIndex
                            };

                    }
                    else if ((CommonHelper.CurrentUser.UserPrivileges).Any(p => p == 3994))
                    {
                        // An empty cost center is stored as null. If monthlyEffectsHistory is
                        // null, reading it throws and the catch below counts the row as failed.
                        model.UpdateRequestExtraProperty.UpdateMonthlyEffectReqProperty =
                            new ApiUpdateMonthlyEffectReqPropertyModel
                            {
                                Amount = monthlyEffectsHistory.Amount,
                                CostCenter = monthlyEffectsHistory.CostCenter == "" ? null : monthlyEffectsHistory.CostCenter,
                                ClosingNumber = (byte?)monthlyEffectsHistory.ClosingNumber,
                                Period = (byte?)monthlyEffectsHistory.Period,
                                PYEAR = (short?)monthlyEffectsHistory.PYEAR,
                                CreationDate = model.SignatureDate.GetValueOrDefault(),
                                CreatedBy = model.UserCode,
                                fromSaveIndex = fromSaveIndex
                            };
                    }

                    var respSave = await _apiWorkFlowService.SaveSignature(model);
                    var IsSucceded = respSave.Response;

                    // Success is judged by the response's IsSucceded flag; a rejected row records
                    // the service message for the reply.
                    if (!respSave.IsSucceded)
                    {
                        anyException = true;
                        message = respSave.Message;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged but set no message, so a batch that fails only by
                    // exceptions replies with the generic save-failed text.
                    anyException = true;
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save  Monthly Effects Request Signature Error");
                }
            }

            // A save where no row saved reports its failure directly, using the service message when one
            // was returned. Larger batches fall through so the rows that did save are still
            // reported as a success.
            if (anyException && !anySuccess)
            {
                return Json(new
                {
                    Success = false,
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message
                });
            }

            // يبدأ الهب
            StartWorkFlowHub((Models.Base.RequestType)RequestTypeInt);

            // Partial success, e.g. two of three rows saved, still reports Success true but with
            // the message that some rows had errors.
            if (anyException)
            {
                return Json(new { Success = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }

            // Reached only when every row saved.
            return Json(new { Success = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
    }
}
