/*
 * Serves the scholarship workflow screens: grid search, add and edit forms, details, delete,
 * cancel and signature status. Each action calls the injected workflow API service and returns
 * either a partial view or a JSON object with isSuccess and errorMessage. The constructor puts
 * header data built from the scholarship request type on that service's integration manager before
 * any action runs. A successful add, delete or cancel starts the workflow hub for this request
 * type. The edit path rechecks the stored request on the server before it sends any change.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Hubs;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using ERPWeb.Helper;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;
using Unity;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Scholarship Request Controller
    /// </summary>
    public class ScholarshipRequestController : WorkFlowBaseController
    {
        #region Fields
        /// <summary>
        /// The enum form is passed to StartWorkFlowHub; the integer form below fills the API model
        /// fields, the search filter and the header data.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ScholarshipRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly ERPWeb.Areas.WFAcademic.IApiWFAcademicService _apiWorkFlowAcademicService;
        #endregion

        #region Constructor
        public ScholarshipRequestController(IApiWorkFlowService apiWorkFlowService, ERPWeb.Areas.WFAcademic.IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
            // This runs once per controller instance, so every action on this instance uses the
            // service after its header data has been set for the scholarship request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.ScholarshipRequest })]
        [Audit()]
        public async Task<ActionResult> Index()
        {
            // The relative types reach the view through ViewBag.RelativeTypes.
            var relativeTypes = await _apiWorkFlowService.GetRelativeTypes();
            ViewBag.RelativeTypes = relativeTypes.Response;
            return View();
        }

        public async Task<ActionResult> ScholarshipRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // These values overwrite whatever the client posted, so the search is always limited
            // to the current user's code and the scholarship request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo paging, sorting and filtering are turned into the API's paging request, and
            // the result is turned back into a DataSourceResult below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiWorkFlowService.GetSearchScholarshipRequest(searchModel);
            var data = apiResult.Response;

            // AllowGet lets the grid read this JSON through a GET request.
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.ScholarshipRequest_Add, (int)SecurityPrivilege.ScholarshipRequest_Edit })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time is used as the Gregorian date, and the same moment converted
            // to Hijri is passed next to it.
            DateTime CurDate = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id != null)
            {
                // Edit mode loads the stored request and prepares it with SetFactoryBeforeEdit,
                // passing user, dates and language; the form year comes from the stored
                // scholarship data.
                model = (await _apiWorkFlowService.GetScholarshipRequest(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, CurDate, DateUtilities.ConvertDateToHijri(CurDate, 0), CurrentLanguage);
                ViewBag.Year = model.ScholarshipRequest.Year;
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, CurDate, DateUtilities.ConvertDateToHijri(CurDate, 0));

                // A user without an employee code gets the blank model with no track and no
                // ViewBag.Year.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);

                var track = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false);
                if (track.Response != null)
                {
                    model.TrackName = track.Response.TrackName;
                    // When the track has no TrackId, GetValueOrDefault leaves TrackCode at 0.
                    model.TrackCode = track.Response.TrackId.GetValueOrDefault();
                }

                // A new request's year comes from the server's local clock, not from CurDate.
                ViewBag.Year = DateTime.Now.Year;

            }
            return PartialView(model);

        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15109 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Before any edit, the stored copy is reloaded. The edit is refused if that copy is
            // missing, has any approval, has a nonzero MainType, or was created by another user.
            if (model.MasterRequestCode != null)
            {

                var storedRequest = (await _apiWorkFlowService.GetScholarshipRequest(model.MasterRequestCode.Value)).Response;

                // We cannot edit requests have any action
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { isSuccess = false, errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction });
            }
            string message = string.Empty;
            // This is worked out before the API call because the hub is started only for
            // additions.
            var isAdd = !(model.MasterRequestCode.HasValue);

            model.RequestTypeCode = RequestTypeInt;
            // Only the type reference is meant to be posted, so the navigation object is cleared
            // before the model is sent.
            model.ScholarshipRequest.ScholarshipTypeCodeNavigation = null;
            var apiResult = model.MasterRequestCode != null
                                ? await _apiWorkFlowService.EditScholarshipRequest(model, model.MasterRequestCode)
                                : await _apiWorkFlowService.AddScholarshipRequest(model);
            // On failure the API's own message goes back to the client as it is.
            if (!apiResult.IsSucceded)
                return Json(new { isSuccess = false, errorMessage = apiResult.Message });

            message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;


            // we must start hub sevice for managers after add request
            if (isAdd)
                StartWorkFlowHub(RequestTypeEnum);



            // Only a successful call reaches this point, so isSuccess is always true here.
            return Json(new { isSuccess = apiResult.IsSucceded, errorMessage = message });
        }

        #endregion

        #region Details
        public async Task<ActionResult> Details(int id)
        {
            // Extension requests (MainType above 0) use the parent request's scholarship data.
            // This needs ParentRequestNavigation to be loaded for them; it is then set to null so
            // the view gets only the copied data.
            var entity = (await _apiWorkFlowService.GetScholarshipRequestDetails(id)).Response;
            if (entity != null && entity.MainType > 0)
            {
                //This is type extend so we need to show attributes for original request
                entity.ScholarshipRequest = entity.ParentRequestNavigation.ScholarshipRequest;
                entity.ParentRequestNavigation = null;
            }
            return PartialView(entity);
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.ScholarshipRequest_Delete })]
        public async Task<ActionResult> Delete(int id)
        {

            bool isSuccess;
            string message;
            // A failed API call and a thrown exception both end in a JSON failure; only an
            // exception is logged, and it is reported as a general error.
            try
            {
                var result = await _apiWorkFlowService.RemoveScholarshipRequest(id);
                if (result.IsSucceded)
                {
                    isSuccess = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccess = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;

                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Scholarship Request Error");
            }

            // The hub is started only after a removal succeeds.
            if (isSuccess)
                StartWorkFlowHub(RequestTypeEnum);

            return Json(new { isSuccess, errorMessage = message });

        }
        #endregion

        #region Cancel
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.ScholarshipRequest_Cancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            // The privilege is checked again here. When the check fails, the UnAuthorized view is
            // returned instead of JSON.
            if (!CheckAuthorization(SecurityPrivilege.ScholarshipRequest_Cancel)) return View(UnAuthorized);
            bool isSuccess = false;
            string message = string.Empty;
            DateTime CurDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                //get last signature
                var lastReqSigApi = (await _apiWorkFlowService.GetScholarshipWithOutSigById(id)).Response;

                var create = new ApiMasterRequestsModel();
                // The cancel model is built from the request id, the current user, the client date
                // and its Hijri form, and the API's message is returned on success as well as on
                // failure.
                create.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, CurDate, DateUtilities.ConvertDateToHijri(CurDate, 0));
                var data = await _apiWorkFlowService.CancelRequest(create);
                isSuccess = data.IsSucceded;
                message = data.Message;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Scholarship Request Error");
            }
            // As with delete, only a successful cancel starts the hub.
            if (isSuccess) StartWorkFlowHub(RequestTypeEnum);
            return Json(new { isSuccess, errorMessage = message });
        }
        #endregion

        #region RequestSignaturesStatus
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The request's signature list is shown in the shared _RequestSignaturesStatus partial
            // view.
            var data = (await _apiWorkFlowService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", data);
        }
        #endregion
    }
}
