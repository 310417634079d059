/*
 * An MVC controller for overtime requests that hands almost every action to the injected workflow
 * API service and returns the result as a view, a partial view or JSON. Grid reads turn paging
 * results into Kendo data. Save, delete, cancel and Excel upload each answer with a small JSON
 * status, and on success they call StartWorkFlowHub for the overtime request type. Excel upload
 * errors are stored in TempData by UploadFile and read back by the error grid in a later request.
 * Progress-bar counters live in Session: the search read resets them and GetProgressBarData
 * returns them.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using OfficeOpenXml;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Infrastructure;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
  public class OverTimeRequestApiController : WorkFlowBaseController
  {
    /// <summary>
    /// The same request type appears twice, as the enum and as its int value; the int form is what
    /// the header data is built from.
    /// </summary>
    private const RequestType RequestTypeEnum = RequestType.OvertimeRequest;
    private const int RequestTypeInt = (int)RequestType.OvertimeRequest;
    private readonly IApiWorkFlowService _apiWFService;

    public OverTimeRequestApiController(IApiWorkFlowService apiWFService)
    {
      _apiWFService = apiWFService;
      // The service's integration manager gets header data built from the overtime request type in
      // the constructor, so it is in place before any action calls the service.
      _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
    }
    #region Get
    /// <summary>
    /// Backed by TempData under a fixed key. Peek reads it without marking it for removal, so
    /// repeated grid reads still find the list. A missing entry yields a new empty dictionary,
    /// which is not stored.
    /// </summary>
    Dictionary<string, OverTimeRequestEmployeeErrorModel> OverTimeRequestExcelErrorLst
    {
      get { return (Dictionary<string, OverTimeRequestEmployeeErrorModel>)TempData.Peek("OverTimeRequestExcelErrorLst") ?? new Dictionary<string, OverTimeRequestEmployeeErrorModel>(); }
      set { TempData["OverTimeRequestExcelErrorLst"] = value; }
    }
  

    [Audit]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.WFOverTimeApiRequestIndex })]
    public ActionResult Index()
    {
      // The config value goes through Convert.ToBoolean, which accepts only true or false text
      // (case-insensitive) and throws for anything else.
      var overtimeEffserver = (CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
      bool overtimeEffect = Convert.ToBoolean(overtimeEffserver);

      ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(overtimeEffect);
      return View();

    }

    public async Task<ActionResult> OverTimeRequest_Read([DataSourceRequest]
      DataSourceRequest request, RequestSearch searchModel)
    {
      // Each grid read resets both progress counters to zero, so a later GetProgressBarData poll
      // starts from zero.
      Session["MaxProgressBar"] = 0;
      Session["ValueProgressBar"] = 0;
      // The Kendo paging and sorting request becomes the service's paging request, and the current
      // user's code is added to the search criteria.
      searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
      searchModel.SrchUserId = CurrentUser.UserCode;
      // The search form's from/to dates are copied into the request-date fields before the search
      // is sent to the service.
      searchModel.FromRequestDate = searchModel.SrchFromDate;
      searchModel.ToRequestDate = searchModel.SrchToDate;
      PagingResult<OverTimeRequestGridModel> Result = (await _apiWFService.GetSearchOverTimeRequest(searchModel)).Response;
      // A null response is replaced by an empty paging result, so the grid gets an empty data set
      // instead of an error.
      if (Result == null)
      {
        Result = new PagingResult<OverTimeRequestGridModel>();
      }
      return Json(ConvertPagingResultToDataSourceResult(Result), JsonRequestBehavior.AllowGet);
    }
    public async Task<ActionResult> Details(long id)
    {
      // Access is refused only when all three privilege checks fail; any one of them is enough to
      // view the details.
      if (!CheckAuthorization(SecurityPrivilegeCode.WFOverTimeApiRequestIndex) && !CheckAuthorization(3060) && !CheckAuthorization(3387))
        return View(UnAuthorized);

      ApiOverTimeRequestModel Result = (await _apiWFService.GetOverTimeRequestDetails(id)).Response;
      // Ajax callers get the same model as a partial view; direct navigation gets the full view.
      if (Request.IsAjaxRequest())
        return PartialView(Result);

      return View(Result);
    }

    public async Task<ActionResult> OverTimeRequestSignatures(long id)
    {
      if (!CheckAuthorization(SecurityPrivilegeCode.WFOverTimeApiRequestIndex) && !CheckAuthorization(3060) && !CheckAuthorization(3387))
        return View(UnAuthorized);

      List<ApiOverTimeRequestSignatureModel> Result = (await _apiWFService.GetOverTimeRequestSignatures(id)).Response;
      if (Request.IsAjaxRequest())
        return PartialView(Result);
      return View(Result);
    }
    public async Task<ActionResult> OverTimeRequestFinalSignatures(long id)
    {
      if (!CheckAuthorization(SecurityPrivilegeCode.WFOverTimeApiRequestIndex) && !CheckAuthorization(3060) && !CheckAuthorization(3387))
        return View(UnAuthorized);

      List<ApiOverTimeRequestFinalSignatureModel> Result = (await _apiWFService.GetOverTimeRequestFinalSignatures(id)).Response;
      // The view name is given explicitly, so the same view renders whatever the action is called
      // through.
      if (Request.IsAjaxRequest())
        return PartialView("OverTimeRequestFinalSignatures", Result);

      return View("OverTimeRequestFinalSignatures", Result);
    }

    #endregion
    #region Save
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.WFOverTimeRequestAdd, SecurityPrivilegeCode.WFOverTimeRequestEdit })]
    public async Task<ActionResult> Save(long? id, bool addEmployees = false)
    {
      // A null id prepares a new request and a value prepares that request for editing.
      // addEmployees only switches which partial renders the prepared model.
      ApiOverTimeRequestModel Result = (await _apiWFService.PrepareOverTimeRequest(id: id)).Response;
      if (addEmployees)
      {
        return PartialView("AddOverTimeEmployees", Result);
      }
      return PartialView(Result);
    }

    public async Task<JsonResult> GetOvertimeType(int? employeecode, DateTime? overtimeDate, string stringTimeFrom, string stringTimeTo, bool isNextDay)
    {
      OvertimeTypeModel overtimeType = (await _apiWFService.GetOvertimeTypeByEmpCodeAndDate(employeecode, overtimeDate, stringTimeFrom, stringTimeTo, isNextDay)).Response;
      return Json(overtimeType, JsonRequestBehavior.AllowGet);
    }

    [HttpPost]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3058 })]
    public async Task<ActionResult> Save(ApiOverTimeRequestModel overTimeRequest)
    {
      string message = string.Empty;
      WebApiResponse<ApiOverTimeRequestModel> result;
      // A present OverTimeRequestId means edit and is also passed as the key; without it the model
      // is added as a new request.
      if (overTimeRequest.OverTimeRequestId.HasValue)
      {
        //Edit

        result = await _apiWFService.EditOverTimeRequest(overTimeRequest, key: overTimeRequest.OverTimeRequestId);
      }
      else
      {
        //Add
        result = await _apiWFService.AddOverTimeRequest(overTimeRequest);
      }
      // On failure the service's own message goes back to the client. On success it is replaced by
      // the local save-with-email message.
      if (!result.IsSucceded)
      {
        return Json(new { val = false, msg = result.Message });
      }
      message = ValidationMessageRes.SaveSuccessWithSendingEmail;
      // The workflow hub is started only after a successful add or edit.
      StartWorkFlowHub(RequestType.OvertimeRequest);
      return Json(new { val = result.IsSucceded, msg = message });
    }
    #endregion
    #region Delete & Cancel
    [HttpPost]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.WFOverTimeRequestDelete })]
    public async Task<ActionResult> Delete(long id)
    {
      // Both a service-reported failure and an exception give val false. Only the exception is
      // logged, and it gets the generic error message.
      bool valid = false;
      string message;
      try
      {
        if ((await _apiWFService.RemoveOverTimeRequest(id)).IsSucceded)
        {
          valid = true;
          message = ValidationMessageRes.DeleteSuccess;
        }
        else
        {
          valid = false;
          message = ValidationMessageRes.DeleteFailed;
        }
      }
      catch (Exception ex)
      {
        valid = false;
        message = ValidationMessageRes.GeneralError;
        LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Overtime Request Error");
      }
      if (valid)
      {
        // The hub starts only when the delete succeeded.
        StartWorkFlowHub(RequestType.OvertimeRequest);
      }
      return Json(new { val = valid, msg = message });
    }
    [HttpPost]
    [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.WFOverTimeRequestCancel })]
    public async Task<ActionResult> Cancel(long id)
    {
      bool valid;
      string message = string.Empty;
      try
      {
        WebApiResponse<bool> result = (await _apiWFService.CancelOverTimeRequest(id));
        {
          if (result.IsSucceded)
          {
            valid = true;
            message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
          }
          else
          {
            valid = false;
            // On failure the service's message is passed through as is. It may be empty, in which
            // case the fallback in the JSON below is used.
            message = result.Message;
          }
        }
      }
      catch (Exception ex)
      {
        valid = false;
        message = ValidationMessageRes.GeneralError;
        LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Overtime Request Error");
      }

      if (valid)
      {
        StartWorkFlowHub(RequestType.OvertimeRequest);
      }
      // An empty message is replaced by the cancel-failed text. For example, a failed cancel whose
      // service message is empty still returns a readable reason.
      return Json(new { val = valid, msg = string.IsNullOrEmpty(message) ? OverTimeRequestRes.CancelOverTimeFailed : message });
    }
    #endregion

    public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
    {
      EmployeeInfoDataModel result = (await _apiWFService.GetEmployeeInfoCustomForOverTimeRequest(employeeCode)).Response;

      // Cost is shown only if the employee is in the current user's full-option employee list and
      // the WFCanShowCost config value converts to true.
      bool canShowCost = (CurrentUser.UserEmployeesFullOption.Contains(employeeCode)
                          && Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCanShowCost").ConfigValue));

      return Json(new
      {
        empSections = result.EmpSections,
        TrackId = result.TrackId,
        TrackName = result.TrackName,
        SalaryForHour = result.SalaryForHour,
        isOverloadBudget = result.IsOverloadBudget,
        EmpCostCenter = result.EmpCostCenter,
        CanShowCost = canShowCost,
        salaryDetails = result.SalaryDetails
      }, JsonRequestBehavior.AllowGet);
    }

    public async Task<JsonResult> GetEmployeeTrackOverTimeHoursCount(int employeeId)
    {
      // The employeeId argument is passed straight to the service, and only the track, budget,
      // hourly salary and section fields are returned.
      EmployeeInfoDataModel result = (await _apiWFService.GetEmployeeTrackOverTimeHoursCount(employeeId)).Response;
      return Json(new
      {
        trackId = result.TrackId,
        trackName = result.TrackName,
        IsOverloadBudget = result.IsOverloadBudget,
        empSalaryForHour = result.SalaryForHour,
        empSections = result.EmpSections
      }, JsonRequestBehavior.AllowGet);
    }
    public ActionResult OverTimeRequestReport(RequestSearch searchModel)
    {
      // The filter text is placed in ViewBag for the report view. The search model itself is the
      // view's model.
      StringBuilder Filter = GetOverTimeRequestFilter(searchModel);
      ViewBag.Filter = Filter;
      if (Request.IsAjaxRequest())
        return PartialView("OverTimeRequestReport", searchModel);

      return View("OverTimeRequestReport", searchModel);
    }
    public StringBuilder GetOverTimeRequestFilter(RequestSearch searchModel)
    {
      StringBuilder filter = new StringBuilder();
      // The always-true start lets every later condition begin with AND, however many are added.
      filter.AppendLine("where 1=1");
      // Limits rows to employees tied to the current user, either through the user's own employee
      // code or through the user-employee link table.
      filter.AppendLine($"and([WF_OverTimeRequest].EmployeeId in (select EmployeeCode from SecurityUser where SecurityUserCode ={CurrentUser.UserCode})"
                        + $"or [WF_OverTimeRequest].EmployeeId in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {CurrentUser.UserCode}))");
      if (searchModel.SrchEmployeeId.HasValue)
        filter.AppendLine($"And  [WF_OverTimeRequest].EmployeeId = {searchModel.SrchEmployeeId}");
      if (searchModel.SrchMainType.HasValue)
        filter.AppendLine($"And MainType = {searchModel.SrchMainType}");

      if (searchModel.SrchFromDate.HasValue)
        filter.AppendLine("AND [WF_OverTimeRequest].RecordAddDate >= '" +
                          searchModel.SrchFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
      // One day is added and compared with "<", so the whole to-date is included. For example, a
      // to-date of the 15th becomes "< the 16th".
      if (searchModel.SrchToDate.HasValue)
        filter.AppendLine("AND [WF_OverTimeRequest].RecordAddDate < '" +
                          searchModel.SrchToDate.GetValueOrDefault().AddDays(1).ToString("MM/dd/yyyy") + "'");

      if (searchModel.SrchRequestFromDate.HasValue)
        filter.AppendLine("AND [WF_OverTimeRequest].RequestDate >= '" +
                          searchModel.SrchRequestFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
      // Unlike the record-date range, the request-date end is compared with "<=" against the date
      // itself, with no day added.
      if (searchModel.SrchRequestToDate.HasValue)
        filter.AppendLine("AND [WF_OverTimeRequest].RequestDate <= '" +
                          searchModel.SrchRequestToDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");

      if (!string.IsNullOrEmpty(searchModel.SrchSection))
        filter.AppendLine("AND Employees.SectionCode = '" + searchModel.SrchSection.Replace("'", "''") + "'");

      #region Department approve
      // The three flags map to DepartmentApproval values 0 (pending), 1 (accepted) and 2
      // (refused). Each combination of flags adds at most one condition. When no flag is set, no
      // approval condition is added; all three set allows any of the three values.
      if ((searchModel.DeptPending) && !(searchModel.DeptAccepted) && !searchModel.DeptRefused)
        filter.AppendLine("And DepartmentApproval = 0 ");

      if (!(searchModel.DeptPending) && (searchModel.DeptAccepted) && !searchModel.DeptRefused)
        filter.AppendLine("And DepartmentApproval = 1 ");

      if (!(searchModel.DeptPending) && !(searchModel.DeptAccepted) && searchModel.DeptRefused)
        filter.AppendLine("And DepartmentApproval = 2 ");

      if ((searchModel.DeptPending) && (searchModel.DeptAccepted) && !searchModel.DeptRefused)
        filter.AppendLine("And (DepartmentApproval = 0 or DepartmentApproval = 1)");

      if (!(searchModel.DeptPending) && (searchModel.DeptAccepted) && searchModel.DeptRefused)
        filter.AppendLine("And(DepartmentApproval = 1 or DepartmentApproval = 2) ");


      if ((searchModel.DeptPending) && !(searchModel.DeptAccepted) && searchModel.DeptRefused)
        filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 2) ");

      if ((searchModel.DeptPending) && (searchModel.DeptAccepted) && searchModel.DeptRefused)
        filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 1 or DepartmentApproval = 2) ");
      #endregion

      if (searchModel.SrcGeneralTypeCode.HasValue)
        filter.AppendLine($"AND GeneralTypes.GeneralTypeCode = {searchModel.SrcGeneralTypeCode}");
      // Under the highest-hour-count method, a request is kept only if it has no final signature
      // or is joined to its newest one (the highest final signature id for that request).
      if (Convert.ToInt32(CommonHelper.GetConfigParameter("WFMethodOFCalculateOvertime")
            .ConfigValue) == (int)OvertimeCalculationMethod.HighestHourCount)
        filter.AppendLine(
          "and  (OverTimeRequestFinalSignatureId is null or OverTimeRequestFinalSignatureId=(SELECT max(OverTimeRequestFinalSignatureId)  FROM WF_OverTimeRequestFinalSignature where WF_OverTimeRequest.OverTimeRequestId = WF_OverTimeRequestFinalSignature.OverTimeRequestId))");
      return filter;
    }

    #region UploadRequestsFromExcell

    /// <summary>
    /// The attribute gives the async action two hours in milliseconds, which matches the 2 * 60
    /// minute timeout passed to the service below.
    /// </summary>
    [HttpPost]
    [AsyncTimeout(2 * 60 * 60 * 1000)]
    public async Task<ActionResult> UploadFile(string fileName)
    {
      // A missing file name returns the model-state errors and the service is never called.
      if (string.IsNullOrEmpty(fileName))
      {

        return Json(new { success = false, Response = GetModelError() });
      }
      try
      {
        bool haveAnyExc = false;
        TimeSpan timeout = TimeSpan.FromMinutes(2 * 60);


        WebApiResponse<Dictionary<string, OverTimeRequestEmployeeErrorModel>> result = (await _apiWFService.UploadRequestsFromExcell(fileName, timeout));
        {
          // A failed service result does not stop the upload. It only marks the outcome, which is
          // checked after the row errors.
          if (!result.IsSucceded)
          {
            haveAnyExc = true;
          }
        }
        {
          // Any per-row error stops the action here: the errors go to TempData for the error grid,
          // a general error is returned and the hub is not started.
          if (result.Response.Count > 0)
          {
            OverTimeRequestExcelErrorLst = result.Response;
            return Json(new
            {
              success = false,
              Response = ValidationMessageRes.GeneralError
            });
          }
        }
        StartWorkFlowHub(RequestType.OvertimeRequest);
        // With no row errors, a service failure still returns success false but with the
        // partial-success message. Otherwise plain save success is returned.
        var retRes = haveAnyExc ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : ValidationMessageRes.SaveSuccess;
        return Json(new { success = !haveAnyExc, Response = retRes });
      }
      catch (Exception ex)
      {
        BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
            "Save Over Time Request  Upload File Error");
      }
      // Reached only when an exception was caught and logged above.
      return Json(new { success = false, Response = ValidationMessageRes.GeneralError });
    }

    public ActionResult OverTimeRequestExcelErrorMsg_Read([DataSourceRequest]DataSourceRequest request)
    {
      // Only the dictionary values, the per-row error models, are sent to the grid. Because the
      // property peeks, the list stays available for paging and sorting reads.
      IEnumerable<OverTimeRequestEmployeeErrorModel> _by = from p in OverTimeRequestExcelErrorLst select p.Value;
      if (OverTimeRequestExcelErrorLst.Count > 0)
        return Json(_by.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
      else
      {
        return Json(new List<OverTimeRequestEmployeeErrorModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
      }
    }

    public ActionResult OverTimeRequestTemplateUpload()
    {
      return PartialView();
    }

    #endregion UploadRequestsFromExcell

    public ActionResult DownloadFile(int year, int month)
    {

      // The configured day of the month on which a transaction period starts.
      int periodStartDate = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
      // The period starts on the configured day of the requested month; new DateTime throws if
      // that day does not exist in the month.
      var requestDate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), periodStartDate);

      // When today's day number is before the start day, the period is taken to begin one month
      // earlier. For example, month 5 with start day 21 and today the 10th gives the 21st of month
      // 4.
      if (periodStartDate > Convert.ToInt32(DateTime.Now.Day))
      {
        requestDate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), periodStartDate).AddMonths(-1);
      }
      // The period's length in days, inclusive. For example, starting on the 21st of a 30-day
      // month, adding a month and subtracting a day lands on the 20th of the next month. That is
      // 29 days apart, plus one gives 30 date columns.
      var numberOfDays = ((requestDate.AddMonths(1).AddDays(-1) - requestDate).TotalDays) + 1;

      // Create a new instance of the ExcelPackage class
      using (var package = new ExcelPackage())
      {
        // Add a new worksheet to the package
        var worksheet = package.Workbook.Worksheets.Add("Sheet1");

        // Set the header values for the first row
        worksheet.Cells[1, 1].Value = "EmployeeCode";
        // Column 1 holds the employee code header, and columns 2 through n+1 hold each period date
        // as dd/MM/yyyy.
        for (int i = 1; i <= numberOfDays; i++)
        {
          worksheet.Cells[1, i + 1].Value = requestDate.AddDays(i - 1).ToString("dd/MM/yyyy");
        }
        // Return the Excel file as a download
        using (var stream = new MemoryStream())
        {
          package.SaveAs(stream);
          // The workbook bytes are taken from the stream and sent with the xlsx content type and a
          // fixed file name.
          var excelBytes = stream.ToArray();
          return File(excelBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "OverTimeRequestTemplate.xlsx");
        }

      }
    }


    public JsonResult GetProgressBarData()
    {
      // These Session values are returned as stored, or null for any key that was never set.
      object maxProgressBar = Session["MaxProgressBar"];
      object valueProgressBar = Session["ValueProgressBar"];
      object statusLabel = Session["StatusLabel"];
      return Json(new { MaxProgressBar = maxProgressBar, ValueProgressBar = valueProgressBar, StatusLabel = statusLabel }, JsonRequestBehavior.AllowGet);
    }


    public async Task<JsonResult> GetCallOutOvertimeFromPureData(int? employeeCode, DateTime? overtimeDate)
    {
      // If either input is missing, JSON null is returned and the service is not called.
      if (!employeeCode.HasValue || !overtimeDate.HasValue)
      {
        return Json(null, JsonRequestBehavior.AllowGet);
      }
      var result = (await _apiWFService.GetCallOutOvertimeFromPureData((int)employeeCode, (DateTime)overtimeDate)).Response;
      return Json(result, JsonRequestBehavior.AllowGet);
    }
    public async Task<JsonResult> GetBalanceDays()
    {
      var result = (await _apiWFService.GetBalanceDays()).Response;
      return Json(result, JsonRequestBehavior.AllowGet);
    }

    [HttpPost]
    public async Task<ActionResult> calcOverTime()
    {
      var result = await _apiWFService.CalcOverTime();

      // On success the service message is replaced by the save-success text; on failure the
      // service's message is returned.
      bool valid = result.IsSucceded;
      string message = result.Message;
     
      return Json(new { val = valid, msg = valid ? ValidationMessageRes.SaveSuccess : message });
    }
  }

}
