/*
 * Handles an employee's own training course workflow requests: it lists them in a Kendo grid,
 * renders the add/edit form, saves, deletes and cancels them, shows details and signature status,
 * and supplies a course list. Every call goes through the injected IApiWorkFlowService. The
 * constructor stamps that service's integration header with this request type before any action
 * runs. The grid read is forced to the current user and request type whatever the client sends. An
 * edit is accepted only after the stored request is reloaded and checked. Adds, successful deletes
 * and every cancel attempt then call StartWorkFlowHub.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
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
    public class TrainingCourseRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for the whole controller; RequestTypeInt is the int form used in
        /// headers, search filters and saved models.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.TrainingCourseRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;
        
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public TrainingCourseRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Runs once per controller instance, so every later call through _apiWorkFlowService
            // carries header data for this request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.TrainingCourseRequest })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.TrainingCourseRequest })]
        public async Task<ActionResult> TrainingCourseRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and type filters are overwritten on the server, so query-string values
            // cannot widen the grid to other users or request types.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A client-supplied main type is kept; only a missing one defaults to Main.
            searchModel.SrchMainType = searchModel.SrchMainType ?? (byte)RequestRelationType.Main;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiWorkFlowService.GetSearchTrainingCourseRequest(searchModel);
            // A null response becomes an empty paging result, so the grid receives an empty page
            // rather than null.
            PagingResult<TrainingCourseRequestGridModel> dataSource = result.Response ?? new PagingResult<TrainingCourseRequestGridModel>();

            return Json(ConvertPagingResultToDataSourceResult<TrainingCourseRequestGridModel>(dataSource), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.SaveTrainingCourseRequest })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time feeds both the Gregorian date and its Hijri conversion.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                model = (await _apiWorkFlowService.GetTrainingCourseRequest(id.Value)).Response;
                // Edit path: the stored request is loaded and SetFactoryBeforeEdit stamps the
                // editing user, dates and language onto it.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));
                // A user with no linked employee gets the blank form without a track lookup.
                if (!CurrentUser.EmployeeCode.HasValue)
                {
                    return PartialView(model);
                }
                var response = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt,false);
                if (response.Response != null)
                {
                    model.TrackName = response.Response.TrackName;
                    // A null TrackId leaves TrackCode at its type's default.
                    model.TrackCode = response.Response.TrackId.HasValue ? response.Response.TrackId.Value : default;
                }
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.AddNewTrainingCourseRequest, (int)PrivilegeIds.EditTrainingCourseRequest })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Validation failures use the same {status, msg} JSON shape as every other outcome of
            // this action.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, msg = GetModelError() });
            }

            // A non-null MasterRequestCode means edit. The stored copy must exist, have no
            // approval, be a Main request and be created by the current user; any failed check
            // returns the same message.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWorkFlowService.GetTrainingCourseRequest(model.MasterRequestCode.Value))?.Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (byte)RequestRelationType.Main || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, msg = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            bool isAdd = model.MasterRequestCode == null;

            // The request type is forced here, so a posted value is ignored.
            model.RequestTypeCode = RequestTypeInt; 
            var result = isAdd ?
                await _apiWorkFlowService.AddTrainingCourseRequest(model)
                : await _apiWorkFlowService.EditTrainingCourseRequest(model, model.MasterRequestCode.Value);
            if (!result.IsSucceded)
            {
                return Json(new { status = false, msg = result.Message });
            }
            // Only new requests trigger StartWorkFlowHub; a successful edit does not.
            if (isAdd) StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.DeleteTrainingCourseRequest })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.RemoveTrainingCourseRequest(id);
                if (!result.IsSucceded)
                {
                    // The service's message and status code are passed through to the failure
                    // response.
                    return this.ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
                }
                StartWorkFlowHub(RequestTypeEnum);
                return Json(new { status = true, msg = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception e)
            {
                // An exception is logged and the caller gets the general error; StartWorkFlowHub
                // is not reached.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Internal, "Delete Training Course Request Error", false);
                return Json(new { status = false, msg = ValidationMessageRes.GeneralError });
            }
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var requestSignatures = (await _apiWorkFlowService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", requestSignatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            var request = (await _apiWorkFlowService.GetTrainingCourseRequestDetails(id)).Response;
            // When MainType is above Main, the parent's training course data replaces the
            // request's own and the parent link is cleared, so the view renders one flat request.
            // A null request skips this, because the lifted comparison with null is false.
            if (request?.MainType > (int)RequestRelationType.Main)
            {
                request.TrainingCourseRequestNavigation = request.ParentRequestNavigation.TrainingCourseRequestNavigation;
                request.ParentRequestNavigation = null;
            }
            return PartialView(request);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIds.CancelRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            // If the service reports failure without throwing, status stays false and the message
            // stays empty.
            bool status = false;
            string message = string.Empty;
            var cDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, cDate, DateUtilities.ConvertDateToHijri(cDate, 0));
                var result = await _apiWorkFlowService.CancelRequest(model);
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Internal, "Cancel Social Care Request Request Error", false);
            }

            // Runs on success, failure and exception alike.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { status = status, msg = message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser may reuse the JSON for 60 seconds per URL, so a different employeeCode query
        /// is fetched separately.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCourses(int? employeeCode)
        {
            var result = await _apiWorkFlowService.GetCourses(employeeCode);
            return result.IsSucceded
                ? Json(result.Response, JsonRequestBehavior.AllowGet)
                : this.ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
        }
    }
}
