/*
 * Drives the signing of maintenance requests in the workflow. Index loads the request type's rule
 * on whether approve and refuse comments are mandatory, and the Read action pages the current
 * user's signature rows through the workflow API. The GET Save builds one signature form from the
 * maintenance request. The POST Save stamps and submits a batch of signatures one by one, then
 * adds up the outcome. The constructor attaches the maintenance request type header to the
 * injected service before any action runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;

using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using DAL.Base45;
using ERPWeb.Controllers;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MaintenanceRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Pins every API call, search filter and saved signature in this controller to maintenance
        /// requests; the int form is what the service, the search model and the SQL query take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.MaintenanceRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// MaintenanceRequestTrackIsOrdered, Is Set for Client So When User Go To Save After Select Request The Form Will Load With Track The User Select(is work like IsOrdered Field In Track Entity)
        /// </summary>
        private bool MaintenanceRequestTrackIsOrdered
        {
            // Peek reads the entry without marking it for removal, so the flag outlives the
            // request that reads it; an absent entry reads as false.
            get => (bool)(TempData.Peek("MaintenanceRequestTrackIsOrdered") ?? false);
            set => TempData["MaintenanceRequestTrackIsOrdered"] = value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="apiWFService"></param>
        public MaintenanceRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Runs once per controller instance, so the header is set on the service's integration
            // manager before any action uses the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3202 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // The settings are fetched before authorization is checked at the end; a null response
            // ends the action with the failure view.
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            if (response == null)
            {
                return View(ApiResponseFailure);
            }

            var requestType = response.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Reset on every visit to the page, so an ordered-track choice from an earlier request
            // does not carry into this one.
            MaintenanceRequestTrackIsOrdered = false;

            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }

            // The privilege is checked again here on top of the attribute; when it fails, the
            // UnAuthorized view is returned even though the settings were already loaded.
            return !CheckAuthorization(3202) ? View(UnAuthorized) : View();
        }

        public async Task<ActionResult> MaintenanceRequest_Read([DataSourceRequest] DataSourceRequest request,
           RequestSearch searchModel)
        {
            // User and request type are overwritten from server state, whatever the client posted,
            // and the Kendo paging request is converted into the API's paging form.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // A null response becomes an empty page, so the grid shows no rows instead of failing.
            var data = response.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();
            // return customized JSON
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3204, 3203 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var requestModel = (await _apiWorkFlowService.GetMaintenanceRequest(requestId)).Response;

            ViewBag.PreviousMasterRequestsSignatureFiles = requestModel.MasterRequestsSignatureFiles;

            // Picks the signature row whose code equals id; when none matches, StepNumber falls
            // back to 0 and the inverse comment to null.
            var requestSignatureModel =
                    requestModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = requestSignatureModel?.StepNumber ?? 0;
            model.SignatureCommentInverse = requestSignatureModel?.SignatureCommentInverse;
            ViewBag.RequestModel = requestModel;

            ViewBag.TrackIsOrdered = requestModel.TrackCodeNavigation.IsOrdered;

            // Unlike Index, the mandatory-comment flags here are read straight from the
            // WF_RequestType table through Dapper, taking the first matching row.
            var requestTypeModel = DapperDataLayer.Query<RequestTypeModel>(
                    ConnectionString,
                    $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
                    .FirstOrDefault();


            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3204 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel > lstRequestSignatureModel)
        {
            if (!CheckAuthorization(3204))
            {
                return View(UnAuthorized);
            }

            // One row left with Approved equal to 0 rejects the whole batch before any row is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new g<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }

            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;

            foreach (var requestSignature in lstRequestSignatureModel)
            {
                try
                {
                    if (requestSignature.Approved != 0)
                    {
                        var requestSignaturModel = requestSignature;
                        // The client time is taken per row, so rows in one batch can differ by the
                        // time the loop takes; a time of 14:05:09 is stored as "14:05:09" in
                        // 24-hour form.
                        var clientDate = GetClientDateTime(DateTime.UtcNow);

                        requestSignaturModel.SignatureDate = clientDate;

                        requestSignaturModel.SignatureTime = clientDate.ToString("HH:mm:ss");
                        requestSignaturModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDate);
                        requestSignaturModel.UserCode = CurrentUser.UserCode;
                        // Each submitted row is saved as turn 1 of this request type, under the
                        // current user.
                        requestSignaturModel.Turn = 1;
                        requestSignaturModel.RequestTypeCode = RequestTypeInt;

                        var response = await _apiWorkFlowService.SaveSignature(requestSignaturModel);
                        var result = response.Response;
                        // A failed response and a thrown exception both mark the row as failed,
                        // and the loop goes on with the next row.
                        if (!response.IsSucceded)
                        {
                            anyException = true;
                        }
                        else
                        {
                            anySuccess = true;
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Maintenance Request Signature Error");
                }
            }

            // A batch in which no row was saved is reported as an outright failure. With several
            // rows, a partial failure still counts as success.
            if (anyException && !anySuccess)
            {
                return Json(new g<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }

            // Reached when at least one row succeeded or none failed. With three rows and one
            // failure, both flags are true, so the hub starts and the partial-error message is
            // returned. An empty list sets neither flag and returns plain success.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            if (anyException)
            {
                return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }

            return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
        #endregion Action
    }
}
