/*
 * Serves the timesheet request screens: grid search, edit and detail partials, signature status,
 * and JSON endpoints for save, delete and cancel, all backed by the injected workflow API service.
 * The constructor tags that service's integration header with the timesheet request type before
 * any action runs. The edit form is filled from the stored or a new request plus related lookup
 * data, which also fills the ViewBag lists. Posting an edit is refused unless the stored request
 * has no approval, has MainType 0 and belongs to the current user. StartWorkFlowHub runs after
 * successful new saves, deletes and cancels.
 */
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Hosting;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using BLL.Base;
using BLL.Personal;
using ERPWeb.Areas.Payroll.Controllers;
using Models.DALTATOWebClients;
using Models.WorkFlow.ApiDto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TimeSheetRequestController : WorkFlowBaseController
    {
        #region Properties

        private const RequestType RequestTypeEnum = RequestType.TimeSheetRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
     
       
        private readonly IApiWorkFlowService _apiWorkFlowService;

        #endregion Properties

        #region Constructors

        public TimeSheetRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Set once per controller instance, so every API call below carries the timesheet
            // request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion Constructors

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15268 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> TimeSheetRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Client values for user and type are overwritten, scoping the search to the current
            // user's timesheet requests; Kendo paging settings become the API paging request.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<TimeSheetRequestDetailOutPutGridModel> result = (await _apiWorkFlowService.GetSearchTimeSheetRequest(searchModel)).Response;
            // Both a null result and a result with null Items are replaced by an empty paging
            // result, so the grid always receives a list.
            if (result == null || result.Items == null)
                result = new PagingResult<TimeSheetRequestDetailOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15270, 15269 })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            // Editing loads the stored request and prepares it for the current user; otherwise a
            // new request is created with the user, employee, client time and Hijri date.
            if (id.HasValue)
            {
                model = (await _apiWorkFlowService.GetTimeSheetRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentLanguage);

            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                if (CurrentUser.EmployeeCode != null)
                {
                    WebApiResponse<ApiTrackModel> trackResult = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt);
                    if (trackResult.Response != null)
                    {
                        // Unlike the task-force form, the track name shown here is always
                        // TrackName, whatever the current language.
                        model.TrackName = trackResult.Response.TrackName;
                        model.TrackCode = trackResult.Response.TrackId.GetValueOrDefault();
                    }
                }
            }

            // Related data is looked up for the current employee in both the new and edit paths,
            // with employee code 0 when the user has none; its cost center replaces the model's.
            var relatedData = (await _apiWorkFlowService.GetTimeSheetReqRelatedDataForSave(CurrentUser.EmployeeCode.GetValueOrDefault())).Response;
            model.CostCenter = relatedData.CostCenter;

            // These ViewBag lists feed the form's dropdowns; DefaultCurrency receives the same
            // currency list as CurrencyTypes.
            ViewBag.MonthlyEffectTypes = relatedData.MonthlyEffectTypes;
            ViewBag.CalculatedByTypes = relatedData.FactorTypes;
            ViewBag.CurrencyTypes = relatedData.Curriences;
            ViewBag.CostCenterTypes = relatedData.CostCenterTypes;
            ViewBag.BandSalary = relatedData.BandSalaries;
            ViewBag.DefaultCurrency = relatedData.Curriences;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15273 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // The edit guard runs first: a request that is missing, has any approval, has a
            // MainType other than 0, or was created by someone else is rejected.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWorkFlowService.GetTimeSheetRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            string message = string.Empty;
            // isAdd is captured before saving so only new requests trigger the hub below;
            // successful edits return without it.
            var isAdd = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> result;

            if (model.MasterRequestCode.HasValue)
            {
                result = await _apiWorkFlowService.EditTimeSheetRequest(model, model.MasterRequestCode);
            }
            else
            {
                result = await _apiWorkFlowService.AddTimeSheetRequest(model);
            }

            // A failed add or edit returns the API's message unchanged.
            if (result.IsSucceded == false)
                return Json(new { success = result.IsSucceded, message = result.Message });

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;

            if(isAdd)
            {
                StartWorkFlowHub(RequestType.TimeSheetRequest);
            }

            return Json(new { success = result.IsSucceded, message});
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15271 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;

            try
            {
                var result = (await _apiWorkFlowService.RemoveTimeSheetRequest(id)).IsSucceded;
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
                // Exceptions are logged and turned into a general error; the hub runs only after a
                // successful delete.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.WebInterface, "Delete TimeSheet Request Error");
            }
            if (status)
            {
                StartWorkFlowHub(RequestType.TimeSheetRequest);
            }
            return Json(new { success = status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15272 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // Besides the attribute, privilege 15272 is checked again here, and a failure returns
            // the UnAuthorized view rather than JSON.
            if (!CheckAuthorization(15272))
                return View(UnAuthorized);
            bool status = false;
            string message =string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                // The cancel request is a new model built for the id, the current user and the
                // client time with its Hijri date.
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime ,DateUtilities.ConvertDateToHijri(clientDateTime, 0));
                var result = await _apiWorkFlowService.CancelRequest(model);
                _ = result.Response;
                
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
                else
                {
                    // A failed cancel reports the general error message, not the API's message.
                    status = result.IsSucceded;
                    message = ValidationMessageRes.GeneralError;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.WebInterface, "Cancel TimeSheet Request Error");
            }
            if (status)
            {
                StartWorkFlowHub(RequestType.TimeSheetRequest);
            }
            return Json(new { success = status, message });
        }


        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the signatures recorded for the request and renders them in the shared
            // _RequestSignaturesStatus partial.
            var signatures = (await _apiWorkFlowService.GetMasterRequestsSignatures(id)).Response; 
            return PartialView("_RequestSignaturesStatus", signatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel model = (await _apiWorkFlowService.GetTimeSheetRequestDetails(id)).Response;
            // When MainType is above zero, the timesheet detail is read from
            // ParentRequestNavigation and copied onto the model, and the parent is cleared so the
            // view sees the detail only on the model itself; a null model is passed to the view
            // unchanged.
            if (model != null && model.MainType > 0)
            {
                model.TimeSheetRequestDetail = model.ParentRequestNavigation.TimeSheetRequestDetail;
                model.ParentRequestNavigation = null;
            }

            return PartialView(model);
        }

        #endregion Actions
    }
}
