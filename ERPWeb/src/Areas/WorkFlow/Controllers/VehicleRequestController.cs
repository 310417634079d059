/*
 * Serves the requester's side of vehicle requests: a grid of the current user's requests, detail
 * and signature partials, and create, edit, delete and cancel actions. Every data call goes
 * through the injected workflow API service, whose integration header the constructor sets from
 * RequestTypeInt. Edit and delete first reload the stored request and stop unless it has no
 * approvals and was created by the current user. A successful save or delete, and each cancel,
 * ends with StartWorkFlowHub for the vehicle request type.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class VehicleRequestController : WorkFlowBaseController
    {
        #region Constants for VehicleRequestController
        /// <summary>
        /// Enum form of the request type, passed to StartWorkFlowHub. RequestTypeInt is the numeric
        /// form sent to the API and written onto saved models.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.VehicleRequest;
        private const int RequestTypeInt = 16;
        #endregion

        private readonly IApiWorkFlowService _apiWFService;

        public VehicleRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets the header on the service's integration manager at construction, before any
            // action uses the service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFVehicles })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The client's search model is overwritten with the current user's code and
        /// RequestTypeInt, so whatever the client posts in these fields is ignored.
        /// </summary>
        public async Task<ActionResult> VehicleRequest_Read([DataSourceRequest] DataSourceRequest request,
                                                                RequestSearch searchModel)
        {

            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Kendo paging, sorting and filtering are translated into the API's paging request
            // before the search call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResponse = await _apiWFService.GetSearchVehicleRequest(searchModel);
            var items = apiResponse.Response;

            // A null response body becomes an empty paging result, so the grid gets an empty data
            // set rather than null.
            if (items == null)
                items = new DALTATOArchitectureBase.Paging.PagingResult<WfVehiclesRequestGridModel>();

            return
                Json(
                    ConvertPagingResultToDataSourceResult(items), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the request by id from the API and renders the response body in the default
        /// Details partial.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var apiResponse = await _apiWFService.GetVehicleRequestDetails(id);
            var model = apiResponse.Response;
            return PartialView(model);
        }

        /// <summary>
        /// Reuses the shared _RequestSignaturesStatus partial to list the signatures recorded
        /// against master request id.
        /// </summary>
        public async Task<ActionResult> VehicleRequestSignatures(int id)
        {
            var apiRespose = await _apiWFService.GetMasterRequestsSignatures(id);
            var items = apiRespose.Response;
            return PartialView("_RequestSignaturesStatus", items);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFAddRequestVehicle, (int)WorkFlowPrivilege.WFEditMyRequestVehicle })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            if (id != null)
            {
                var apiMasterModel = await _apiWFService.GetVehicleRequest(id.Value);
                model = apiMasterModel.Response;

                // Passes the editing user, the client's local time with its Hijri equivalent, and
                // the current language to the model before it is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                    CurrentLanguage);
                // A null IsFullDay becomes false, so the edit form receives a definite value.
                if (!model.VehiclesRequestNavigations.IsFullDay.HasValue)
                {
                    model.VehiclesRequestNavigations.IsFullDay = false;
                }
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime, 0));
                // Users without an employee code get the blank model with no track lookup, because
                // GetEmployeeTrack needs an employee code.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);

                var apiResponse = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);

                // Track fields keep their defaults when the lookup returns nothing. A null TrackId
                // becomes 0 through GetValueOrDefault.
                if (apiResponse != null && apiResponse.Response != null)
                {
                    model.TrackName = apiResponse.Response.TrackName;
                    model.TrackCode = apiResponse.Response.TrackId.GetValueOrDefault();
                }
            }
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFSaveRequestVehicle })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // The stored copy is reloaded rather than trusting the posted model. Editing is
            // refused if that copy is missing, has any approval, has a MainType other than
            // MainRequestType.Request, or was created by another user.
            if (model.MasterRequestCode != null)
            {
                var storedResponse = await _apiWFService.GetVehicleRequest(model.MasterRequestCode.Value);
                var storedRequest = storedResponse?.Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (int)MainRequestType.Request || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }

            }

            var message = string.Empty;

            // RequestTypeCode is forced to RequestTypeInt whatever the client posted.
            model.RequestTypeCode = RequestTypeInt;

            DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel> postResponse;
            // The same MasterRequestCode test chooses between edit and add: null adds a new
            // request.
            if (model.MasterRequestCode != null)
            {
                postResponse = await _apiWFService.EditVehicleRequest(model, model.MasterRequestCode);
            }
            else
            {
                postResponse = await _apiWFService.AddVehicleRequest(model);
            }

            // An unsuccessful response returns status false with the API's own message. The
            // workflow hub is started only after a successful save.
            if (!postResponse.IsSucceded)
                return Json(new { status = false, message = postResponse.Message });

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { status = postResponse.IsSucceded, message });

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFDeleteMyRequestVehicle })]
        public async Task<ActionResult> Delete(int id)
        {
            var status = false;
            var message = string.Empty;
            // Any exception from the lookup or the removal is logged and reported as a general
            // error instead of propagating.
            try
            {
                // Same stored-request check as editing (missing, approved, or created by another
                // user), but without the MainType test.
                var storedRequest = (await _apiWFService.GetVehicleRequest(id)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var apiResonse = await _apiWFService.RemoveVehicleRequest(id);
                if (apiResonse.IsSucceded)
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Data, "Delete" + " Vehicle Request Error", false);
            }

            // Only a successful delete starts the workflow hub.
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new { status, message });

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFCancelMyRequestVehicle })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var requestModel = new ApiMasterRequestsModel();
                // The cancel model carries only the request id, the current user and the client's
                // local and Hijri time.
                requestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                var apiResponse = await _apiWFService.CancelRequest(requestModel);
                // When the API reports failure without throwing, status stays false and the
                // message stays empty.
                if (apiResponse.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Data, "Cancel" + " Vehicle Request Error", false);
            }

            // Runs whether or not the cancel succeeded.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { status, message }, JsonRequestBehavior.AllowGet);

        }
    }
}
