/*
 * Serves the screens and JSON endpoints for change-employee-data workflow requests. All reads and
 * writes go through IApiWorkFlowService, and the constructor stamps that service's integration
 * header with this request type before any action runs. The grid read replaces the user and type
 * filters with the current user and this request type. The form GET builds either a loaded request
 * or a new one with the employee's track. The POST re-checks a stored request before editing, then
 * adds or edits it. Add, delete and cancel start the workflow hub only after the API reports
 * success.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using System.Threading.Tasks;
using DALTATOArchitectureBase.Paging;
using System.Net.Http;
using ERPWeb.Helper;
using ERPWeb.WebModels;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeEmployeeDataRequestController : WorkFlowBaseController
    {

        /// <summary>
        /// Enum and int forms of the same request type; the int is the form sent in search filters,
        /// the integration header and the saved model.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.ChangeEmployeeDataRequest;
        const int RequestTypeInt = (int)RequestType.ChangeEmployeeDataRequest;
        IApiWorkFlowService _apiWFService;

        public ChangeEmployeeDataRequestController(IApiWorkFlowService _appWfService)
        {
            _apiWFService = _appWfService;
            // Because the header is set here, every call this controller makes through the service
            // carries the change-employee-data request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15034 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> ChangeEmployeeDataRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever user and type the client sent are overwritten before the search, so the
            // grid is always queried for the current user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWFService.GetSearchChangeEmployeeDataRequest(searchModel)).Response;
            // A null response becomes an empty paging result, so the grid receives an empty page.
            if (result == null)
                result = new PagingResult<ChangeEmployeeDataRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Serves the form for both editing (id given) and a new request; in both cases the
        /// employee data types are put in ViewBag for the view.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15035, 15036 })]
        public async Task<ActionResult> Save(int? id)
        {

            // Client time derived from UTC; the same value supplies both the Gregorian and the
            // Hijri dates given to the factory methods.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            var response = await _apiWFService.GetEmployeeDataType();
            ViewBag.EmployeeDataType = response.Response;
            
            ApiMasterRequestsModel model;
            if (id != null)
            {

                model = (await _apiWFService.GetChangeEmployeeDataRequest(id)).Response;
                // Stamps the loaded request with the current user, client time, Hijri date and
                // language before it is shown for editing.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentLanguage);
            }
            else
            {

                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));
                // A user with no employee code gets the new form without track data, because the
                // track lookup needs an employee code.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }


                // Looks up the employee's track for this request type; when found, its name and id
                // are copied into the model, and a missing id becomes 0.
                var track = (await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false)).Response;
                if (track != null)
                {
                    model.TrackName = track.TrackName;
                    model.TrackCode = track.TrackId.GetValueOrDefault();

                }

            }
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15038 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // For an edit, the stored request is reloaded, and the edit is refused if it no longer
            // exists, has any approval, is no longer New, or was created by another user. This
            // check runs before the model-state check.
            if (model.MasterRequestCode != null)
            {
                ApiMasterRequestsModel storedRequest = (await _apiWFService.GetChangeEmployeeDataRequest(model.MasterRequestCode)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (int)Models.WorkFlow.View.Enums.RequestStatus.New || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });


            // The result of the authorization check for privilege 1132 is copied onto the model
            // before it is sent.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization(1132);


            var message = string.Empty;


            #region save
            // Recorded before saving, because only a newly added request starts the workflow hub
            // afterwards.
            bool isAdd = model.MasterRequestCode == null;


            // The request type is set on the server, replacing whatever the client posted.
            model.RequestTypeCode = RequestTypeInt;


            WebApiResponse<MasterRequestPostResponseModel> response;
            if (model.MasterRequestCode != null)
            {

                response = await _apiWFService.EditChangeEmployeeDataRequest(model, model.MasterRequestCode);
            }
            else
            {
                response = await _apiWFService.AddChangeEmployeeDataRequest(model);


            }
            if (!response.IsSucceded)
            {
                // On failure the API's own message is returned to the client as it is.
                return Json(new { status = false, message = response.Message });

            }

            #endregion

            #region Send SignalR Notification
            // Edits return the same success message as adds but do not start the hub.
            if (response.IsSucceded & isAdd)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            #endregion

            return Json(new { status = response.IsSucceded, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15037 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                // A failed response gives DeleteFailed; an exception is logged and gives
                // GeneralError. In both cases the hub is not started.
                var response = await _apiWFService.RemoveChangeEmployeeDataRequest(id);

                if (response.IsSucceded)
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
            catch (Exception exc)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;

                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete  Change Employee Data Request Error");
            }
            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { status = status, message = message });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15047 })]
        [HttpPost]
        public async Task<ActionResult> Cancel(int id)
        {
            // Starts as false with an empty message, so an unsuccessful response without an
            // exception returns false with no message text.
            var status = false;
            var message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                ApiMasterRequestsModel cancelRequestModel = new ApiMasterRequestsModel();
                // The cancel model carries the request id, the current user and the client
                // Gregorian and Hijri times set by the factory.
                cancelRequestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                var response = await _apiWFService.CancelRequest(cancelRequestModel);
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception exc)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;

                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Cancel Change Employee Data Request Error");
            }
            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { status, message });
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var response = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            // Renders the signature statuses of the request in the shared _RequestSignaturesStatus
            // partial.
            return PartialView("_RequestSignaturesStatus", response);
        }

        public async Task<ActionResult> Details(int id)
        {

            // The read-only view loads the same employee data types as the form, for display.
            var response = await _apiWFService.GetEmployeeDataType();
            ViewBag.EmployeeDataType = response.Response;

            var model = (await _apiWFService.GetChangeEmployeeDataRequest(id)).Response;
            return PartialView(model);
        }
        public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
        {
            var data = (await _apiWFService.GetEmployeeOldData(employeeCode)).Response;
            // The birth date is also sent as a dd/MM/yyyy string; when it is missing,
            // GetValueOrDefault gives DateTime.MinValue, so the string reads 01/01/0001.
            data.BirthDateStr = data.BirthDate.GetValueOrDefault().ToString("dd/MM/yyyy");
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
