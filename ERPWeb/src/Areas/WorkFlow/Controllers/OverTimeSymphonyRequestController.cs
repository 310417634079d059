/*
 * Handles overtime requests in a workflow area: a grid list, detail and signature views, a
 * single-request editor, a multi-row add form, delete, cancel, and small JSON lookups for form
 * fields. Writes follow one path. A validate endpoint checks edit locks and overlaps first. The
 * save then runs inside a TransactionScope: the request row, then the approval signatures built
 * from the employee's workflow track, then the attachment move, then the commit. Only after a
 * commit are notification mail, a background audit log and StartWorkFlowHub triggered. No state is
 * held between calls beyond two constants; each action builds its own repositories from
 * ConnectionString and CurrentLanguage and checks its privilege code first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOWeb.Helper;
using DALTATO.Integration;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using BLL.WorkFlow;
using RequestCommonRes = Models.WorkFlow.Resources.WFCommonRes;
using CommonRes = Models.Base.Resources.ValidationMessageRes;
using ValidationRes = Models.Base.Resources.ValidationMessageRes;
using ERPWeb.Helper;
using Microsoft.AspNet.SignalR;
using System.IO;
using System.Transactions;
using Models.Logging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
  /// <summary>
  /// Every record handled here is an overtime request; actions create repositories per call rather
  /// than keeping instance fields.
  /// </summary>
  public class OverTimeSymphonyRequestController : WorkFlowBaseController
  {

    #region Properties

    /// <summary>
    /// The int form is what the track lookup and the request-type lookup take.
    /// </summary>
    private const RequestType RequestTypeEnum = RequestType.OverTimeRequest;
    private const int RequestTypeInt = (int)RequestTypeEnum;

    #endregion

    #region Actions

    [Audit]
    public ActionResult Index()
    {
      // Users without the list privilege get the unauthorized view instead of the page; the
      // request-type list feeds the page's filter.
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestList)) return View(UnAuthorized);
      ViewBag.RequestEmployeeTypes = CommonHelper.GetEmployeeOverTimeRequestType();

      return View();
    }

    public ActionResult OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
    {
      // User identity and section scope are overwritten from the signed-in user, so values posted
      // by the client for these fields are ignored. A missing main type becomes 0.
      searchModel.SrchUserId = CurrentUser.UserCode;
      searchModel.SrchMainType = (byte)searchModel.SrchMainType.GetValueOrDefault();
      searchModel.SrchUserSections = this.CurrentUser.UserSections;

      // Kendo's paging and sorting request is converted to the repository's paging form, and the
      // paged Items and Count become the grid's Data and Total.
      var pagingRequest = ConvertDataSourceRequestToPagingRequest(request);
      var overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
      var overtimeRequestPagingResult = overTimeRequestRepository.GetAll(searchModel, pagingRequest);

      var dataSourceResult = new DataSourceResult
      {
        Data = overtimeRequestPagingResult.Items,
        Total = overtimeRequestPagingResult.Count
      };

      return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
    }

    public ActionResult Details(long id)
    {
      var overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
      var overTimeRequests = overTimeRequestRepository.GetDetailsById(id);
      // Ajax callers get the partial view for embedding in an existing page; normal navigation
      // gets the full view.
      if (Request.IsAjaxRequest())
        return PartialView(overTimeRequests);
      return View(overTimeRequests);
    }

    /// <summary>
    /// Lists the signature rows recorded against one request, with the same partial-or-full view
    /// choice as Details.
    /// </summary>
    public ActionResult OverTimeRequestSignatures(long id)
    {
      var overTimeRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);
      var signatures = overTimeRequestSignatureRepository.GetAllByOverTimeSymphonyRequest(id);
      if (Request.IsAjaxRequest())
        return PartialView(signatures);
      return View(signatures);
    }

    /// <summary>
    /// With an id, loads an existing request and decides whether it may still be changed; without
    /// one, builds a new draft for the signed-in employee. Either way it then fills the hourly
    /// salary, factor and overtime type name shown on the form.
    /// </summary>
    public ActionResult Save(long? id)
    {
      // Opening an existing request needs the edit privilege; a new one needs the add privilege.
      var privilege = id == null ? WorkFlowPrivileges.OverTimeRequestAdd : WorkFlowPrivileges.OverTimeRequestEdit;
      if (!CheckAuthorization((int)privilege)) return View(UnAuthorized);
      // Client-local time drives every stamp and the Hijri equivalents derived from it.
      var addDate = GetClientDateTime(DateTime.UtcNow);
      OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);

      OverTimeSymphonyRequestModel overTimeRequest;
      if (id != null)
      {
        overTimeRequest = overTimeRequestRepository.GetById(id.GetValueOrDefault());
        overTimeRequest.RecordLastChangeBy = CurrentUser.UserCode;
        overTimeRequest.RecordChangeDate = addDate;
        var overtimeRequestDetails = overTimeRequestRepository.GetDetailsById(id.GetValueOrDefault());
        // The form is locked (CantEdit) once any approval exists, once the request has left the
        // Saved state, or when the viewer is not its creator. ValidateOverTimeRequest repeats the
        // same test before a save.
        if (overtimeRequestDetails.HaveAnyApproval.GetValueOrDefault() || overtimeRequestDetails.MainType != (byte)RequestMainType.Saved ||
            overtimeRequestDetails.RecordAddBy != CurrentUser.UserCode)
          overTimeRequest.CantEdit = true;
      }
      else // add
      {
        // New drafts start in the Saved state with both approvals under progress. EmployeeId falls
        // back to 0 when the user has no employee code.
        overTimeRequest = new OverTimeSymphonyRequestModel()
        {
          RequestDate = addDate.Date,
          MainType = (byte)RequestMainType.Saved,
          RequestDateHijri = DateUtilities.ConvertDateToHijri(addDate),
          DepartmentApproval = (byte)DepartmentApprovalType.UnderProgress,
          HRApproval = (byte)HrApprovalType.UnderProgress,
          RecordAddBy = CurrentUser.UserCode,
          RecordAddDate = addDate,
          AddDateHijri = DateUtilities.ConvertDateToHijri(addDate),
          EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault(),
        };
        // Without an employee code no track is looked up, so TrackName stays empty and TrackCode
        // keeps its default.
        if (CurrentUser.EmployeeCode != null)
        {
          EmployeeTrackRepository employeeTrackRepository =
                 new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
          var track = employeeTrackRepository.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(),
                 RequestTypeInt, false);
          overTimeRequest.TrackName = track.TrackName;
          overTimeRequest.TrackCode = track.TrackId.GetValueOrDefault();
        }
      }

      // The default instance leaves Factor and the type names at their defaults when the request
      // has no overtime type yet.
      OvertimeTypeModel overtime = new OvertimeTypeModel();

      if (overTimeRequest.OvertimeTypeCode > 0 && overTimeRequest.OvertimeTypeCode != null)
      {
        OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
        overtime = overtimeTypeRepository.GetById(overTimeRequest.OvertimeTypeCode.GetValueOrDefault());
      }

      // Both divisors come from configuration; a value that is not numeric makes Convert.ToInt32
      // throw here.
      int daysCount = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
      int hourCount = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
      double basicSalary = 0;

      // Salary is looked up only for employee-type requests with a positive employee id; other
      // requests show an hourly rate of 0.
      if (overTimeRequest.EmployeeId > 0 && overTimeRequest.EmployeeId != null && overTimeRequest.RequestTypeCode == (int)OvertimeRequestType.Emloyee)
      {
        var employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
        basicSalary = employeeRepository.GetEmployeeBasicSalary(overTimeRequest.EmployeeId.GetValueOrDefault());
      }

      // Worked example: basic salary 6000, 30 working days and 8 hours give 6000 / 30 = 200 per
      // day and 200 / 8 = 25 per hour. basicSalary is a double, so a zero divisor yields infinity
      // or NaN rather than an exception.
      overTimeRequest.SalaryForHour = (basicSalary / daysCount) / hourCount;
      overTimeRequest.Factor = overtime.Factor;
      // The display name follows the UI language.
      overTimeRequest.OverTimeTypeName = CurrentLanguage == Languages.Arabic ? overtime.Arabic_Name : overtime.Name;

      if (Request.IsAjaxRequest())
        return PartialView(overTimeRequest);
      return View(overTimeRequest);
    }

    /// <summary>
    /// Pre-save check that the client calls before the save POST. It rejects requests that may no
    /// longer be edited, invalid models, and overlaps reported by the repository.
    /// </summary>
    [HttpPost]
    public ActionResult ValidateOverTimeRequest(OverTimeSymphonyRequestModel overTimeRequest)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestSave)) return View(UnAuthorized);

      // Only existing requests are subject to the edit lock; new ones go straight to model
      // validation.
      if (overTimeRequest.OverTimeRequestId != null)
      {
        OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
        var restRequestDetails = overTimeRequestRepository.GetDetailsById(overTimeRequest.OverTimeRequestId.GetValueOrDefault());
        if (restRequestDetails.HaveAnyApproval.GetValueOrDefault() || restRequestDetails.MainType != (byte)RequestMainType.Saved ||
            restRequestDetails.RecordAddBy != CurrentUser.UserCode)
          return Json(new ValueResultModel<bool, string>(false, RequestCommonRes.MsgCantEditRequestHaveAction));
      }

      if (!ModelState.IsValid)
        return Json(new ValueResultModel<bool, string>(false, GetModelError()));

      using (OverTimeSymphonyRequestRepository repository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage))
      {
        // The configured per-day count is passed to the repository's duplicate check. Results 1
        // and 2 select the two overlap messages; any other value counts as no conflict.
        int countPerDay = Convert.ToInt32(CommonHelper.GetConfigParameter("WFOverTimeCountPerDay").ConfigValue);
        var result = repository.CheckDuplicateOverTimeRequest(overTimeRequest, countPerDay);
        if (result == 1)
          return Json(new ValueResultModel<bool, string>(false, OverTimeRequestRes.MsgEmployeeHaveOverlappedRequestsTime));
        else if (result == 2)
          return Json(new ValueResultModel<bool, string>(false, OverTimeRequestRes.MsgEmployeeHaveOverlappedRequests));

        // Success comes back as a GenericObjectResultModel while errors use ValueResultModel, so
        // the client reads two result shapes from this endpoint.
        return Json(new GenericObjectResultModel<bool, int>(true, 0));
      }
    }

    /// <summary>
    /// Saves one request and its approval chain as a unit. Mail, audit and the hub call run only
    /// after the transaction has been completed and disposed.
    /// </summary>
    [HttpPost]
    public ActionResult Save(OverTimeSymphonyRequestModel overTimeRequest)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestSave)) return View(UnAuthorized);
      bool isValid;
      var errorMessage = string.Empty;
      var lstMailAddresses = new List<EmployeeModel>();
      // A null id means insert. The same flag decides whether signatures are always rebuilt and
      // whether StartWorkFlowHub is called.
      var isAdd = overTimeRequest.OverTimeRequestId == null;
      OverTimeSymphonyRequestModel oldEntity = null;
      // The pre-change row is read before the transaction so the audit entry can hold both the old
      // and the new state.
      if (!isAdd && AppSettings.AuditingDataEnabled)
        oldEntity = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage)
          .GetById(overTimeRequest.OverTimeRequestId.GetValueOrDefault());

      // Every database write inside this scope rolls back unless Complete is reached, that is,
      // unless both the request and its signatures were saved.
      using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
      {
        // Every save, insert or edit, puts the request back under processing.
        overTimeRequest.RequesStatus = (byte)RequestStatus.UnderProcessing;

        isValid = SaveOverTimeRequest(overTimeRequest, ref errorMessage);
        if (isValid)
        {
          // EmployeeId is replaced by the signed-in user's employee code before the track is
          // resolved, so approvers are looked up relative to the submitter. The request row has
          // already been written with the posted value.
          overTimeRequest.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
          isValid = SaveRequestSignatures(overTimeRequest, isAdd, ref errorMessage, ref lstMailAddresses);
        }
        if (isValid)
        {
          // The attachment is moved only once both database writes have succeeded.
          SaveRequestFile(overTimeRequest);
          transaction.Complete();
        }
      }
      // These steps run after the scope is disposed, so they only ever follow a committed save.
      if (isValid)
      {
        errorMessage = CommonRes.SaveSuccessWithSendingEmail;
        var requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
        var requestType = requestTypeRepository.GetById(RequestTypeInt);

        // Email is sent only when the request type is configured for notifications. Recipients are
        // the approvers gathered while the signatures were built.
        if (requestType.SendEmailNotification)
        {
          var emailTemplate = GetEmailTemplateForRequest(overTimeRequest, EmailTemplateCodes.Advance_AddNext, lstMailAddresses);
          SendMailWithEmbeddedImagesAsync(RequestType.OverTimeRequest, overTimeRequest.TrackCode, lstMailAddresses, null, null, emailTemplate.Subject, emailTemplate.Body, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
        }
        if (AppSettings.AuditingDataEnabled)
          LogDataSave(overTimeRequest.OverTimeRequestId.GetValueOrDefault(), oldEntity);
      }
      // Both operands are bool, so `&` behaves like `&&` here. Only a successful insert, not an
      // edit, calls StartWorkFlowHub.
      if (isValid & isAdd)
        StartWorkFlowHub(RequestType.OverTimeRequest);

      return Json(new ValueResultModel<bool, string>(isValid, errorMessage));
    }

    /// <summary>
    /// Writes the insert or update audit entry on a background thread. The request, user code and
    /// connection strings are read here on the request thread and captured, because the thread may
    /// run after the request has finished. The new state is re-read from the database so it
    /// reflects what was committed.
    /// </summary>
    private void LogDataSave(long overtimeRequestId, OverTimeSymphonyRequestModel oldEntity)
    {
      var request = HttpContext.Request;
      var userCode = CurrentUser.UserCode;
      var connectionString = ConnectionString;
      var loggingConnectionString = LoggingConnectionString;

      new System.Threading.Thread(t =>
      {
        var overtimeRequestRepository = new OverTimeSymphonyRequestRepository(connectionString, CurrentLanguage);
        var overTimeRequest = overtimeRequestRepository.GetByIdForLogData(overtimeRequestId);

        // A null oldEntity marks an insert; otherwise the entry is an update carrying both states.
        var singleAuditLog = new LoggingModel()
        {
          OldEntity = oldEntity,
          NewEntity = overTimeRequest,
          Remarks = oldEntity == null ? $"Inserting Overtime request for Employee {overTimeRequest.EmployeeId}" : $"Updating Overtime request for Employee {overTimeRequest.EmployeeId}",
          RemarksAr = oldEntity == null ? $"إضافة طلب وقت إضافي للموظف {overTimeRequest.EmployeeId}" : $"تعديل طلب وقت إضافي للموظف {overTimeRequest.EmployeeId}",
          AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
        };

        LogAsync(request, userCode, SystemMenus.OverTimeSymphonyRequest, new List<LoggingModel> { singleAuditLog }, connectionString, loggingConnectionString);
      })
      { IsBackground = true }.Start();
    }

    /// <summary>
    /// Inserts or updates one request row after a same-day duplicate check, deriving the payroll
    /// year and period from the request date. It returns false with errorMessage set on any
    /// failure, exceptions included, so that callers can leave their transaction uncompleted.
    /// </summary>
    private bool SaveOverTimeRequest(OverTimeSymphonyRequestModel overTimeRequest, ref string errorMessage)
    {
      try
      {
        using (OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage))
        {
          // A false return from DuplicationEmployee means the employee already has a request on
          // that date. A null EmployeeId is checked as 0.
          if (!overTimeRequestRepository.DuplicationEmployee(overTimeRequest.EmployeeId.GetValueOrDefault(), overTimeRequest.RequestDate.Date))
          {
            errorMessage = string.Format(OverTimeRequestRes.EmployeeHasRequestSameDay, overTimeRequest.EmployeeId);
            return false;
          }

          // Gregorian branches take the year and month from RequestDate; Hijri branches parse them
          // from the Hijri string.
          if (!AppBranchProperties.IsHijri)
          {
            overTimeRequest.PYear = (short)overTimeRequest.RequestDate.Year;
            overTimeRequest.Period = (byte)overTimeRequest.RequestDate.Month;
          }
          else
          {
            // This expects a four-digit year first and slash separators. For "YYYY/MM/DD" the last
            // slash is at index 7, so Substring(5, 2) takes MM; for "YYYY/M/DD" it is at index 6
            // and the length is 1. Any other layout throws, and the catch turns that into
            // GeneralError.
            overTimeRequest.PYear = Convert.ToInt16(overTimeRequest.RequestDateHijri.Substring(0,4));
            overTimeRequest.Period = Convert.ToByte(overTimeRequest.RequestDateHijri.Substring(5, overTimeRequest.RequestDateHijri.LastIndexOf("/") - 5));
          }
          // The time part is dropped before persisting, so the stored date matches the day used in
          // the duplicate check.
          overTimeRequest.RequestDate = overTimeRequest.RequestDate.Date;

          // Add returns the new id, which the signatures, the attachment folder and the mail link
          // all need afterwards.
          if (overTimeRequest.OverTimeRequestId.HasValue)
            overTimeRequestRepository.Edit(overTimeRequest);
          else
            overTimeRequest.OverTimeRequestId = overTimeRequestRepository.Add(overTimeRequest);

          // A non-positive OperationResult from the preceding Edit or Add counts as a failed save.
          if (overTimeRequestRepository.OperationResult <= 0)
          {
            errorMessage = CommonRes.SaveFailed;
            return false;
          }

          return true;
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and reported as a general error instead of propagating.
        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Overtime Request Error");
        errorMessage = CommonRes.GeneralError;
        return false;
      }
    }

    /// <summary>
    /// Used only to name an inactive user in validation messages.
    /// </summary>
    private string GetUserName(int userId)
    {
      var securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
      var user = securityUserRepository.GetById(userId);
      return user.UserName;
    }

    /// <summary>
    /// Builds the pending signature rows for the request from its track and collects the people to
    /// notify. Ordered tracks check the first step strictly, including delegation and active flags,
    /// then add later steps with Turn 2. Unordered tracks give every resolved step Turn 0.
    /// Skippable steps whose user is missing or inactive are dropped, and the following step
    /// numbers close the gap.
    /// </summary>
    private bool SaveRequestSignatures(OverTimeSymphonyRequestModel overTimeRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses)
    {
      try
      {
        // When true, editing a request rebuilds its signatures just as an insert does. When false,
        // an edit only collects mail recipients and writes no signature rows.
        bool deleteSignatureAndAddInModify = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

        TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
        EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
        EmployeeDelegationRepositry employeeDelegationRepositry = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
        TrackModel track = trackRepository.GetById(overTimeRequest.TrackCode);

        List<OverTimeSymphonyRequestSignatureModel> signatures = new List<OverTimeSymphonyRequestSignatureModel>();
        // Counts the skippable steps dropped so far; subtracting it renumbers later steps.
        // Example: steps 1, 2, 3 and 4 with step 2 skipped are stored as 1, 2 and 3.
        int skippedRecord = 0;

        if (track.IsOrdered)
        {
          // First() throws when the track has no details; the catch then reports a general error.
          var firstTrackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();

          // The first step's approver must exist and have a user account; unlike later steps, this
          // step is never skipped.
          EmployeeModel employee = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId.GetValueOrDefault(), firstTrackDetail.UserTypeId, firstTrackDetail.UserId);
          if (employee == null || employee.UserId == 0)
          {
            errorMessage = string.Format(ValidationRes.EmployeeInTrackNotFound, firstTrackDetail.UserTypeName);
            return false;
          }

          // A delegation in force at the request's add date replaces the first approver. A
          // delegate without a user id, or an inactive delegate, fails the save.
          var delegatedUser = employeeDelegationRepositry
            .GetDelegatorId(overTimeRequest.RecordAddDate, employee.EmployeeCode, RequestType.OverTimeRequest, overTimeRequest.EmployeeId);

          if (delegatedUser != null)
          {
            if (delegatedUser.UserId == 0)
            {
              errorMessage = string.Format(ValidationRes.EmployeeInTrackNotFound, firstTrackDetail.UserTypeName);
              return false;
            }

            if (delegatedUser.Active == 0)
            {
              errorMessage = string.Format(ValidationRes.MsgUserDelegatorNotActive, GetUserName(delegatedUser.UserId), firstTrackDetail.UserTypeName);
              return false;
            }
          }

          // The original approver's active flag is still checked even when a delegate will sign.
          if (employee.Active == 0)
          {
            errorMessage = string.Format(ValidationRes.MsgUserNotActive, GetUserName(employee.UserId), firstTrackDetail.UserTypeName);
            return false;
          }

          // For an ordered track, only the first approver or that approver's delegate is added to
          // the mail list.
          lstMailAddresses.Add(delegatedUser ?? employee);
          if (isAdd || (deleteSignatureAndAddInModify))
          {
            // The first step is stored with Turn 0 and every later step with Turn 2.
            signatures.Add(new OverTimeSymphonyRequestSignatureModel
            {
              UserId = delegatedUser?.UserId ?? employee.UserId,
              StepNumber = firstTrackDetail.StepNumber,
              Turn = 0,
              Approved = (byte)ApprovalStatus.Pending,
              OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
              UserTypeCode = firstTrackDetail.UserTypeId
            });

            // Later steps are resolved directly, without a delegation lookup.
            var notFirstStep = track.WF_TrackDetail.Where(p => p.StepNumber > firstTrackDetail.StepNumber);

            foreach (var trackDetail in notFirstStep)
            {
              EmployeeModel otherUser = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId);
              if (otherUser == null || otherUser.UserId == 0)
              {
                if (trackDetail.Skippable)
                {
                  skippedRecord++;
                  continue;
                }

                errorMessage = string.Format(ValidationRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                return false;
              }

              if (otherUser.Active == 0)
              {
                if (trackDetail.Skippable)
                {
                  skippedRecord++;
                  continue;
                }

                errorMessage = string.Format(ValidationRes.MsgUserNotActive, GetUserName(otherUser.UserId), trackDetail.UserTypeName);
                return false;
              }

              // With IgnoreDuplicateUser set, a user who already holds a signature on this request
              // is not added a second time.
              if (track.IgnoreDuplicateUser && signatures.Any(x => x.UserId == otherUser.UserId))
                continue;

              signatures.Add(new OverTimeSymphonyRequestSignatureModel
              {
                UserId = otherUser.UserId,
                StepNumber = trackDetail.StepNumber - skippedRecord,
                Approved = (byte)ApprovalStatus.Pending,
                Turn = 2,
                OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                UserTypeCode = trackDetail.UserTypeId
              });
            }
          }
        }
        else // is not ordered
        {
          // Unordered tracks resolve every step through delegation. Each resolved approver is
          // notified and, when rows are being written, gets a Turn 0 signature.
          foreach (var trackDetail in track.WF_TrackDetail)
          {
            EmployeeModel employee = employeeRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId);
            if (employee == null || employee.UserId == 0)
            {
              if (trackDetail.Skippable)
              {
                skippedRecord++;
                continue;
              }
              errorMessage = string.Format(ValidationRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
              return false;
            }

            var delegatedUser = employeeDelegationRepositry.GetDelegatorId(overTimeRequest.RecordAddDate, employee.EmployeeCode,
              RequestType.OverTimeRequest, overTimeRequest.EmployeeId);

            // A delegation without a user id is handled like a missing approver: skipped if the
            // step allows it, otherwise an error.
            if (delegatedUser != null && delegatedUser.UserId == 0)
            {
              if (trackDetail.Skippable)
              {
                skippedRecord++;
                continue;
              }
              errorMessage = string.Format(ValidationRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
              return false;
            }

            lstMailAddresses.Add(delegatedUser ?? employee);
            if (isAdd || (deleteSignatureAndAddInModify))
            {
              signatures.Add(new OverTimeSymphonyRequestSignatureModel
              {
                UserId = delegatedUser?.UserId ?? employee.UserId,
                StepNumber = trackDetail.StepNumber - skippedRecord,
                Approved = (byte)ApprovalStatus.Pending,
                Turn = 0,
                OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                UserTypeCode = trackDetail.UserTypeId
              });
            }
          }
        }
        // Having no rows to write, as on an edit with rebuilding disabled, still counts as
        // success.
        if (signatures.Any())
        {
          var overTimeRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);
          overTimeRequestSignatureRepository.AddRange(signatures);
          return overTimeRequestSignatureRepository.OperationResult > 0;
        }
        else
          return true;
      }
      catch (Exception ex)
      {
        // On a failed insert, the request's attachment folder is removed. The row itself is not
        // kept, because the caller does not complete its transaction after a false return.
        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Request Signatures Error");
        if (isAdd)
          DeleteRequestFile(overTimeRequest.OverTimeRequestId);
        errorMessage = CommonRes.GeneralError;
        return false;
      }
    }

    /// <summary>
    /// Builds the notification mail for a request. It picks the template by code and the signed-in
    /// employee's level, fills it with request fields, a link to the signature page and a recipient
    /// greeting, and may append the submitter's name to the subject.
    /// </summary>
    private EmailTemplateModel GetEmailTemplateForRequest(OverTimeSymphonyRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
    {
      string redirectLinkText = CommonHelper.GetConfigParameter("RedirectLinkText").ConfigValue;
      // Absolute link to the signature page, using the current request's scheme. It carries the
      // request id in clear and the selected branch id encrypted.
      var signatureLink = "<a href='" +
          (Url.Action("Index", "OverTimeSymphonyRequestSignature", new { Area = "WorkFlow" }, Request.Url?.Scheme) +
          "?requestId=" + model.OverTimeRequestId.GetValueOrDefault() +
          "&branchId=" + EncryptionManager.EncryptUrl(CurrentUser.SelectedBranchId.ToString()) + "'>" + redirectLinkText + "</a>");


      var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
      var employee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());

      EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
      
      var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);
 
      string mailAddresses, mailAddressesEn;
      // More than one recipient gets a fixed Arabic and English word for all; exactly one gets
      // that person's names; none gives empty strings.
      if (lstMailAddresses.Count > 1)
      {
        mailAddresses = "جميعاً";
        mailAddressesEn = "All";
      }
      else if (lstMailAddresses.Count == 1)
      {
        mailAddresses = lstMailAddresses[0].Arabic_Name;
        mailAddressesEn = lstMailAddresses[0].English_Name;
      }
      else
      {
        mailAddresses = string.Empty;
        mailAddressesEn = string.Empty;
      }

      var fields = new OverTimeRequestFields()
      {
        RequestDate = model.RequestDate.ToString("yyyy-MM-dd"),
        EventLocation = model.EventLocation,
        Comment = model.Comment,
        SignatoryName = employee != null ? employee.English_Name : CurrentUser.Name,
        SignatoryNameAr = employee != null ? employee.Arabic_Name : CurrentUser.Arabic_Name,
        ReceiverUserNameAr = mailAddresses,
        ReceiverUserNameEn = mailAddressesEn,
        SignatureLink = signatureLink
      };

      // The template body is rendered through RazorParse with these fields.
      emailTemplate.Body = emailTemplate.Body.RazorParse(fields);

      // SubjectAppendCode selects which of the employee's names is appended. Any other code
      // appends only a space.
      if (emailTemplate.SubjectAppendCode != null)
      {
        var subject = string.Empty;
        switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
        {
          case SubjectAppendItems.LoggedUserNameAr:
            subject = employee.Arabic_Name;
            break;
          case SubjectAppendItems.LoggedUserNameEn:
            subject = employee.English_Name;
            break;
        }

        emailTemplate.Subject = emailTemplate.Subject + " " + subject;
      }

      return emailTemplate;
    }

    /// <summary>
    /// Moves an uploaded attachment from the user's temp folder into a per-request folder. The
    /// posted name is resolved to a full path and accepted only if it lands directly in the temp
    /// folder, so names with directory parts such as ..\ or sub\ are ignored without error. The
    /// target folder is the request id padded to seven digits, for example 42 becomes 0000042.
    /// </summary>
    private void SaveRequestFile(OverTimeSymphonyRequestModel model)
    {
      if (!string.IsNullOrEmpty(model.FileName))
      {
        // Trailing separators are trimmed so the comparison with GetDirectoryName, which returns
        // none, can match.
        var tempFolder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName))
          .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var tempFile = Path.GetFullPath(Path.Combine(tempFolder, model.FileName));
        if (!string.Equals(Path.GetDirectoryName(tempFile), tempFolder, StringComparison.OrdinalIgnoreCase))
          return;
        var fileName = Path.GetFileName(tempFile);
        var filePath = model.OverTimeRequestId.GetValueOrDefault().ToString("0000000");
        var newFolderPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + "OverTimeSymphonyRequest/"), filePath);
        AttachmentHelper.SaveRequestFile(newFolderPath, tempFile, fileName, true, false);
      }
    }

    /// <summary>
    /// Deletes a request together with its attachment folder, then logs the change and calls
    /// StartWorkFlowHub on success.
    /// </summary>
    [HttpPost]
    public ActionResult Delete(long id)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestDelete)) return View(UnAuthorized);
      bool isValid = false;
      string errorMessage;
      try
      {
        OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
        var overTimeRequest = overTimeRequestRepository.GetDetailsById(id);
        // Deletion is refused once any approval exists or when the caller is not the creator.
        if (overTimeRequest.HaveAnyApproval.GetValueOrDefault() || overTimeRequest.RecordAddBy != CurrentUser.UserCode)
          return Json(new ValueResultModel<bool, string>(false, RequestCommonRes.MsgCantDeleteRequestHaveAction));

        // The audit snapshot is taken before the delete, while the row can still be read.
        OverTimeSymphonyRequestModel oldEntity = null;
        if (AppSettings.AuditingDataEnabled)
          oldEntity = overTimeRequestRepository.GetByIdForLogData(id);

        using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
        {
          overTimeRequestRepository.Delete(id);

          // The attachment folder is removed only after the repository reports a positive result
          // for the delete.
          if (overTimeRequestRepository.OperationResult > 0)
          {
            DeleteRequestFile(id);
            isValid = true;
          }

          if (isValid)
            transaction.Complete();
        }

        // Any exception in the steps above skips this message and falls through to GeneralError.
        errorMessage = isValid ? CommonRes.DeleteSuccess : CommonRes.DeleteFailed;

        if (isValid && AppSettings.AuditingDataEnabled)
          LogDataDelete(oldEntity);
      }
      catch (Exception ex)
      {
        isValid = false;
        errorMessage = CommonRes.GeneralError;
        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Delete Overtime Request Error");
      }
      if (isValid)
        StartWorkFlowHub(RequestType.OverTimeRequest);

      return Json(new ValueResultModel<bool, string>(isValid, errorMessage));
    }

    /// <summary>
    /// Removes the request's attachment folder and everything in it, if present. A null code maps
    /// to folder 0000000.
    /// </summary>
    private void DeleteRequestFile(long? requestCode)
    {
      var filePath = requestCode.GetValueOrDefault().ToString("0000000");
      var folderPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + "/OverTimeSymphonyRequest/"), filePath);
      if (Directory.Exists(folderPath))
        Directory.Delete(folderPath, true);
    }

    /// <summary>
    /// Logs the delete on a background thread from values captured on the request thread.
    /// </summary>
    private void LogDataDelete(OverTimeSymphonyRequestModel oldEntity)
    {
      var request = HttpContext.Request;
      var userCode = CurrentUser.UserCode;
      var connectionString = ConnectionString;
      var loggingConnectionString = LoggingConnectionString;

      new System.Threading.Thread(t =>
      {
        var remarks = $"Removing Overtime request for Employee {oldEntity.EmployeeId}";
        var remarksAr = $"حذف طلب وقت إضافي للموظف {oldEntity.EmployeeId}";

        var auditLogs = new List<LoggingModel>
        {
          new LoggingModel() {OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete}
        };

        // When the deleted record was a cancellation (CancelRequestNumber set), a second entry
        // records the cancelled request going from Closed true to Closed false.
        if (oldEntity.CancelRequestNumber.HasValue)
          auditLogs.Add(new LoggingModel()
          {
            OldEntity = new OverTimeSymphonyRequestModel()
            {
              OverTimeRequestId = oldEntity.CancelRequestNumber,
              Closed = true
            },
            Remarks = remarks, RemarksAr = remarksAr,
            AuditType = AuditTypes.Update,
            NewEntity = new OverTimeSymphonyRequestModel()
            {
              OverTimeRequestId = oldEntity.CancelRequestNumber,
              Closed = false
            }
          });

        LogAsync(request, userCode, SystemMenus.OverTimeSymphonyRequest, auditLogs, connectionString, loggingConnectionString);
      })
      { IsBackground = true }.Start();
    }

    /// <summary>
    /// A cancellation is stored as a new request copied from the original, with MainType Cancel and
    /// CancelRequestNumber pointing back to it. The new record gets its own signature chain and
    /// notification.
    /// </summary>
    [HttpPost]
    public ActionResult Cancel(long id)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestCancel)) return View(UnAuthorized);
      bool isValid;
      string errorMessage = string.Empty;
      var addDate = GetClientDateTime(DateTime.UtcNow);
      try
      {
        OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
        // oldOverTimeRequest and overTimeRequest are the same object, so the loaded original is
        // turned in place into the new cancel record.
        var oldOverTimeRequest = overTimeRequestRepository.GetById(id);

        var overTimeRequest = oldOverTimeRequest;
        // Clearing the id lets the repository store a new row. FileName is cleared so the cancel
        // record carries no attachment name.
        overTimeRequest.OverTimeRequestId = null;
        overTimeRequest.MainType = (byte)RequestMainType.Cancel;
        overTimeRequest.Closed = false;
        overTimeRequest.CancelRequestNumber = id;
        overTimeRequest.RecordAddDate = addDate;
        overTimeRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(addDate);
        overTimeRequest.RecordAddBy = CurrentUser.UserCode;
        overTimeRequest.DepartmentApproval = (byte)DepartmentApprovalType.UnderProgress;
        overTimeRequest.HRApproval = (byte)DepartmentApprovalType.UnderProgress;
        overTimeRequest.FileName = null;

        List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
        using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
        {
          // CancelOverTime returns the new record's id, which the signatures and the mail link
          // use.
          overTimeRequest.OverTimeRequestId = overTimeRequestRepository.CancelOverTime(overTimeRequest);

          if (overTimeRequestRepository.OperationResult > 0)
          {
            overTimeRequest.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
            // Signatures are always built as for an insert, whatever the rebuild-on-modify setting
            // says.
            isValid = SaveRequestSignatures(overTimeRequest, true, ref errorMessage, ref lstMailAddresses);
          }
          else
          {
            isValid = false;
            errorMessage = OverTimeRequestRes.CancelOverTimeFailed;
          }

          if (isValid)
            transaction.Complete();
        }

        if (isValid)
        {
          errorMessage = RequestCommonRes.RequestCancelSaveSuccessWithSendingEmail;
          // Cancellation notices use the TaskTimeout template code.
          var emailTemplate = GetEmailTemplateForRequest(overTimeRequest, EmailTemplateCodes.TaskTimeout, lstMailAddresses);
          SendMailWithEmbeddedImagesAsync(RequestType.OverTimeRequest, overTimeRequest.TrackCode, lstMailAddresses, null, null, emailTemplate.Subject, emailTemplate.Body, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
          if (AppSettings.AuditingDataEnabled)
            LogDataCancel(id, overTimeRequest.OverTimeRequestId.GetValueOrDefault());
        }
      }
      catch (Exception ex)
      {
        isValid = false;
        errorMessage = CommonRes.GeneralError;
        LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Cancel Overtime Request Error");
      }
      if (isValid)
        StartWorkFlowHub(RequestType.OverTimeRequest);

      return Json(new ValueResultModel<bool, string>(isValid, errorMessage));
    }

    /// <summary>
    /// Logs two entries on a background thread. The first is the original request moving from
    /// Closed false to Closed true; the second is the insert of the cancel record, re-read from the
    /// database.
    /// </summary>
    private void LogDataCancel(long overtimeRequestId, long overtimeRequestIdCancelled)
    {
      var request = HttpContext.Request;
      var userCode = CurrentUser.UserCode;
      var connectionString = ConnectionString;
      var loggingConnectionString = LoggingConnectionString;

      new System.Threading.Thread(t =>
      {
        var overtimeRequestRepository = new OverTimeSymphonyRequestRepository(connectionString, CurrentLanguage);
        var overtimeRequest = overtimeRequestRepository.GetByIdForLogData(overtimeRequestIdCancelled);
        var remarks = $"Cancelling Overtime request for Employee {overtimeRequest.EmployeeId}";
        var remarksAr = $"إلغاء طلب وقت إضافي للموظف {overtimeRequest.EmployeeId}";

        var auditLogs = new List<LoggingModel>
        {
          new LoggingModel()
          {
            OldEntity = new OverTimeSymphonyRequestModel() { OverTimeRequestId = overtimeRequestId, Closed = false }, Remarks = remarks, RemarksAr = remarksAr,
            AuditType = AuditTypes.Update,
            NewEntity = new OverTimeSymphonyRequestModel() { OverTimeRequestId = overtimeRequestId, Closed = true }
          },
          new LoggingModel() { Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Insert, NewEntity = overtimeRequest }
        };

        LogAsync(request, userCode, SystemMenus.OverTimeSymphonyRequest, auditLogs, connectionString, loggingConnectionString);
      })
      { IsBackground = true }.Start();
    }

    /// <summary>
    /// Prepares the multi-row add form: default header state and lookup lists for employees in the
    /// user's scope, request types, genders, sections, positions and open overtime types.
    /// </summary>
    public ActionResult Add()
    {
      var privilege = WorkFlowPrivileges.OverTimeRequestAdd;
      if (!CheckAuthorization((int) privilege)) return View(UnAuthorized);

      var addDate = GetClientDateTime(DateTime.UtcNow);
      
      OverTimeRequestAddModel overTimeRequest = new OverTimeRequestAddModel()
      {
        MainType = (byte) RequestMainType.Saved,
        DepartmentApproval = (byte) DepartmentApprovalType.UnderProgress,
        HRApproval = (byte) HrApprovalType.UnderProgress,
        RecordAddBy = CurrentUser.UserCode,
        RecordAddDate = addDate,
        AddDateHijri = DateUtilities.ConvertDateToHijri(addDate),
      };

      EmployeeSearch employeeSearch = new EmployeeSearch(true)
      {
        SectionCode = this.CurrentUser.UserSections,
        EmpCode = this.CurrentUser.EmployeeCode,
        UserEmployees = this.CurrentUser.UserEmployees,
        LocationCode = CurrentUser.LocationCode,
        SrchUserLocations = this.CurrentUser.UserLocations.Select(x=> x.LocationCode).ToList()
      };
      EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

      ViewBag.Employees = employeeRepository.GetEmployees(employeeSearch, CurrentCountry);

      ViewBag.RequestEmployeeTypes = CommonHelper.GetEmployeeOverTimeRequestType();

      ViewBag.GenderType = CommonHelper.GetGender();

      SecurityUserSectionRepository securityUserSectionRepository = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
      ViewBag.Sections = securityUserSectionRepository.GetSectionsByUser(CurrentUser.UserCode, CurrentUser.LocationCode, DropDownTextKinds.NameWithCode);

      PositionRepository PositionRepository = new PositionRepository(ConnectionString, CurrentLanguage);
      ViewBag.Positions = PositionRepository.GetAll();

      OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
      // IsClose != true keeps types whose flag is false or null.
      ViewBag.OvertimeTypes = overtimeTypeRepository.GetAll().Where(x => x.IsClose != true).ToList();

      EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
      // The track comes from the signed-in user's employee (0 when there is none) and applies to
      // every row added.
      var track = employeeTrackRepository.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(),
          RequestTypeInt, false);
      overTimeRequest.TrackCode = track.TrackId.GetValueOrDefault();

      if (Request.IsAjaxRequest())
        return PartialView(overTimeRequest);
      return View(overTimeRequest);
    }

    /// <summary>
    /// Returns section, position, gender code and hourly salary for one employee to prefill a row.
    /// Callers holding neither the add nor the edit privilege get a null JSON body.
    /// </summary>
    public JsonResult GetEmployeeInfo(int employeeCode)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestAdd) && !CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestEdit)) return Json(null, JsonRequestBehavior.AllowGet);
      var employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

      var name = employeeRepository.GetEmployeeInfo(employeeCode);
      int daysCount = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
      int hourCount = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
      double basicSalary = employeeRepository.GetEmployeeBasicSalary(employeeCode);
      // Same formula as the editor: basic salary divided by the configured days, then by the
      // configured hours.
      double SalaryForHour = (basicSalary / daysCount) / hourCount;
      // Sex true maps to code 1; false or null maps to 2.
      int genderCode = name.Sex.GetValueOrDefault() == true ? 1 : 2;

      return Json(new { SectionCode = name.SectionCode, SalaryForHour = SalaryForHour, PositionCode = name.PositionCode, GenderCode = genderCode}, JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// Checks every posted row against existing requests and stops at the first conflict, so only
    /// one message is returned even when several rows clash.
    /// </summary>
    [HttpPost]
    public ActionResult ValidateOvertimeRequestEmployees(OverTimeRequestAddModel overTimeRequest)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestSave)) return View(UnAuthorized);

      if (!ModelState.IsValid)
        return Json(new ValueResultModel<bool, string>(false, GetModelError()));

      using (OverTimeSymphonyRequestRepository repository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage))
      {
        int countPerDay = Convert.ToInt32(CommonHelper.GetConfigParameter("WFOverTimeCountPerDay").ConfigValue);
        foreach (var item in overTimeRequest.OvertimeRequestEmployees)
        {
          var result = repository.CheckDuplicateOvertimeRequestEmployee(item, countPerDay);
          if (result == 1)
            return Json(new ValueResultModel<bool, string>(false, OverTimeRequestRes.MsgEmployeeHaveOverlappedRequestsTime));
          else if (result == 2)
            return Json(new ValueResultModel<bool, string>(false, OverTimeRequestRes.MsgEmployeeHaveOverlappedRequests));
        }
        return Json(new ValueResultModel<bool>(true));
      }
    }

    /// <summary>
    /// Saves one request per posted row inside a single transaction. The first failing row stops
    /// the loop and nothing is committed. All rows share the header fields, the track and one unit
    /// number.
    /// </summary>
    [HttpPost]
    public ActionResult Add(OverTimeRequestAddModel overtimeRequest)
    {
      if (!CheckAuthorization((int)WorkFlowPrivileges.OverTimeRequestSave)) return View(UnAuthorized);

      bool isValid = false;
      string errorMessage = string.Empty;
      List<long> overtimeRequestsIds = new List<long>();
      OverTimeSymphonyRequestModel overtimeRequestDet = new OverTimeSymphonyRequestModel();
      List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
     
      using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
      {
        OverTimeSymphonyRequestRepository overTimeRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
        // Read once before the loop, so every row in this batch gets the same UnitNumber.
        double unutNumber = overTimeRequestRepository.GetMaxUnutNumber();

        foreach (var item in overtimeRequest.OvertimeRequestEmployees)
        {
          overtimeRequestDet = new OverTimeSymphonyRequestModel()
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
            RequestDate = item.RequestDate,
            RequestDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(item.RequestDate),
            IsNextDay = item.IsNextDay,
            HoursCount = item.HoursCount,
            HoursCountAfterFactor = item.HoursCountAfterFactor,
            MinutesCount = item.MinutesCount,
            MinutesCountAfterFactor = item.MinutesCountAfterFactor,
            OvertimeTypeCode = item.OvertimeTypeCode,
            TimeTo = item.TimeTo,
            RequesStatus = (byte)RequestStatus.UnderProcessing,
            RequestTypeCode = item.RequestTypeCode,
            PositionCode = item.PositionCode,
            UnitNumber = unutNumber
          };

          // Type 2 rows carry a gender code instead of an employee; type 1 rows carry an employee
          // code as text. Empty strings become 0. Text that is not numeric makes Convert throw;
          // the exception leaves this method and the transaction is not completed.
          if (item.RequestTypeCode == 2)
          {
            overtimeRequestDet.GenderCode = string.IsNullOrEmpty(item.GenderCode) ? 0 : Convert.ToInt16(item.GenderCode);
          }
          else if (item.RequestTypeCode == 1)
          {
            overtimeRequestDet.EmployeeId = string.IsNullOrEmpty(item.EmployeeCodeStr) ? 0 : Convert.ToInt32(item.EmployeeCodeStr);
          }

          isValid = SaveOverTimeRequest(overtimeRequestDet, ref errorMessage);
          // Set after the row is saved, so the track is resolved for the submitter, as in the
          // single save.
          overtimeRequestDet.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();

          if (isValid)
          {
            isValid = SaveRequestSignatures(overtimeRequestDet, true, ref errorMessage, ref lstMailAddresses);
          }

          if (isValid)
          {
            SaveRequestFile(overtimeRequestDet);
            overtimeRequestsIds.Add(overtimeRequestDet.OverTimeRequestId.GetValueOrDefault());
          }

          // Breaking here leaves Complete uncalled, so rows saved earlier in the batch roll back
          // too.
          if (!isValid)
            break;
        }

        if (isValid)
          transaction.Complete();
      }
      if (isValid)
      {
        // Mail goes out once for the whole batch. Recipients accumulate across rows, so several
        // rows usually produce the all-recipients greeting. The link and track come from the last
        // saved row.
        var emailTemplate = GetEmailTemplateForRequest(overtimeRequestDet, EmailTemplateCodes.AccountStatmentDistributed, lstMailAddresses);
        SendMailWithEmbeddedImagesAsync(RequestType.OverTimeRequest, overtimeRequestDet.TrackCode, lstMailAddresses, null, null, emailTemplate.Subject, emailTemplate.Body, overtimeRequestDet.OverTimeRequestId.GetValueOrDefault());
      }

      // A specific error from a failing row is kept; otherwise the generic success or failure text
      // is chosen. An empty row list leaves isValid false and reports GeneralError.
      if (string.IsNullOrEmpty(errorMessage))
      {
        errorMessage = isValid ? CommonRes.SaveSuccess : CommonRes.GeneralError;
      }

      if (isValid && AppSettings.AuditingDataEnabled)
        LogDataAdd(overtimeRequestsIds);

      return Json(new ValueResultModel<bool, string>(isValid, errorMessage));
    }

    /// <summary>
    /// Re-reads each saved row on a background thread and logs them together as one batch of
    /// inserts.
    /// </summary>
    private void LogDataAdd(List<long> overtimeRequestIdz)
    {
      var request = HttpContext.Request;
      var userCode = CurrentUser.UserCode;
      var connectionString = ConnectionString;
      var loggingConnectionString = LoggingConnectionString;

      new System.Threading.Thread(t =>
      {
        var auditLogs = new List<LoggingModel>();

        var remarks = "Inserting Overtime request";
        var remarksAr = "إضافة طلب وقت إضافي";

        OverTimeSymphonyRequestRepository overtimeRequestRepository = new OverTimeSymphonyRequestRepository(connectionString, CurrentLanguage);

        foreach (var id in overtimeRequestIdz)
        {
          var overTimeRequest = overtimeRequestRepository.GetByIdForLogData(id);
          auditLogs.Add(new LoggingModel() { NewEntity = overTimeRequest, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Insert });
        }
        LogAsync(request, userCode, SystemMenus.OverTimeSymphonyRequest, auditLogs, connectionString, loggingConnectionString);
      })
      { IsBackground = true }.Start();
    }

    /// <summary>
    /// Returns the section's budget and its actual figure together in one JSON object.
    /// </summary>
    public ActionResult GetSectionBudgetDetails(string sectionCode)
    {
      BudgetRepository budgetRepository = new BudgetRepository(ConnectionString, CurrentLanguage);
      var sectionBudget = budgetRepository.GetBudgetBySection(sectionCode);
      var sectionActual = budgetRepository.GetActualBySection(sectionCode);

      return Json(new { sectionBudget, sectionActual}, JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// Chooses the overtime type for an employee and date. A scheduled day off or an approved
    /// day-off change wins over a holiday, which wins over a working day. Missing inputs fall back
    /// to employee 0 and DateTime.MinValue.
    /// </summary>
    public JsonResult GetOvertimeType(int? employeeCode, DateTime? overtimeDate)
    {
      OvertimeTypeModel result;
      var overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
      var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
      var changeDayOffRepository = new ChangeDayoffRequestRepository(ConnectionString, CurrentLanguage);
      bool isDayOffChanged = changeDayOffRepository.CheckEmployeeChangeDayOff(employeeCode.GetValueOrDefault(), overtimeDate.GetValueOrDefault().Date);

      if (employeeRepository.CheckDayOffByTimeSchedule(employeeCode.GetValueOrDefault(), overtimeDate.GetValueOrDefault()) || isDayOffChanged)
      {
        result = overtimeTypeRepository.GetById((int)OvertimeTypes.DayOfService);
      }
      else
      {
        if (employeeRepository.CheckHoliday(overtimeDate.GetValueOrDefault()))
        {
          result = overtimeTypeRepository.GetById((int)OvertimeTypes.Holiday);
        }
        else
        {
          result = overtimeTypeRepository.GetById((int)OvertimeTypes.Working);
        }
      }

      return Json(new ValueResultModel<OvertimeTypeModel>(result), JsonRequestBehavior.AllowGet);
    }

    public JsonResult GetOvertimeTypeByCode(int overtimeTypeCode)
    {
      var overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
      var result = overtimeTypeRepository.GetById(overtimeTypeCode);

      return Json(new ValueResultModel<OvertimeTypeModel>(result), JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// A missing code looks up type 0, and the response is the bare factor value.
    /// </summary>
    public JsonResult GetFactor(int? overTypeCode)
    {
      var overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
      var result = overtimeTypeRepository.GetById(overTypeCode.GetValueOrDefault());

      return Json(result.Factor, JsonRequestBehavior.AllowGet);
    }

    #endregion


  }
}
