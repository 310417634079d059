/*
 * Serves the workflow screens where the current user signs requisition-form requests. It lists the
 * requests awaiting that user's signature, opens one request's signature partial view, and saves
 * one or many approve or refuse decisions through the injected workflow API service. Every API
 * call is tied to the requisition-form request type through header data set in the constructor.
 * The GET Save stores the request track's ordering flag in TempData, and the POST Save reads it
 * back to decide whether a refusal needs an extra privilege. Successful saves start the workflow
 * hub for the same request type.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.Ajax.Utilities;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Requisition Form Request Signature Controller 
    /// </summary>
    public class RequisitionFormRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Injected API client used by every action; its integration manager carries the header
        /// data set in the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;

        private const RequestType RequestTypeEnum = RequestType.RequisitionForm;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        /// <summary>
        /// Flag shared between requests through TempData. Peek reads it without marking it for
        /// removal, so it survives several requests, and a missing entry reads as false.
        /// </summary>
        private bool RequestTrackIsOrdered
        {
            get => (bool)(TempData.Peek("RequestTrackIsOrdered") ?? false);
            set => TempData["RequestTrackIsOrdered"] = value;
        }

        //Constructor  
        public RequisitionFormRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Header data is built from the requisition-form type, so later calls through the
            // integration manager carry that type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        #region Index

        /// <summary>
        /// Index GET action.
        /// </summary>
        /// <returns></returns>
        [Audit]
        public async Task<ActionResult> Index()
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // The mandatory-comment flags for refusal and approval go to the view, so the client
            // can require a comment before submitting.
            ViewBag.SignatureRefusedComentMandatory = response.Response.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = response.Response.SignatureApprovedCommentMandatory;

            // Resets the ordered-track flag so a value left by a previously opened request does
            // not gate a later refusal.
            RequestTrackIsOrdered = false;
            // Without privilege 3429 the unauthorized view is returned, although the request-type
            // lookup above has already run.
            return !Helper.CommonHelper.CheckAuthorization(3429) ? View(UnAuthorized) : View();
        }

        /// <summary>
        /// Read read action.
        /// </summary>
        /// <param name="request">The data source request.</param>
        /// <returns></returns>
        public async Task<ActionResult> RequisitionFormRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The search is scoped to the current user's code and the requisition type, whatever
            // the grid posted.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, sort and filter settings are translated into the API's paging request,
            // and the paged result is converted back into a DataSourceResult for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search's date range is copied into the request-date fields.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            var result = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            PagingResult<ApiMasterRequestsSignatureModel> retResult = result.Response;
            return Json(ConvertPagingResultToDataSourceResult(retResult), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region SaveRow
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            3430
        })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            MasterRequestsSignatureModel model = new MasterRequestsSignatureModel
            {
                MasterRequestSignatureCode = id,
                MasterRequestCode = requestId
            };
            // The id parameter identifies the signature row and requestId identifies the request
            // whose full data is loaded.
            var requestEnumerable = await _apiWorkFlowService.GetStoreTransactionRequestById(requestId);
            var request = requestEnumerable.Response;

            if (request != null)
            {
                // When MainType is above zero, the store transaction details are taken from the
                // parent request and the parent link is then cleared.
                if (request.MainType > 0)
                {
                    request.StoreTransactionRequestNavigations = request.ParentRequestNavigation
                        .StoreTransactionRequestNavigations;

                    request.ParentRequestNavigation = null;
                }
            }

            // Each detail's link back to its request is cleared, so the details no longer point
            // back to the request object.
            request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation.ForEach(p => p.WF_StoreTransactionRequests = null);
            // The signature row matching id supplies the step number and the inverse comment; if
            // no row matches, the step is 0 and the comment is null.
            var requestSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = requestSignature?.StepNumber ?? 0;
            model.SignatureCommentInverse = requestSignature?.SignatureCommentInverse;

            // The creator name shown depends on the current language: the Arabic name for Arabic,
            // otherwise the default name.
            request.CreatedByUser = CurrentLanguage == Languages.Arabic ? request.CreatedByNavigation.Arabic_Name : request.CreatedByNavigation.Name;
            ViewBag.RequestModel = request;
            // Stored for the following POST Save, which uses it to gate refusals.
            RequestTrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = response.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = response.Response.SignatureRefusedComentMandatory;


            return PartialView(model);
        }

        /// <summary>
        /// Save row.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            3431
        })]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            // Users without privilege 3434 are blocked only when they refuse on an ordered track;
            // other statuses continue.
            if (!Helper.CommonHelper.CheckAuthorization(3434))
            {
                if (model.Approved == (int)SignatureStatus.Refused && RequestTrackIsOrdered)
                {
                    return View(UnAuthorized);
                }
            }

            var anyException = false;
            var status = false;
            var strMessage = string.Empty;
            try
            {
                // Approved 0 means no choice was made, so the save is rejected with a prompt
                // before any service call.
                if (model.Approved == 0)
                {
                    return Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption });
                }

                // The signing moment is the client's time derived from UTC by GetClientDateTime.
                // It is kept as a date, as an HH:mm:ss string and as a Hijri date; for example,
                // 14:05:09 on the client gives SignatureTime "14:05:09".
                model.SignatureDate = GetClientDateTime(DateTime.UtcNow);
                model.SignatureTime = model.SignatureDate.Value.ToString("HH:mm:ss");
                model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(model.SignatureDate.Value, 0);

                // The signer is set to the current user and Turn to 1, regardless of what was
                // posted.
                model.UserCode = CurrentUser.UserCode;
                model.Turn = 1;

                var response = await _apiWorkFlowService.SaveSignature(model);
                // A failed API result returns the API's message with status false and skips the
                // hub start.
                status = response.IsSucceded;
                strMessage = response.Message;

                //save the result for the update
                if (!status)
                {
                    anyException = true;
                }

                if (anyException)
                {
                    return Json(new { status = false, message = strMessage });
                }

                // The hub start is not awaited, so the JSON reply does not wait for it.
                Task workFlowHubStart = StartWorkFlowHub((RequestType)RequestTypeInt);

                return Json(new { status, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
            }
            catch (Exception ex)
            {
                // The exception is logged under the UI category and answered with a general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Save Requisition Request Signature Error", false);

                return Json(new { status, message = ValidationMessageRes.GeneralError });
            }
        }

        #endregion

        #region Save Rows
        [HttpPost]

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            3432
        })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SavePurchasesSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Bulk save applies the same per-row steps as the single save, but without the refusal
            // gate. It records whether any row failed and whether any row succeeded.
            var anyException = false;
            var anySuccess = false;
            var status = false;
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    // Rows with Approved 0 are skipped and count as neither a success nor a
                    // failure.
                    if (model.Approved == 0)
                    {
                        continue;
                    }

                    model.SignatureDate = GetClientDateTime(DateTime.UtcNow);
                    model.SignatureTime = model.SignatureDate.Value.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(model.SignatureDate.Value, 0);

                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;

                    var response = await _apiWorkFlowService.SaveSignature(model);
                    status = response.IsSucceded;
                    var strMessage = response.Message;
                    //save the result for the update
                    if (!status)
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
                    // An exception in one row is logged and counted as a failure, and the loop
                    // moves on to the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Save Purchases Request Signature Error", false);
                }
            }

            // With three rows: if all fail, the reply is SaveFailed with status false; if one
            // fails and two succeed, status is true with the partial-error message; if all
            // succeed, the plain success message is returned. If every row was skipped, neither
            // flag is set and the full-success message is returned.
            if (anyException)
            {
                if (!anySuccess)
                {
                    return Json(new { status = false, message = ValidationMessageRes.SaveFailed });
                }
            }
            // Reached when at least one row succeeded or no row failed, so the hub starts in both
            // cases.
            Task workFlowHubStart = StartWorkFlowHub((RequestType)RequestTypeInt);

            return anyException
                ? Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows })
                : Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }

        #endregion
    }
}
