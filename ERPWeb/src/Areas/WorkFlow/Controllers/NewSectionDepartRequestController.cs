/*
 * An ASP.NET MVC controller that handles one workflow request type for new sections or
 * departments. It passes grid reads, create and edit forms, saves, deletes, cancellations,
 * signature status and details to the injected API workflow service. Each call to the service
 * carries the header data that the constructor sets for this request type. Edits and cancellations
 * first load the stored request and check that the current user may change it. After a successful
 * add, delete or cancel, the controller calls StartWorkFlowHub.
 */
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewSectionDepartRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The integer form of this constant is used as the request type in header data, grid
        /// searches, saved models and employee track lookups.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.NewSectionDepartRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public NewSectionDepartRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Runs before any action uses the service, so every request this controller sends
            // carries the header data for this request type.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15060 })]
        [Audit]
        public ActionResult Index()
        {
            // Departments are loaded in the current language and placed in ViewBag for the Index
            // view.
            var departmentRepository = new DepartmentRepository(ConnectionString, CurrentLanguage);
            ViewBag.Departments = departmentRepository.GetAllDepartments();
            return View();
        }

        public async Task<ActionResult> NewSectionDepartRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Any user id or request type sent by the client is overwritten with the current user
            // and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // The Kendo paging request is converted before the call, and the paged result is
            // converted back to a Kendo DataSourceResult for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWFService.GetSearchNewSectionDepartRequest(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15061, 15062 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local date supplies both the Gregorian date and the Hijri date built
            // from it.
            var clientToday = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                model = (await _apiWFService.GetNewSectionDepartRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientToday, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientToday, 0), CurrentLanguage);
                // The form treats a request as a new department when it has no department code, so
                // null or "" gives true.
                model.NewSectionDepartRequest.IsNewDepartment = string.IsNullOrEmpty(model.NewSectionDepartRequest.DepartmentCode);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientToday, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientToday, 0));
                // Without an employee code, the blank model is returned with no track lookup,
                // because the cast below needs a value.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }
                var track = await _apiWFService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt);
                // If the lookup returns nothing, TrackName and TrackCode keep the defaults set by
                // the factory.
                if (track != null && track.Response != null)
                {
                    model.TrackName = track.Response.TrackName;
                    // A null TrackId becomes 0.
                    model.TrackCode = track.Response.TrackId.GetValueOrDefault();
                }
            }
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15063 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFService.GetNewSectionDepartRequest(model.MasterRequestCode)).Response;
                // An edit is refused unless the stored request exists, has no approval, has
                // MainType equal to Request and was created by the current user. Refusal happens
                // before anything is written.
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (int)MainRequestType.Request || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            string message = string.Empty;
            // Captured before saving, so only additions start the workflow hub further down.
            bool isAdd = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> response;
            if (model.MasterRequestCode != null)
            {
                response = await _apiWFService.EditNewSectionDepartRequest(model, model.MasterRequestCode);
            }
            else
            {
                response = await _apiWFService.AddNewSectionDepartRequest(model);
            }
            if (!response.IsSucceded)
            {
                // On failure, the service's own message goes back to the client.
                return Json(new { status = false, message = response.Message });
            }
            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            if (isAdd)
            {
                // The hub is started only after a successful add; edits never trigger it.
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { status = response.IsSucceded, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15064 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status = false;
            string message = string.Empty;
            // Exceptions from the service are logged, and the client receives only the general
            // error message.
            try
            {
                var dataSaved = await _apiWFService.RemoveNewSectionDepartRequest(id);
                if (dataSaved.IsSucceded)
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete NewSection Depart Request Error");
            }
            if (status)
            {
                // The hub is notified only after a successful delete.
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { status = status, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15073 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // The privilege is checked again here, and a failure returns the UnAuthorized view
            // instead of the JSON that other outcomes use.
            if (!CheckAuthorization(15073))
            {
                return View(UnAuthorized);
            }
            bool status = false;
            string message = string.Empty;
            var clientToday = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var newSectionDepartRequest = (await _apiWFService.GetNewSectionDepartWithOutSigById(id)).Response;
                var storedRequest = (await _apiWFService.GetNewSectionDepartRequest(id)).Response;
                // Only the creator may cancel; unlike editing, this check does not look at
                // approvals or MainType.
                if (storedRequest == null || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = ValidationMessageRes.GeneralError });
                }

                var manageModel = new ApiMasterRequestsModel();
                // The factory fills the cancel model with the request id, the current user and
                // both forms of the client date.
                manageModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientToday, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientToday, 0));

                var saved = await _apiWFService.CancelRequest(manageModel);
                _ = saved.Response;

                // If the cancel call fails without throwing, status stays false and the message
                // stays empty.
                if (saved.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel NewSectionDepartRequest Error");
            }
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { status = status, message = message });
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signatures returned for the request are rendered by the _RequestSignaturesStatus
            // partial view.
            var reslut = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;

            return PartialView("_RequestSignaturesStatus", reslut);
        }

        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel model = (await _apiWFService.GetNewSectionDepartRequestDetails(id)).Response;
            // When MainType is above 0, the request's NewSectionDepartRequest data is taken from
            // the parent request. A model with MainType 0 keeps its own data.
            if (model != null && model.MainType > 0)
            {
                model.NewSectionDepartRequest = model.ParentRequestNavigation.NewSectionDepartRequest;
                // Clearing the parent reference leaves the view only the copied request data.
                model.ParentRequestNavigation = null;
            }
            return PartialView(model);
        }

    }
}
