/*
 * Runs the overtime-request part of the workflow module: a grid and detail views, the entry form,
 * validation, saving for one or many employees, deletion, cancellation, a report filter and bulk
 * entry from an Excel sheet. A posted save goes from Save through GetOverTimeRequestParameter into
 * SaveRequest, which for each employee calls SaveOverTimeRequest and then one of the two signature
 * builders, and afterwards stores attachments and sends email and Firebase notices. Validation
 * runs ValidateOverTimeRequest, then OverTimeRequestValidation, then ValidateOverTime. Bulk entry
 * chains DownloadFile, UploadFile, ValidateUploadFile and SaveUploadRequest. Row errors are kept
 * in TempData and progress counters in Session, which GetProgressBarData and the error grid read
 * back between requests.
 */
#region using...
using AutoMapper;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using OfficeOpenXml;
using DALTATO.Utilities;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATO.Utilities.ExtensionMethods;
using DALTATO.Dapper;
using System.IO;
using static BLL.Base.LogInterface;
#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Holds no per-instance data besides the TempData-backed error list. Authorization, connection
    /// string, current user, language, notifications and logging come from members it uses
    /// unqualified, which are inherited through WorkFlowBaseController.
    /// </summary>
    public class OverTimeRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Excel upload errors keyed by "employee_date", kept in TempData so later requests (the
        /// error grid read) can still see them. The getter uses Peek, so reading does not mark the
        /// entry for removal. When nothing is stored it returns a new empty dictionary that is not
        /// saved, so callers that add to it must assign it back through the setter, as
        /// AddUploadErrorsForEmp does.
        /// </summary>
        private Dictionary<string, OverTimeRequestEmployeeErrorModel> OverTimeRequestExcelErrorLst
        {
            set { TempData["OverTimeRequestExcelErrorLst"] = value; }
            get { return (Dictionary<string, OverTimeRequestEmployeeErrorModel>)TempData.Peek("OverTimeRequestExcelErrorLst") ?? new Dictionary<string, OverTimeRequestEmployeeErrorModel>(); }
        }

        /// <summary>
        /// The request type in enum form, used for the workflow hub, attachment paths and the
        /// request-type lookup; the int copy below feeds Firebase payloads and signature links,
        /// which take an int.
        /// </summary>
        private const RequestType RequestTypeEnum = Models.Base.RequestType.OverTimeRequest;
        private const int RequestTypeInt = (int)RequestType.OverTimeRequest;

        #region Index
        
        [Audit]
        public ActionResult Index()
        {
            // The grid page needs only the view privilege; the allowance-type list placed in
            // ViewBag depends on a config flag that is parsed with Convert.ToBoolean, so a config
            // value other than True/False text throws here.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewOverTime))
                return View(UnAuthorized);

            bool WF_WorkingByAllowanceTypeMoneyAndBalance = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(WF_WorkingByAllowanceTypeMoneyAndBalance);
     
            return View();
        }

        public ActionResult OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Reading the grid resets the Session progress counters that GetProgressBarData
            // reports, so a later upload's progress bar starts from zero rather than from the last
            // upload's values.
            Session["MaxProgressBar"] = 0;
            Session["ValueProgressBar"] = 0;
            // The search is scoped to the logged-in user's code, so the repository filters to
            // requests that user may see; the paging request is derived from the Kendo request and
            // set on the model and also passed separately.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            OverTimeRequestRepository overTimeReqRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            // The WFOverTimeFinalRequired flag is passed through so the repository can shape the
            // list for the final-signature mode; the returned Items and Count become the Kendo
            // DataSourceResult.
            var overTimeReqLst = overTimeReqRepo.GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request),Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOverTimeFinalRequired").ConfigValue));
            var response = new DataSourceResult()
            {
                Data = overTimeReqLst.Items,
                Total = overTimeReqLst.Count
            };

            return Json(response, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Details
        public ActionResult Details(long id)
        {
            // Details and both signature lists open to anyone holding at least one of three
            // privileges: overtime view, signature, or final-signature add.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewOverTime) && !CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignature) && !CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Add))
                return View(UnAuthorized);

            OverTimeRequestRepository overTimeReqRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);

            var model = overTimeReqRepo.GetDetailsById(id);

            // Ajax callers get the partial so it can be injected into a dialog; a normal
            // navigation gets the full page with the same model.
            return IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        public ActionResult OverTimeRequestSignatures(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewOverTime) && !CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignature) && !CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Add))
                return View(UnAuthorized);

            OverTimeRequestSignatureRepository overTimeRequestSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // Loads the ordinary approval signatures for the request; final signatures are loaded
            // separately by OverTimeRequestFinalSignatures.
            var model = overTimeRequestSignatureRepository.GetAllByOverTimeRequest(id);

            return IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        public ActionResult OverTimeRequestFinalSignatures(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewOverTime) && !CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignature) && !CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Add))
                return View(UnAuthorized);

            OverTimeRequestSignatureRepository overTimeRequestSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var model = overTimeRequestSignatureRepository.GetAllByOverTimeRequestFinal(id);
            // The view name is passed explicitly so the same view is used for both the partial and
            // the full-page result.
            return IsAjaxRequest() ? (ActionResult)PartialView("OverTimeRequestFinalSignatures", model) : View("OverTimeRequestFinalSignatures", model);
        }
        #endregion

        #region Save Actions

        public ActionResult Save(long? id, bool addEmployees = false)
        {
            // A given id means editing an existing request, which needs the Edit privilege; no id
            // means a new request and needs Add.
            WorkFlowPrivileges overTimeReqPrivilege = id != null ? WorkFlowPrivileges.Edit : WorkFlowPrivileges.Add;
            if (!CheckAuthorization((int)overTimeReqPrivilege))
            {
                return View(UnAuthorized);
            }

            // The closing window is built from the closing year and month plus the configured
            // start day. Example with start day 21 and closing month 3: the window runs from day
            // 21 of month 3 to day 20 of month 4. A start day beyond the month's length makes the
            // DateTime constructor throw.
            int startDayPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
            int year = overtimeTypeRepository.GetClosingYear();
            int month = overtimeTypeRepository.GetClosingMonth(year);
            DateTime closingDate = new DateTime(year, month, startDayPeriod);
            ViewBag.MinDatea = closingDate.Date;
            DateTime closingDateTo = new DateTime(year, month, startDayPeriod);
            // Adding one month and stepping back one day gives the last day of the window; the
            // first and last days become the date picker's minimum and maximum through ViewBag.
            closingDateTo = closingDateTo.AddMonths(1);
            DateTime endDate = closingDateTo.AddDays(-1);
            ViewBag.MaxDatea = endDate.Date;
            // The form's "now" is the client's local time derived from UTC, so default dates
            // follow the user's clock rather than the server's.
            DateTime datetimenow = GetClientDateTime(DateTime.UtcNow);
            OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestModel overTimeRequestModel;
            if (id != null)
            {
                overTimeRequestModel = overTimeRequestRepository.GetById(id.GetValueOrDefault());

                OverTimeRequestModel overTimeRequestInformation = overTimeRequestRepository.GetDetailsById(id.GetValueOrDefault());
                // An existing request is shown read-only when it has any approval, is not an
                // ordinary request (MainType other than 0, as with cancel requests), or was
                // created by someone else; the posted Save applies the same three tests.
                if (overTimeRequestInformation.HaveAnyApproval.GetValueOrDefault() || overTimeRequestInformation.MainType != 0 || overTimeRequestInformation.RecordAddBy != CurrentUser.UserCode)
                {
                    overTimeRequestModel.CantEdit = true;
                }
            }
            else
            {
                // A new request starts with today's date, pending approvals, the current user as
                // creator and the current user's own employee code; when the user has no employee
                // code, EmployeeId becomes 0.
                overTimeRequestModel = new OverTimeRequestModel
                {
                    RequestDate = datetimenow.Date,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(datetimenow, 0),
                    MainType = 0,
                    DepartmentApproval = 0,
                    HRApproval = 0,
                    RecordAddBy = CurrentUser.UserCode,
                    RecordAddDate = datetimenow,
                    AddDateHijri = DateUtilities.ConvertDateToHijri(datetimenow, 0),
                    EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault()
                };


                EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

                bool dependsOnTheMonthOfClosure = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDependsOnTheMonthOfClosure").ConfigValue);
                bool displayOverTimeRequestToDate = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDisplayOverTimeRequestToDate").ConfigValue);
                // When dates do not depend on the closing month, or today falls inside the window,
                // both From and To default to today. Otherwise, with the multi-day option off,
                // only To is set; with that option on, To stays empty so the user must pick it.
                bool isInClosingPeriod = closingDate <= datetimenow && datetimenow <= endDate;
                if (!dependsOnTheMonthOfClosure || isInClosingPeriod)
                {
                    overTimeRequestModel.RequestDate = datetimenow.Date;
                    overTimeRequestModel.RequestDateHijri = DateUtilities.ConvertDateToHijri(datetimenow, 0);
                    overTimeRequestModel.RequestDateTo = datetimenow.Date;
                    overTimeRequestModel.RequestDateToHijri = DateUtilities.ConvertDateToHijri(datetimenow, 0);
                }
                else if (!displayOverTimeRequestToDate)
                {
                    overTimeRequestModel.RequestDateTo = datetimenow.Date;
                    overTimeRequestModel.RequestDateToHijri = DateUtilities.ConvertDateToHijri(datetimenow, 0);
                }

                // Runs even without an employee code, in which case code 0 is passed because of
                // GetValueOrDefault.
                overTimeRequestModel.SectionCode = employeeRepo.GetSectionCodeEmpCode(CurrentUser.EmployeeCode.GetValueOrDefault());

                // Track and cost center are only looked up for users linked to an employee; users
                // without one get an empty track.
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    EmployeeTrackModel employeeTrackModel = employeeTrackRepository.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), (int)RequestType.OverTimeRequest);
                    overTimeRequestModel.TrackName = employeeTrackModel.TrackName;
                    overTimeRequestModel.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                    overTimeRequestModel.CostCenter = employeeRepo.GetEmployeeCostCenter(CurrentUser.EmployeeCode.GetValueOrDefault());

                }
            }

            var overTimeType = new OvertimeTypeModel();
            // The overtime type is looked up only when there is a real employee. A new request
            // (type code 0) asks GetOverTimeFactor, with the extra true argument, to choose a type
            // from the date and times and stores its factor and code; an existing request just
            // loads its saved type.
            if (overTimeRequestModel.EmployeeId > 0)
            {
                OvertimeTypeRepository overtimeTypeRepostry = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
                if (overTimeRequestModel.OvertimeTypeCode == 0) // new overtime request
                {
                    overTimeType = overtimeTypeRepostry.GetOverTimeFactor(overTimeRequestModel.EmployeeId, overTimeRequestModel.RequestDate,
                           overTimeRequestModel.TimeFrom, overTimeRequestModel.TimeTo, overTimeRequestModel.IsNextDay, true);


                    overTimeRequestModel.Factor = overTimeType.Factor;
                    overTimeRequestModel.OvertimeTypeCode = overTimeType.OvertimeTypeCode.GetValueOrDefault();
                }
                else
                    overTimeType = overtimeTypeRepostry.GetById(overTimeRequestModel.OvertimeTypeCode);
            }


            // The hourly rate is basic salary divided by monthly working days and then daily
            // hours. Example: 6000 / 30 / 8 = 25. Both divisors are ints but the salary is a
            // double, so a zero divisor gives Infinity rather than an exception.
            int monthelyWorkingDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            double employeeBasicSalary = employeeRepository.GetEmployeeBasicSalary(overTimeRequestModel.EmployeeId);
            overTimeRequestModel.SalaryForHour = employeeBasicSalary / monthelyWorkingDays / dailyWorkingHours;
            // The factor is always taken from the resolved type here, even for existing requests;
            // when no employee was found the type is a new empty OvertimeTypeModel.
            overTimeRequestModel.Factor = overTimeType.Factor;
            overTimeRequestModel.OverTimeTypeName = CurrentLanguage == Languages.Arabic ? overTimeType.Arabic_Name : overTimeType.Name;
            
            // The same model feeds two partials: the multi-employee form when addEmployees is
            // true, otherwise the default Save partial.
            if (addEmployees)
                return PartialView("AddOverTimeEmployees", overTimeRequestModel);

            return PartialView(overTimeRequestModel);
        }

        /// <summary>
        /// Lets the form refresh the overtime type as times change; the times arrive as "HH:mm"
        /// text. Example: "17:30" gives 17 hours 30 minutes. A value without a colon or with
        /// non-numeric parts throws while parsing.
        /// </summary>
        public JsonResult GetOvertimeType(int? employeecode, DateTime? overtimeDate, string stringTimeFrom, string stringTimeTo, bool isNextDay)
        {
            string[] stringTimeLastWorking = stringTimeFrom.Split(':');
            TimeSpan timeFrom = new TimeSpan(Convert.ToInt32(stringTimeLastWorking[0]), Convert.ToInt32(stringTimeLastWorking[1]), 0);
            string[] stringTimeResum = stringTimeTo.Split(':');
            TimeSpan timeTo = new TimeSpan(Convert.ToInt32(stringTimeResum[0]), Convert.ToInt32(stringTimeResum[1]), 0);
            OvertimeTypeRepository overtimeTypeRepostry = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
            // Unlike the GET Save, this call omits the trailing true argument, so
            // GetOverTimeFactor runs with its own default for that parameter.
            var overTimeType = overtimeTypeRepostry.GetOverTimeFactor(employeecode, overtimeDate, timeFrom, timeTo, isNextDay);

            return Json(new { overTimeType }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// First validation stage, shared by form and Excel paths; it returns false with a
        /// localized message on the first rule that fails.
        /// </summary>
        bool ValidateOverTime(OverTimeRequestModel overTimeRequest, out string errorMessage)
        {

            errorMessage = string.Empty;
            // Users with the request-admin privilege skip the request-date window check entirely;
            // everyone else is checked against the request type's allowed dates.
            if (!CheckAuthorization((int)WorkFlowPrivileges.RequestSystemAdmin))
            {
                DateTime datetimeDate = overTimeRequest.RequestDate.GetValueOrDefault().Date;

                // "Today" here is the server's local date, unlike the client-adjusted time used in
                // the GET Save.
                DateTime datetimetoday = DateTime.Now.Date;



                int picketing = (int)RequestType.OverTimeRequest;

                bool RequestDateIsValid = new RequestTypeRepository(ConnectionString, CurrentLanguage).RequestDateIsValid(datetimeDate, datetimetoday, picketing);
                if (!RequestDateIsValid)
                {
                    errorMessage = WFCommonRes.MsgRequestDateNotValid;
                    return false;
                }
            }

            // Only when WFMethodOFCalculateOvertime equals 52 are the type-specific end-time
            // limits enforced; types 8, 9 and 10 take their limits from the ToTime of stored
            // overtime-type records.
            if (Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMethodOFCalculateOvertime").ConfigValue) == 52)
            {
                OvertimeTypeRepository OvertimeTypeRepo = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
                if (overTimeRequest.OvertimeTypeCode == 8)
                {
                    var overtimeFinshTymeCode = OvertimeTypeRepo.GetById(8);
                    // ToTime is nullable; the lifted comparison yields false when it is null, so
                    // no upper limit is applied in that case.
                    if (overTimeRequest.TimeTo > overtimeFinshTymeCode.ToTime) //كحد أقصى
                    {
                        errorMessage = string.Format(OverTimeRequestRes.OverTimeTimeToOutOfRangeOverTimeMorning, overtimeFinshTymeCode.ToTime);
                        return false;
                    }
                }
                if (overTimeRequest.OvertimeTypeCode == 9 || overTimeRequest.OvertimeTypeCode == 10)
                {
                    DateTime timeToUAE = DateTime.Now;
                    DateTime timeToAsia = DateTime.Now;
                    // Builds the request's absolute end as request date, plus one day when
                    // IsNextDay is set, plus TimeTo. The limit is always the next day plus type
                    // 10's ToTime. Example: limit 02:00; a request ending 23:00 on the same day
                    // passes, while IsNextDay with 03:00 fails.
                    if (overTimeRequest.IsNextDay)
                        timeToUAE = overTimeRequest.RequestDate.GetValueOrDefault().AddDays(1).AddHours(overTimeRequest.TimeTo.Hours).AddMinutes(overTimeRequest.TimeTo.Minutes);
                    else
                        timeToUAE = overTimeRequest.RequestDate.GetValueOrDefault().AddHours(overTimeRequest.TimeTo.Hours).AddMinutes(overTimeRequest.TimeTo.Minutes);

                    var timeZoneTypeAsia = OvertimeTypeRepo.GetById(10);
                    // ToTime.Value throws when type 10 has no ToTime, and that exception leaves
                    // this method.
                    timeToAsia = overTimeRequest.RequestDate.GetValueOrDefault().AddDays(1).AddHours(timeZoneTypeAsia.ToTime.Value.Hours).AddMinutes(timeZoneTypeAsia.ToTime.Value.Minutes);

                    if (timeToUAE > timeToAsia)
                    {
                        errorMessage = string.Format(OverTimeRequestRes.OverTimeTimeToOutOfRangeOverTimeEvening, timeZoneTypeAsia.ToTime);
                        return false;
                    }
                }
            }

            // When overtime can be tied to a vacation and the request has a VacationDate, the
            // configured vacation code must be non-zero and must exist among the vacation types.
            if (Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOvertimeRelatedIsToVacation").ConfigValue))
            {
                if (overTimeRequest.VacationDate != null)
                {
                    int overtimeRelatedToVacationCode = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOvertimeRelatedToVacationCode").ConfigValue);
                    if (overtimeRelatedToVacationCode == 0)
                    {
                        errorMessage = OverTimeRequestRes.OvertimeRelatedToVacationCodeRequirred;
                        return false;
                    }
                    bool checVacationCode = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage).checVacationCode(overtimeRelatedToVacationCode);
                    if (!checVacationCode)
                    {
                        errorMessage = OverTimeRequestRes.OvertimeRelatedToVacationCodeNotExistInVacationType;
                        return false;
                    }
                }
            }
            return true;
        }

        [HttpPost]
        public ActionResult ValidateOverTimeRequest(OverTimeRequestModel overTimeRequest)
        {
            // Rejection is returned as the unauthorized view even though the success and failure
            // paths return JSON, so the client receives HTML in that case.
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveOverTime))
                return View(UnAuthorized);

            // Data-annotation errors are reported before any database checks; GetModelError turns
            // them into one message.
            if (!ModelState.IsValid)
            {
                return Json(new { IsSuccess = false, Message = GetModelError() });
            }

            string message = string.Empty;
            // Message is passed by ref so the business-rule text can come back alongside the bool
            // result.
            bool flag = OverTimeRequestValidation(overTimeRequest, ref message);

            if (!flag)
                return Json(new { IsSuccess = flag, Message = message });
            else
                return Json(new { IsSuccess = true, EmployeeId = 0 });
        }

        /// <summary>
        /// Second validation stage covering conflicts, duplicates, the closing window and
        /// eligibility, applied to one employee or to each code in EmployeeCodes. It stops at the
        /// first failure. Note it overwrites overTimeRequest.EmployeeId while looping, and with the
        /// multi-day option off it sets RequestDateTo equal to RequestDate.
        /// </summary>
        bool OverTimeRequestValidation(OverTimeRequestModel overTimeRequest, ref string Message, bool fromExcel = false)
        {
            string errorMessage;
            if (!ValidateOverTime(overTimeRequest, out errorMessage))
            {
                Message = errorMessage;
                return false;
            }

            var lst = new List<int>();
            var isFromListEmp = false;

            if (!string.IsNullOrEmpty(overTimeRequest.EmployeeCodes))
            {
                // EmployeeCodes is a comma list such as "12,15", giving [12, 15]; int.Parse throws
                // on an empty or non-numeric entry, so "12,,15" fails before any check.
                lst = overTimeRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                isFromListEmp = true;
            }
            else
                lst.Add(overTimeRequest.EmployeeId);

            // Only new requests must fall inside the current closing window, and only when the
            // closing-month config is on; edits keep their original date.
            if (overTimeRequest.OverTimeRequestId == null)
            {
                int closingStartDayPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
                OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
                int closingYear = overtimeTypeRepository.GetClosingYear();
                int closingMonth = overtimeTypeRepository.GetClosingMonth(closingYear);
                DateTime closingDate = new DateTime(closingYear, closingMonth, closingStartDayPeriod);
                DateTime closingDateTo = new DateTime(closingYear, closingMonth, closingStartDayPeriod);
                closingDateTo = closingDateTo.AddMonths(1);
                DateTime closingEndDate = closingDateTo.AddDays(-1);
                bool dependsOnTheMonthOfClosure = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDependsOnTheMonthOfClosure").ConfigValue);
                bool isInClosingPeriod = closingDate <= overTimeRequest.RequestDate.GetValueOrDefault() && overTimeRequest.RequestDate.GetValueOrDefault() <= closingEndDate;
                // Example with start day 21 and closing month 3: a request dated day 25 of month 3
                // passes, while day 25 of month 4 is outside the window and is rejected.
                if (dependsOnTheMonthOfClosure && !isInClosingPeriod)
                {
                    Message = WFCommonRes.MsgRequestDateNotValid;
                    return false;
                }
            }

            var overTimeRequestRepositry = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // Excel rows are checked with a limit of one request per day; form entries use the
            // configured WFOverTimeCountPerDay.
            var countOvertimePerDay = 1;

            if (!fromExcel)
                countOvertimePerDay = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOverTimeCountPerDay").ConfigValue);

            var combinedVacationRepo = new BLL.WorkFlow.CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);

            bool checkEligibilityBeforeOverTimeRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCheckEligibilityBeforeOverTimeRequest").ConfigValue);
            int startDayPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            bool displayOverTimeRequestToDate = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDisplayOverTimeRequestToDate").ConfigValue);
            var PermissionRequestRepositry = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
            bool overTimeFinalRequired = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOverTimeFinalRequired").ConfigValue);

            // Each employee is checked in turn by writing its code into the shared model, so after
            // this loop EmployeeId holds the last employee checked, or the one that failed.
            foreach (var emp in lst)
            {
                overTimeRequest.EmployeeId = emp;
                // When VacationDate is null, DateTime's default value is passed for both ends of
                // the vacation check.
                if (combinedVacationRepo.CheckEmpHaveVacationRequestInDate(overTimeRequest.VacationDate.GetValueOrDefault(), overTimeRequest.VacationDate.GetValueOrDefault(), overTimeRequest.EmployeeId))
                {
                    Message = String.Format("{0} : ", overTimeRequest.EmployeeId) + PermissionRequestRes.MsgHaveConflictWithVacation;
                    return false;
                }

                // The duplicate check returns a code: 1 and 2 select two different overlap
                // messages, and any other value lets the request continue.
                byte checkDuplicateOverTimeResult = overTimeRequestRepositry.CheckDuplicateOverTimeRequest(overTimeRequest, countOvertimePerDay);
                if (checkDuplicateOverTimeResult == 1)
                {
                    Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgEmployeeHaveOverlappedRequestsTime;
                    return false;
                }
                if (checkDuplicateOverTimeResult == 2)
                {
                    Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgEmployeeHaveOverlappedRequests;
                    return false;
                }

                // With the multi-day option off, the request always covers a single day, so To is
                // forced to match From, including the Hijri text.
                if (!displayOverTimeRequestToDate)
                {
                    overTimeRequest.RequestDateTo = overTimeRequest.RequestDate;
                    overTimeRequest.RequestDateToHijri = overTimeRequest.RequestDateHijri;

                }
                // Eligibility checks run only when WFCheckEligibilityBeforeOverTimeRequest is on.
                // DependOn picks the basis (0, 1 or 2); any other value skips eligibility.
                if (checkEligibilityBeforeOverTimeRequest)
                {
                    if (overTimeRequest.DependOn == 0) //على حسب دوام الموظف
                    {
                        // Walks every day from RequestDate to RequestDateTo inclusive; if
                        // RequestDateTo is null the lifted comparison is false and no day is
                        // checked.
                        for (DateTime itrDate = overTimeRequest.RequestDate.GetValueOrDefault(); itrDate <= overTimeRequest.RequestDateTo; itrDate = itrDate.AddDays(1))
                        {
                            // Attendance for the employee on that day, computed with the period
                            // start day, gives the shift type and the allowed overtime window.
                            EmployeeOverTimeAttandace employeeOverTimeAttandace = employeeRepository.GetEmployeeOverTimeMinutes(overTimeRequest.EmployeeId, itrDate, startDayPeriod);
                            if (employeeOverTimeAttandace.ShifFlexible)
                            {
                                // Flexible shifts only need enough worked hours that day. Example:
                                // 480 worked minutes give 8 hours, so a 9-hour shift fails and an
                                // 8-hour shift passes.
                                double totalHours = employeeOverTimeAttandace.WorkMinutes / 60;
                                if (employeeOverTimeAttandace.ShiftWorkingHours > totalHours)
                                {
                                    Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgOvertimeAttandanceNotVaild + " " + itrDate.ToString("yyyy-MM-dd");
                                    return false;
                                }
                            }
                            else
                            {
                                // A fixed shift must have both ends of an allowed overtime window
                                // recorded for the day; without them the day fails.
                                if (string.IsNullOrEmpty(employeeOverTimeAttandace.overTimeTo) || string.IsNullOrEmpty(employeeOverTimeAttandace.overTimeFrom))
                                {
                                    Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgOvertimeAttandanceNotVaild + " " + itrDate.ToString("yyyy-MM-dd");
                                    return false;
                                }
                                else
                                {

                                    // This config value is read again for each day and each
                                    // employee, since it sits inside both loops.
                                    bool WfCalculateOvertimeBeforeShift = Convert.ToBoolean(CommonHelper.GetConfigParameter("WfCalculateOvertimeBeforeShift").ConfigValue);
                                    string[] shiftTimeFrom = employeeOverTimeAttandace.ShiftTimeFrom.Split(':');
                                    TimeSpan ShiftFrom = new TimeSpan(Convert.ToInt32(shiftTimeFrom[0]), Convert.ToInt32(shiftTimeFrom[1]), 0);
                                    // When overtime before the shift is allowed, the attendance
                                    // ignores minutes before time-in, and the request ends at or
                                    // before shift start, only the start is checked, against
                                    // actual time-in. Example: shift 08:00, time-in 06:30; a
                                    // request from 06:00 to 07:30 fails.
                                    if (WfCalculateOvertimeBeforeShift && employeeOverTimeAttandace.IgnoreMinutesBeforeTimeIn && overTimeRequest.TimeTo <= ShiftFrom)
                                    {
                                        string[] overTimeTo = employeeOverTimeAttandace.AcTimeIn.Split(':');
                                        TimeSpan overTimeToDB = new TimeSpan(Convert.ToInt32(overTimeTo[0]), Convert.ToInt32(overTimeTo[1]), 0);
                                        if (overTimeRequest.TimeFrom < overTimeToDB)
                                        {
                                            Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgOvertimeRequestTimeFromNotVaild + " " + overTimeToDB.ToString();
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the request must lie inside the attendance
                                        // window. Example: a 16:00 to 19:00 window rejects a
                                        // request from 16:30 to 19:30 because 19:30 is after
                                        // 19:00; the To check comes before the From check.
                                        string[] overTimeTo = employeeOverTimeAttandace.overTimeTo.Split(':');
                                        TimeSpan overTimeToDB = new TimeSpan(Convert.ToInt32(overTimeTo[0]), Convert.ToInt32(overTimeTo[1]), 0);
                                        if (overTimeRequest.TimeTo > overTimeToDB)
                                        {
                                            Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgOvertimeRequestTimeToNotVaild + " " + overTimeToDB.ToString();
                                            return false;
                                        }
                                        string[] overTimeFrom = employeeOverTimeAttandace.overTimeFrom.Split(':');
                                        TimeSpan overTimeFromDB = new TimeSpan(Convert.ToInt32(overTimeFrom[0]), Convert.ToInt32(overTimeFrom[1]), 0);
                                        if (overTimeRequest.TimeFrom < overTimeFromDB)
                                        {
                                            Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgOvertimeRequestTimeFromNotVaild + " " + overTimeFromDB.ToString();
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (overTimeRequest.DependOn == 1) //بناءً على اجازة سابقة 
                    {
                        // Basis 1 needs a vacation-by-time record for the employee covering the
                        // request's dates; a null result fails.
                        if (combinedVacationRepo.CheckIfEmpHaveVacationByTime(emp, overTimeRequest.RequestDate.GetValueOrDefault(), overTimeRequest.RequestDateTo.GetValueOrDefault()) == null)
                        {
                            Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.MsgEmpDontHaveVacationByTime;
                            return false;
                        }
                    }
                    else if (overTimeRequest.DependOn == 2) // " بناءً على اذن اضطرار"
                    {
                        // Basis 2 depends on an emergency permission. In multi-day mode with final
                        // signatures required, every day needs a matching permission; otherwise
                        // only RequestDate is checked, and a single-employee form must also name
                        // the permission.
                        if (displayOverTimeRequestToDate && overTimeFinalRequired)
                        {
                            for (DateTime itr = overTimeRequest.RequestDate.GetValueOrDefault(); itr <= overTimeRequest.RequestDateTo; itr = itr.AddDays(1))
                            {
                                if (!CheckpermissionRequestTimeTo(overTimeRequest, itr, emp, isFromListEmp, PermissionRequestRepositry, ref Message))
                                    return false;
                            }
                        }
                        else
                        {
                            if (!overTimeRequest.PermissionRequestId.HasValue && !isFromListEmp)
                            {
                                Message = string.Format(OverTimeRequestRes.MsgForEmployee, emp) + OverTimeRequestRes.PermissionRequestRequired;
                                return false;
                            }
                            if (!CheckpermissionRequestTimeTo(overTimeRequest, overTimeRequest.RequestDate.GetValueOrDefault(), emp, isFromListEmp, PermissionRequestRepositry, ref Message))
                                return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the permission's end time and requires the overtime not to end later. With a list
        /// of employees, the permission is looked up by employee and date, and none found fails.
        /// For a single employee the form's PermissionRequestId is used (0 when absent). Example: a
        /// permission ending 18:00 rejects overtime ending 18:30.
        /// </summary>
        private bool CheckpermissionRequestTimeTo(OverTimeRequestModel overTimeRequestModel, DateTime requestDate, int employeeCode, bool isFromListEmp, PermissionRequestRepository permissionRequestRepository, ref string Message)
         {
            TimeSpan timeToPermissionRequest = new TimeSpan();
            if (isFromListEmp)
            {
                var permissionModel = permissionRequestRepository.CheckIfEmpHavePermissionHaveOverTime(employeeCode, requestDate);
                if (permissionModel == null)
                {
                    Message = string.Format(OverTimeRequestRes.MsgForEmployee, employeeCode) + OverTimeRequestRes.MsgEmpDontHavePermissionsRequest;
                    return false;
                }
                else
                    timeToPermissionRequest = permissionModel.TimeTo;
            }
            else
                timeToPermissionRequest = permissionRequestRepository.GetPermissionRequestTimeTo(overTimeRequestModel.PermissionRequestId.GetValueOrDefault());

            if (overTimeRequestModel.TimeTo > timeToPermissionRequest)
            {
                Message = string.Format(OverTimeRequestRes.MsgForEmployee, employeeCode) + OverTimeRequestRes.MsgOvertimeRequestTimeToNotVaild + " " + timeToPermissionRequest.ToString();
                return false;
            }
            return true;
        }
        [HttpPost]
        public ActionResult Save(OverTimeRequestModel overTimeRequest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveOverTime))
                return View(UnAuthorized);


            // Edits are refused with the same rules the GET form uses to mark CantEdit, since a
            // client could post without using the form.
            if (overTimeRequest.OverTimeRequestId != null)
            {
                OverTimeRequestRepository overRequestRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                var overTimeRequestinfo = overRequestRepo.GetDetailsById(overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                if (overTimeRequestinfo.HaveAnyApproval.GetValueOrDefault() || overTimeRequestinfo.MainType != 0 || overTimeRequestinfo.RecordAddBy != CurrentUser.UserCode)
                    return Json(new { IsSuccess = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            string message = string.Empty;
            bool isSuccess = false;
            bool isAdd = overTimeRequest.OverTimeRequestId == null;
            OverTimeRequestModel oldEntity = null;
            var newEntities = new List<long>();
            var companyUserIdz = new List<int>();
            bool isFromListEmp = false;

            if (!isAdd)
            {
                // With auditing on, the record is read before saving so the log can show old and
                // new values; new requests have no old entity.
                if (AppSettings.AuditingDataEnabled)
                {
                    OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                    oldEntity = overTimeRequestRepository.GetByIdForLog(overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                }
            }

            bool getSectionCodeForEmployee = false;
            bool getCostCenterForEmployee = false;

            // In multi-employee mode each employee's section is filled from their own record when
            // the form left it blank. The cost center is also filled per employee when blank or
            // when the chosen overtime type does not allow editing it.
            if (!string.IsNullOrEmpty(overTimeRequest.EmployeeCodes))
            {
                OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
                isFromListEmp = true;
                companyUserIdz = overTimeRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                if (string.IsNullOrEmpty(overTimeRequest.SectionCode))
                    getSectionCodeForEmployee = true;
                if (string.IsNullOrEmpty(overTimeRequest.CostCenter) ||
                     !overtimeTypeRepository.GetById(overTimeRequest.OvertimeTypeCode).CanEditCostCenter)
                    getCostCenterForEmployee = true;
            }
            else
                companyUserIdz.Add(overTimeRequest.EmployeeId);

            // All config values used during the save are read once here and passed down to
            // SaveRequest.
            OverTimeRequestParameter parameter = GetOverTimeRequestParameter();
            var saved = false;

            // Three modes. With the multi-day option off there is one single-day save. With it on
            // and final signatures not required, there is one request holding a detail row per
            // day. With both on, there is a separate request per day. Example, days 1 to 3: the
            // second mode saves one request with 3 details, the third saves 3 requests.
            if (!parameter.DisplayOverTimeRequestToDate)
            {
                overTimeRequest.RequestDateTo = overTimeRequest.RequestDate;
                overTimeRequest.RequestDateToHijri = overTimeRequest.RequestDateHijri;
                isSuccess = SaveRequest(companyUserIdz, isFromListEmp, isAdd, overTimeRequest, getSectionCodeForEmployee, getCostCenterForEmployee,
                                      ref newEntities, ref message, parameter);


            }
            else
            {
                if (parameter.DisplayOverTimeRequestToDate && !parameter.OverTimeFinalRequired)
                {
                    for (DateTime itrDate = overTimeRequest.RequestDate.GetValueOrDefault(); itrDate <= overTimeRequest.RequestDateTo; itrDate = itrDate.AddDays(1))
                    {
                        OverTimeRequestDetailsModel overTimeRequestDetailsModel = new OverTimeRequestDetailsModel();
                        // For a new request the id is still null, so each detail row gets 0 here.
                        overTimeRequestDetailsModel.OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault();
                        overTimeRequestDetailsModel.RequestDetailDate = itrDate;
                        overTimeRequest.OverTimeRequestDetails.Add(overTimeRequestDetailsModel);
                    }
                    isSuccess = SaveRequest(companyUserIdz, isFromListEmp, isAdd, overTimeRequest, getSectionCodeForEmployee, getCostCenterForEmployee, 
                                      ref newEntities, ref message, parameter);
                }
                else if (parameter.DisplayOverTimeRequestToDate && parameter.OverTimeFinalRequired)
                {
                    // The end date is kept aside because the loop below overwrites RequestDateTo
                    // on the shared model on each pass.
                    var requestDateTo = overTimeRequest.RequestDateTo;
                    for (DateTime itrDate = overTimeRequest.RequestDate.GetValueOrDefault(); itrDate <= requestDateTo; itrDate = itrDate.AddDays(1))
                    {

                        // Clearing the id makes each day insert its own request instead of editing
                        // the one saved on the previous pass.
                        if (isAdd)
                            overTimeRequest.OverTimeRequestId = null;

                        overTimeRequest.RequestDate = itrDate;
                        overTimeRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(itrDate, 0);
                        overTimeRequest.RequestDateTo = itrDate;
                        overTimeRequest.RequestDateToHijri = DateUtilities.ConvertDateToHijri(itrDate, 0);
                        isSuccess = SaveRequest(companyUserIdz, isFromListEmp, isAdd, overTimeRequest, getSectionCodeForEmployee, getCostCenterForEmployee, 
                                      ref newEntities, ref message, parameter);
                        // A single successful day is enough to set saved, so the response reports
                        // success when at least one day was stored, while message holds whatever
                        // the last SaveRequest call set.
                        if (isSuccess)
                            saved = true;
                    }
                }
            }

            if (saved)
                isSuccess = true;

            if (AppSettings.AuditingDataEnabled)
            {
                // Each stored id gets its own background log entry, all paired with the same
                // oldEntity (null for adds).
                newEntities.ForEach(newEntity =>
                {
                    LogDataSave(newEntity, oldEntity);
                });
            }

            // The non-short-circuit & gives the same result as && here; the workflow hub is only
            // signalled for new requests.
            if (isSuccess & isAdd)
                StartWorkFlowHub(OverTimeRequestController.RequestTypeEnum);

            return Json(new { IsSuccess = isSuccess, Message = message });
        }

        /// <summary>
        /// Takes a snapshot of the overtime config for one save or upload. Each value goes through
        /// Convert, so an empty or malformed config value throws at this point.
        /// </summary>
        OverTimeRequestParameter GetOverTimeRequestParameter()
        {
            return new OverTimeRequestParameter()
            {
                MethodOfCalculateOvertime = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMethodOFCalculateOvertime").ConfigValue),
                DisplayOverTimeRequestToDate = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDisplayOverTimeRequestToDate").ConfigValue), // طلب اضافي على عدة ايام 
                OverTimeFinalRequired = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOverTimeFinalRequired").ConfigValue),
                NotAcceptOverTimeInDayOff = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFNotAcceptOverTimeInDayOff").ConfigValue),
                NotAcceptOverTimeInHoliday = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFNotAcceptOverTimeInHoliday").ConfigValue),
                ReplacementApprove = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFIsOvertimeRequestNeedSectionApproval").ConfigValue), // طلب اذن وقت اضافي للغير يحتاج لاعتماد من مدير القسم الذي يعمل فيه الموظف المضاف للطلب
                MonthelyWorkingDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue),
                DailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue),
                WFMaxOverTimeHoursCount = Convert.ToDouble(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMaxOverTimeHoursCount").ConfigValue),
                WFMinOverTimeHoursCount = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMinOverTimeHoursCount").ConfigValue),
                WFOverTimeNumberShiftHours = Convert.ToDouble(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOverTimeNumberShiftHours").ConfigValue),
                WFChangeOvertimeTrack = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFChangeOvertimeTrack").ConfigValue),
                WFOverTimeHoursCountForChangeTrack = Convert.ToDouble(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOverTimeHoursCountForChangeTrack").ConfigValue)
            };
        }
        /// <summary>
        /// Saves one request per employee inside one TransactionScope. Any return before Complete
        /// rolls back every employee in the batch. Attachments, emails and audit ids come after the
        /// loop, and Firebase notices go out after the scope. The model is shared and mutated for
        /// each employee.
        /// </summary>
        bool SaveRequest(List<int> employeeCodeLst, bool isFromListEmp, bool isAdd, OverTimeRequestModel overTimeRequest, bool getSectionCodeForEmployee, bool getCostCenterForEmployee,
       ref List<long> newEntities, ref string message, OverTimeRequestParameter overTimeParameter)
        {
            var lstMisMailingListEmployees = new List<EmployeeSendEmailModel>();
            var result = false;
            var userIdz = new List<int>();
            var lstOvertimeRequest = new List<OverTimeRequestModel>();

            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);
            var checkEligibilityBeforeOverTimeRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCheckEligibilityBeforeOverTimeRequest").ConfigValue);
            var displayOverTimeRequestToDate = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDisplayOverTimeRequestToDate").ConfigValue);

            // Required joins an ambient transaction when one exists, so the repositories' work
            // enlists in the same unit and commits or rolls back together.
            using (TransactionScope transScope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    var overtimeRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                    var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    var permissionRequestRepositry = new PermissionRequestRepository(ConnectionString, CurrentLanguage);

                    foreach (int employeeCodeitr in employeeCodeLst)
                    {
                        var lstMisMailingList = new List<EmployeeModel>();

                        if (isFromListEmp)
                        {
                            // In list mode the same model is reused per employee, so the id is
                            // cleared for adds to insert a fresh row each time.
                            if (isAdd)
                                overTimeRequest.OverTimeRequestId = null;

                            overTimeRequest.EmployeeId = employeeCodeitr;
                            EmployeeTrackModel trackModel = employeeTrackRepository.GetEmployeeTrack(employeeCodeitr, (int)RequestType.OverTimeRequest);

                            overTimeRequest.TrackCode = trackModel.TrackId.GetValueOrDefault();
                            overTimeRequest.TrackName = trackModel.TrackName;

                            // An employee without an overtime track aborts the whole batch,
                            // rolling back employees already saved in this call.
                            if (overTimeRequest.TrackCode == 0)
                            {
                                message = string.Format(WFCommonRes.MsgEmployeeDontHavetrack, employeeCodeitr);
                                return false;
                            }

                            if (getSectionCodeForEmployee)
                            {
                                overTimeRequest.SectionCode = employeeRepository.GetEmployeeSectionCode(employeeCodeitr);
                            }

                            if (getCostCenterForEmployee)
                            {
                                var costCenterCode = employeeRepository.GetEmployeeCostCenter(employeeCodeitr);
                                var lookupRepository = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);

                                // The employee's cost center is taken only if it exists in the
                                // lookup; otherwise the model keeps its current value, which may
                                // be the form's or an earlier employee's.
                                if (!string.IsNullOrEmpty(costCenterCode) && lookupRepository.CheckExistCostCenter(costCenterCode))
                                {
                                    overTimeRequest.CostCenter = costCenterCode;
                                }
                            }
                        }

                        if (displayOverTimeRequestToDate || isFromListEmp)
                        {
                            // For basis 2 the permission is looked up again per employee and date,
                            // and its id is stored, or null when none is found.
                            if (overTimeRequest.DependOn == 2) //   بناءً على اذن اضطرار هنا بيتغير ال أو تي عشان ايجيب تحديذ الاذن 
                            {
                                var requestdate = overTimeRequest.RequestDate.GetValueOrDefault();
                                var PermissionRequest = permissionRequestRepositry.CheckIfEmpHavePermissionHaveOverTime(employeeCodeitr, requestdate);
                                overTimeRequest.PermissionRequestId = PermissionRequest?.PermissionRequestId;
                            }
                        }
                       
                        double basicSalary = employeeRepository.GetEmployeeBasicSalary(employeeCodeitr);
                        // Cost = hours after factor × hourly rate, rounded to 2 places. Example:
                        // 6000 / 30 / 8 = 25 per hour; 3 factored hours give 75.00.
                        double salary = basicSalary / overTimeParameter.MonthelyWorkingDays / overTimeParameter.DailyWorkingHours;
                        overTimeRequest.Cost = Math.Round((overTimeRequest.HoursCountAfterFactor * salary), 2);



                        // With the multi-day option off, a day off in the range aborts the batch.
                        // With it on, that employee is skipped with the message set, and the loop
                        // continues.
                        if (overTimeParameter.NotAcceptOverTimeInDayOff) //منع الوقت الاضافي في يوم راحة
                        {
                            int? numberOfDaysOff = employeeRepository.GetEmpDayOffCount(overTimeRequest.RequestDate.GetValueOrDefault(), overTimeRequest.RequestDateTo.GetValueOrDefault(), overTimeRequest.EmployeeId);

                            if (!overTimeParameter.DisplayOverTimeRequestToDate && numberOfDaysOff > 0)
                            {
                                message = string.Format(OverTimeRequestRes.RequestDateInDayOff, employeeCodeitr);
                                return false;
                            }

                            // A skipped employee leaves result at its previous value, so the batch
                            // commits only if some earlier employee saved; when every employee is
                            // skipped, result stays false and nothing commits.
                            if (numberOfDaysOff > 0)
                            {
                                message = string.Format(OverTimeRequestRes.RequestDateInDayOff, employeeCodeitr);
                                continue;
                            }
                        }
                        if (overTimeParameter.NotAcceptOverTimeInHoliday) // منع الوقت الاضافي في الاجازة الرسمية
                        {
                            // Holidays follow the same abort-or-skip rule as days off; a null
                            // count is treated as 0.
                            int? numberOfHolidays = employeeRepository.GetEmpHolidayCount(overTimeRequest.RequestDate.GetValueOrDefault(), overTimeRequest.RequestDateTo.GetValueOrDefault(), overTimeRequest.EmployeeId);
                            int numberOfHolidayCount = numberOfHolidays.GetValueOrDefault();

                            if (!overTimeParameter.DisplayOverTimeRequestToDate && numberOfHolidayCount > 0)
                            {
                                message = string.Format(OverTimeRequestRes.RequestDateInHoliday, employeeCodeitr);
                                return false;
                            }

                            if (numberOfHolidayCount > 0)
                            {
                                message = string.Format(OverTimeRequestRes.RequestDateInHoliday, employeeCodeitr);
                                continue;
                            }
                        }

                        overTimeRequest.RequesStatus = (byte)RequestStatus.Pending;

                        // Inserts or updates the request and sets OverTimeRequestId, which the
                        // signature rows and mailing record below rely on.
                        result = SaveOverTimeRequest(overTimeRequest, ref message);
                        if (!result)
                        {
                            message = message + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCodeitr.ToString() + ")";
                            return false;
                        }

                        if (result)
                        {
                            EmployeeModel employeeModel = employeeRepository.GetById(overTimeRequest.EmployeeId);

                            // When section approval for others is on and the employee's own
                            // section differs from the request's section, the section manager
                            // signs first; otherwise the normal track builds the signatures.
                            if (overTimeParameter.ReplacementApprove && employeeModel.SectionCode != overTimeRequest.SectionCode)
                            {
                                //طلب اذن وقت اضافي للغير

                                result = SaveRequestSignaturesWithSectionApproval(overTimeRequest, isAdd, ref message, ref lstMisMailingList, ref userIdz);
                            }
                            else
                            {
                                result = SaveRequestSignatures(overTimeRequest, isAdd, ref message, ref lstMisMailingList, ref userIdz);
                            }

                        }

                        if (!result)
                        {
                            message = message + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCodeitr.ToString() + ")";
                            return false;
                        }

                        // The id, employee and track are captured now because the shared model is
                        // overwritten for the next employee; the attachment and email phase below
                        // restores them from these records.
                        var lstMailingListEmployee = new EmployeeSendEmailModel
                        {
                            EmployeeCode = overTimeRequest.EmployeeId,
                            ToMailingList = lstMisMailingList,
                            RequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                            TrackCode = overTimeRequest.TrackCode
                        };

                        lstMisMailingListEmployees.Add(lstMailingListEmployee);
                        lstOvertimeRequest.Add(overTimeRequest);
                    }

                    // Attachments and emails are handled for single-employee saves and for
                    // single-day mode; multi-employee multi-day saves skip this phase, and with it
                    // the audit ids.
                    if (!isFromListEmp || !overTimeParameter.DisplayOverTimeRequestToDate)
                    {
                        int k = 0;
                        foreach (var mailingListEmployee in lstMisMailingListEmployees)
                        {
                            var emailList = mailingListEmployee.ToMailingList;

                            overTimeRequest.OverTimeRequestId = mailingListEmployee.RequestId;
                            overTimeRequest.EmployeeId = mailingListEmployee.EmployeeCode;
                            overTimeRequest.TrackCode = mailingListEmployee.TrackCode;
                            // copyFile is true for every entry except the one whose position
                            // equals the employee count. Example: with 3 employees all saved, the
                            // first two get true and the third gets false.
                            k += 1;
                            bool copyFile = (k != employeeCodeLst.Count());
                            if (!SaveAttachment(overTimeRequest, copyFile))
                            {
                                message = ValidationMessageRes.FileNotSaved;
                                return false;
                            }

                            // Emails go out only when the request type has email notification
                            // turned on; each employee's own approver list both fills the template
                            // and receives the mail.
                            if (requestType.SendEmailNotification)
                            {
                                var emailTemplate = GetEmailTemplateForRequest(overTimeRequest, EmailTemplateCodes.OverTimeRequestApproveBySystem, emailList);

                                SendRequestNotification(requestType, RequestType.OverTimeRequest, overTimeRequest.TrackCode, emailList, null, null,
                                                            emailTemplate, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                            }
                        }

                        if (AppSettings.AuditingDataEnabled)
                        {
                            // Audit ids are collected here, after the employees' rows are written,
                            // for the caller's background logging.
                            newEntities.AddRange(lstMisMailingListEmployees.Select(item => item.RequestId));
                        }
                    }

                    if (result)
                    {
                        // Without Complete, disposing the scope rolls back all inserts and
                        // signature rows from this call.
                        transScope.Complete();
                    }

                    message = result ? ValidationMessageRes.SaveSuccessWithSendingEmail : message;


                }
                catch (System.Exception)
                {
                    message = ValidationMessageRes.GeneralError;
                    return false;
                }
            }

            // Push notices are sent after the transaction closes and only when the request type is
            // enabled for mobile. userIdz holds the first-step users from the last signature call,
            // so every notice goes to the same user list.
            if (result && requestType.IsMobile)
            {
                foreach (var mailingListEmployee in lstMisMailingListEmployees)
                {
                    // A lightweight model carries just the fields the notification template reads,
                    // because the shared request model now holds the last employee's values.
                    var overtimeRequest = new OverTimeRequestModel
                    {
                        OverTimeRequestId = mailingListEmployee.RequestId,
                        EmployeeId = mailingListEmployee.EmployeeCode,
                        TrackCode = mailingListEmployee.TrackCode,
                        RequestDate = overTimeRequest.RequestDate,
                        MinutesCount = overTimeRequest.MinutesCount,
                        HoursCount = overTimeRequest.HoursCount
                    };

                    var signatureId = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage).GetSignatureIdForNotificationFirstSign(mailingListEmployee.RequestId);
                    var firebaseNotification = new FirebaseNotificationCommenModel()
                    {
                        UserIdz = userIdz,
                        RequestType = RequestTypeInt,
                        TrackCode = overtimeRequest.TrackCode,
                        MailingList = mailingListEmployee.ToMailingList,
                        NotificationTemplateCode = (int)NotificationTemplateCode.StandardTemplate,
                        SignatureLink = GetSignatureLink(RequestTypeInt, overtimeRequest.OverTimeRequestId.GetValueOrDefault()),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel
                        {
                            RequestId = overtimeRequest.OverTimeRequestId.GetValueOrDefault(),
                            SignatureId = signatureId,
                            RequestType = RequestTypeInt,
                            StepNumber = 1,
                        }

                    };
                    SendFirebaseNotification(overtimeRequest, firebaseNotification);
                }
            }

            return result;
        }

        /// <summary>
        /// Logs an add or edit on a background thread. Request, user and connection values are
        /// copied into locals first, and the new entity is read on the request thread, so the
        /// thread works from values captured while the request was live.
        /// </summary>
        void LogDataSave(long overTimeRequestId, OverTimeRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var newEntity = overTimeRequestRepository.GetByIdForLog(overTimeRequestId);

            // The background thread does not keep the process alive; a null oldEntity marks the
            // entry as an add, otherwise it is a modify.
            Thread thrThread = new Thread(t =>
            {
                var log = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? string.Format("Inserting Overtime request for Employee {0}", newEntity.EmployeeId) : string.Format("Updating Overtime request for Employee {0}", newEntity.EmployeeId),
                    RemarksAr = oldEntity == null ? string.Format("إضافة طلب وقت إضافي للموظف {0}", newEntity.EmployeeId) : string.Format("تعديل طلب وقت إضافي للموظف {0}", newEntity.EmployeeId),
                    AuditType = oldEntity == null ? Audit.Add : Audit.Modify,
                };

                LogAsync(request, userCode, SystemMenus.OverTimeRequest, datetimemodel: null, loggings: new List<LoggingModel>() { log },
                    connectionString: connectionString, loggingConnectionString: loggingConnectionString);
            })
            {
                IsBackground = true
            };
            thrThread.Start();
        }

        /// <summary>
        /// Stores one request and sets its id. The pay period follows the day: a date after the
        /// start day moves to the next month. Example, start day 20: day 20 of month 5 stays in
        /// period 5, and day 25 of month 12 moves to month 1 of the next year.
        /// </summary>
        bool SaveOverTimeRequest(OverTimeRequestModel overTimeRequest, ref string errorMessage)
        {
            try
            {
                using (OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage))
                {
                    int startDayPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
                    DateTime date = overTimeRequest.RequestDate.GetValueOrDefault();
                    overTimeRequest.PYear = (short)date.Year;
                    overTimeRequest.Period = (byte)date.Month;
                    if (date.Day > startDayPeriod)
                    {
                        overTimeRequest.PYear = (short)date.AddMonths(1).Year;
                        overTimeRequest.Period = (byte)date.AddMonths(1).Month;
                    }
                    // When overtime is tied to a vacation and a VacationDate is set, the
                    // configured vacation code is stored; Convert.ToByte throws above 255, which
                    // the catch below turns into the general error.
                    if (Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOvertimeRelatedIsToVacation").ConfigValue))
                    {
                        if (overTimeRequest.VacationDate != null)
                        {
                            byte vacationCode = Convert.ToByte(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFOvertimeRelatedToVacationCode").ConfigValue);
                            overTimeRequest.VacationCode = vacationCode;
                        }
                    }
                    if (overTimeRequest.OverTimeRequestId != null)
                    {
                        overTimeRequestRepository.Edit(overTimeRequest);
                    }
                    else
                    {
                        // Add returns the new id, which the signature and attachment steps use.
                        overTimeRequest.OverTimeRequestId = overTimeRequestRepository.Add(overTimeRequest);
                    }

                    // An OperationResult at or below Failed means nothing was stored, even when no
                    // exception was thrown.
                    if (overTimeRequestRepository.OperationResult <= (int)SaveResults.Failed)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Logged with the full exception text; the caller only sees the localized general
                // error.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Overtime Request Error", false);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        string GetUserName(int userId)
        {
            return new SecurityUserRepository(ConnectionString, CurrentLanguage).GetById(userId).UserName;
        }
   
        /// <summary>
        /// Builds approval signature rows from the employee's track. Steps are numbered from 1
        /// upward, and steps skipped as unresolvable shift later steps down. Rows are written only
        /// for new requests or when WFDeleteSignatureAndAddInRequestModified is on.
        /// lstMailAddresses collects who gets the notice. Any exception deletes the request's
        /// attachment files.
        /// </summary>
        bool SaveRequestSignatures(OverTimeRequestModel overTimeRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                var deleteSignatureAndAddInRequestModified = Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);
                var track = new TrackRepository(ConnectionString, CurrentLanguage).GetById(overTimeRequest.TrackCode);
                var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employeeDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                var companySettingsLst = new List<OverTimeRequestSignatureModel>();
                var skippedStepsCount = 0;

                // An ordered track resolves its first step strictly: a missing, inactive or
                // unresolved delegated user always fails. Only that first approver is mailed;
                // later steps get rows with Turn 2.
                if (track.IsOrdered)
                {
                    // First() throws on a track with no steps; the catch turns that into the
                    // general error.
                    var trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    var employeeInTrack = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);

                    if(employeeInTrack == null || employeeInTrack.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    // A delegation record means someone else acts for this approver on the request
                    // date. A delegate with user id 0 fails; a delegate who exists replaces the
                    // approver in both the mail list and the signature row.
                    var userInTrackDelegatedUser = employeeDelegationRepo.GetDelegatorId(overTimeRequest.RecordAddDate, employeeInTrack.EmployeeCode, RequestType.OverTimeRequest, overTimeRequest.EmployeeId);
                    if(userInTrackDelegatedUser != null && userInTrackDelegatedUser.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    if(userInTrackDelegatedUser != null && userInTrackDelegatedUser.Active == (int)CommonEnum.isActive.NoActive)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(userInTrackDelegatedUser.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    if (employeeInTrack.Active == (int)CommonEnum.isActive.NoActive)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employeeInTrack.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    lstMailAddresses.Add(userInTrackDelegatedUser == null ? employeeInTrack : userInTrackDelegatedUser);

                    if (isAdd | deleteSignatureAndAddInRequestModified)
                    {
                        int userIdAdd = userInTrackDelegatedUser == null ? employeeInTrack.UserId : userInTrackDelegatedUser.UserId;
                        companySettingsLst.Add
                        (
                          new OverTimeRequestSignatureModel
                          {
                              UserId = userIdAdd,
                              StepNumber = trackDetail.StepNumber,
                              Turn = 0,
                              Approved = (byte)ApprovalStatusValues.New,
                              OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                              UserTypeCode = trackDetail.UserTypeId
                          }
                        );

                        // Later steps do not check delegation. An unresolved or inactive user on a
                        // skippable step is skipped and counted; on a non-skippable step it fails
                        // the save.
                        foreach (var trackDtl in track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            var employeeInTrack2 = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId, trackDtl.UserTypeId, trackDtl.UserId);
                            if (employeeInTrack2 == null || employeeInTrack2.UserId == 0)
                            {
                                if (trackDtl.Skippable)
                                {
                                    skippedStepsCount++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDtl.UserTypeName);
                                return false;
                            }

                            if (employeeInTrack2 != null && employeeInTrack2.Active == (int)CommonEnum.isActive.NoActive)
                            {
                                if (trackDtl.Skippable)
                                {
                                    skippedStepsCount++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employeeInTrack2.UserId), trackDtl.UserTypeName);
                                return false;
                            }

                            if (employeeInTrack2 != null)
                            {
                                // When the track ignores duplicate users, someone already holding
                                // an earlier step gets no second row. Example: steps 1 to 4 with
                                // step 2 skipped store steps 3 and 4 as 2 and 3.
                                if (!track.IgnoreDuplicateUser || !companySettingsLst.Any(x => x.UserId == employeeInTrack2.UserId))
                                {
                                    companySettingsLst.Add
                                    (
                                       new OverTimeRequestSignatureModel
                                       {
                                           UserId = employeeInTrack2.UserId,
                                           StepNumber = trackDtl.StepNumber - skippedStepsCount,
                                           Approved = (byte)ApprovalStatusValues.New,
                                           Turn = 2,
                                           OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                                           UserTypeCode = trackDtl.UserTypeId
                                       }
                                    );
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An unordered track resolves every step the same way: all get Turn 0, and
                    // every resolved approver, or their delegate, is mailed. Only a missing user
                    // or a delegate with id 0 is checked here; being inactive is not.
                    foreach (var trackDetail in track.WF_TrackDetail)
                    {
                        var employeeInTrack = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);
                        if (employeeInTrack == null || employeeInTrack.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippedStepsCount++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        var userInTrackDelegatedUser = employeeDelegationRepo.GetDelegatorId(overTimeRequest.RecordAddDate, employeeInTrack.EmployeeCode, RequestType.OverTimeRequest, overTimeRequest.EmployeeId);
                        if (userInTrackDelegatedUser != null && userInTrackDelegatedUser.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippedStepsCount++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        lstMailAddresses.Add(userInTrackDelegatedUser == null ? employeeInTrack : userInTrackDelegatedUser);

                        if (isAdd | deleteSignatureAndAddInRequestModified)
                        {
                            int userIdAdd = userInTrackDelegatedUser == null ? employeeInTrack.UserId : userInTrackDelegatedUser.UserId;
                            companySettingsLst.Add
                            (
                              new OverTimeRequestSignatureModel
                              {
                                  UserId = userIdAdd,
                                  StepNumber = trackDetail.StepNumber - skippedStepsCount,
                                  Approved = (byte)ApprovalStatusValues.New,
                                  Turn = 0,
                                  OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                                  UserTypeCode = trackDetail.UserTypeId
                              }
                            );
                        }
                    }
                }

                // Rows are inserted in one batch; success depends on the signature repository's
                // OperationResult. When no rows were built, as on an edit without the
                // delete-and-add option, the method returns true.
                if (companySettingsLst.Any())
                {
                    OverTimeRequestSignatureRepository overTimeRequestSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    overTimeRequestSignatureRepository.AddRange(companySettingsLst);
                    // userIdz is replaced, not added to, with the distinct user ids WhereIf
                    // selects for the push notice; callers read it after each call.
                    userIdz = companySettingsLst.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                    return overTimeRequestSignatureRepository.OperationResult > 0;
                }

                return true;
            }
            catch (System.Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Request Signatures Error", false);
                DeleteAttachments(overTimeRequest);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Alternative to SaveRequestSignatures for overtime filed for another section. The request
        /// section's manager is required and gets a step-0 row ahead of the employee's own track
        /// steps. Rows are only built for new requests.
        /// </summary>
        bool SaveRequestSignaturesWithSectionApproval(OverTimeRequestModel overTimeRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {

                var section = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionByCode(overTimeRequest.SectionCode, Models.Base.DropDownTextKinds.ArabicName);

                // A section without a manager code fails at once, naming the section code.
                if (section.ManagerCode == null)
                {
                    errorMessage = string.Format(ValidationMessageRes.ManagerCodeNotFoundForSectionNeedApprove, overTimeRequest.SectionCode);
                    return false;

                }
                var EmployeeRepositry = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // The manager is resolved with user type and user id 0; when the result is null,
                // the error below formats a null name.
                var empSectionManager = EmployeeRepositry.GetEmployeeByUserType(section.ManagerCode.GetValueOrDefault(), 0, 0);

                var skippedStepsCount = 0;
                var companySettingsLst = new List<OverTimeRequestSignatureModel>();
                if (empSectionManager == null || empSectionManager.UserId == 0)
                {
                    errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, empSectionManager?.Name);
                    return false;
                }

                var employeeDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                // A delegate for the manager replaces them in the mail list and the step-0 row; a
                // delegate with user id 0 fails.
                var userInTrackDelegatedUser = employeeDelegationRepo.GetDelegatorId(overTimeRequest.RecordAddDate, empSectionManager.EmployeeCode, RequestType.OverTimeRequest, overTimeRequest.EmployeeId);
                if (userInTrackDelegatedUser != null && userInTrackDelegatedUser.UserId == 0)
                {
                    errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, empSectionManager.Name);
                    return false;
                }

                var trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                var track = trackRepository.GetById(overTimeRequest.TrackCode);

                lstMailAddresses.Add(userInTrackDelegatedUser == null ? empSectionManager : userInTrackDelegatedUser);

                if (isAdd)
                {

                    var trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    int userIdAdd = userInTrackDelegatedUser == null ? empSectionManager.UserId : userInTrackDelegatedUser.UserId;
                    companySettingsLst.Add
                    (
                      new OverTimeRequestSignatureModel
                      {
                          UserId = userIdAdd,
                          StepNumber = 0,
                          Approved = (byte)ApprovalStatusValues.New,
                          Turn = skippedStepsCount,
                          OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                          UserTypeCode = trackDetail.UserTypeId
                      }
                    );

                    // Every track step is added with Turn 2 and renumbered past skipped steps.
                    // Unlike the normal builder, there is no activity check, no delegation check
                    // and no duplicate-user check here.
                    foreach (var currentTrack in track.WF_TrackDetail)
                    {

                        var employeeInTrack = EmployeeRepositry.GetEmployeeByUserType(overTimeRequest.EmployeeId, currentTrack.UserTypeId, currentTrack.UserId);
                        if (employeeInTrack == null || employeeInTrack.UserId == 0)
                        {
                            if (currentTrack.Skippable)
                            {
                                skippedStepsCount++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, currentTrack.UserTypeName);
                            return false;
                        }

                        companySettingsLst.Add
                        (
                           new OverTimeRequestSignatureModel
                           {
                               UserId = employeeInTrack.UserId,
                               StepNumber = currentTrack.StepNumber - skippedStepsCount,
                               Approved = (byte)ApprovalStatusValues.New,
                               Turn = 2,
                               OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                               UserTypeCode = currentTrack.UserTypeId
                           }
                        );
                    }

                    if (companySettingsLst.Any())
                    {
                        OverTimeRequestSignatureRepository overTimeRequestSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        overTimeRequestSignatureRepository.AddRange(companySettingsLst);
                        userIdz = companySettingsLst.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                        return overTimeRequestSignatureRepository.OperationResult > 0;
                    }
                }

                return true;
            }
            catch (System.Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Replacement Employee Error", false);
                DeleteAttachments(overTimeRequest);
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Builds the email for a request. The template is chosen by code and the employee's level;
        /// its body and optional message text are filled in with Razor from GetTemplateFields. The
        /// message text is then stripped of HTML, and one name may be appended to the subject.
        /// </summary>
        EmailTemplateModel GetEmailTemplateForRequest(OverTimeRequestModel overTimeRequest,EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {

            var signatureLink = GetSignatureLink((int)RequestType.OverTimeRequest, overTimeRequest.OverTimeRequestId.GetValueOrDefault());

            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(overTimeRequest.EmployeeId);
            var currentEmployee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());

            var emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A missing level becomes 0 through GetValueOrDefault before the template lookup.
            byte? levelCode = employee.LevelCode.GetValueOrDefault();
            var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, levelCode);

            var templateFields = GetTemplateFields(signatureLink, overTimeRequest, lstMailAddresses, employee, currentEmployee);
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(templateFields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }

            // SubjectAppendCode picks what to append: the Arabic or English employee name. Any
            // other code appends only a space, since the value stays empty.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendSubjectItemValue = string.Empty;
                var appendSubjectItemCode = (SubjectAppendItems)emailTemplate.SubjectAppendCode.Value;
                switch (appendSubjectItemCode)
                {
                    case SubjectAppendItems.EmployeeName:
                        appendSubjectItemValue = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEnglish:
                        appendSubjectItemValue = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + appendSubjectItemValue;
            }

            return emailTemplate;
        }

        /// <summary>
        /// Collects the values the email and push templates fill in. The recipient greeting depends
        /// on the mail list count: more than one gives "All" with its Arabic word, exactly one
        /// gives that person's names, and none gives empty text.
        /// </summary>
        OverTimeRequestFields GetTemplateFields(string signatureLink, OverTimeRequestModel overTimeRequest,
               List<EmployeeModel> lstMailAddresses, EmployeeModel employee, EmployeeModel currentEmployee)
        {

            string mailingListWithArabicName;
            string mailingListWithEnglishName;

            if (lstMailAddresses.Count > 1)
            {
                mailingListWithArabicName = "جميعاً";
                mailingListWithEnglishName = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                mailingListWithArabicName = lstMailAddresses[0].Arabic_Name;
                mailingListWithEnglishName = lstMailAddresses[0].English_Name;
            }
            else
            {
                mailingListWithArabicName = string.Empty;
                mailingListWithEnglishName = string.Empty;
            }

            return new OverTimeRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = overTimeRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                TotalMinutes = overTimeRequest.MinutesCount.ToString(),
                TotalHours = overTimeRequest.HoursCount.ToString(),
                SignatoryName = currentEmployee == null ? CurrentUser.Name : currentEmployee.English_Name,
                SignatoryNameAr = currentEmployee == null ? CurrentUser.Arabic_Name : currentEmployee.Arabic_Name,
                ReceiverUserNameAr = mailingListWithArabicName,
                ReceiverUserNameEn = mailingListWithEnglishName,
                SignatureLink = signatureLink
            };
        }

        void SaveRequestFile(OverTimeRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                var workFlowPathAttachment = GetWorkFlowPathAttachment(model.FileName, model.OverTimeRequestId.GetValueOrDefault(), RequestTypeEnum, out var requestFileTemporaryPath);
                AttachmentHelper.SaveRequestFile(workFlowPathAttachment, requestFileTemporaryPath, model.FileName, true, false);
            }
        }
        #endregion

        #region Delete
        [HttpPost]
        public ActionResult Delete(long id)
        {
            // Deletion is allowed only to the creator and only while the request has no approval.
            if (!CheckAuthorization((int)WorkFlowPrivileges.Delete))
                return View(UnAuthorized);


            bool deleted = false;
            string message;
            try
            {
                OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);

                var overTimeRequest = overTimeRequestRepository.GetDetailsById(id);
               
                if (overTimeRequest.HaveAnyApproval == true || overTimeRequest.RecordAddBy != CurrentUser.UserCode)
                    return Json(new { IsSuccess = false, Message = WFCommonRes.MsgCantDeleteRequestHaveAction });

                OverTimeRequestModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = overTimeRequestRepository.GetByIdForLog(id);
                }

                // The delete and the attachment cleanup sit in one transaction, committed only
                // when the repository reports success; files are removed before the commit.
                using (TransactionScope transScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    overTimeRequestRepository.Delete(id);

                    if (overTimeRequestRepository.OperationResult > (int)SaveResults.Failed)
                    {
                        DeleteAttachments(overTimeRequest);
                        deleted = true;
                    }

                    if (deleted)
                    {
                        transScope.Complete();
                    }
                }

                message = deleted ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;

                // The delete is logged only after it succeeded, using the record read before
                // deletion.
                if (deleted && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception ex)
            {
                deleted = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Overtime Request Error", false);
            }

            // The workflow hub is signalled only after a successful delete, outside the try.
            if (deleted)
                StartWorkFlowHub(OverTimeRequestController.RequestTypeEnum);

            return Json(new { IsSuccess = deleted, Message = message });
        }


        /// <summary>
        /// Logs a deletion in the background. When the deleted request was a cancel request, it
        /// also logs its original request going from Closed true to Closed false, the reverse of
        /// what LogDataCancel records.
        /// </summary>
        void LogDataDelete(OverTimeRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread thrThread = new Thread(t =>
            {
                var remarks = string.Format("Removing Overtime request for Employee {0}", oldEntity.EmployeeId);
                var remarksAr = string.Format("حذف طلب وقت إضافي للموظف {0}", oldEntity.EmployeeId);
                var logs = new List<LoggingModel>();
                logs.Add(
                    new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = Audit.Delete
                    }
                );

                if (oldEntity.CancelRequestNumber.HasValue)
                {
                    logs.Add(
                    new LoggingModel()
                    {
                        OldEntity = new OverTimeRequestModel
                        {
                            OverTimeRequestId = oldEntity.CancelRequestNumber,
                            Closed= true
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = Audit.Modify,
                        NewEntity = new OverTimeRequestModel
                        {
                            OverTimeRequestId = oldEntity.CancelRequestNumber,
                            Closed=false
                        }
                    }
                );
                }

                LogAsync(request, userCode, SystemMenus.OverTimeRequest, datetimemodel: null, loggings: logs,
                    connectionString: connectionString, loggingConnectionString: loggingConnectionString);
            })
            {
                IsBackground = true
            };
            thrThread.Start();
        }
        #endregion

        #region Cancel
        /// <summary>
        /// Cancelling does not change the original row directly. It copies the original into a new
        /// request with MainType CancelConfirm, CancelRequestNumber set to the original id, pending
        /// approvals and no file. That copy then goes through the normal approval track.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.Cancel))
                return View(UnAuthorized);

            bool isSuccess;
            string message = string.Empty;
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            List<int> userIdz = new List<int>();
            try
            {
                OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                var overTimeRequest = overTimeRequestRepository.GetById(id);
                // Clearing the id makes CancelOverTime insert the copy, and it returns the new id.
                overTimeRequest.OverTimeRequestId = null;
                overTimeRequest.MainType = (byte)RequestMainType.CancelConfirm;
                overTimeRequest.Closed = false;
                overTimeRequest.CancelRequestNumber = id;
                overTimeRequest.RecordAddDate = currentDateTime;
                overTimeRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime, 0);
                overTimeRequest.RecordAddBy = CurrentUser.UserCode;
                overTimeRequest.DepartmentApproval = (byte)RequestStatus.Pending;
                overTimeRequest.HRApproval = (byte)RequestStatus.Pending;
                overTimeRequest.FileName = null; // delete select file for copy edit
                var LstMisMailingList = new List<EmployeeModel>();
                using (TransactionScope transScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    overTimeRequest.OverTimeRequestId = overTimeRequestRepository.CancelOverTime(overTimeRequest);

                    if (overTimeRequestRepository.OperationResult > (int)SaveResults.Failed)
                    {
                        // isAdd is true so signature rows are always written for the cancel copy,
                        // and the approver list fills LstMisMailingList for the email below.
                        isSuccess = SaveRequestSignatures(overTimeRequest, true, ref message, ref LstMisMailingList, ref userIdz);
                    }
                    else
                    {
                        isSuccess = false;
                        message = OverTimeRequestRes.CancelOverTimeFailed;
                    }

                    if (isSuccess)
                    {
                        transScope.Complete();
                    }
                }
                if (isSuccess)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    // Email and push notices go out after the commit; the email uses the
                    // RequestCancelled template and the push uses the Cancel template.
                    var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);

                    var emailTemplate = GetEmailTemplateForRequest(overTimeRequest, EmailTemplateCodes.RequestCancelled, LstMisMailingList);

                    SendRequestNotification(requestType, RequestTypeEnum,overTimeRequest.TrackCode,
                        LstMisMailingList,null, null, emailTemplate, overTimeRequest.OverTimeRequestId.GetValueOrDefault());

                    if (requestType.IsMobile)
                    {
                        var masterRequestsSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);

                        var signatureId = masterRequestsSignatureRepository.GetSignatureIdForNotificationFirstSign((int)overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                        var firebaseNotification = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = userIdz,
                            RequestType = (int)RequestType.OverTimeRequest,
                            TrackCode = overTimeRequest.TrackCode,
                            MailingList = LstMisMailingList,
                            NotificationTemplateCode = (int)NotificationTemplateCode.Cancel,
                            SignatureLink = GetSignatureLink(RequestTypeInt, overTimeRequest.OverTimeRequestId.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = (int)RequestType.OverTimeRequest,
                                StepNumber = 1,
                            }

                        };
                        SendFirebaseNotification(overTimeRequest, firebaseNotification);
                    }

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The audit gets both ids: the original request and the new cancel
                        // request.
                        LogDataCancel(id, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Overtime Request Error", false);
            }

            if (isSuccess)
                StartWorkFlowHub(OverTimeRequestController.RequestTypeEnum);

            return Json(new { IsSuccess = isSuccess, Message = message });
        }

        /// <summary>
        /// Logs a cancel in the background. The original request is recorded going from Closed
        /// false to Closed true, and the new cancel copy is recorded as an add. The copy is read
        /// inside the thread with the captured connection string.
        /// </summary>
        void LogDataCancel(long overtimeRequestId, long overtimeRequestIdCancelled)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread thrThread = new Thread(t =>
            {
                OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(connectionString, CurrentLanguage);
                var oldEntity = overTimeRequestRepository.GetByIdForLog(overtimeRequestIdCancelled);

                var remarks = string.Format("Cancelling Overtime request for Employee {0}", oldEntity.EmployeeId);
                var remarksAr = string.Format("إلغاء طلب وقت إضافي للموظف {0}", oldEntity.EmployeeId);
                var logs = new List<LoggingModel>()
                {
                    new LoggingModel()
                    {

                        OldEntity = new OverTimeRequestModel
                        {
                            OverTimeRequestId = overtimeRequestId,
                            Closed = false
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = Audit.Modify,// عدل على الطلب ليصبح الغاء مغلق لا يمكن تعديله  
                        NewEntity = new OverTimeRequestModel
                        {
                            OverTimeRequestId = overtimeRequestId,
                            Closed =true
                        }
                    },
                    new LoggingModel()
                    {
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = Audit.Add,
                        NewEntity = oldEntity
                    }
                };

                LogAsync(request, userCode, SystemMenus.OverTimeRequest, datetimemodel: null, loggings: logs,
                    connectionString: connectionString, loggingConnectionString: loggingConnectionString);
            })
            {
                IsBackground = true
            };
            thrThread.Start();
        }
        #endregion

        /// <summary>
        /// Feeds the form when an employee is picked: section, cost center, track and hourly rate.
        /// </summary>
        public JsonResult GetEmployeeInfo(int employeeCode)
        {
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            string sectionCode = employeeRepository.GetEmployeeSectionCode(employeeCode);
            string costCenter = employeeRepository.GetEmployeeCostCenter(employeeCode);
            EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            EmployeeTrackModel employeeTrackModel = employeeTrackRepository.GetEmployeeTrack(employeeCode, (int)RequestType.OverTimeRequest);

            int monthelyWorkingDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            double employeeBasicSalary = employeeRepository.GetEmployeeBasicSalary(employeeCode);
            double salaryForHour = employeeBasicSalary / monthelyWorkingDays / dailyWorkingHours;
            // The hourly rate is shown only when the user has full rights over this employee and
            // WFCanShowCost is on; otherwise 0 is returned and CanShowCost is false.
            var canShowCost = CurrentUser.UserEmployeesFullOption.Contains(employeeCode) && Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCanShowCost").ConfigValue);
            return Json(new
            {
                sectionCode
                ,
                TrackCode = employeeTrackModel.TrackId
                ,
                TrackName = employeeTrackModel.TrackName
                ,
                SalaryForHour = canShowCost ? salaryForHour : 0
                ,
                IsOverloadBudget = employeeTrackModel.IsOverloadBudget
                ,
                CostCenter =costCenter,
                CanShowCost = canShowCost
            }, JsonRequestBehavior.AllowGet);

        }

        public JsonResult GetEmployeeTrackOverTimeHoursCount(int employeeId)
        {
            var track = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            // The employee's normal track is tried first; when it has no track id, the
            // overload-budget track from OtherEmployeeTrackRepository is used instead.
            EmployeeTrackModel employeeTrackModel = employeeTrackRepository.GetEmployeeTrack(employeeId, (int)RequestType.OverTimeRequest, true);
            if (employeeTrackModel.TrackId == null)
            {
                employeeTrackModel = track.GetEmployeeTrackOverLoadBudget(employeeId, (int)RequestType.OverTimeRequest);
            }
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            string sectionCode = employeeRepository.GetEmployeeSectionCode(employeeId);
            int monthelyWorkingDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            double employeeBasicSalary = employeeRepository.GetEmployeeBasicSalary(employeeId);
            // Same hourly-rate formula as elsewhere (basic / monthly days / daily hours); it is
            // returned as computed, with no visibility check.
            double salaryForHour = employeeBasicSalary / monthelyWorkingDays / dailyWorkingHours;
            return Json(new
            {
                TrackCode = employeeTrackModel.TrackId
                ,
                TrackName = employeeTrackModel.TrackName
                ,
                IsOverloadBudget = employeeTrackModel.IsOverloadBudget
                ,
                SalaryForHour = salaryForHour
                ,
                SectionCode = sectionCode
            }, JsonRequestBehavior.AllowGet);

        }

        #region Reports

        /// <summary>
        /// The report view gets its SQL filter through ViewBag, built from the same search model it
        /// is given.
        /// </summary>
        public ActionResult OverTimeRequestReport(RequestSearch searchModel)
        {
            StringBuilder filter = GetOverTimeRequestFilter(searchModel);
            ViewBag.Filter = filter;

            return IsAjaxRequest() ? (ActionResult)PartialView("OverTimeRequestReport", searchModel) : View("OverTimeRequestReport", searchModel);
        }

        /// <summary>
        /// Builds SQL WHERE text for the report. Rows are limited to employees tied to the current
        /// user, either directly or through SecurityUserEmployee. Each filled search field adds one
        /// AND clause, and dates are written as MM/dd/yyyy literals.
        /// </summary>
        public StringBuilder GetOverTimeRequestFilter(RequestSearch searchModel)
        {
            StringBuilder filter = new StringBuilder();
            filter.AppendLine("where 1=1");
            // Both halves share one bracketed OR, so the user scope stays a single condition ANDed
            // with the filters that follow.
            filter.AppendLine("and([WF_OverTimeRequest].EmployeeId in (select EmployeeCode from SecurityUser where SecurityUserCode ={0})".FormatWith(CurrentUser.UserCode) +
                       "or [WF_OverTimeRequest].EmployeeId in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {0}))".FormatWith(CurrentUser.UserCode));
            if (searchModel.SrchEmployeeId != null)
            {
                filter.AppendLine("And  [WF_OverTimeRequest].EmployeeId = {0}".FormatWith(searchModel.SrchEmployeeId));
            }
            if (searchModel.SrchMainType != null)
            {
                filter.AppendLine("And MainType = {0}".FormatWith(searchModel.SrchMainType));
            }
            if (searchModel.SrchFromDate != null)
            {
                filter.AppendLine("AND [WF_OverTimeRequest].RecordAddDate >= '" + searchModel.SrchFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchToDate != null)
            {
                // The record-date end bound is exclusive of the next day, so the whole end day is
                // included. Example: a To date of day 10 gives RecordAddDate earlier than day 11.
                filter.AppendLine("AND [WF_OverTimeRequest].RecordAddDate < '" + searchModel.SrchToDate.GetValueOrDefault().AddDays(1).ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchRequestFromDate != null)
            {
                filter.AppendLine("AND [WF_OverTimeRequest].RequestDate >= '" + searchModel.SrchRequestFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchRequestToDate != null)
            {
                filter.AppendLine("AND [WF_OverTimeRequest].RequestDate <= '" + searchModel.SrchRequestToDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (!string.IsNullOrEmpty(searchModel.SrchSection))
            {
                // Single quotes in the section code are doubled so the value stays inside its SQL
                // string literal.
                filter.AppendLine("AND Employees.SectionCode = '" + searchModel.SrchSection.Replace("'", "''") + "'");
            }
            // The three department-approval checkboxes map to the values 0, 1 and 2, with one
            // clause for each combination; with no box ticked, no approval clause is added.
            if (searchModel.DeptPending && !searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine("And DepartmentApproval = 0 ");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine("And DepartmentApproval = 1 ");
            }
            if (!searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine("And DepartmentApproval = 2 ");
            }
            if (searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine("And (DepartmentApproval = 0 or DepartmentApproval = 1)");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine("And(DepartmentApproval = 1 or DepartmentApproval = 2) ");
            }
            if (searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 2) ");
            }
            if (searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 1 or DepartmentApproval = 2) ");
            }

            if (searchModel.SrcGeneralTypeCode != null)
            {
                filter.AppendLine("AND GeneralTypes.GeneralTypeCode = {0}".FormatWith(searchModel.SrcGeneralTypeCode));
            }
            // When WFMethodOFCalculateOvertime equals 59, a row joined to final signatures is kept
            // only if it has none or is joined to the latest one, so each request appears once.
            if (Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFMethodOFCalculateOvertime").ConfigValue) == 59)
            {

                filter.AppendLine("and  (OverTimeRequestFinalSignatureId is null or " +
                                  "OverTimeRequestFinalSignatureId=(SELECT max(OverTimeRequestFinalSignatureId) " +
                                    " FROM WF_OverTimeRequestFinalSignature where WF_OverTimeRequest.OverTimeRequestId = WF_OverTimeRequestFinalSignature.OverTimeRequestId))");
            }

            return filter;
        }

        #endregion

        /// <summary>
        /// Stores the uploaded file under the workflow module folder, named from the request type
        /// padded to 3 digits and the id padded to 7. Example: type 5 and id 42 give "005" and
        /// "0000042". With no file name it returns true.
        /// </summary>
        bool SaveAttachment(OverTimeRequestModel model, bool copyFile)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                // The temporary upload path comes back through the out variable and is passed on
                // with the final path.
                var workFlowPathAttachment = GetWorkFlowPathAttachment(model.FileName, model.OverTimeRequestId.GetValueOrDefault(), RequestTypeEnum, out var requestFileTemporaryPath);
                return SaveRequestFile(CommonHelper.WorkFlowModuel, ((int)RequestType.OverTimeRequest).ToString("000"),
                                       model.OverTimeRequestId.GetValueOrDefault().ToString("0000000"),
                                       model.FileName, requestFileTemporaryPath, workFlowPathAttachment, copyFile, allowMultipleAttachmentTypes: true);
            }

            return string.IsNullOrEmpty(model.FileName);
        }

        /// <summary>
        /// Removes the request's file folder, using the same padded-folder scheme as
        /// SaveAttachment; with no file name nothing happens.
        /// </summary>
        void DeleteAttachments(OverTimeRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                DeleteRequestFile(CommonHelper.WorkFlowModuel, ((int)RequestType.OverTimeRequest).ToString("000"),
                                       model.OverTimeRequestId.GetValueOrDefault().ToString("0000000"));
            }
        }

        #region FirebaseNotification
        /// <summary>
        /// Sends a push notice in the background. Connection, language and the current user are
        /// copied into the model first, so the template can be built on the thread without request
        /// state. Failures are only written to the log with the captured thread data.
        /// </summary>
        void SendFirebaseNotification(OverTimeRequestModel overTimeRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            var dataThread = GetSendEmailDataThread();

            Thread thrThread = new Thread(t =>
            {
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(overTimeRequest, firebaseNotification);
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (System.Exception ex)
                {
                    BLL.Base.LogInterface.WriteLogThread(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                IsBackground = true
            };
            thrThread.Start();
        }

        MobileNotificationTemplateModel GetNotificationFieldForRequest(OverTimeRequestModel overTimeRequest, FirebaseNotificationCommenModel firebaseNotification)
        {

            // Uses the connection and language stored on the notification model, because this runs
            // on the background thread.
            var employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(overTimeRequest.EmployeeId);

            var notificationTemplate = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage)
                .GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            var employeeCurrentLogin = employeeRepository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());
            // When the current user has no employee record, the signer name is looked up by user
            // code instead.
            if(employeeCurrentLogin == null)
            {
                employeeCurrentLogin = employeeRepository.GetEmployeeNameByUserCode(firebaseNotification.CurrentUserCode);
            }

            var templateFields = GetTemplateFields(firebaseNotification.SignatureLink, overTimeRequest, firebaseNotification.MailingList, employee, employeeCurrentLogin);
            // Both the English and Arabic bodies are filled from the same template fields.
            notificationTemplate.Body = notificationTemplate.Body.RazorParse(templateFields);
            notificationTemplate.Arabic_Body = notificationTemplate.Arabic_Body.RazorParse(templateFields);

            return notificationTemplate;
        }

        #endregion

        #region Upload Files Actions

        public ActionResult OverTimeRequestTemplateUpload()
        {
            return PartialView();
        }

        /// <summary>
        ///  Download File For Upload Wage Agreements
        /// </summary>
        /// <returns></returns>
        public ActionResult DownloadFile(int year, int month)
        {

            // Builds the upload template for a pay period. When today's day is before the start
            // day, the period began in the previous month. Example: start day 21, month 5, today
            // day 10 gives a period from day 21 of month 4 to day 20 of month 5.
            int startDayPeriod = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            DateTime closingDate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), startDayPeriod);
            if (startDayPeriod > Convert.ToInt32(DateTime.Now.Day))
                closingDate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), startDayPeriod).AddMonths(-1);

            // Days in the period, inclusive: last day minus first day, plus 1. In the example
            // above, 29 + 1 = 30 date columns.
            double count = (closingDate.AddMonths(1).AddDays(-1) - closingDate).TotalDays + 1;

            using (var excelPackage = new ExcelPackage())
            {
                // Add sheet
                var sheet = excelPackage.Workbook.Worksheets.Add("Sheet1");

                // The first column holds employee codes and row 1 holds one dd/MM/yyyy date per
                // column; ValidateUploadFile reads the sheet in this same layout.
                sheet.Cells[1, 1].Value = "EmployeeCode";
                for (int i = 1; i <= count; i++)
                {
                    sheet.Cells[1, i + 1].Value = closingDate.AddDays(i - 1).ToString("dd/MM/yyyy");
                }

                using (var memoryStream = new MemoryStream())
                {
                    // The package is saved to memory and sent as an .xlsx download with a fixed
                    // file name.
                    excelPackage.SaveAs(memoryStream);
                    byte[] excelBytes = memoryStream.ToArray();
                    return File(excelBytes,
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                        "OverTimeRequestTemplate.xlsx");
                }
            }
        }

        /// <summary>
        /// Imports overtime from the uploaded sheet. Every row is validated first, and any error
        /// stops the import with nothing saved; the errors are shown through
        /// OverTimeRequestExcelErrorMsg_Read. If validation passes, each request is saved in its
        /// own transaction, so failures are recorded per row while other rows still commit.
        /// </summary>
        [HttpPost]
        public ActionResult UploadFile(string fileName)
        {

            var overTimeRequestParameter = GetOverTimeRequestParameter();

            string message = string.Empty;
            var newEntities = new List<long>();

            try
            {
                // Only .xlsx names are accepted, and the file must resolve inside the user's temp
                // folder; any other input falls through to the general error.
                if (!string.IsNullOrEmpty(fileName) && Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    var uploadFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    var path = Path.Combine(uploadFolder, fileName);
                    if (!IsPathInFolder(path, uploadFolder))
                    {
                        return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
                    }

                    using (var excelPackage = new ExcelPackage(new MemoryStream(System.IO.File.ReadAllBytes(path))))
                    {
                        var worksheet = excelPackage.Workbook.Worksheets[0];

                        // All basic salaries are loaded once and matched per employee, instead of
                        // one query per row.
                        var employeeBasicSalaryLst = GetEmployeeBasicSalary();
                        var outputMessage = string.Empty;
                        var lstOverTimeRequest = ValidateUploadFile(worksheet, employeeBasicSalaryLst);
                        // A non-empty error list means validation failed, so the call ends before
                        // anything is saved.
                        if (OverTimeRequestExcelErrorLst.Count > 0)
                        {
                            return Json(new { IsSuccess = false, Message = outputMessage });
                        }
                        var haveError = false;
                        var i = 0;
                        foreach (var overTimeRequest in lstOverTimeRequest)
                        {
                            i += 1;
                            Session["ValueProgressBar"] = i;
                            // An employee without a salary row gives null here; SaveUploadRequest
                            // then fails inside its try and reports the general error for that
                            // row.
                            var employeeBasicSalary = employeeBasicSalaryLst.Where(x => x.EmployeeCode == overTimeRequest.EmployeeId).FirstOrDefault();
                            if (!SaveUploadRequest(overTimeRequest.EmployeeId, true, overTimeRequest, ref newEntities,
                                                ref message, overTimeRequestParameter, employeeBasicSalary))
                            {
                                haveError = true;
                                OverTimeRequestEmployeeErrorModel overTimeRequestEmployeeErrorModel = new OverTimeRequestEmployeeErrorModel();
                                overTimeRequestEmployeeErrorModel.EmployeeId = overTimeRequest.EmployeeId.ToString();
                                overTimeRequestEmployeeErrorModel.RequestDate = overTimeRequest.RequestDate.GetValueOrDefault();
                                overTimeRequestEmployeeErrorModel.MinutesCount = overTimeRequest.MinutesCount;
                                overTimeRequestEmployeeErrorModel.ErrorMsg = message;
                                // Save failures go into the same TempData error list as validation
                                // errors, keyed by employee and date.
                                AddUploadErrorsForEmp(overTimeRequestEmployeeErrorModel);
                            }


                        }


                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogDataSaveUpload(newEntities);
                        }
                        StartWorkFlowHub(OverTimeRequestController.RequestTypeEnum);

                        // The workflow hub is signalled even when some rows failed; IsSuccess is
                        // false if any row failed.
                        return Json(new { IsSuccess = !haveError, Message = haveError ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : ValidationMessageRes.SaveSuccess });
                    }
                }

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Over Time Request  Upload File Error", false);
            }

            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        private static bool IsPathInFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Logs each uploaded request as an add on one background thread. The acting user is the
        /// user linked to the request's employee (0 when none), and the time is the request's
        /// RecordAddDate.
        /// </summary>
        void LogDataSaveUpload(List<long> overtimeRequestIdz)
        {
            var request = HttpContext.Request;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var currentLanguage = CurrentLanguage;
            Thread thrThread = new Thread(t =>
            {
                var overTimeRequestRepository = new OverTimeRequestRepository(connectionString, currentLanguage);

                var securityUserRepository = new SecurityUserRepository(connectionString, currentLanguage);

                foreach (var ovetimeRequestId in overtimeRequestIdz)
                {
                    var newEntity = overTimeRequestRepository.GetByIdForLog(ovetimeRequestId);
                    var userCode = securityUserRepository.GetUserCodeByEmployeeCode(newEntity.EmployeeId);
                    var log = new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = string.Format("Inserting Overtime request for Employee {0}", newEntity.EmployeeId),
                        RemarksAr = string.Format("إضافة طلب وقت إضافي للموظف {0}", newEntity.EmployeeId),
                        AuditType = Audit.Add,
                    };

                    LogAsync(request, userCode.GetValueOrDefault(), SystemMenus.OverTimeRequest, datetimemodel: newEntity.RecordAddDate, loggings: new List<LoggingModel>() { log },
                        connectionString: connectionString, loggingConnectionString: loggingConnectionString);
                }
            })
            {
                IsBackground = true
            };
            thrThread.Start();
        }

        /// <summary>
        /// Saves one validated Excel request in its own transaction: cost, the request row, then
        /// track signatures. Unlike SaveRequest it sends no email, stores no attachment and sends
        /// no push notice. employeeCode is used only in error text.
        /// </summary>
        bool SaveUploadRequest(int employeeCode, bool isAdd, OverTimeRequestModel overTimeRequest,
        ref List<long> newEntities, ref string message, OverTimeRequestParameter overTimeParameter, EmployeeBasicSalaryDto employeeBasicSalary)
        {
            var lstMisMailingListEmployees = new List<EmployeeSendEmailModel>();
            var result = false;
            var userIdz = new List<int>();

            using (TransactionScope transScope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    var lstMisMailingList = new List<EmployeeModel>();

                    // Uses the prefetched salary row; a null row throws here and is caught as the
                    // general error.
                    double salary = employeeBasicSalary.Amount / overTimeParameter.MonthelyWorkingDays / overTimeParameter.DailyWorkingHours;
                    overTimeRequest.Cost = Math.Round((overTimeRequest.HoursCountAfterFactor * salary), 2);

                    overTimeRequest.RequesStatus = (byte)RequestStatus.Pending;

                    result = SaveOverTimeRequest(overTimeRequest, ref message);

                    if (!result)
                    {
                        message = message + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCode.ToString() + ")";
                        return false;
                    }

                    if (result)
                    {
                        // Excel rows never take the section-approval path; they always use the
                        // normal track signatures.
                        result = SaveRequestSignatures(overTimeRequest, isAdd, ref message, ref lstMisMailingList, ref userIdz);
                    }

                    if (!result)
                    {
                        message = message + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCode.ToString() + ")";
                        return false;
                    }

                    if (AppSettings.AuditingDataEnabled)
                    {
                        newEntities.Add(overTimeRequest.OverTimeRequestId.GetValueOrDefault());
                    }

                    if (result)
                    {
                        transScope.Complete();
                    }

                    message = result ? ValidationMessageRes.SaveSuccessWithSendingEmail : message;
                }
                catch (System.Exception)
                {
                    message = ValidationMessageRes.GeneralError;
                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Turns the sheet into requests and records errors, with progress in Session: phase "1"
        /// counts rows, then phase "2" is reset for saving. Any error at all makes it return an
        /// empty list.
        /// </summary>
        public List<OverTimeRequestModel> ValidateUploadFile(ExcelWorksheet worksheet, List<EmployeeBasicSalaryDto> employeeBasicSalaryLst)
        {
            List<string> msgLst = new List<string>();
            // Clear acts on the dictionary held in TempData when one is stored, so errors from an
            // earlier upload do not carry over.
            OverTimeRequestExcelErrorLst.Clear();
            List<OverTimeRequestModel> lstOverTimeRequest = new List<OverTimeRequestModel>();
            var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmpDataLst();
            int totalData = worksheet.Dimension.End.Row - 1;
            Session["MaxProgressBar"] = totalData;
            Session["StatusLabel"] = "1";

            DateTime datetimenow = GetClientDateTime(DateTime.UtcNow);

            for (int row = 2; row <= worksheet.Dimension.End.Row; row++)
            {
                Session["ValueProgressBar"] = row - 1;
                // Rows with a blank, non-numeric or non-positive employee code are skipped with no
                // error.
                if (!string.IsNullOrEmpty(worksheet.Cells[row, 1].Text))
                {
                    int employeeCode;
                    try
                    {
                        employeeCode = Convert.ToInt32(worksheet.Cells[row, 1].Text);
                        if (employeeCode <= 0)
                        {
                            continue;
                        }

                    }
                    catch (System.Exception)
                    {
                        continue;

                    }

                    // Employees outside the user's scope get one error for the row, keyed with the
                    // default date. AddUploadErrorsForEmp throws on a duplicate key, and the
                    // exception reaches UploadFile's catch.
                    if (!(CurrentUser.UserEmployees.Contains(employeeCode)))
                    {
                        msgLst.Add(string.Format(OverTimeRequestRes.MsgEmployeeNumberIsInvalidYouAreNotAuthorized, employeeCode));
                        OverTimeRequestEmployeeErrorModel overTimeRequestEmployeeErrorModel = new OverTimeRequestEmployeeErrorModel();
                        overTimeRequestEmployeeErrorModel.EmployeeId = worksheet.Cells[row, 1].Text;
                        overTimeRequestEmployeeErrorModel.ErrorMsg = string.Join("<br/>", msgLst);
                        AddUploadErrorsForEmp(overTimeRequestEmployeeErrorModel);
                        msgLst.Clear();
                    }
                    else
                    {
                        var employeeBasicSalary = employeeBasicSalaryLst.Where(x => x.EmployeeCode == employeeCode).FirstOrDefault();
                        // Reads columns 2 through the last used column; each filled cell is a
                        // minute count for the date in that column's header.
                        for (int col = 1; col < worksheet.Dimension.Columns; col++)
                        {
                            var overTimeRequestEmployeeErrorModel = new OverTimeRequestEmployeeErrorModel();
                            if (!string.IsNullOrWhiteSpace(worksheet.Cells[row, col + 1].Text))
                            {
                                // A non-numeric cell makes Convert.ToInt32 throw; that is not
                                // caught here, so UploadFile returns the general error.
                                int minutesCount = Convert.ToInt32(worksheet.Cells[row, col + 1].Text == null ? "0" : worksheet.Cells[row, col + 1].Text);
                                if (minutesCount <= 0)
                                {
                                    msgLst.Add(string.Format(OverTimeRequestRes.MsgEmployeeCodeThenumberMinutesMustBeGreaterThan, minutesCount));
                                }
                                string date = worksheet.Cells[1, col + 1].Value?.ToString();
                                if (string.IsNullOrEmpty(date))
                                {
                                    msgLst.Add(OverTimeRequestRes.MsgRequestDateRequired);
                                }
                                // A missing header date gives DateTime's minimum value, because
                                // Convert.ToDateTime returns it for a null string; the error for
                                // it is already in msgLst.
                                DateTime RequestDateTo = Convert.ToDateTime(date);
                                var employee = lstEmployees.Where(x => x.EmployeeCode == employeeCode).FirstOrDefault();
                                OverTimeRequestTemplateExcelDataUpload overTimeRequestTemplateExcelDataUpload = new OverTimeRequestTemplateExcelDataUpload()
                                {
                                    EmployeeId = employeeCode,
                                    RequestDate = Convert.ToDateTime(date),
                                    RequestDateTo = RequestDateTo,
                                    MinutesCount = minutesCount,
                                    ClientDateTime = datetimenow,
                                    SectionCode = employee.SectionCode,
                                    CostCenter = employee.CostCenter
                                };

                                OverTimeRequestModel overTimeRequest = PrepareOverTimeRequestObject(overTimeRequestTemplateExcelDataUpload);

                                // Errors for one cell collect in msgLst and become one entry
                                // joined with <br/>; msgLst is cleared so the next cell starts
                                // empty.
                                ValidateOverTimeRequests(overTimeRequest, ref msgLst, employeeBasicSalary);


                                if (msgLst.Count > 0)
                                {
                                    overTimeRequestEmployeeErrorModel.EmployeeId = worksheet.Cells[row, 1].Text;
                                    overTimeRequestEmployeeErrorModel.RequestDate = Convert.ToDateTime(date);
                                    overTimeRequestEmployeeErrorModel.MinutesCount = minutesCount;
                                    overTimeRequestEmployeeErrorModel.ErrorMsg = string.Join("<br/>", msgLst);
                                    AddUploadErrorsForEmp(overTimeRequestEmployeeErrorModel);
                                    msgLst.Clear();
                                }
                                else if (msgLst.Count == 0)
                                {
                                    lstOverTimeRequest.Add(overTimeRequest);
                                }
                            }

                        }


                    }
                }
            }

            if (OverTimeRequestExcelErrorLst.Count > 0)
            {
                return new List<OverTimeRequestModel>();
            }

            Session["MaxProgressBar"] = lstOverTimeRequest.Count;
            Session["ValueProgressBar"] = 0;
            Session["StatusLabel"] = "2";

            return lstOverTimeRequest;
        }

        /// <summary>
        /// Derives the computed values and checks the hour limits. Minutes are TimeTo minus
        /// TimeFrom, floored at 0, and IsNextDay adds 1440. Example: 16:00 to 18:30 gives 150
        /// minutes, 2.5 hours, and with factor 1.5, 3.75 hours. It always returns true, so callers
        /// must read errorsList.
        /// </summary>
        bool ValidateOverTimeRequestFront(OverTimeRequestModel overTimeRequest, ref List<string> errorsList, EmployeeBasicSalaryDto employeeBasicSalary)
        {
            int startDayPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);

            double employeeBasicSalaryAmount = employeeBasicSalary.Amount;
            int monthelyWorkingDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            double salary = employeeBasicSalaryAmount / monthelyWorkingDays / dailyWorkingHours;
            double minutesCount = overTimeRequest.TimeTo.TotalMinutes - overTimeRequest.TimeFrom.TotalMinutes;
            if (minutesCount < 0)
                minutesCount = 0;
            if (overTimeRequest.IsNextDay)
            {
                TimeSpan time24Hours = new TimeSpan(24, 0, 0);
                minutesCount = minutesCount + time24Hours.TotalMinutes;
            }
            overTimeRequest.MinutesCount = minutesCount;
            overTimeRequest.HoursCount = Math.Round(minutesCount / 60, 2);
            overTimeRequest.HoursCountAfterFactor = Math.Round((overTimeRequest.HoursCount * overTimeRequest.Factor).Value, 2);
            overTimeRequest.MinutesCountAfterFactor = Math.Round((minutesCount * overTimeRequest.Factor).Value, 2);
            overTimeRequest.Cost = Math.Round((overTimeRequest.HoursCountAfterFactor * salary), 2);

            OverTimeRequestParameter overTimeParameter = GetOverTimeRequestParameter();

            // Limits are checked in order, and only the first one broken is reported. Effect code
            // 1 needs at least the shift-hour count; code 2 needs strictly more than it.
            if (overTimeRequest.HoursCount > overTimeParameter.WFMaxOverTimeHoursCount)
            {
                errorsList.Add(string.Format(OverTimeRequestRes.OverTimeRequired, overTimeParameter.WFMaxOverTimeHoursCount));
            }
            else if (overTimeRequest.HoursCount < overTimeParameter.WFMinOverTimeHoursCount)
            {
                errorsList.Add(string.Format(OverTimeRequestRes.MinHourOverTimeRequired, overTimeParameter.WFMinOverTimeHoursCount));
            }
            else if (overTimeRequest.OvertimeEffectCode == 1 && overTimeRequest.HoursCount < overTimeParameter.WFOverTimeNumberShiftHours)
            {
                errorsList.Add(string.Format(OverTimeRequestRes.OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours, overTimeParameter.WFOverTimeNumberShiftHours));
            }
            else if (overTimeRequest.OvertimeEffectCode == 2 &&
                overTimeRequest.HoursCount <= overTimeParameter.WFOverTimeNumberShiftHours)
            {
                errorsList.Add(string.Format(OverTimeRequestRes.OvertimeHoursShouldBeMoreThanOverTimeShiftHours, overTimeParameter.WFOverTimeNumberShiftHours));
            }


            // A request with no track gets one here. With WFChangeOvertimeTrack on, an
            // overload-budget track is used when the normal lookup gives none, the track allows
            // overload, and hours exceed WFOverTimeHoursCountForChangeTrack.
            if (overTimeRequest.TrackCode == 0)
            {
                if (overTimeParameter.WFChangeOvertimeTrack )
                {
                    EmployeeTrackRepository track = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    OtherEmployeeTrackRepository OtherTrack = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    var tracks = track.GetEmployeeTrack(overTimeRequest.EmployeeId, (int)RequestType.OverTimeRequest);
                    var IsOverloadBudget = tracks.IsOverloadBudget; 

                    overTimeRequest.TrackCode = tracks.TrackId.GetValueOrDefault();
                    if (IsOverloadBudget && overTimeRequest.HoursCount > overTimeParameter.WFOverTimeHoursCountForChangeTrack && overTimeRequest.TrackCode == 0)
                    {
                        var tracksOverload = OtherTrack.GetEmployeeTrackOverLoadBudget(overTimeRequest.EmployeeId, (int)RequestType.OverTimeRequest);
                        overTimeRequest.TrackCode = tracksOverload.EmployeeTrackId.GetValueOrDefault();
                    }
                    
                }
                else
                {
                    EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    var trackId = employeeTrackRepository.GetEmployeeTrack(overTimeRequest.EmployeeId, (int)RequestType.OverTimeRequest).TrackId;
                    overTimeRequest.TrackCode = trackId.GetValueOrDefault();
                }

                // Still having no track after both lookups is an error for this row.
                if (overTimeRequest.TrackCode == 0)
                {
                    errorsList.Add(string.Format(WFCommonRes.MsgEmployeeDontHavetrack, overTimeRequest.EmployeeId));
                }
            }

            return true;
        }

        /// <summary>
        /// Runs both validation stages for an Excel row. OverTimeRequestValidation runs with
        /// fromExcel true, so only one request per day is allowed. Any exception becomes one
        /// general-error entry tagged with the employee code.
        /// </summary>
        OverTimeRequestModel ValidateOverTimeRequests(OverTimeRequestModel overTimeRequestsForEmp, ref List<string> errorsList, EmployeeBasicSalaryDto employeeBasicSalary)
        {
            try
            {
                ValidateOverTimeRequestFront(overTimeRequestsForEmp, ref errorsList, employeeBasicSalary);

                string message = string.Empty;
                bool flag = OverTimeRequestValidation(overTimeRequestsForEmp, ref message, fromExcel: true);
                if (!flag)
                {
                    errorsList.Add(message);
                }
            }
            catch (System.Exception)
            {
                errorsList.Add(ValidationMessageRes.GeneralError + "_" + overTimeRequestsForEmp.EmployeeId.ToString());
            }

            return overTimeRequestsForEmp;
        }

        /// <summary>
        /// Turns an Excel cell into a request starting at 00:00, with TimeTo equal to the minute
        /// count. Example: 90 minutes give TimeTo 01:30. The type is fixed at code 1 with factor
        /// 1.5, DependOn 0 and effect 0.
        /// </summary>
        OverTimeRequestModel PrepareOverTimeRequestObject(OverTimeRequestTemplateExcelDataUpload excelData)
        {
            return new OverTimeRequestModel()
            {
                EmployeeId = excelData.EmployeeId,
                RequestDate = excelData.RequestDate,
                RequestDateTo = excelData.RequestDateTo,
                RequestDateHijri = DateTimeUtilities.ConvertDateToHijri(excelData.RequestDate, 0),
                RequestDateToHijri = DateTimeUtilities.ConvertDateToHijri(excelData.RequestDateTo, 0),
                TimeFrom = new TimeSpan(),
                TimeTo = TimeSpan.FromMinutes(excelData.MinutesCount),
                RecordAddDate = excelData.ClientDateTime,
                AddDateHijri = DateTimeUtilities.ConvertDateToHijri(excelData.ClientDateTime, 0),
                RecordAddBy = CurrentUser.UserCode,
                TrackCode = excelData.TrackId.GetValueOrDefault(),
                DependOn = 0,
                OvertimeEffectCode = 0,
                CostCenter = excelData.CostCenter,
                SectionCode = excelData.SectionCode,
                OvertimeTypeCode =1,
                Factor =1.5

            };
        }
        /// <summary>
        /// Adds under the key "employee_date"; Dictionary.Add throws when that key already exists.
        /// The write-back stores the dictionary in TempData, since the getter may have returned a
        /// fresh unsaved one.
        /// </summary>
        public void AddUploadErrorsForEmp(OverTimeRequestEmployeeErrorModel error)
        {
            var lst = OverTimeRequestExcelErrorLst;
            lst.Add(error.EmployeeId
                      + "_" + error.RequestDate, error);
            this.OverTimeRequestExcelErrorLst = lst;
        }

        public ActionResult OverTimeRequestExcelErrorMsg_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Reading with Peek leaves the errors in TempData, so the grid can page or re-read
            // them.
            if (OverTimeRequestExcelErrorLst.Count > 0)
            {
                var result = OverTimeRequestExcelErrorLst.Select(p => p.Value);
                return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(new List<OverTimeRequestEmployeeErrorModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Polled by the client during an upload; each value is null until ValidateUploadFile or
        /// the grid read has set it in Session.
        /// </summary>
        public JsonResult GetProgressBarData()
        {
            var maxProgressBar = Session["MaxProgressBar"];
            var valueProgressBar = Session["ValueProgressBar"];
            var statusLabel = Session["StatusLabel"];

            return Json(new { maxProgressBar, valueProgressBar, statusLabel }, JsonRequestBehavior.AllowGet);
        }

      

        /// <summary>
        /// Loads every employee's amount from Salary_Details for the band with code 1 whose Basis
        /// row has OutofTotal = 0. An employee with several rows is matched to the first one
        /// returned by the FirstOrDefault lookups.
        /// </summary>
        List<EmployeeBasicSalaryDto> GetEmployeeBasicSalary()
        {
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand = sqlCommand.AppendLine(" SELECT   [EmployeeCode]  ,[Amount] ");
            sqlCommand = sqlCommand.AppendLine(" FROM [dbo].[Salary_Details] ");
            sqlCommand = sqlCommand.AppendLine(" inner join [dbo].[Basis] on [dbo].[Basis].[BandCode] = [dbo].Salary_Details.BandCode ");
            sqlCommand = sqlCommand.AppendLine(" where  [dbo].[Basis].OutofTotal=0 and [dbo].[Basis].BandCode=1");
           
            var employeeSalaryLst = DapperDataLayer.Query<EmployeeBasicSalaryDto>(ConnectionString, sqlCommand.ToString());
            return employeeSalaryLst.ToList();
        }
        #endregion
    }
}
