/*
 * Serves the screens for monthly effects workflow requests, sending every read and write through
 * the injected IApiWorkFlowService after the constructor stamps its integration header with this
 * request type. The list grid, the employee grid and the lookups return JSON built from service
 * responses, and the grid reads replace null responses with empty results. Editing is split
 * between two actions. A GET Save builds or loads the model into one of two partial views. A POST
 * Save refuses edits to requests already acted on, then adds or edits. Save, Delete and Cancel
 * each finish by calling StartWorkFlowHub for monthly effects requests.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Mvc.Filters;
using DALTATO.Integration.Dto;
using static BLL.Base.LogInterface;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MonthlyEffectsRequestApiController : WorkFlowBaseController
    {
        #region Declaratioins

        /// <summary>
        /// Request type used for the header data, the search filter and RequestTypeCode on save.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.MonthlyEffectsRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        #endregion

        #region Constructors

        public MonthlyEffectsRequestApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Header data is set on the service's integration manager before any action calls the
            // service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsView })]
        public ActionResult Index()
        {
            // Index makes no service call; the list data arrives later through
            // MonthlyEffectsRequest_Read.
            return View();
        }
        public async Task<ActionResult> MonthlyEffectsRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The client's user and request type filters are replaced with the current user and
            // this request type; Kendo paging and sorting become a PagingRequest, and a null
            // response becomes an empty PagingResult.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWFService.GetSearchMonthlyEffectsRequest(searchModel);
            var results = response.Response ?? new PagingResult<WfMonthlyEffectsRequestOutPutGridModel>();
            var dataSourceResult = ConvertPagingResultToDataSourceResult(results);

            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsAdd, (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsEdit })]
        public async Task<ActionResult> Save(int? id, bool addEmployees = false)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                model = (await _apiWFService.GetMonthlyEffectsRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                // New request: the employee code comes from the current user, and the track and
                // cost center lookup runs only when the user has one.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                model.MonthlyEffectsRequestNavigations = new MonthlyEffectsRequestModel();
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    var track = (await _apiWFService.GetEmployeeTrackAndCostCenter(model.EmployeeCode.GetValueOrDefault(), RequestTypeInt)).Response;

                    if (track != null)
                    {
                        // Track name follows the current language, using the Arabic name for
                        // Arabic and the English name for any other language; cost center comes
                        // from the same lookup.
                        model.TrackName = (CurrentLanguage == Languages.Arabic) ? track.TrackName : track.TrackNameEn;
                        model.TrackCode = track.TrackId.GetValueOrDefault();
                        model.CostCenter = track.CostCenter;
                    }
                }
            }

            // addEmployees selects the AddMonthlyEffectsEmployees partial instead of the default
            // Save view, using the same model built above.
            if (addEmployees == true)
            {
                return PartialView("AddMonthlyEffectsEmployees", model);
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsSave })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            if (model.MasterRequestCode.HasValue)
            {
                // Edits are rejected before model validation when the stored request is missing,
                // has any approval, is out of New status, or was created by another user.
                var storedRequest = (await _apiWFService.GetMonthlyEffectsRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (int)MainRequestStatus.New || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { IsSucceded = false, Message = global::Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            if (!ModelState.IsValid)
            {
                return Json(new { IsSucceded = false, Message = GetModelError() });
            }

            string message = string.Empty;
            bool isNewRequest = !(model.MasterRequestCode.HasValue);
            // RequestTypeCode is set on the server; a present MasterRequestCode routes to edit,
            // its absence to add.
            model.RequestTypeCode = RequestTypeInt;
            var saveResult = new WebApiResponse<MasterRequestPostResponseModel>();
            if (model.MasterRequestCode.HasValue)
                saveResult = await _apiWFService.EditMonthlyEffectsRequest(model, model.MasterRequestCode);
            else
                saveResult = await _apiWFService.AddMonthlyEffectsRequest(model);
            if (!saveResult.IsSucceded)
            {
                return Json(new { IsSucceded = false, Message = saveResult.Message });
            }
            message = Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;

            // Only successful saves reach the hub call.
            StartWorkFlowHub(RequestType.MonthlyEffectsRequest);
            return Json(new { IsSucceded = saveResult.IsSucceded, Message = message });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                // Unlike the manpower budget delete, a failed removal passes the service's own
                // message back; exceptions are logged and answered with GeneralError, and the hub
                // is notified whatever the outcome.
                var removeResult = await _apiWFService.RemoveMonthlyEffectsRequest(id);
                if (removeResult.IsSucceded)
                {
                    status = true;
                    message = Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = removeResult.Message;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogCategory.Error, "Delete Monthly Effects Request Error");
            }
            StartWorkFlowHub(RequestType.MonthlyEffectsRequest);
            return Json(new { status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.MonthlyEffectsRequestsCancelRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var requestModel = new ApiMasterRequestsModel();
                // The cancel model carries the request id, the current user and both calendar
                // dates; status starts false and becomes true only when CancelRequest succeeds.
                requestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                var saveResult = await _apiWFService.CancelRequest(requestModel);

                if (saveResult.IsSucceded)
                {
                    message = global::Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogCategory.Error, "Cancel Monthly Effects Request Error");
            }
            StartWorkFlowHub(RequestType.MonthlyEffectsRequest);
            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFService.GetMonthlyEffectsRequestDetails(id)).Response;

            return PartialView(model);

        }

        #endregion

        #region Json Data Action

        public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
        {
            // Only five display fields of the employee are returned; a missing hiring date becomes
            // DateTime.MinValue through GetValueOrDefault and is sent in dd/MM/yyyy form, where
            // the slash is the current culture's date separator.
            var empResponse = await _apiWFService.GetEmployeeInfo(employeeCode);
            var employee = empResponse.Response;
            return Json(new
            {
                PositionName = employee.PositionName,
                HiringDate = employee.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                HiringDateHijri = employee.HiringDateHijri,
                NationalityName = employee.NationalityName,
                CostCenter = employee.CostCenter
            }, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetEmployeesMonthlyEffects([DataSourceRequest] DataSourceRequest request, List<int> employeeCodes)
        {
            // A null code list yields an empty grid without a service call; a non-null list, even
            // an empty one, goes to the service, and a null reply also becomes an empty list.
            var employees = new List<MonthlyEffectEmployeesModel>();
            if (employeeCodes != null)
            {
                employees = (await _apiWFService.GetEmployeesMonthlyEffects(employeeCodes)).Response;
                if (employees == null)
                    employees = new List<MonthlyEffectEmployeesModel>();
            }

            var dt = employees.ToDataSourceResult(request);
            return Json(dt, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetFromAndToDate(int year, int period)
        {
            // The WFStartPeriodTransaction configuration value, converted to int, is passed with
            // year and period to CommonFunctions, which returns the from date and fills toDate
            // through the out parameter; both go back as one JSON object.
            int wfStartPeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            DateTime toDate;
            var fromDate = CommonFunctions.GetFromToDateByYearAndPeriod(year, period, wfStartPeriodTransaction, out toDate);
            return Json(new
            {
                fromDate = fromDate,
                toDate = toDate
            },
                JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetMonthlyEffectsRequestCurrency(int? monthlyEffectTypeCode)
        {
            // monthlyEffectTypeCode may be null and is forwarded as is; the service's Response is
            // returned as JSON without change.
            var result =(await _apiWFService.GetMonthlyEffectsRequestCurrency(monthlyEffectTypeCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
