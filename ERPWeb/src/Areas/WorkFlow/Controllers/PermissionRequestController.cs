/*
 * Handles the whole lifecycle of employee time-permission requests: listing and showing them,
 * preparing the add/edit form, validating and saving, cancelling, deleting, and building report
 * filters. A save can cover one request or one request per employee in a list. Saving writes each
 * request row, builds its approval signatures from the employee's track, stores any attachment and
 * emails the approvers, all inside one TransactionScope. Mobile push notifications, the workflow
 * hub signal and audit logging run only after that scope ends, and the logging runs on background
 * threads. Cancelling copies an existing request into a new cancelling request, which then goes
 * through the same signature and notification path. Validation is a separate POST that checks each
 * employee in turn, writes nothing and stops at the first broken rule.
 */
using AutoMapper;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using DALTATOArchitectureBase.ExtensionMethods;
using BLL.WorkFlow;
using BLL.Common;
using BLL.Personal;
using Models.Common;
using Models.Personal;
using BLL.Base;
using Models.Base.Resources;
using Models.WorkFlow.Resources;
using Models.Logging;
using Kendo.Mvc.UI;
using Models.Attendance;
using LookupRepository = BLL.WorkFlow.LookupRepository;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for permission requests. Each action that shows a form or a record, or that
    /// changes a request, first checks a WorkFlowPrivileges value through CheckAuthorization and
    /// returns the Security/UnAuthorized view when the check fails.
    /// </summary>
    public class PermissionRequestController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.PermissionRequest;
        /// <summary>
        /// Integer form of the request type. It is used for the track lookup of each employee in a
        /// multi-employee save and for the signature link in emails. Padded to three digits, it
        /// also becomes a folder segment of the attachment path.
        /// </summary>
        const int RequestTypeInt = (int)RequestType.PermissionRequest;

        #region Index
        [Audit]
        public ActionResult Index()
        {
            // Users without the view privilege get the unauthorized view, not an HTTP error
            // status.
            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestView))
                return View("Security/UnAuthorized");
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RequestTypeRepoPrint = requestTypeRepo.GetRequestTypeRepoPrint(2);
            return View();
        }
        #endregion Index

        #region GetData
        /// <summary>
        /// Serves the Kendo grid. The grid's paging, sorting and filtering request is turned into
        /// the repository's paging request, and the page of rows is returned with the full match
        /// count as a DataSourceResult in JSON.
        /// </summary>
        public ActionResult PermissionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is always tied to the logged-in user: SrchUserId is overwritten with the
            // current user code, whatever the client posted.
            searchModel.SrchUserId = CurrentUser.UserCode;

            PermissionRequestRepository permissionRequestRepository = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
            PagingResult<PermissionRequestModel> pagingResult = permissionRequestRepository.GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));

            // Total is the full match count, not the page size, so the grid can draw its pager. It
            // is narrowed from the repository's count type to int.
            var result = new DataSourceResult()
            {
                Data = pagingResult.Items,
                Total = (int)pagingResult.Count
            };

            return this.Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the joined details of one request and the requesting employee's info for the page
        /// header. Ajax callers get a partial view, other callers the full page.
        /// </summary>
        public ActionResult Details(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestView))
                return View("Security/UnAuthorized");
            PermissionRequestModel item = new PermissionRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ViewBag.EmployeeModel = employeeRepository.GetEmployeeInfo(item.EmployeeId, null);

            if (Request.IsAjaxRequest())
            {
                return PartialView(item);
            }
            return View(item);
        }

        /// <summary>
        /// Lists the approval signatures stored for one request. Ajax callers get a partial view.
        /// </summary>
        public ActionResult PermissionRequestSignatures(long id)
        {
            List<PermissionRequestSignatureModel> items = new PermissionRequestSignatureRepository(ConnectionString, CurrentLanguage).GetAllByPermissionRequest(id);

            if (Request.IsAjaxRequest())
            {
                return PartialView(items);
            }
            return View(items);
        }

        #endregion GetData


        #region Save

        /// <summary>
        /// Prepares the add/edit form. With an id, it loads the stored request, stamps the current
        /// user as the last editor and marks it read-only when rules forbid editing. Without an id,
        /// it builds a new request with defaults for the current user. It then limits the month
        /// list by the closing year and month, sets the year for new requests, and returns either
        /// the normal form or, when addEmployees is true, the multi-employee form.
        /// </summary>
        public ActionResult Save(long? id, bool addEmployees = false, byte? permissionTypeCode = null)
        {
            // Editing and adding are guarded by different privileges, and whether id has a value
            // decides which one is checked.
            WorkFlowPrivileges privilege = id.HasValue ? WorkFlowPrivileges.PermissionRequestEdit : WorkFlowPrivileges.PermissionRequestAdd;
            if (!CheckAuthorization((int)privilege))
                return View("Security/UnAuthorized");

            // GetClientDateTime converts the UTC time once, and that one value feeds every date
            // and time default below.
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);

            PermissionRequestModel model;
            PermissionRequestRepository repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage);

            if (id.HasValue)
            {
                model = repo.GetById(id.Value);
                model.LastChangeBy = CurrentUser.UserCode;
                model.ChangeDate = currentDate;
                // The details record supplies HaveAnyApproval. A request becomes read-only when
                // any approver has acted, when its MainType is not 0, or when someone other than
                // its creator opens it.
                PermissionRequestModel item = repo.GetDetailsById(id.Value);
                if (item.HaveAnyApproval || item.MainType != 0 || item.AddBy != CurrentUser.UserCode)
                {
                    // CantEdit only flags the model for the view; the request is still loaded and
                    // shown.
                    model.CantEdit = true;
                }
            }
            else
            {
                model = new PermissionRequestModel();
                // A new request starts on today's date, with both approval stages pending and a
                // zero-length time range at the current time of day.
                model.PermissionsDate = currentDate.Date;
                model.PermissionsDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                model.MainType = 0;
                model.DepartmentApproval = (byte)RequestApprovalState.Pending;
                model.HRApproval = (byte)RequestApprovalState.Pending;
                model.AddBy = CurrentUser.UserCode;
                model.AddDate = currentDate;
                model.AddDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                model.TimeFrom = currentDate.TimeOfDay;
                model.TimeTo = currentDate.TimeOfDay;
                // EmployeeId falls back to 0 when the user is not linked to an employee. In that
                // case the track lookup below is skipped and the track fields stay unset.
                model.EmployeeId = CurrentUser.EmployeeCode ?? 0;
                if (CurrentUser.EmployeeCode != null)
                {
                    // The track decides who must sign the request; a null TrackId becomes 0.
                    var employeeTrackModel = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(CurrentUser.EmployeeCode ?? 0, 2);
                    model.TrackName = employeeTrackModel.TrackName;
                    model.TrackCode = employeeTrackModel.TrackId ?? 0;
                }
                // When a permission type code is supplied, the type is preselected and the view is
                // told so through IsFromVacation. Otherwise that flag is false.
                if (permissionTypeCode != null)
                {
                    model.TimePermissionCode = (byte)permissionTypeCode;
                    ViewBag.IsFromVacation = true;
                }
                else
                {
                    ViewBag.IsFromVacation = false;
                }
            }
            // The closing year and month limit which months can still be chosen. GetClosingMonth
            // is asked about the closing year just read.
            int closingYear = repo.GetClosingYear();
            int closingMonth = repo.GetClosingMonth(closingYear);

            if (id.HasValue)
            {
                // For an existing request, its stored Period is the lowest month offered, so an
                // edit cannot move it to an earlier month. A Period of 0 falls back to the
                // closing-month rule.
                byte minMonth = model.Period;
                if (minMonth > 0)
                {
                    ViewBag.Months = CommonHelper.GetMonths().Where(p => p.LookupCode >= minMonth);
                }
                else
                {
                    // A closing month of 12 (DateTime.MaxValue.Month) means the whole year is
                    // closed, so every month is offered. Otherwise only lookup codes above the
                    // closing month remain: for example, closing month 4 keeps codes 5 and up.
                    ViewBag.Months = closingMonth != DateTime.MaxValue.Month ? CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth) : CommonHelper.GetMonths();
                }
            }
            else
            {
                var utc = DateTime.UtcNow;
                // The Hijri year comes from a date in the closing year with today's month and day.
                // The day is clamped to that month's length, so 29 February in a non-leap closing
                // year becomes the 28th instead of throwing. The first four characters of the
                // converted text are parsed as the year.
                var hijriYear = Convert.ToInt32(DateUtilities.ConvertDateToHijri(new DateTime(closingYear, utc.Month, Math.Min(utc.Day, DateTime.DaysInMonth(closingYear, utc.Month)))).Substring(0, 4));
                // When the closing year is fully closed, a new request defaults to the following
                // year, Gregorian or Hijri depending on the branch setting. For example, closing
                // year Y with closing month 12 gives Y+1.
                if (closingMonth == DateTime.MaxValue.Month)
                {
                    model.PYear = !AppBranchProperties.IsHijri ? Convert.ToInt16(closingYear + 1) : Convert.ToInt16(hijriYear + 1);
                    ViewBag.Months = CommonHelper.GetMonths();
                }
                else
                {
                    // With months still open, the new request stays in the closing year, and only
                    // months after the closing month are offered.
                    model.PYear = !AppBranchProperties.IsHijri ? Convert.ToInt16(closingYear) : Convert.ToInt16(hijriYear);
                    ViewBag.Months = CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth);
                }
            }
            // Both forms use the same model; addEmployees only chooses the partial used to enter
            // several employees.
            if (addEmployees)
            {
                return PartialView("AddPermissionEmployees", model);
            }
            else
            {
                return PartialView(model);
            }
        }


        /// <summary>
        /// Runs the business rules for the posted request once per employee: either each code in
        /// the comma-separated EmployeeCodes, or just EmployeeId. The first broken rule returns a
        /// failed RetrunedResult, and only when every employee passes every check is success
        /// returned. Apart from the request-date check, each message is prefixed with the employee
        /// code. Nothing is written to the database here.
        /// </summary>
        [HttpPost]
        public ActionResult ValidatePermissionRequest(PermissionRequestModel permissionRequest)
        {


            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestSave))
                return View("Security/UnAuthorized");

            List<int> employeeCodes = new List<int>();

            if (!string.IsNullOrEmpty(permissionRequest.EmployeeCodes))
            {
                // Codes are parsed with int.Parse, so a blank or non-numeric entry throws
                // FormatException instead of returning a validation message. A trailing comma
                // produces such a blank entry.
                employeeCodes = permissionRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
            }
            else
            {
                employeeCodes.Add(permissionRequest.EmployeeId);
            }
            var combinedVacationsRequestRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            foreach (var employeeCode in employeeCodes)
            {
                // The shared model is changed so that each repository check sees the current
                // employee. After a full pass, EmployeeId holds the last code in the list.
                permissionRequest.EmployeeId = employeeCode;
                using (PermissionRequestRepository repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage))
                {
                    #region permissionRequest exists

                    // An existing request is refused when any approver has acted, when its
                    // MainType is not 0, or when the caller is not its creator. This is the same
                    // rule that sets CantEdit in the GET form.
                    if (permissionRequest.PermissionRequestId.HasValue)
                    {
                        PermissionRequestModel item = repo.GetDetailsById(permissionRequest.PermissionRequestId.Value);
                        if (item.HaveAnyApproval || item.MainType != 0 || item.AddBy != CurrentUser.UserCode)
                        {
                            return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + WFCommonRes.MsgCantEditRequestHaveAction)), JsonRequestBehavior.AllowGet);
                        }
                    }
                    #endregion

                    // The employee's existing requests are loaded once and reused by the overlap,
                    // daily, monthly and flexible-minutes checks.
                    var employeePermissionRequests = repo.GetEmployeePermissionRequests(permissionRequest.EmployeeId);

                    if (repo.CheckDuplicatePermissionRequest(permissionRequest, employeePermissionRequests))
                    {
                        return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + PermissionRequestRes.MsgEmployeeHaveOverlappedRequests)), JsonRequestBehavior.AllowGet);
                    }

                    if (repo.CheckMaxPermissionRequestsPerDay(permissionRequest, employeePermissionRequests))
                    {
                        return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + PermissionRequestRes.MsgMaxPermissionRequestsPerDay)), JsonRequestBehavior.AllowGet);
                    }

                    int value;
                    if (repo.CheckMaxPermissionRequestsPerMonth(permissionRequest, employeePermissionRequests, out value))
                    {
                        return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + PermissionRequestRes.MsgMaxPermissionRequestsPerMonth)), JsonRequestBehavior.AllowGet);
                    }
                    // The permission day is passed as both the start and the end of the range, so
                    // any vacation request covering that single day blocks the permission.
                    if (combinedVacationsRequestRepo.CheckEmpHaveVacationRequestInDate(permissionRequest.PermissionsDate, permissionRequest.PermissionsDate, employeeCode))
                    {
                        return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + PermissionRequestRes.MsgHaveConflictWithVacation)), JsonRequestBehavior.AllowGet);
                    }
                    int permissionCalcMinute = Convert.ToInt32(CommonHelper.GetConfigParameter("WFPermissionCalcMinute").ConfigValue);
                    bool permissionFlexibleMaxMinMinute = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFPermissionFlexibleMaxMinMinute").ConfigValue);
                    // Because && binds tighter than ||, the max and min minute checks run when
                    // WFPermissionCalcMinute is 75, or when it is 76 and
                    // WFPermissionFlexibleMaxMinMinute is true. Both settings are read again for
                    // every employee.
                    if (permissionCalcMinute == 75 || permissionCalcMinute == 76 && permissionFlexibleMaxMinMinute)
                    {
                        int minutes = 0;
                        // minutes is passed by ref, and whatever value the check leaves in it is
                        // formatted into the error message.
                        if (repo.CheckMaxMinutesForPermissionRequest(permissionRequest, ref minutes))
                        {
                            string result = string.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, minutes);
                            return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + result)), JsonRequestBehavior.AllowGet);
                        }

                        if (repo.CheckMinMinutesForPermissionRequest(permissionRequest, ref minutes))
                        {
                            string result = string.Format(PermissionRequestRes.MsgMinMinutesForPermissionRequest, minutes);
                            return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + result)), JsonRequestBehavior.AllowGet);
                        }
                    }
                    // When the setting is 76, the flexible check runs whatever the flag says, and
                    // it reuses the max-minutes message.
                    if (permissionCalcMinute == 76)
                    {
                        int minutes = 0;
                        if (repo.CheckFlexibleMinutesForPermissionRequest(permissionRequest, employeePermissionRequests, ref minutes))
                        {
                            string result = string.Format(PermissionRequestRes.MsgMaxMinutesForPermissionRequest, minutes);
                            return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + result)), JsonRequestBehavior.AllowGet);
                        }
                    }
                    int? fromMonth = 0;
                    // A false result means the hiring-months rule failed. fromMonth, set by the
                    // repository through the out parameter, is shown in the message.
                    if (!repo.CheckEmployeeHiringFromMonths(permissionRequest, out fromMonth))
                    {
                        return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + string.Format(PermissionRequestRes.MsgHiringFromMonthsNotValid, fromMonth))), JsonRequestBehavior.AllowGet);
                    }

                    bool checkVacationWays = Convert.ToBoolean(CommonHelper.GetConfigParameter("VacCheckCalculationWays").ConfigValue);
                    int periodCalc = Convert.ToInt32(CommonHelper.GetConfigParameter("VacBalanceCalcPeriod").ConfigValue);
                    var affectOnVac = repo.GetVacationAffectionCode(permissionRequest.TimePermissionCode);
                    // The monthly balance check runs only when all three hold: the permission type
                    // affects the vacation balance, VacCheckCalculationWays is true, and
                    // VacBalanceCalcPeriod equals 10.
                    if (affectOnVac == (int)AffectingVacationCode.Balance && checkVacationWays && periodCalc == 10)
                    {
                        VacationDueRepository vacationDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);
                        int sourceCorrect = Convert.ToInt32(CommonHelper.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
                        // affectOnVac.Value is safe to read here because the equality test above
                        // is false for null. Its value is passed as the vacation type byte.
                        if (!vacationDueRepository.CheckVacationMonthHaveBalance(permissionRequest.EmployeeId, permissionRequest.PermissionsDate, (byte)affectOnVac.Value))
                        {
                            return Json(new RetrunedResult<bool>(false, (permissionRequest.EmployeeId + " : " + PermissionRequestRes.MsgEmployeeNotHavePermissionBalanceInThisMonth)), JsonRequestBehavior.AllowGet);
                        }
                    }
                    // Users with PrvAddBackMonthes skip the date-window check. For everyone else,
                    // RequestTypeRepository judges the request date against the server's local
                    // date.
                    if (!CheckAuthorization((int)UserPrivileges.PrvAddBackMonthes))
                    {
                        DateTime requestDate = permissionRequest.PermissionsDate.Date;
                        DateTime currentDate = DateTime.Now.Date;
                        int requestType = (int)RequestType.PermissionRequest;
                        if (!new RequestTypeRepository(ConnectionString, CurrentLanguage).RequestDateIsValid(requestDate, currentDate, requestType))
                        {
                            string errorMessage = WFCommonRes.MsgRequestDateNotValid;
                            // Unlike the other failures, this message carries no employee prefix.
                            return Json(new RetrunedResult<bool>(false, errorMessage), JsonRequestBehavior.AllowGet);
                        }
                    }


                }
            }
            return Json(new RetrunedResult<bool>(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves the posted request for one employee or, when EmployeeCodes is filled, once per
        /// listed code, all inside one TransactionScope. For each employee it writes the request
        /// row and its signatures and collects the approvers to notify. Once the loop succeeds, it
        /// saves the attachment and emails the approvers for each employee, then completes the
        /// scope. Audit logging, push notifications and the hub signal run after the scope is
        /// disposed.
        /// </summary>
        [HttpPost]
        public ActionResult Save(PermissionRequestModel permissionRequest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestSave))
                return View("Security/UnAuthorized");
            string errorMessage = string.Empty;
            bool result = false;

            // A null id means an insert. In a multi-employee save, isAdd stays true for every
            // employee even though the id is filled as each row is added.
            bool isAdd = permissionRequest.PermissionRequestId == null;
            PermissionRequestModel oldEntity = null;
            var newEntities = new List<PermissionRequestModel>();
            // The pre-change row is read only for an edit with auditing on. It is read before
            // anything is written, so the log can compare old against new.
            if (!isAdd)
            {
                if (AppSettings.AuditingDataEnabled)
                {
                    var permissionRequestRepository = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
                    oldEntity = permissionRequestRepository.GetByIdForLog(permissionRequest.PermissionRequestId.Value);
                }
            }


            List<PermissionRequestModel> lstPermissionRequests = new List<PermissionRequestModel>();

            var employeeCodes = new List<int>();
            bool multipleInsert = false;
            int savedAttachmentCount = 0;
            // A multiple insert turns on the per-employee track lookup and the id reset below. A
            // single save uses the track already on the posted model.
            if (!String.IsNullOrEmpty(permissionRequest.EmployeeCodes))
            {
                multipleInsert = true;
                employeeCodes = permissionRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
            }
            else
            {
                employeeCodes.Add(permissionRequest.EmployeeId);
            }

            // Unless the type equals the configured WFPermissionMissionNo code, PYear and Period
            // are overwritten with AddDate's year and month. So the month chosen on the form is
            // kept only for that one type.
            if (Convert.ToInt32(CommonHelper.GetConfigParameter("WFPermissionMissionNo").ConfigValue) != permissionRequest.TimePermissionCode)
            {
                permissionRequest.PYear = (short)permissionRequest.AddDate.Year;
                permissionRequest.Period = (byte)permissionRequest.AddDate.Month;
            }
            // The request-type settings are loaded once. SendEmailNotification picks the success
            // message and IsMobile turns on push notifications.
            RequestTypeModel RequestTypeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(2);
            
            var requestIds = new List<int>();
            List<EmployeeSendEmailModel> lstPermissionRequestsSmsModels = new List<EmployeeSendEmailModel>();
            // Every return inside this scope disposes it without Complete, so the transaction is
            // not committed for any employee, including those saved earlier in the loop.
            using (var ts = new TransactionScope(TransactionScopeOption.Required))
            {
                var employeeTrackRepo = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                try
                {
                    foreach (int employeeCode in employeeCodes)
                    {
                        List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();

                        if (multipleInsert)
                        {
                            // The same model object is reused for every employee. Clearing the id
                            // on an add makes SavePermissionRequest insert a new row instead of
                            // editing the previous employee's row.
                            if (isAdd)
                            {
                                permissionRequest.PermissionRequestId = null;
                            }
                            permissionRequest.EmployeeId = employeeCode;
                            // Each employee may follow a different approval track. An employee
                            // without one (a null TrackId becomes 0) stops the whole save with a
                            // message naming that code.
                            var getEmplTrackData = employeeTrackRepo.GetEmployeeTrack(employeeCode, RequestTypeInt);
                            permissionRequest.TrackCode = getEmplTrackData.TrackId ?? 0;
                            permissionRequest.TrackName = getEmplTrackData.TrackName;
                            if (permissionRequest.TrackCode == 0)
                            {
                                return Json(new RetrunedResult<bool>(false, string.Format(PermissionRequestRes.MsgEmployeeDontHavetrack, employeeCode)), JsonRequestBehavior.AllowGet);
                            }
                        }

                        // On insert, SavePermissionRequest writes the new id back into
                        // PermissionRequestId, and the signatures and notifications below rely on
                        // it.
                        result = SavePermissionRequest(permissionRequest, ref errorMessage);
                        if (!result)
                        {
                            // The failure message appends the employee code so the user can see
                            // which employee failed.
                            return Json(new RetrunedResult<bool>(result, errorMessage + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCode.ToString() + ")"), JsonRequestBehavior.AllowGet);
                        }

                        if (result)
                        {
                            // lstMailAddresses receives the approvers to email. requestIds is
                            // passed by ref and is replaced with a new list whenever signatures
                            // are written, so each notification record keeps the list that was
                            // current when it was built.
                            result = SaveRequestSignatures(permissionRequest, isAdd, ref errorMessage, ref lstMailAddresses, ref requestIds);
                        }

                        if (result)
                        {
                            #region Save Notification
                            // One notification record is kept per employee with the request id,
                            // recipients and push user ids. This is needed because the next
                            // employee overwrites the model's fields.
                            var notificationsEmails = new EmployeeSendEmailModel
                            {
                                EmployeeCode = permissionRequest.EmployeeId,
                                ToMailingList = lstMailAddresses,
                                RequestId = permissionRequest.PermissionRequestId.GetValueOrDefault(),
                                UserIdz = requestIds
                            };
                            lstPermissionRequestsSmsModels.Add(notificationsEmails);

                            if (AppSettings.AuditingDataEnabled)
                            {
                                var PermissionRequestRepository = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
                                // With auditing on, the saved row is read back inside the
                                // transaction, so the log shows what was actually stored.
                                PermissionRequestModel newEntity = PermissionRequestRepository.GetByIdForLog(permissionRequest.PermissionRequestId.GetValueOrDefault());
                                newEntities.Add(newEntity);
                            }

                            lstPermissionRequests.Add(permissionRequest);
                            #endregion
                        }
                    }

                    // Attachments and emails are handled only when result is still true after the
                    // loop.
                    if (result)
                    {
                        foreach (int employeeCode in employeeCodes)
                        {

                            // The model is refilled from the stored record, so the attachment path
                            // and the email use this employee's request id. FirstOrDefault takes
                            // the first record matching the code.
                            var notificationsEmails = lstPermissionRequestsSmsModels.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                            var lstMailAddresses = notificationsEmails.ToMailingList;
                            permissionRequest.PermissionRequestId = notificationsEmails.RequestId;
                            permissionRequest.EmployeeId = notificationsEmails.EmployeeCode;

                            // The pre-increment makes copyFile true for every employee except the
                            // last; with three codes it is true, true, false. A failed file save
                            // returns before Complete.
                            if (!SaveAttachment(permissionRequest, ++savedAttachmentCount != employeeCodes.Count))
                            {
                                return Json(new RetrunedResult<bool>(false, ValidationMessageRes.FileNotSaved), JsonRequestBehavior.AllowGet);
                            }

                            // The template is filled from the model as refilled above and sent to
                            // the approvers collected for this employee, along with its track code
                            // and request id.
                            var EmailTemplateModel = GetEmailTemplateForRequest(permissionRequest, EmailTemplateCodes.PermissionRequestAddedNotification, lstMailAddresses);
                            SendRequestNotification(RequestTypeModel, RequestType.PermissionRequest, permissionRequest.TrackCode, lstMailAddresses, null, null, EmailTemplateModel, permissionRequest.PermissionRequestId.GetValueOrDefault());

                        }
                        if (RequestTypeModel.SendEmailNotification)
                        {
                            errorMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;
                        }
                        else
                        {
                            errorMessage = ValidationMessageRes.SaveSuccess;
                        }
                    }
                    if (result)
                    {
                        // Only a fully successful run commits the transaction.
                        ts.Complete();
                    }
                }
                catch (Exception)
                {
                    // Any exception thrown inside the scope, including one from an attachment or
                    // email call, leaves the transaction uncommitted and returns a general error.
                    var result2 = new RetrunedResult<bool>(false, ValidationMessageRes.GeneralError);
                    return Json(result2, JsonRequestBehavior.AllowGet);
                }
            }


            #region Logging
            // One audit entry is written per saved employee. Each entry is compared against the
            // single oldEntity, which is null on insert, so every entry is logged as an insert.
            if (AppSettings.AuditingDataEnabled)
            {
                newEntities.ForEach(newEntity => LogDataSave(newEntity, oldEntity));
            }
            #endregion

            // Push notifications and the hub signal follow only a successful insert; edits trigger
            // neither.
            if (result && isAdd)
            {
                if (RequestTypeModel.IsMobile)
                {
                    SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                    PermissionRequestSignatureRepository signatureRepository = new PermissionRequestSignatureRepository(ConnectionString, CurrentLanguage);

                    foreach (int employeeCode in employeeCodes)
                    {
                        var item = lstPermissionRequestsSmsModels.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                        // The stored request is read again to get its id and track code for the
                        // push payload.
                        var firstModel = new PermissionRequestRepository(ConnectionString, CurrentLanguage).GetById(item.RequestId);
                        // The payload points at the signature of the first signing step, and
                        // StepNumber is set to 1 to match.
                        var signatureId = signatureRepository.GetSignatureIdForNotificationFirstSign(firstModel.PermissionRequestId.GetValueOrDefault());

                        var firebaseNotificationCommen = new FirebaseNotificationCommenModel
                        {
                            UserIdz = item.UserIdz,
                            RequestType = (int)RequestType.PermissionRequest,
                            SignatureLink = GetSignatureLink((int)RequestType.PermissionRequest, firstModel.PermissionRequestId.GetValueOrDefault()),
                            TrackCode = firstModel.TrackCode,
                            MailingList = item.ToMailingList,
                            NotificationTemplateCode = (int)FirebaseCodes.FirebaseNotificationRequest,
                            FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = item.RequestId,
                                SignatureId = signatureId,
                                RequestType = (int)RequestType.PermissionRequest,
                                StepNumber = 1
                            }
                        };
                        // Only the user ids returned by GetUsersFromMobileToken are kept, without
                        // duplicates. When none remain, no push is sent for that employee.
                        firebaseNotificationCommen.UserIdz = securityRepository.GetUsersFromMobileToken(firebaseNotificationCommen.UserIdz).Distinct().ToList();
                        if (firebaseNotificationCommen.UserIdz.Count > 0)
                        {
                            SendFirebaseNotification(firstModel, firebaseNotificationCommen);
                        }
                    }
                }
                // The hub is signalled once for the whole save, not once per employee.
                StartWorkFlowHub(RequestType.PermissionRequest);
            }

            var returned = new RetrunedResult<bool>(result, errorMessage);
            return Json(returned, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Stores the uploaded file under three segments: the workflow module, the request type
        /// padded to three digits, and the request id padded to seven digits (id 42 becomes
        /// 0000042). With no attachment path, it reports success without touching any file.
        /// </summary>
        private bool SaveAttachment(PermissionRequestModel model, bool copyFile)
        {
            if (!string.IsNullOrEmpty(model.AttachementFilePath))
            {
                string fileName;
                // GetWorkFlowPathAttachment returns the target path and, through the out parameter
                // fileName, the name to store the file under.
                var timeSheetAttachmentPath = GetWorkFlowPathAttachment(model.AttachementFilePath, model.PermissionRequestId ?? 0, RequestType.PermissionRequest, out fileName);
                return SaveRequestFile(CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"),
                    model.PermissionRequestId.GetValueOrDefault().ToString("0000000"), model.AttachementFilePath, fileName, timeSheetAttachmentPath, copyFile);
            }

            return String.IsNullOrEmpty(model.AttachementFilePath);
        }

        /// <summary>
        /// Writes one insert or update audit entry on a background thread, where a null oldEntity
        /// marks an insert. The request object, user code and both connection strings are read on
        /// the request thread first and captured by the lambda.
        /// </summary>
        private void LogDataSave(PermissionRequestModel newEntity, PermissionRequestModel oldEntity)
        {
            var httpContext = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(new ParameterizedThreadStart((t) =>
            {
                var PermissionRequestRepository = new PermissionRequestRepository(connectionString, CurrentLanguage);
                var loggingModel = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = (oldEntity == null ? string.Format("Inserting Permission request for Employee {0}", newEntity.EmployeeId) : string.Format("Updating Permission request for Employee {0}", newEntity.EmployeeId)),
                    RemarksAr = (oldEntity == null ? string.Format("إضافة طلب إذن للموظف {0}", newEntity.EmployeeId) : string.Format("تعديل طلب إذن للموظف {0}", newEntity.EmployeeId)),
                    AuditType = (oldEntity == null ? AuditTypes.Insert : AuditTypes.Update)
                };
                LogAsync(httpContext, userCode, SystemMenus.PermissionRequest, new List<LoggingModel>() { loggingModel }, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Logs an insert for a stored request on a background thread. It reads the request again,
        /// resolves the security user of its employee (0 when there is none) and passes the
        /// request's AddDate to LogAsync.
        /// </summary>
        private void LogDataSaveGeneration(long permissionRequestId)
        {
            var httpContext = HttpContext.Request;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(new ParameterizedThreadStart((t) =>
            {
                var PermissionRequestRepository = new PermissionRequestRepository(connectionString, CurrentLanguage);
                var securityUserRepositry = new SecurityUserRepository(connectionString, CurrentLanguage);
                var PermissionRequest = PermissionRequestRepository.GetById(permissionRequestId);
                var UserId = securityUserRepositry.GetUserCodeByEmployeeCode(PermissionRequest.EmployeeId);
                var loggingModel = new LoggingModel()
                {
                    NewEntity = PermissionRequest,
                    Remarks = string.Format("Inserting Permission request for Employee {0}", PermissionRequest.EmployeeId),
                    RemarksAr = string.Format("إضافة طلب إذن للموظف {0}", PermissionRequest.EmployeeId),
                    AuditType = AuditTypes.Insert
                };
                LogAsync(httpContext, UserId ?? 0, SystemMenus.PermissionRequest, new List<LoggingModel>() { loggingModel }, connectionString, loggingConnectionString, PermissionRequest.AddDate);
            }))
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Edits when the model has an id; otherwise inserts and writes the new id back into the
        /// model. An OperationResult of zero or less counts as failure. Any exception is written to
        /// the error log and reported as a general error, so callers see only true or false plus
        /// errorMessage.
        /// </summary>
        private bool SavePermissionRequest(PermissionRequestModel permissionRequest, ref string errorMessage)
        {
            try
            {
                using (PermissionRequestRepository repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage))
                {
                    if (permissionRequest.PermissionRequestId.HasValue)
                    {
                        repo.Edit(permissionRequest);
                    }
                    else
                    {
                        permissionRequest.PermissionRequestId = repo.Add(permissionRequest);
                    }

                    if (repo.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ErrorLog, "Save Permission Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Resolves a security user's name; used only to name an inactive approver or delegator in
        /// error messages.
        /// </summary>
        private string GetUserName(int userId)
        {

            SecurityUserRepository repo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var user = repo.GetById(userId);
            return user.UserName;
        }

        /// <summary>
        /// Builds the approval chain for a request from its track. An ordered track resolves the
        /// first step (lowest StepNumber) with delegation and activity checks and marks it Turn 0;
        /// later steps are added as Turn 2. An unordered track resolves every step with delegation,
        /// each as Turn 0. Resolved approvers go into lstMailAddresses, the signatures are stored
        /// in one AddRange, and userIdz is replaced with the users to push to.
        /// </summary>
        private bool SaveRequestSignatures(PermissionRequestModel permissionRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // When this setting is off, an edit (isAdd false) still resolves and checks the
                // approvers for emailing, but writes no new signatures.
                bool update = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

                var trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                var track = trackRepository.GetById(permissionRequest.TrackCode);

                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeDelegationRepositry employeeDelegationRepositry = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                var requestSignturesList = new List<PermissionRequestSignatureModel>();
                // skippedStepsCount shifts later step numbers down, so stored steps stay
                // contiguous when skippable steps are dropped.
                int skippedStepsCount = 0;

                if (track.IsOrdered)
                {
                    // First throws InvalidOperationException when the track has no details, and
                    // the catch below turns that into a general error.
                    TrackDetailModel trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    EmployeeModel employee = employeeRepository.GetEmployeeByUserType(permissionRequest.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId, "", "");
                    if (employee == null || employee.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    // Delegation is looked up for the request's AddDate. When a delegate is found,
                    // it replaces the approver for both the email and the signature.
                    EmployeeModel delegator = employeeDelegationRepositry.GetDelegatorId(permissionRequest.AddDate, employee.EmployeeCode, RequestType.PermissionRequest, permissionRequest.EmployeeId);
                    // A delegator record whose UserId is 0 is reported as a missing approver for
                    // this step.
                    if (delegator != null && delegator.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    if (delegator != null)
                    {
                        // Active is compared as a nullable int, so only an explicit 0 counts as
                        // inactive; a null value passes.
                        if ((int?)delegator.Active == 0)
                        {
                            errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegator.UserId), trackDetail.UserTypeName);
                            return false;
                        }
                    }

                    if ((int?)employee.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // In an ordered track, only this first approver (or its delegate) is emailed.
                    lstMailAddresses.Add((delegator ?? employee));


                    if (isAdd || update)
                    {
                        var userId = delegator?.UserId ?? employee.UserId;
                        requestSignturesList.Add(new PermissionRequestSignatureModel()
                        {
                            UserId = userId,
                            StepNumber = trackDetail.StepNumber,
                            Turn = 0,
                            Approved = (byte)RequestApprovalState.Pending,
                            PermissionRequestId = permissionRequest.PermissionRequestId ?? 0,
                            UserTypeCode = trackDetail.UserTypeId
                        });

                        // Later steps are walked in their stored order, not sorted, and get no
                        // delegation lookup. A missing or inactive approver is skipped when the
                        // step is Skippable; otherwise the save fails with a message naming the
                        // user type.
                        var orderedTrackDetailsList = track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber);

                        foreach (var trackDetailItem in orderedTrackDetailsList)
                        {
                            EmployeeModel otherUser = employeeRepository.GetEmployeeByUserType(permissionRequest.EmployeeId, trackDetailItem.UserTypeId, trackDetailItem.UserId, "", "");
                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (trackDetailItem.Skippable)
                                {
                                    skippedStepsCount++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetailItem.UserTypeName);
                                return false;
                            }

                            if (otherUser != null && (int?)otherUser.Active == 0)
                            {
                                if (trackDetailItem.Skippable)
                                {
                                    skippedStepsCount++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), trackDetailItem.UserTypeName);
                                return false;
                            }


                            // With IgnoreDuplicateUser set, a user already in the chain is not
                            // added again; otherwise duplicates are kept. The stored step number
                            // subtracts the skipped steps: with steps 1, 2 and 3 and step 2
                            // skipped, step 3 is stored as 2. A dropped duplicate does not add to
                            // skippedStepsCount.
                            if (otherUser != null && (!track.IgnoreDuplicateUser || !requestSignturesList.Any(x => x.UserId == otherUser.UserId)))
                            {
                                requestSignturesList.Add(new PermissionRequestSignatureModel()
                                {
                                    UserId = otherUser.UserId,
                                    StepNumber = trackDetailItem.StepNumber - skippedStepsCount,
                                    Approved = (byte)RequestApprovalState.Pending,
                                    Turn = 2,
                                    PermissionRequestId = permissionRequest.PermissionRequestId ?? 0,
                                    UserTypeCode = trackDetailItem.UserTypeId
                                });
                            }
                        }
                    }
                }
                else
                {
                    // An unordered track resolves every step with delegation. A skippable step is
                    // dropped when it has no approver, or when its delegator record has UserId 0.
                    // Every approver that is resolved is emailed.
                    foreach (TrackDetailModel trackDetail in track.WF_TrackDetail)
                    {
                        EmployeeModel employee = employeeRepository.GetEmployeeByUserType(permissionRequest.EmployeeId,
                            trackDetail.UserTypeId, trackDetail.UserId, "", "");
                        if (employee == null || employee.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippedStepsCount++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        EmployeeModel delegator = employeeDelegationRepositry.GetDelegatorId(
                            permissionRequest.AddDate,
                            employee.EmployeeCode, RequestType.PermissionRequest, permissionRequest.EmployeeId);
                        if (delegator != null && delegator.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippedStepsCount++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        lstMailAddresses.Add((delegator ?? employee));

                        if (isAdd || update)
                        {
                            var userId = delegator?.UserId ?? employee.UserId;
                            requestSignturesList.Add(new PermissionRequestSignatureModel()
                            {
                                UserId = userId,
                                StepNumber = trackDetail.StepNumber - skippedStepsCount,
                                Approved = (byte)RequestApprovalState.Pending,
                                Turn = 0,
                                PermissionRequestId = permissionRequest.PermissionRequestId ?? 0,
                                UserTypeCode = trackDetail.UserTypeId
                            });
                        }
                    }
                }

                // When no signatures were built, for example an edit with the update setting off,
                // nothing is written and the result is true, with userIdz left unchanged.
                if (requestSignturesList.Any())
                {
                    PermissionRequestSignatureRepository signaturesRepo = new PermissionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    signaturesRepo.AddRange(requestSignturesList);

                    // Push recipients are the distinct users of step 1 when the track is ordered
                    // and of all steps otherwise. Success depends on AddRange's OperationResult.
                    userIdz = requestSignturesList.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                    return signaturesRepo.OperationResult > 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ErrorLog, "Save Request Signatures Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Picks the email template for the given code and the employee's level. It fills Body, and
        /// MessageTemplate when present, from the request fields through RazorParse. When the
        /// template asks for it, it appends a name or the permission type to the subject.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(PermissionRequestModel permissionRequest,
            EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            string signatureLink = GetSignatureLink(RequestTypeInt, permissionRequest.PermissionRequestId ?? 0);
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employee = employeeRepository.GetEmpInfoForEmailTemplate(permissionRequest.EmployeeId);
            // The signatory is the logged-in user's employee; 0 is passed when the user has no
            // employee code.
            EmployeeModel currentEmployee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode ?? 0);

            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);

            // First throws when no permission type matches TimePermissionCode.
            var permissionType = lookupRepository.GetPermissionTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);

            var templateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A null employee level is passed to the template lookup as 0.
            var EmailTemplateModel = templateRepository.GetEmailTemplate((int)emailTemplateCodes, (byte?)employee.LevelCode.GetValueOrDefault());

            var fields = GetTemplateFields(signatureLink, permissionRequest, lstMailAddresses, currentEmployee, employee, permissionType);
            EmailTemplateModel.Body = EmailTemplateModel.Body.RazorParse(fields);

            if (!string.IsNullOrEmpty(EmailTemplateModel.MessageTemplate))
            {
                EmailTemplateModel.MessageTemplate = EmailTemplateModel.MessageTemplate.RazorParse(fields);
                // After parsing, HTMLStripper is applied to the message text.
                EmailTemplateModel.MessageTemplate = EmailTemplateModel.MessageTemplate.HTMLStripper();
            }

            if (EmailTemplateModel.SubjectAppendCode.HasValue)
            {
                string textToAppend = string.Empty;
                // An append code outside the four handled values leaves textToAppend empty, so
                // only a space is added to the subject.
                switch ((SubjectAppendItems)EmailTemplateModel.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeArabicName: textToAppend = employee.Arabic_Name; break;
                    case SubjectAppendItems.EmployeeEnglishName: textToAppend = employee.English_Name; break;
                    case SubjectAppendItems.PermissionTypeNameAr: textToAppend = fields.PermissionTypeNameAr; break;
                    case SubjectAppendItems.PermissionTypeNameEn: textToAppend = fields.PermissionTypeName; break;

                }
                EmailTemplateModel.Subject += " " + textToAppend;
            }

            return EmailTemplateModel;
        }

        #endregion Save

        #region Delete

        /// <summary>
        /// Deletes a request only when no approver has acted and the caller created it. The
        /// attachment folder is removed and the delete is logged only after the repository reports
        /// success. Exceptions are logged and returned as a general error, and the hub is signalled
        /// only on success.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestDelete))
                return View("Security/UnAuthorized");

            string errorMessage;
            bool result;

            try
            {
                PermissionRequestRepository repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
                PermissionRequestModel item = repo.GetDetailsById(id);
                // Unlike the edit rule, MainType is not checked here, so the creator can delete a
                // request of any MainType while it has no approvals.
                if (item.HaveAnyApproval || item.AddBy != CurrentUser.UserCode)
                {
                    string errorMessage1 = WFCommonRes.MsgCantDeleteRequestHaveAction;
                    return Json(new RetrunedResult<bool>(false, errorMessage1), JsonRequestBehavior.AllowGet);
                }
                #region logging
                PermissionRequestModel oldEntity = null; 
                if (AppSettings.AuditingDataEnabled)
                {
                    // The row is read for the audit log before it is deleted.
                    oldEntity = repo.GetByIdForLog(id);
                }
                #endregion


                repo.Delete(id);



                //Delete attachements
                if (repo.OperationResult > 0)
                {
                    // Files are removed only after the row is gone, so a failed delete keeps the
                    // attachment.
                    DeleteAttachments(item);
                    result = true;
                    errorMessage = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    errorMessage = ValidationMessageRes.DeleteFailed;
                }

                #region logging
                if (result)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        LogDataDelete(oldEntity);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                result = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ErrorLog, "Delete Permission Request Error");
            }

            if (result)
            {
                StartWorkFlowHub(RequestType.PermissionRequest);
            }

            var returned = new RetrunedResult<bool>(result, errorMessage);
            return Json(returned, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Removes the attachment folder built from the same module, type and padded-id segments
        /// that SaveAttachment uses, and only when the request had an attachment path.
        /// </summary>
        private void DeleteAttachments(PermissionRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.AttachementFilePath))
            {
                DeleteRequestFile(CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"), model.PermissionRequestId.GetValueOrDefault().ToString("0000000"));
            }
        }

        /// <summary>
        /// Logs the delete on a background thread. When the deleted row has CancelRequestNumber
        /// set, it also logs an update of that referenced request's Closed flag from true to false.
        /// </summary>
        private void LogDataDelete(PermissionRequestModel oldEntity)
        {
            var httpContext = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(new ParameterizedThreadStart((t) =>
            {

                var remark = string.Format("Removing Permission request for Employee {0}", oldEntity.EmployeeId);
                var rermarkAr = string.Format("حذف طلب إذن للموظف {0}", oldEntity.EmployeeId);
                var logginglist = new List<LoggingModel> { new LoggingModel() { OldEntity = oldEntity, Remarks = remark, RemarksAr = rermarkAr, AuditType = AuditTypes.Delete } };
                if (oldEntity.CancelRequestNumber.HasValue)
                {
                    logginglist.Add(new LoggingModel() { OldEntity = new PermissionRequestModel { PermissionRequestId = oldEntity.CancelRequestNumber, Closed = true }, Remarks = remark, RemarksAr = rermarkAr, AuditType = AuditTypes.Update, NewEntity = new PermissionRequestModel { PermissionRequestId = oldEntity.CancelRequestNumber, Closed = false } });

                }
                LogAsync(httpContext, userCode, SystemMenus.PermissionRequest, logginglist, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();
        }
        #endregion Delete

        #region Notification functions


        /// <summary>
        /// Creates a cancelling request from an existing one. The loaded row is reused as a new
        /// request with MainType Cancelling, CancelRequestNumber set to the original id, fresh add
        /// stamps, both approvals pending and no attachment. CancelPermission writes it and returns
        /// the new id, and signatures are built as for an insert inside a TransactionScope. Push,
        /// email and audit follow only after the scope commits.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(long id)
        {

            if (!CheckAuthorization((int)WorkFlowPrivileges.PermissionRequestCancel))
                return View("Security/UnAuthorized");

            bool result;
            string errorMessage = string.Empty;
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            List<int> requestIds = new List<int>();
            try
            {
                PermissionRequestRepository repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage);

                var permissionRequest = repo.GetById(id);

                // Clearing the id makes the copy a new record instead of an update of the
                // original.
                permissionRequest.PermissionRequestId = null;
                permissionRequest.MainType = (byte)RequestCategory.Cancelling;
                permissionRequest.Closed = false;
                permissionRequest.CancelRequestNumber = id;
                permissionRequest.AddDate = currentDate;
                permissionRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                permissionRequest.AddBy = CurrentUser.UserCode;
                permissionRequest.DepartmentApproval = (byte)RequestApprovalState.Pending;
                permissionRequest.HRApproval = (byte)RequestApprovalState.Pending;
                // The attachment path is cleared, so the cancelling request carries no file.
                permissionRequest.AttachementFilePath = null;
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                using (var ts = new TransactionScope(TransactionScopeOption.Required))
                {

                    permissionRequest.PermissionRequestId = repo.CancelPermission(permissionRequest);

                    if (repo.OperationResult > 0)
                    {

                        // Passing isAdd as true forces a fresh signature chain, whatever
                        // WFDeleteSignatureAndAddInRequestModified is set to.
                        result = SaveRequestSignatures(permissionRequest, true, ref errorMessage, ref lstMailAddresses, ref requestIds);
                    }
                    else
                    {
                        result = false;
                        errorMessage = PermissionRequestRes.CancelPermissionFailed;
                    }
                    if (result)
                    {
                        ts.Complete();
                    }
                }
                if (result)
                {
                    var requestSettings = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(2);

                    // The push goes to the user ids returned by SaveRequestSignatures, after
                    // filtering through GetUsersFromMobileToken, and uses the cancel notification
                    // template.
                    if (requestSettings.IsMobile)
                    {
                        SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
                        PermissionRequestSignatureRepository signatureRepository = new PermissionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        var signatureId = signatureRepository.GetSignatureIdForNotificationFirstSign(permissionRequest.PermissionRequestId.GetValueOrDefault());

                        var firebaseNotificationCommen = new FirebaseNotificationCommenModel
                        {
                            UserIdz = requestIds,
                            RequestType = (int)RequestType.PermissionRequest,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = (int)FirebaseCodes.FirebaseNotificationRequestCancel,
                            SignatureLink = GetSignatureLink((int)RequestType.PermissionRequest, permissionRequest.PermissionRequestId.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = permissionRequest.PermissionRequestId.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = (int)RequestType.PermissionRequest,
                                RequestStatus = 0
                            }
                        };
                        firebaseNotificationCommen.UserIdz = securityRepository.GetUsersFromMobileToken(firebaseNotificationCommen.UserIdz).Distinct().ToList();
                        if (firebaseNotificationCommen.UserIdz.Count > 0)
                        {
                            SendFirebaseNotification(permissionRequest, firebaseNotificationCommen);
                        }
                    }
                    // The email is built from the cancelling request, so its request id and
                    // signature link refer to the new record.
                    var EmailTemplateModel = GetEmailTemplateForRequest(permissionRequest, EmailTemplateCodes.PermissionRequestCancelNotification, lstMailAddresses);
                    SendRequestNotification(requestSettings, RequestType.PermissionRequest, permissionRequest.TrackCode, lstMailAddresses, null, null, EmailTemplateModel, permissionRequest.PermissionRequestId.GetValueOrDefault());
                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    #region logging
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The original id and the new cancelling id are both passed, so the log
                        // can record the close and the insert.
                        LogDataCancel(id, permissionRequest.PermissionRequestId.GetValueOrDefault());
                    }
                    #endregion logging
                }
            }
            catch (Exception ex)
            {
                result = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ErrorLog, "Cancel Permission Request Error");
            }

            if (result)
            {
                StartWorkFlowHub(RequestType.PermissionRequest);
            }

            var returned = new RetrunedResult<bool>(result, errorMessage);
            return Json(returned, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Logs two entries on a background thread: an update of the original request's Closed flag
        /// from false to true, and the insert of the cancelling request, read again by its new id.
        /// </summary>
        private void LogDataCancel(long permissionRequestId, long permissionRequestIdCancelled)
        {
            var httpContext = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(new ParameterizedThreadStart((t) =>
            {
                var repo = new PermissionRequestRepository(connectionString, CurrentLanguage);
                var permissionRequest = repo.GetByIdForLog(permissionRequestIdCancelled);
                var remarks = String.Format("Cancelling Permission request for Employee {0}", permissionRequest.EmployeeId);
                var remarksAr = String.Format("إلغاء طلب إذن للموظف {0}", permissionRequest.EmployeeId);
                var loggingModel = new List<LoggingModel>
                {
                    new LoggingModel 
                    { 
                        OldEntity = new PermissionRequestModel { PermissionRequestId = permissionRequestId, Closed = false }, 
                        Remarks = remarks, 
                        RemarksAr = remarksAr, 
                        AuditType = AuditTypes.Update,
                        NewEntity = new PermissionRequestModel { PermissionRequestId = permissionRequestId, Closed = true }
                    },
                    new LoggingModel 
                    { 
                        Remarks = remarks, 
                        RemarksAr = remarksAr, 
                        AuditType = AuditTypes.Insert, 
                        NewEntity = permissionRequest
                    },
                };
                LogAsync(httpContext, userCode, SystemMenus.PermissionRequest, loggingModel, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();
        }
        #endregion Notification functions

        #region Report

        /// <summary>
        /// When WFDisplayReportByFilter is true, the report is driven by a WHERE clause naming this
        /// request id. Otherwise the id and type go to the Report view through ViewBag, as a
        /// partial for Ajax callers.
        /// </summary>
        public ActionResult PermissionRequestReportDetails(long id, int permissionTypeId)
        {
            ViewBag.PermissionRequestId = id;
            ViewBag.PermissionTypeId = permissionTypeId;

            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDisplayReportByFilter").ConfigValue))
            {
                ViewBag.Filter = $"where [WF_PermissionRequest].PermissionRequestId={id}";
                return PartialView("ReportForRowByFilter");
            }


            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }
            return View("Report");

        }

        /// <summary>
        /// Builds the report filter from the search fields and hands it to the report view through
        /// ViewBag.
        /// </summary>
        public ActionResult PermissionReport(RequestSearch searchModel)
        {
            StringBuilder filter = GetPermissionFilter(searchModel);
            ViewBag.Filter = filter;

            if (Request.IsAjaxRequest())
            {
                return PartialView("PermissionRequestReport", searchModel);
            }
            return View("PermissionRequestReport", searchModel);
        }

        /// <summary>
        /// Builds the SQL WHERE text for the permission report. It always limits rows to the user's
        /// own employee or to employees linked to the user in SecurityUserEmployee, then appends
        /// one AND clause for each search field that is set. Dates are written as MM/dd/yyyy
        /// literals.
        /// </summary>
        public StringBuilder GetPermissionFilter(RequestSearch searchModel)
        {
            StringBuilder filter = new StringBuilder();
            // where 1=1 lets every later clause start with AND, whichever ones are present.
            filter.AppendLine("where 1=1");
            filter.AppendLine($"and( [WF_PermissionRequest].EmployeeId  in (select EmployeeCode from SecurityUser where SecurityUserCode ={CurrentUser.UserCode})" + $"or [WF_PermissionRequest].EmployeeId in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {CurrentUser.UserCode}))");
            if (searchModel.SrchEmployeeId != null)
            {
                filter.AppendLine($"And  [WF_PermissionRequest].EmployeeId = {searchModel.SrchEmployeeId}");
            }
            if (searchModel.SrchMainType != null)
            {
                filter.AppendLine($"And MainType = {searchModel.SrchMainType}");
            }
            if (searchModel.SrchFromDate != null)
            {
                filter.AppendLine("AND [WF_PermissionRequest].AddDate >= '" + searchModel.SrchFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchToDate != null)
            {
                // The add-date upper bound uses < the next day, so the whole last day is included
                // whatever the time of day. A to-date of day D becomes < D+1.
                filter.AppendLine("AND [WF_PermissionRequest].AddDate < '" + searchModel.SrchToDate.GetValueOrDefault().AddDays(1).ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchRequestFromDate != null)
            {
                filter.AppendLine("AND [WF_PermissionRequest].PermissionsDate >= '" + searchModel.SrchRequestFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.SrchRequestToDate != null)
            {
                // The permission-date upper bound is an inclusive <= on the date itself, with no
                // day added.
                filter.AppendLine("AND [WF_PermissionRequest].PermissionsDate <= '" + searchModel.SrchRequestToDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }

            if (!string.IsNullOrEmpty(searchModel.SrchSection))
            {
                long sectionCode;
                // A section value that does not parse as a long is ignored instead of causing an
                // error.
                if (long.TryParse(searchModel.SrchSection, out sectionCode))
                {
                    filter.AppendLine("AND Employees.SectionCode = " + sectionCode);
                }
            }

            // Each combination of the three department-approval flags maps to one clause. With
            // none selected, no clause is added and every state matches; with all three selected,
            // the clause is an OR of all three states.
            if (searchModel.DeptPending && !searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine($"And DepartmentApproval = {(int)RequestApprovalState.Pending} ");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine($"And DepartmentApproval = {(int)RequestApprovalState.Accepted} ");
            }
            if (!searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine($"And DepartmentApproval = {(int)RequestApprovalState.Refused} ");
            }
            if (searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filter.AppendLine($"And (DepartmentApproval = {(int)RequestApprovalState.Pending} or DepartmentApproval = {(int)RequestApprovalState.Accepted})");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine($"And(DepartmentApproval = {(int)RequestApprovalState.Accepted} or DepartmentApproval = {(int)RequestApprovalState.Refused}) ");
            }
            if (searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine($"And(DepartmentApproval = {(int)RequestApprovalState.Pending} or DepartmentApproval = {(int)RequestApprovalState.Refused}) ");
            }
            if (searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filter.AppendLine($"And(DepartmentApproval = {(int)RequestApprovalState.Pending} or DepartmentApproval = {(int)RequestApprovalState.Accepted} or DepartmentApproval = {(int)RequestApprovalState.Refused}) ");
            }
            if (searchModel.SrcGeneralTypeCode != null)
            {
                filter.AppendLine($"AND GeneralTypes.GeneralTypeCode = {searchModel.SrcGeneralTypeCode}");
            }
            return filter;
        }


        #endregion Report

        #region Private Functions
        /// <summary>
        /// Collects the values placed into email and mobile templates. The receiver name is the
        /// single recipient's names, a fixed "All" with an Arabic counterpart when there are
        /// several recipients, and empty when there are none. Dates are formatted yyyy-MM-dd, with
        /// dd-MM-yyyy for PermissionDateEn. The signatory names are empty when currentEmployee is
        /// null.
        /// </summary>
        private PermissionRequestFields GetTemplateFields(string signatureLink, PermissionRequestModel permissionRequest,
            List<EmployeeModel> lstMailAddresses, EmployeeModel currentEmployee, EmployeeModel employee, TimePermissionsTypeModel permissionType)
        {
            string receiverEmployeeNameAr, receiverEmployeeNameEn;
            if (lstMailAddresses.Count > 1)
            {
                receiverEmployeeNameAr = "جميعاً";
                receiverEmployeeNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverEmployeeNameAr = lstMailAddresses[0].Arabic_Name;
                receiverEmployeeNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverEmployeeNameAr = string.Empty;
                receiverEmployeeNameEn = string.Empty;
            }

            var fields = new PermissionRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PermissionTypeName = permissionType.Name,
                PermissionTypeNameAr = permissionType.Arabic_Name,
                RequestDate = permissionRequest.AddDate.ToString("yyyy-MM-dd"),
                PermissionDate = permissionRequest.PermissionsDate.ToString("yyyy-MM-dd"),
                PermissionDateEn = permissionRequest.PermissionsDate.ToString("dd-MM-yyyy"),
                FromTime = permissionRequest.TimeFromFormatted,
                ToTime = permissionRequest.TimeToFormatted,
                TotalMinutes = permissionRequest.TotalMinutes.ToString(),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverEmployeeNameAr,
                ReceiverUserNameEn = receiverEmployeeNameEn,
                SignatureLink = signatureLink
            };

            return fields;
        }

        #endregion

        #region Mobile notification
        /// <summary>
        /// Copies the connection string, language and current employee code into the notification
        /// model on the request thread. The template is then built, and the base
        /// SendFirebaseNotification overload called, on a background thread.
        /// </summary>
        private void SendFirebaseNotification(PermissionRequestModel permissionRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;

            var commonRepositry = new LookupRepository(ConnectionString, CurrentLanguage);
            new Thread(new ParameterizedThreadStart((t) =>
            {
                firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(permissionRequest, firebaseNotification, commonRepositry);
                SendFirebaseNotification(firebaseNotification);
            }))
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs on the background thread using the connection string and language stored in the
        /// model. It loads the employee and the mobile template for the notification and request
        /// type, then fills both Body and Arabic_Body from the same fields.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PermissionRequestModel permissionRequest,
            FirebaseNotificationCommenModel firebaseNotification, LookupRepository commonRepository)
        {

            EmployeeRepository employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel employee = employeeRepository.GetEmpInfoForEmailTemplate(permissionRequest.EmployeeId);

            MobileNotificationTemplateRepository templateRepository = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var mobileNotificationTemplateModel = templateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode,
                firebaseNotification.RequestType);

            EmployeeModel currentEmployee = employeeRepository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode ?? 0);

            // First throws when no permission type matches TimePermissionCode, which ends the
            // background thread without sending.
            var permissionType = commonRepository.GetPermissionTypes().First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);

            var fields = GetTemplateFields(firebaseNotification.SignatureLink, permissionRequest, firebaseNotification.MailingList, currentEmployee, employee, permissionType);

            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(fields);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(fields);

            return mobileNotificationTemplateModel;
        }

        #endregion Mobile notification

        #region ajax

        /// <summary>
        /// Ajax lookup of permission time for an employee on a date. It returns an empty JSON array
        /// when either argument is missing.
        /// </summary>
        public JsonResult GetPermissionRequestTime(DateTime? overtimeDate, int? employeecode)
        {
            if (overtimeDate == null || employeecode == null)
            {
                return Json(new List<LookupModel>(), JsonRequestBehavior.AllowGet);
            }

            var model = new PermissionRequestRepository(ConnectionString, CurrentLanguage).GetPermissionRequestTime(overtimeDate.Value, employeecode.Value);
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion ajax
    }
}
