/*
 * Serves the loan-request screens of the workflow area by passing each action through to the
 * injected workflow API service, whose calls return WebApiResponse wrappers with a Response
 * payload and a success flag. The constructor tags that service's integration manager with the
 * loan-request type before any action runs. Grid actions turn a Kendo DataSourceRequest into a
 * paging request and turn the paged answer back into a grid result. The GET Save action builds
 * either a stored or a new request and loads the lookups its form needs. Its payroll year and
 * months come from the closing year and month. The POST save, delete and cancel actions call
 * StartWorkFlowHub only after the service reports success.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class LoanRequestApiController : WorkFlowBaseController
    {
        //fields

        private const RequestType RequestTypeEnum = RequestType.LoanRequest;
        /// <summary>
        /// Integer form of the loan-request type, used for the API calls and the header data that
        /// take an int.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.LoanRequest;
        private readonly IApiWorkFlowService _apiWFService;
        //Constructor

        public LoanRequestApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Runs once per controller instance, so every later service call from this controller
            // carries header data built for the loan-request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }
        //////////////////////////////////////////////////////////////
        /// begin Api Actions
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3123 })]
        public async Task<ActionResult> Index()
        {

            // Only a null wrapper leads to the failure view; otherwise the print setting of the
            // request type is handed to the index view through ViewBag.
            WebApiResponse<ApiRequestTypeModel> RequestType = await _apiWFService.GetRequestType(RequestTypeInt);
            if (RequestType == null)
                return View(ApiResponseFailure);

            var apiRequestTypeModel = RequestType.Response;
            ViewBag.RequestTypeRepoPrint = apiRequestTypeModel.RequsetPrint;

            return View();
        }

        public async Task<ActionResult> LoanRequest_Read([DataSourceRequest] DataSourceRequest request
            , RequestSearch searchModel)
        {

            // The user and request type always come from the server side, whatever the client
            // posted. The search dates are copied into the request-date fields, and the grid
            // paging is converted for the API.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // A null payload becomes an empty paging result, so the grid gets an empty data set
            // rather than a null.
            var result = (await _apiWFService.GetSearchLoanRequest(searchModel)).Response;
            if (result == null)
                result = new PagingResult<LoanRequestGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(long id)
        {

            // Loads the request plus three lookup lists for the view. The year lookup asks for one
            // next year here, while the edit form asks for two.
            WebApiResponse<LoanRequestApiModel> response = await _apiWFService.GetLoanRequestDetails(id);
            LoanRequestApiModel loanRequests = response.Response;


            WebApiResponse<List<LookupModel>> GetCalculationNumber = await _apiWFService.GetCalculationNumber();
            WebApiResponse<List<LookupModel>> GetMonths = await _apiWFService.GetMonths();

            WebApiResponse<List<LookupModel>> GetNextYears = await _apiWFService.GetNextYears(1);


            ViewBag.CalculationNumbers = GetCalculationNumber.Response;
            ViewBag.Months = GetMonths.Response;
            ViewBag.Years = GetNextYears.Response;


            // Ajax callers get only the partial markup, and normal navigation gets the full page;
            // the other actions here follow the same pattern.
            return IsAjaxRequest() ? (ActionResult)PartialView(loanRequests) : View(loanRequests);
        }

        public async Task<ActionResult> LoanRequestSignatures(long id)
        {
            var response = (await _apiWFService.GetLoanRequestSignatures(id)).Response;

            return IsAjaxRequest() ? (ActionResult)PartialView(response) : View(response);
        }

        public ActionResult LoanRequestReportDetails(long id, int loanCategoryCode)
        {
            // No API call is made here. The report view receives the request id and loan category
            // only through ViewBag.
            ViewBag.LoanRequestId = id;
            ViewBag.LoanCategoryCode = loanCategoryCode;

            return IsAjaxRequest() ? (ActionResult)PartialView("Report") : View("Report");

        }

        /// <summary>
        /// A null id means a new request; any other id loads and edits the stored one.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3124, 3125 })]
        public async Task<ActionResult> Save(long? id, bool fromSig = false)
        {
            //Current Date
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);


            LoanRequestApiModel loanRequest;
            //load if Edit
            if (id != null)
            {
                //Get loan request from webapi
                WebApiResponse<LoanRequestApiModel> responseLoanRequest =
                    await _apiWFService.GetLoanRequest(id.GetValueOrDefault());
                var loanRequestWebApiDto = responseLoanRequest.Response;

                loanRequest = loanRequestWebApiDto;
                // The track name comes from the track navigation object, in Arabic or English to
                // match the current UI language.
                loanRequest.TrackName = (CurrentLanguage == Languages.Arabic)
                    ? loanRequestWebApiDto.TrackCodeNavigation.TrackName
                    : loanRequestWebApiDto.TrackCodeNavigation.TrackNameEn;

                // When opened from the signature flow (fromSig), these checks are skipped.
                // Otherwise editing is blocked once any approval exists, when the main type is not
                // Normal, or when another user added the request.
                if (!fromSig && (loanRequestWebApiDto.HaveAnyApproval
                                 || loanRequestWebApiDto.MainType != (int)RequestMainType.Normal
                                 || loanRequestWebApiDto.RecordAddBy != CurrentUser.UserCode))
                {
                    loanRequest.CantEdit = true;
                }

            }
            else//add new one
            {
                // Defaults for a new request: today's Gregorian and Hijri dates, no department or
                // HR approval yet, the current user as creator and employee, zero installments and
                // loan type 1.
                loanRequest = new LoanRequestApiModel
                {
                    RequestDate = currentDate.Date,
                    MainType = (byte)RequestMainType.Normal,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0),
                    DepartmentApproval = (byte)ApproveState.None,
                    HRApproval = (byte)ApproveState.None,
                    RecordAddBy = CurrentUser.UserCode,
                    RecordAddDate = currentDate,
                    AddDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0),
                    EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault(),
                    NumberOfInstallments = 0,
                    LoanTypeCode = 1

                };
                // Only users linked to an employee get a workflow track. For others, TrackName and
                // TrackCode keep their defaults.
                if (CurrentUser.EmployeeCode.HasValue)
                {


                    ApiTrackModel trackModel = (await _apiWFService.GetEmployeeTrack((int)CurrentUser.EmployeeCode.GetValueOrDefault(), (int)RequestTypeEnum, false)).Response;
                    loanRequest.TrackName = (CurrentLanguage == Languages.Arabic) ? trackModel.TrackName : trackModel.TrackNameEn;
                    loanRequest.TrackCode = trackModel.TrackId.GetValueOrDefault();
                }
            }


            //because we need the effect of closing year and month 
            ClosingYearandMonthModel closingDate = (await _apiWFService.GetClosingYearandMonth()).Response;
            int closingYear = closingDate.ClosingYear;
            int closingMonth = closingDate.ClosingMonth;
            DateTime date = DateTime.UtcNow;
            // Builds a date in the closing year with today's month and day. The day is clamped to
            // that month's length, so 29 February in a non-leap closing year becomes 28 February.
            // The date is then converted to Hijri.
            string hDate = DateUtilities.ConvertDateToHijri(new DateTime(closingYear, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(closingYear, date.Month))));

            // Takes the first four characters of the Hijri string as the Hijri year, which is used
            // instead of closingYear on Hijri branches.
            int year = Convert.ToInt32(hDate.Substring(0, 4));


            WebApiResponse<List<LookupModel>> months = await _apiWFService.GetMonths();
            // The payroll months offered follow the closing month. If the closing month is 12, new
            // requests move to the next year and months 1 and 2 are offered. If it is 11, months
            // 12 and 1 are offered, 12 first. Otherwise the two months after closing are offered;
            // for example, closing month 5 offers 6 and 7. PYear is only set for new requests, so
            // edits keep their stored year.
            if (closingMonth == 12)
            {
                if (id == null)
                    loanRequest.PYear = (AppBranchProperties.IsHijri) ? year + 1 : closingYear + 1;

                ViewBag.Months = months.Response.Where(p => p.LookupCode <= 2);

            }
            else if (closingMonth == 11)
            {

                if (id == null)
                    loanRequest.PYear = (AppBranchProperties.IsHijri) ? year : closingYear;
                ViewBag.Months = months.Response.Where(p => (p.LookupCode > closingMonth || p.LookupCode == 1)).OrderByDescending(p => p.LookupCode);
            }
            else
            {
                if (id == null)
                    loanRequest.PYear = (AppBranchProperties.IsHijri) ? year : closingYear;
                ViewBag.Months = months.Response.Where(p => (p.LookupCode > closingMonth && p.LookupCode <= closingMonth + 2));
            }
            // Passes the fromSig flag to the view through the model.
            loanRequest.DisplayFromSig = fromSig;

            WebApiResponse<List<LookupModel>> GetCalculationNumber = await _apiWFService.GetCalculationNumber();
            ViewBag.CalculationNumbers = GetCalculationNumber.Response;

            // The split grid gets the full month list, unlike the filtered Months list used for
            // the payroll month choice.
            ViewBag.SplitMonths = months.Response;

            WebApiResponse<List<LookupModel>> GetNextYears = await _apiWFService.GetNextYears(2);
            ViewBag.Years = GetNextYears.Response;

            return IsAjaxRequest() ? (ActionResult)PartialView(loanRequest) : View(loanRequest);
        }

        public async Task<ActionResult> LoanTypeSplit_Read([DataSourceRequest] DataSourceRequest request
            , int? loanTypeCode, int? loanRequestId)
        {


            // With no loan type there is nothing to split. An empty grid result is returned
            // without calling the API.
            if (!loanTypeCode.HasValue)
            {
                return Json(new List<LoanRequestSplitDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // loanRequestId can be null for a request that has not been saved yet; it is passed to
            // the API as given.
            WebApiResponse<List<LoanRequestSplitDetailModel>> splitListWebApiResponse = await _apiWFService.GetLoanTypeSplit(loanTypeCode.Value, loanRequestId);
            var splitList = splitListWebApiResponse.Response;





            return Json(splitList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3127 })]

        public async Task<ActionResult> Save(LoanRequestApiModel loanRequest)
        {

            string msg = string.Empty;

            WebApiResponse<LoanRequestApiModel> response;
            // Whether a LoanRequestId is present decides between edit and add; the id is also
            // passed separately to the edit call.
            if (loanRequest.LoanRequestId.HasValue)
            {
                response = await _apiWFService.EditLoanRequest(loanRequest, loanRequest.LoanRequestId);
            }
            else
            {
                response = await _apiWFService.AddLoanRequest(loanRequest);

            }
            // On failure the API message goes back to the client, and the workflow hub is not
            // started.
            if (!response.IsSucceded)
                return Json(new { Result = false, Msg = response.Message });
            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;


            //Start WorkFlow
            StartWorkFlowHub(RequestType.LoanRequest);

            return Json(new { Result = response.IsSucceded, Msg = msg });
        }

        public async Task<ActionResult> GetTotalSalary(int loanTypeCode, int employeeId)
        {
            // to allow this for employee to view his total salary
            if (CurrentUser.UserEmployeesFullOption.Contains(employeeId))
            {

                WebApiResponse<double> totalWebApiResponse = await _apiWFService.GetTotalSalaryForEmployee(loanTypeCode, employeeId);
                return Json(new { TotalSalary = totalWebApiResponse.Response, IsEmpAllow = true }, JsonRequestBehavior.AllowGet);
            }
            else
                return Json(new { TotalSalary = 0, IsEmpAllow = false }, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3126 })]
        public async Task<ActionResult> Delete(long id)
        {
            // A failed removal and a thrown exception both return Result false. Only the exception
            // is logged, with the generic error message. The hub starts only after a successful
            // delete.
            bool success = false;
            string deleteMsgError;
            try
            {
                bool isRemoved = (await _apiWFService.RemoveLoanRequest(id)).IsSucceded;
                if (isRemoved)
                {
                    success = true;
                    deleteMsgError = ValidationMessageRes.DeleteSuccess;

                }
                else
                {
                    success = false;
                    deleteMsgError = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                success = false;
                deleteMsgError = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Local_System_Log, "Delete Loan Request Error");
            }
            if (success)
            {
                //Start WorkFlow
                StartWorkFlowHub(RequestType.LoanRequest);
            }

            return Json(new { Result = success, Msg = deleteMsgError });
        }




        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3128 })]

        public async Task<ActionResult> Cancel(long id)
        {
            bool success;
            string msg = string.Empty;

            try
            {
                // Mirrors Delete: a refused cancel gives the cancel-failed text, an exception is
                // logged and gives the general error, and only success starts the hub.
                bool result = (await _apiWFService.CancelLoanRequest(id)).IsSucceded;

                if (result)
                {
                    success = true;
                    msg = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                }
                else
                {
                    success = false;
                    msg = LoanRequestRes.CancelLoanFailed;
                }

            }
            catch (Exception e)
            {
                success = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Local_System_Log, "Cancel Loan Request Error");
            }
            if (success)
                StartWorkFlowHub(RequestType.LoanRequest);

            // If the chosen message text is empty, the client gets the cancel-failed text instead.
            return Json(new { Result = success, Msg = (string.IsNullOrEmpty(msg) ? LoanRequestRes.CancelLoanFailed : msg) });
        }

        [HttpPost]
        public async Task<JsonResult> LoanRequestIsOverloadBudget(LoanRequestApiModel loanRequest)
        {
            // The API decides whether the posted request exceeds the budget; the controller only
            // wraps the result as IsLarge.
            bool isLarge = (await _apiWFService.LoanRequestIsOverloadBudget(loanRequest)).Response;
            return Json(new { IsLarge = isLarge }, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> GetMaxAllowLoanAmount(int employeeId, DateTime requestDate, int loanTypeCode, long? loanRequestId)
        {
            // A request id of 0 is treated as no saved request, so an unsaved form can send 0
            // instead of leaving the id out.
            if (loanRequestId == 0)
                loanRequestId = null;

            // to allow this for employee to view his total salary
            if (CurrentUser.UserEmployeesFullOption.Contains(employeeId))
            {

                WebApiResponse<double?> maxAllowLoanAmountWebApiResponse = await _apiWFService.GetMaxAllowLoanAmount(employeeId, requestDate, loanTypeCode, loanRequestId);
                return Json(new { maxAllowLoanAmount = maxAllowLoanAmountWebApiResponse.Response, IsEmpAllow = true }, JsonRequestBehavior.AllowGet);
            }
            else
                return Json(new { maxAllowLoanAmount = 0, IsEmpAllow = false }, JsonRequestBehavior.AllowGet);

        }
        //////////////////////////////////////////////////////////////
        /// end Api Actions
    }
}
