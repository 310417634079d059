/*
 * Serves the back-to-work request screens: listing, creating, editing, deleting, cancelling,
 * viewing details and signatures, and printing. Every action delegates to the injected
 * IApiWorkFlowService, whose integration header is set once in the constructor for this request
 * type. Save (GET) builds the form model, and Save (POST) first checks the stored request before
 * allowing an edit. Delete, Cancel and Save (POST) answer with a JSON object of result and msg. A
 * successful add, delete or cancel calls StartWorkFlowHub for this request type, while edits do
 * not.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Personal;
using Newtonsoft.Json;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BackToWorkRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum and int forms name the same request type; the int form is the one passed to the
        /// API and hub calls below.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.BackToWork;
        private const int RequestTypeInt = (int)RequestType.BackToWork;
        private readonly IApiWorkFlowService _apiWFService;

        public BackToWorkRequestController(IApiWorkFlowService apiWFService)
        {
            // The header is stored on the service's shared integration manager, so it must be set
            // here before any action calls the API; every later call from this controller carries
            // this request type.
            _apiWFService = apiWFService;
            //Common APIService Header data
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15150 })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            var printData = await _apiWFService.GetRequestTypePrint(RequestTypeInt);
            // When no print data comes back, the Index view is rendered with ApiResponseFailure as
            // its model instead of the normal page.
            if (printData == null) return View(ApiResponseFailure);

            var rptId = printData.Response;
            ViewBag.RequestTypeRepoPrint = rptId;
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.HRStatuses = repo.GetHRStatuses();

            return View();
        }

        public async Task<ActionResult> BackToWorkRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // User code, request type and paging are overwritten on the server, so values for
            // these fields sent by the grid are ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiWFService.GetSearchBackToWorkRequest(searchModel);
            // A null Response becomes an empty paging result, so the grid receives zero rows
            // instead of a null source.
            var result = apiResult.Response ?? new PagingResult<BackToWorkRequestGridModel>();
            var dataSource = ConvertPagingResultToDataSourceResult(result);
            return Json(dataSource, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15151, 15152 })]
        public async Task<ActionResult> Save(int? id)
        { 
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            // With an id, the stored request is loaded and SetFactoryBeforeEdit stamps the current
            // user, client time and its Hijri form on it.
            if (id.HasValue)
            {
                //Edit Mode
                var getModel = await _apiWFService.GetBackToWorkRequest(id.Value);
                model = getModel.Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                // create mode
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                // In create mode, the back-to-work date defaults to the client's current date in
                // both calendars. EmployeeCode is cleared after the factory filled it from the
                // current user, so the form starts with no employee selected.
                model.BackToWorkRequest = new BackToWorkRequestModel();
                model.BackToWorkRequest.BackToWorkDate = clientDateTime;
                model.BackToWorkRequest.BackToWorkDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.EmployeeCode = null;
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15154 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // An existing request may be edited only if it is still stored, has no approval, has
            // MainType 0 and was created by the current user. For example, a request with MainType
            // 1, or one created by another user, gets the cannot-edit message.
            if (model.MasterRequestCode != null)
            {
                var storedResult = await _apiWFService.GetBackToWorkRequest(model.MasterRequestCode.Value);
                var storedModel = storedResult?.Response;
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                    return Json(new { result = false, msg = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // The model validation check runs only after the ownership check, so a locked request
            // reports the cannot-edit message even when its input is also invalid.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    result = false,
                    msg = GetModelError()
                });
            }
            string msg = String.Empty;
            List<EmployeeModel> notificationEmps = new List<EmployeeModel>();
            // isAdd is read before saving and decides below whether the workflow hub is started.
            var isAdd = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;

            // A present MasterRequestCode routes to edit, otherwise to add; the request type set
            // just above goes into either call.
            var status = model.MasterRequestCode != null
                ? await _apiWFService.EditBackToWorkRequest(model, model.MasterRequestCode)
                : await _apiWFService.AddBackToWorkRequest(model);

            // On failure, the API's own message is returned unchanged.
            if (!status.IsSucceded)
            {
                return Json(new
                {
                    result = status.IsSucceded,
                    msg = status.Message
                });
            }

            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;
            // Here status.IsSucceded is already true, so only isAdd decides: new requests start
            // the hub and edits return without it.
            if (status.IsSucceded & isAdd)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new
            {
                result = status.IsSucceded,
                msg = msg
            });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15153 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string msg;
            // An unsuccessful API response maps to DeleteFailed. A thrown exception maps to
            // GeneralError and is logged. Only success reaches the hub call.
            try
            {
                var response = await _apiWFService.RemoveBackToWorkRequest(id);
                if (response.IsSucceded)
                {
                    status = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Delete Back To Work Request Error");
            }

            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { result = status, msg = msg });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15155 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string msg = String.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                ApiMasterRequestsModel apiMasterRequestsModel = new ApiMasterRequestsModel();
                // The cancel model carries just the request id, the current user and the client
                // time in both calendars, built by CreateFactoryForCancelRequest.
                apiMasterRequestsModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime));

                var response = await _apiWFService.CancelRequest(apiMasterRequestsModel);
                status = response.IsSucceded;
                // The API message is passed through for both success and failure; GeneralError
                // replaces it only when an exception is thrown.
                msg = response.Message;
            }
            catch (Exception ex)
            {
                status = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Cancel Back To Work Request Error");
            }

            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { result = status, msg = msg });
        }
        /// <summary>
        /// Returns the signature status partial for the request, using whatever Response the API
        /// gives.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var requestSignatures = await _apiWFService.GetMasterRequestsSignatures(id);
            var model = requestSignatures.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }
        public async Task<ActionResult> Details(int id)
        {
            var getData = await _apiWFService.GetBackToWorkRequestDetails(id);
            var model = getData.Response;
            // When MainType is above zero, the back-to-work data is taken from the parent request,
            // and the parent link is then dropped so the view reads one shape either way.
            if (model != null && model.MainType > 0)
            {
                model.BackToWorkRequest = model.ParentRequestNavigation.BackToWorkRequest;
                model.ParentRequestNavigation = null;
            }
            return PartialView(model);
        }

        /// <summary>
        /// No API call is made here; the view only receives the request id through ViewBag.
        /// </summary>
        public ActionResult Report(int id)
        {
            ViewBag.RequestCode = id;
            return PartialView();
        }
    }
}
