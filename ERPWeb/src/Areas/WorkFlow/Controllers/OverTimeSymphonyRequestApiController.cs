/*
 * Serves the overtime Symphony request screens by handing every data operation to
 * IApiWorkFlowService and turning its WebApiResponse results into views or JSON. The page actions
 * load the grid, details, signatures, save and add views, and they return a partial view when the
 * request is AJAX so the markup can be placed in a dialog. The actions that change data reply with
 * a JSON object of success and message, and they prefer the service's own message over the
 * resource defaults. Save, Delete and Cancel call StartWorkFlowHub with the request type after
 * they succeed. The lookup actions return small JSON payloads that the client uses to fill the add
 * form.
 */
using AutoMapper;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.BasicData;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Models.Personal;
using BLL.Personal;
using Models.Security;
using System.Web.Security;
using Models.Common;
using BLL.Base;
using BLL.Common;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OverTimeSymphonyRequestApiController : WorkFlowBaseController
    {
        /// <summary>
        /// Passed to StartWorkFlowHub after a save, delete or cancel succeeds, so the hub is told
        /// which request type changed.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.OvertimeSymphony;
        private const int RequestTypeInt = (int)RequestType.OvertimeSymphony;

        #region Dependancy Injection
        /// <summary>
        /// Set once in the constructor. Every action reads and writes data through it, and no
        /// action touches storage directly.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;


        public OverTimeSymphonyRequestApiController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        #endregion


        #region PagesMethods

        /// <summary>
        /// Needs privilege 3294. It passes the list of request-employee types to the grid page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3294 })]
        [Audit]
        public ActionResult Index()
        {
            ViewBag.RequestEmployeeTypes = ERPWeb.Helper.CommonHelper.GetEmployeeOverTimeRequestType();

            return View();
        }

        public async Task<ActionResult> OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // These values come from the logged-in user and replace whatever the client posted, so
            // each search is limited to that user's code and sections.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A missing main type is sent to the service as 0.
            searchModel.SrchMainType = (searchModel.SrchMainType ?? 0);
            searchModel.SrchUserSections = CurrentUser.UserSections;
            // Turns the Kendo page, sort and filter settings into the service's paging request.
            // ConvertPagingResultToDataSourceResult turns the result back on the way out.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWfService.GetSearchOverTimeSymphonyRequest(searchModel)).Response;
            // If the service returns no result, an empty page is used instead, so the grid gets
            // zero rows rather than a failed conversion.
            if (result == null)
                result = new PagingResult<OverTimeSymphonyQueryGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(long id)
        {
            var overTimeRequestDetail = (await _apiWfService.GetOverTimeSymphonyRequestDetails(id)).Response;
            // AJAX calls get only the partial markup. A normal navigation gets the full page.
            if (Request.IsAjaxRequest()) return PartialView(overTimeRequestDetail);
            return View(overTimeRequestDetail);
        }

        public async Task<ActionResult> OverTimeRequestSignatures(long id)
        {
            List<OverTimeSymphonyRequestSignatureDetailModel> overTimeRequestSignatureDetailModel = (await _apiWfService.GetAllSigByOverTimeSymphonyRequest(id)).Response;
            if (Request.IsAjaxRequest()) return PartialView(overTimeRequestSignatureDetailModel);
            return View(overTimeRequestSignatureDetailModel);
        }


        /// <summary>
        /// A null id loads an empty model for a new request, and a value loads that request for
        /// editing. Either privilege 3295 or 3296 allows it.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3295, 3296 })]
        public async Task<ActionResult> Save(long? id)
        {
            var overTimeRequestModel = (await _apiWfService.GetForSaveOverTimeSymphony(id)).Response;
            if (Request.IsAjaxRequest()) return PartialView(overTimeRequestModel);
            return View(overTimeRequestModel);
        }

        #endregion


        #region Methods

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3299 })]
        public async Task<ActionResult> Save(OverTimeSymphonyRequestModel overTimeRequest)
        {
            var success = false;
            var message = string.Empty;
            // Worked out before the service call, so the later check for a new request does not
            // depend on anything the response changes.
            var isAdd = !overTimeRequest.OverTimeRequestId.HasValue;
            WebApiResponse<OverTimeSymphonyRequestModel> response = new WebApiResponse<OverTimeSymphonyRequestModel>();

            // A request that already has an id is edited, and one without an id is added.
            if (overTimeRequest.OverTimeRequestId.HasValue)
            {
                response = await _apiWfService.EditOverTimeSymphonyRequest(overTimeRequest, overTimeRequest.OverTimeRequestId);
                success = response.IsSucceded;
            }

            else
            {
                response = await _apiWfService.AddOverTimeSymphonyRequest(overTimeRequest);
                success = response.IsSucceded;
            }

            // A non-empty service message goes to the client as it is. Only an empty one is
            // replaced by SaveSuccess or GeneralError.
            if (success)
                message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccess : response.Message;
            else
                message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message;


            // The hub is notified only when a new request was saved, not when one was edited.
            if (success && isAdd)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { success, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3297 })]
        public async Task<ActionResult> Delete(long id)
        {
            var success = false;
            string message;
            try
            {
                WebApiResponse<bool> response = await _apiWfService.RemoveOverTimeSymphonyRequest(id);
                success = response.IsSucceded;
                message = response.Message;
                // The client gets DeleteSuccess or DeleteFailed depending on IsSucceded, whatever
                // text the service returned.
                message = success ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;
            }
            catch (Exception ex)
            {
                // An exception from the service call is logged and reported as a general error.
                // Because success stays false, the hub is not notified.
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Overtime Request Error");
            }

            // The workflow hub is notified only after a delete succeeds.
            if (success)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new { success, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3298 })]
        /// <summary>
        /// Cancel Overtime Request By Request Id 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ActionResult> Cancel(long  id)
        {
            var success = false;
            var message = string.Empty;

            try
            {
                var response = await _apiWfService.CancelOverTimeSymphonyRequest(id);
                var records = response.Response;
                success = response.IsSucceded;
                // The service message goes to the client as it is, with no resource fallback like
                // the one in Save, so it can be empty.
                message = response.Message;
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Overtime Request Error");
            }

            if (success)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new { success, message });


        }

        #endregion
        #region Adding

        /// <summary>
        /// A single service call loads the add model together with its lookup lists, and the lists
        /// are placed in ViewBag for the dropdowns.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3295 })]
        public async Task<ActionResult> Add()
        {
            OverTimeRequestAddingModel viewModel = new OverTimeRequestAddingModel();
            // The empty model built on the line above is replaced by the one the service returns.
            viewModel = (await _apiWfService.GetForAddOverTimeSymphony()).Response;
            ViewBag.Employees = viewModel.Employees;
            ViewBag.RequestEmployeeTypes = ERPWeb.Helper.CommonHelper.GetEmployeeOverTimeRequestType();
            ViewBag.GenderType = ERPWeb.Helper.CommonHelper.GetGender();
            ViewBag.Sections = viewModel.Sections;
            ViewBag.Positions = viewModel.Positions;
            ViewBag.OvertimeTypes = viewModel.OverTimeTypes;
            viewModel.TrackCode = viewModel.TrackCode;
            if (Request.IsAjaxRequest()) return PartialView(viewModel);
            return View(viewModel);
        }

        public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
        {
            var employee = await _apiWfService.GetEmployeeInfo(employeeCode);
            var empModel = employee.Response;
                     // Both divisors come from configuration. Convert.ToInt32 throws if a config
                     // value is not numeric.
                     int monthelyWorkingDays = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
                        int dailyWorkingHours = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);

            // Gives the hourly cost as basic salary divided by working days per month and then by
            // hours per day. For example, 6000 / 30 / 8 = 25.
            var cost = (await _apiWfService.GetEmployeeBasicSalary(employeeCode)).Response / monthelyWorkingDays / dailyWorkingHours; ;
            // A Sex value of true maps to gender code 1. Both false and null map to 2.
            int genderCode = empModel.Sex == true ? 1 : 2;
            return Json(new { sectionCode = empModel.SectionCode, cost = cost, positionCode = empModel.PositionCode, genderCode = genderCode }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds one request for each row in OvertimeRequestEmployees. The header fields are copied
        /// into every row, and each row is sent to the service as its own add call.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3299 })]
        public async Task<ActionResult> Add(OverTimeRequestAddingModel overtimeRequest)
        {
            var success = false;
            var message = string.Empty;
            var overtimerequestmodel = new OverTimeSymphonyRequestModel();
            var anyFailed = false;
           
            WebApiResponse<OverTimeSymphonyRequestModel> response = new WebApiResponse<OverTimeSymphonyRequestModel>();
            // A null list makes the foreach throw. An empty list makes no calls, leaves success
            // false, and ends with GeneralError.
            foreach (var item in overtimeRequest.OvertimeRequestEmployees)
            {
                // A new model is built for each row, so no field carries over from an earlier row.
                // The status starts at 0 and the Hijri date is worked out from each row's
                // RequestDate.
                overtimerequestmodel = new OverTimeSymphonyRequestModel()
                {
                    HRApproval = overtimeRequest.HRApproval,
                    MainType = overtimeRequest.MainType,
                    DepartmentApproval = overtimeRequest.DepartmentApproval,
                    EventLocation = overtimeRequest.EventLocation,
                    EventName = overtimeRequest.EventName,
                    SectionCodeRequest = overtimeRequest.SectionCodeRequest,
                    RequestReason = overtimeRequest.RequestReason,
                    EventTypeCode = overtimeRequest.EventTypeCode,
                    AddDateHijri = overtimeRequest.AddDateHijri,
                    ExpectedRevenue = overtimeRequest.ExpectedRevenue,
                    FileName = overtimeRequest.FileName,
                    GuestCount = overtimeRequest.GuestCount,
                    RecordAddBy = overtimeRequest.RecordAddBy,
                    RecordAddDate = overtimeRequest.RecordAddDate,
                    RequiredHours = overtimeRequest.RequiredHours,
                    RequiredStaffCount = overtimeRequest.RequiredStaffCount,
                    TrackCode = overtimeRequest.TrackCode,
                    SectionCode = item.SectionCode,
                    TimeFrom = item.TimeFrom,
                    Cost = item.Cost,
                    RequestDate= item.RequestDate,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(item.RequestDate,0), 
                    IsNextDay = item.IsNextDay,
                    HoursCount = item.HoursCount,
                    HoursCountAfterFactor = item.HoursCountAfterFactor,
                    MinutesCount = item.MinutesCount,
                    MinutesCountAfterFactor = item.MinutesCountAfterFactor,
                    OvertimeTypeCode = item.OvertimeTypeCode,
                    TimeTo = item.TimeTo,
                    RequesStatus =0,
                    RequestTypeCode = item.RequestTypeCode,  
                    PositionCode = item.PositionCode,
              
                };

                // Request type 2 targets a gender and type 1 targets an employee. Any other code
                // sets neither field. An empty string becomes 0.
                if (item.RequestTypeCode == 2)
                {//ByGender
                    overtimerequestmodel.GenderCode = string.IsNullOrEmpty(item.GenderCode) ? 0: Convert.ToInt16(item.GenderCode);
                }
                else if (item.RequestTypeCode == 1)
                {//Employee
                    overtimerequestmodel.EmployeeId =string.IsNullOrEmpty(item.EmployeeCodeStr) ? 0 :Convert.ToInt32(item.EmployeeCodeStr) ;
                }
                response = await _apiWfService.AddOverTimeSymphonyRequest(overtimerequestmodel);
                // Once any row fails, anyFailed stays true, so success stays false for every row
                // after it. Rows added earlier are not undone here. For example, if A succeeds, B
                // fails with "X" and C succeeds, the result is false with message "X", because a
                // later success does not overwrite the message of a failure.
                anyFailed |= !response.IsSucceded;
                success = !anyFailed;
                if (success)
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccess : response.Message;
                else if (!response.IsSucceded)
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message;
            }
            // This runs when no response supplied a message, including the case where the list had
            // no rows.
            if (string.IsNullOrEmpty(message))
                message = success? ValidationMessageRes.SaveSuccess : ValidationMessageRes.GeneralError;

                return Json(new { success, message });
        }
        #endregion

        /// <summary>
        /// Returns the section's Budget1 and Actual values as nullable ints for the client to
        /// compare.
        /// </summary>
        public async Task<ActionResult> GetSectionBudgetDetails(string sectionCode)
        {
            BudgetModel sectionBudgetDetails = (await _apiWfService.GetBudgetDetailsBysectionCode(sectionCode)).Response;
            int? actual = sectionBudgetDetails.Actual;
            int? budget = sectionBudgetDetails.Budget1;
            return Json(new { budget = budget, actual = actual }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Both arguments may be null, and they are passed to the service unchanged. The client
        /// reads the result from the overtime property.
        /// </summary>
        public async Task<JsonResult> GetOvertimeType(int? employeeCode, DateTime? overtimeDate)
        {
            OvertimeTypeModel overtime = (await _apiWfService.GetOvertimeTypebyEmpId(employeeCode, overtimeDate)).Response;
            return Json(new { overtime }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Looks up an overtime type by its code and wraps it the same way as GetOvertimeType.
        /// </summary>
        public async Task<JsonResult> GetOvertimeTypeByCode(int overtimeTypeCode)
        {
            OvertimeTypeModel overtime = (await _apiWfService.GetOvertimeType(overtimeTypeCode)).Response;
            return Json(new { overtime }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the factor as a bare JSON number rather than inside an object.
        /// </summary>
        public async Task<JsonResult> GetFactor(int? overTypeCode)
        {
            double factor = (await _apiWfService.GetFactorbyOverTimeType(overTypeCode)).Response;
            return Json(factor, JsonRequestBehavior.AllowGet);
        }
    }
}
