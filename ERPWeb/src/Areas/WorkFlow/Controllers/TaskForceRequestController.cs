/*
 * Serves the task-force request screens: a Kendo grid, detail and edit partials, and JSON
 * endpoints for saving, deleting and cancelling. Every data operation goes through the injected
 * workflow API service. The constructor tags that service's integration header with the task-force
 * request type before any action runs. Saves, successful deletes and cancels end by calling
 * StartWorkFlowHub for this request type. An existing request can be edited only when it exists,
 * has no approval, has MainType 0 and was created by the current user.
 */
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Hosting;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Logging;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using BLL.Base;
using BLL.ConsolidatedDashboard;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using BLL.Personal;
using ERPWeb.Areas.Payroll.Controllers;
using Models.WorkFlow.ApiDto;
using Telerik.Reporting.Processing;
using OutputCacheAttribute = System.Web.Mvc.OutputCacheAttribute;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TaskForceRequestController : WorkFlowBaseController
    {
        #region Properties

        /// <summary>
        /// Both constants pin this controller to task-force requests; the int form is what the
        /// search model, the save model and the API header carry.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.TaskForceRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        #endregion Properties

        #region Constructors

        public TaskForceRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets the request-type header on the service's integration manager once per
            // controller instance, so every API call made by the actions below is sent with the
            // task-force type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Constructors

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15229 })]
        [Audit]
        public ActionResult Index()
        {
            // Index also loads all branches into ViewBag for the view's branch list.
            var branchRepository = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            ViewBag.Branchs = branchRepository.GetAll();
            return View();
        }

        public async Task<ActionResult> TaskForceRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites any user and type sent by the client, so the grid searches only the
            // current user's task-force requests; the Kendo paging, sorting and filtering settings
            // are converted into the API's paging request.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<TaskForceRequestOutPutGridModel> result = (await _apiWFService.GetSearchTaskForceRequest(searchModel)).Response;
            // A null response becomes an empty paging result so the grid still gets a valid, empty
            // data source.
            result ??= new PagingResult<TaskForceRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel model = (await _apiWFService.GetTaskForceRequestDetails(id)).Response;

            return PartialView(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15230, 15231 })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            // With an id, the stored request is loaded and prepared for editing by the current
            // user; without one, a new request is built for the current user and employee, stamped
            // with the client time and its Hijri date.
            if (id.HasValue)
            {
                model = (await _apiWFService.GetTaskForceRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                // A user with no employee code gets the new form without a track.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                else if (CurrentUser.EmployeeCode != null)
                {
                    // When the employee has a workflow track for this request type, the form shows
                    // its Arabic or English name according to the current language, and a missing
                    // TrackId becomes 0.
                    var trackResult = (await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt)).Response;

                    if (trackResult != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? trackResult.TrackName : trackResult.TrackNameEn;
                        model.TrackCode = trackResult.TrackId.GetValueOrDefault();
                    }
                }
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15233 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // The edit guard runs before model validation, so a locked request gets the
            // cannot-edit message even when the posted form is also invalid.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFService.GetTaskForceRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            string message = string.Empty;
            
            // The request type is set on the server, so a posted value cannot change it.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> result;
            // Stamps the currently selected branch; if that branch has no BranchCode, Value throws
            // before any API call is made.
            model.TaskForceRequestNavigations.CurrentBranchCode = CommonHelper.SelectedBranch.BranchCode.Value;
            // A MasterRequestCode means an edit of that request; null means a new one.
            if (model.MasterRequestCode.HasValue)
            {
                result = await _apiWFService.EditTaskForceRequest(model, model.MasterRequestCode);
            }
            else
            {
                result = await _apiWFService.AddTaskForceRequest(model);
            }

            // On failure the API's own message is returned and the hub is not started.
            if (result.IsSucceded == false)
                return Json(new { success = result.IsSucceded, message = result.Message });

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            StartWorkFlowHub(RequestType.TaskForceRequest);

            return Json(new { success = result.IsSucceded, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15232 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;

            try
            {
                
                var result = (await _apiWFService.RemoveTaskForceRequest(id)).IsSucceded;
                if (result)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                // Any exception from the API call is logged and reported as a general error rather
                // than thrown to the client.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.WebInterface, "Delete TaskForce Request Error");
            }
            // Listeners are notified only when the delete succeeded.
            if (status==true)
            {
                StartWorkFlowHub(RequestType.TaskForceRequest);
            }
            return Json(new { success = status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15242 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                _ = (await _apiWFService.GetTaskForceWithOutSigById(id)).Response;

                // The cancel is a new model built for the request id, the current user and the
                // client time with its Hijri date.
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime,DateUtilities.ConvertDateToHijri(clientDateTime, 0));
                var resCancelLeave = await _apiWFService.CancelRequest(model);
                {
                    // If the API reports failure, status stays false and message stays empty.
                    if (resCancelLeave.IsSucceded == true)
                    {
                        message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                        status = true;
                    }
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.WebInterface, "Cancel TaskForce Request Error");
            }
            // Unlike Delete, the hub is started after every cancel, whether it succeeded, failed
            // or threw.
            StartWorkFlowHub(RequestType.TaskForceRequest);
            return Json(new { success = status, message });
        }

        /// <summary>
        /// Directions are cached in the browser for 60 seconds, so repeated calls within that
        /// minute may not reach the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTaskForceDirection()
        {
            var directions = (await _apiWFService.GetTaskForceDirections()).Response;
            return Json(directions, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
