/*
 * MVC controller for maintenance requests: it lists them in a Kendo grid, shows details and
 * signatures, and builds, saves, deletes and cancels requests. Every action passes its work to
 * IApiWorkFlowService, whose integration manager is stamped with the maintenance request type
 * once, in the constructor, before any action runs. Grid reads turn the Kendo DataSourceRequest
 * into a PagingRequest and turn the paged result back. Write actions answer with JSON carrying
 * success and Msg. They call StartWorkFlowHub after a successful save or delete, and after every
 * cancel attempt.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MaintenanceRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.MaintenanceRequest;
        private const int RequestTypeInt = (int)RequestType.MaintenanceRequest;
        private readonly IApiWorkFlowService _apiWFService;
        public MaintenanceRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Header data is set on the injected service's shared integration manager, so each
            // later call from this controller carries the maintenance request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        // GET: WorkFlow/MaintenanceRequest
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3195 })]
        public ActionResult Index()
        {
            return View();
        }


        #region Data
        public async Task<ActionResult> MaintenanceRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so values sent by the client
            // for these two filters are ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response becomes an empty PagingResult, so the grid gets an empty page
            // instead of a null to convert.
            var result = (await _apiWFService.GetSearchMaintenanceRequest(searchModel)).Response ?? new PagingResult<MaintenancesRequestGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        #endregion
        /// <summary>
        /// Get a specific request details.
        /// </summary>
        /// <param name="id">reequest id</param>
        /// <returns></returns>
        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFService.GetMaintenanceRequestDetails(id)).Response;
            return PartialView(model);
        }

        public async Task<ActionResult> MaintenanceRequestSignatures(int id)
        {
            var model = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            // Signatures are rendered through the shared _RequestSignaturesStatus partial rather
            // than a view named after this action.
            return PartialView("_RequestSignaturesStatus", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3197, 3196 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client-local time is taken once, so the Gregorian and Hijri dates stamped on the
            // model come from the same instant.
            var currentUtcTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model; ;

            if (id != null)
            {
                //  is (true) => update 
                model = (await _apiWFService.GetMaintenanceRequest(id ?? 0)).Response;
                // In edit mode the stored request is loaded and stamped with the current user,
                // time and language before the form is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, currentUtcTime, currentUtcTime.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                //  is (false) => add
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, currentUtcTime, currentUtcTime.ConvertDateToHijri());

                // A new request gets its track prefilled only when the user has an employee code.
                // A user without one gets the form with no track. A null TrackId from the service
                // becomes track code 0.
                if (CurrentUser.EmployeeCode != null)
                {
                    var employeeTrackResult = await _apiWFService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false);
                    if (employeeTrackResult != null && employeeTrackResult.Response != null)
                    {
                        model.TrackName = employeeTrackResult.Response.TrackName;
                        model.TrackCode = employeeTrackResult.Response.TrackId ?? 0;
                    }
                }
                else return PartialView(model);
            }

            return PartialView(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3199 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            //  check if it's updated or added 
            if (model.MasterRequestCode != null)
            {
                //  update mode
                var storedModel = (await _apiWFService.GetMaintenanceRequest((int)model.MasterRequestCode)).Response;
                // Editing is refused when the stored request is gone, has any approval, is no
                // longer pending, or was created by another user. For example, a pending request
                // with no approvals that another user created is still refused.
                bool anyRequestAction = storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != (int)RequestState.IsPending || (storedModel.CreatedBy != CurrentUser.UserCode);
                if (anyRequestAction) return Json(new { success = false, Msg = WFCommonRes.MsgCantEditRequestHaveAction });
            }
            string message = string.Empty;
            // The request type is forced to maintenance before either add or edit, whatever the
            // client posted.
            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> result;
            
            // A null MasterRequestCode means a new request; any value means an edit of that code.
            if (model.MasterRequestCode != null)
                result = await _apiWFService.EditMaintenanceRequest(model, model.MasterRequestCode);
            else
                result = await _apiWFService.AddMaintenanceRequest(model);

            // On failure the service's own message is returned and the hub is not started.
            if (!result.IsSucceded)
                return Json(new { success = false, Msg = result.Message });

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;


            StartWorkFlowHub((RequestType)RequestTypeInt);
            // Here success is always true, because failures returned earlier.
            return Json(new { success = result.IsSucceded, Msg = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3198 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool result;
            string message;

            // Exceptions from the service are logged and reported as a general error, not
            // rethrown. The hub starts only when the removal succeeded.
            try
            {
                var responseResult = await _apiWFService.RemoveMaintenanceRequest(id);
                if (responseResult.IsSucceded)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;

                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception exception)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Delete Maintenance  Request Error");
            }
            if (result == true)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = result, Msg = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3200 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // When the service reports failure without throwing, status stays false and Msg stays
            // empty.
            bool status = false;
            string message = string.Empty;
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var responseModel = (await _apiWFService.GetMaintenanceRequestWithOutSigById(id)).Response;
                var model = new ApiMasterRequestsModel();
                // The cancel payload is built by the model's factory from the id, the current user
                // and the client date in both calendars.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, currentDate, currentDate.ConvertDateToHijri());
                var result = await _apiWFService.CancelRequest(model);
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception exception)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Cancel Maintenance Request Error");
            }
            // The hub is started whether the cancel succeeded, failed or threw.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = status, Msg = message }, JsonRequestBehavior.AllowGet);
        }
    }
}
