/*
 * Serves the signature screen for social care requests in the workflow area, and sends all data
 * access through the injected IApiWorkFlowService. Index loads the request-type comment rules and
 * resets the ordered-track flag. The grid read action returns the current user's pending
 * signatures one page at a time. The GET Save builds a signature model from encrypted ids and
 * fills the ViewBag with request and employee details. The POST Save checks and saves each
 * submitted signature in turn, then returns JSON in which Item1 is the success flag and Item2 is
 * the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Kendo.Mvc.UI;
using BLL.Base;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using ERPWeb.Helper;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SocialCareRequestSignatureController : WorkFlowBaseController
    {
        #region Props

        private const RequestType RequestTypeEnum = RequestType.SocialCareRequest;
        private const int RequestTypeInt = (int)RequestType.SocialCareRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Kept in TempData so it lasts across requests. Peek reads the value without marking it
        /// for removal, and a missing entry reads as false.
        /// </summary>
        private bool SocialCareRequestTrackIsOrdered
        {
            get
            {
                return (bool?)TempData.Peek("SocialCareRequestTrackIsOrdered") ?? false;
            }
            set
            {
                TempData["SocialCareRequestTrackIsOrdered"] = value;
            }
        }

        #endregion

        #region Constructor

        public SocialCareRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Runs in the constructor, so the request-type header is set on the integration
            // manager before any action calls the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        #endregion


        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15443 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (response == null)
            {
                return View(ApiResponseFailure);
            }
            ApiRequestTypeModel requestModel = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestModel.SignatureApprovedCommentMandatory;
            // Every visit to Index sets the flag back to false.
            SocialCareRequestTrackIsOrdered = false;
            if (requestId.HasValue)
            {
                // The view gets RequestId only when the caller passes one.
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> SocialCareRequestSignature_Read(
            [DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // User and request type are set here on the server and override anything the client
            // sent, so the grid only ever shows this user's signatures for this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<ApiMasterRequestsSignatureModel> gridData = (await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel)).Response;
            if (gridData == null)
            {
                // A null result from the API becomes an empty paging result, so the grid shows no
                // rows instead of failing.
                gridData = new PagingResult<ApiMasterRequestsSignatureModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(gridData), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15444, 15445 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL. If the decrypted text is not numeric,
            // Convert.ToInt32 throws.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            WebApiResponse<ApiMasterRequestsModel> response = await _apiWorkFlowService.GetSocialCareRequestDetails(requestId);
            var requestDetails = response.Response;
            ApiMasterRequestsModel request = requestDetails;

            ViewBag.PreviousMasterRequestsSignatureFiles = requestDetails.MasterRequestsSignatureFiles;
            // Looks up the signature row matching id among the request's signatures. If none
            // matches, StepNumber falls back to 0.
            ApiMasterRequestsSignatureModel masterRequestSignatureModel = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = masterRequestSignatureModel?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            var employeeInfo = requestDetails.EmployeeInfo;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;
            ViewBag.SignatureRefusedComentMandatory = requestDetails.RequestTypeCodeNavigation.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestDetails.RequestTypeCodeNavigation.SignatureApprovedCommentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15445 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType =
            typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, float? cost)
        {
            string message = string.Empty;
            var anyException = false;
            var anySaved = false;

            // If any row has Approved equal to 0, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    Item1 = false,
                    Item2 = ValidationMessageRes.SelectAnotherOption
                });
            }

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Each row loads its own request, so the cost check below uses that row's
                    // stored cost and main type.
                    ApiMasterRequestsModel request = (await _apiWorkFlowService.GetSocialCareRequest(model.MasterRequestCode)).Response;

                    // Validate that the cost is greater than 0 if the main type is other than 1 and the request type is 65
                    if (model.Approved == (int)SignatureStatus.Approved && request.MainType != 1)
                    {
                        // Cost is required only when the stored cost is null and the posted cost
                        // is null or 0. The break stops the loop, but rows saved earlier stay
                        // saved. For example, with three rows where the second lacks a cost, row
                        // one saves, row two stops the loop, row three is never tried, and the
                        // mixed-result success is returned.
                        if (request.SocialCareRequestNavigations.Cost == null && (cost == null || cost == 0))
                        {
                            anyException = true;
                            message = SocialCareRequestRes.MsgCantSaveMustInsertCost;
                            break;
                        }
                    }

                    // Uses the client's local time, which is also passed on converted to Hijri.
                    DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);

                    model.SetFactorBeforeSaveSig(currentDateTime,
                        DateUtilities.ConvertDateToHijri(currentDateTime),
                        CurrentUser.UserCode,
                        RequestTypeInt);

                    // The single posted cost is attached to every row in the batch.
                    model.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel
                    {
                        SocialCareRequestCost = cost
                    };

                    WebApiResponse<int> result = await _apiWorkFlowService.SaveSignature(model);

                    int response = result.Response;

                    // A failed save keeps the API's message, and a later failure overwrites it, so
                    // only the last one is reported.
                    if (!result.IsSucceded)
                    {
                        anyException = true;
                        message = result.Message;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    // An exception is logged but does not set message. If nothing was saved, the
                    // generic SaveFailed text is shown.
                    WriteLog(e.ToString(), LogCategory.Exception, "Save  Social Care Request Signature Error");
                }
            }

            // A failure is reported as an error when no signature was saved; with several rows,
            // a partial failure still returns success with a mixed-result message, so rows that
            // did save are not hidden.
            if (anyException && !anySaved)
            {
                return Json(new
                {
                    Item1 = false,
                    Item2 = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message
                }
                );
            }
            // Reached in every case except an all-failed batch, which includes an empty list,
            // where nothing is saved and success is still returned.
            StartWorkFlowHub(RequestTypeEnum);
            if (anyException)
            {
                return Json(new
                {
                    Item1 = true,
                    Item2 = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }

            // No row failed.
            return Json(new
            {
                Item1 = true,
                Item2 = ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }
        #endregion
    }
}
