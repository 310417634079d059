/*
 * Serves the pages and JSON endpoints for combined vacation requests by passing each action's
 * input to the injected workflow API service and shaping the reply for Kendo grids, Razor views
 * and report viewers. The constructor sets the service's integration header from the request type
 * number before any action runs. Saves, deletes and cancels report success from the API result,
 * and a successful delete or cancel, or the save of a new request, starts the workflow hub for
 * this request type. Report actions build SQL where clauses from search input and pass them to
 * views through ViewBag, while request files are read from disk and a PDF attachment can be
 * rendered through Crystal Reports.
 */
using BLL.Base;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CombinedVacationsRequestApiController : WorkFlowBaseController
    {
        /// <summary>
        /// Enum form of the request type, passed to StartWorkFlowHub after successful changes.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CombainedVacationRequest;
        /// <summary>
        /// Numeric form of the request type, used for the integration header, grid searches, the
        /// request-type lookup and the three-digit folder name under the branch's workflow folder.
        /// </summary>
        private const int RequestTypeInt = 11;
        #region Properties

        /// <summary>
        /// API client that every action except the report-filter and file actions delegates to; its
        /// integration manager is shared state set up in the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;


        #endregion

        #region Constructors

        /// <summary>
        /// Because MVC builds a new controller per request, the header data is assigned here before
        /// any action uses the service.
        /// </summary>
        public CombinedVacationsRequestApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region Actions


        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3145 })]
        public async Task<ActionResult> Index()
        {
            // A null reply short-circuits to the view with the failure model, before requestType
            // is read.
            var resultApi = await _apiWFService.GetRequestType(RequestTypeInt);
            if (resultApi == null)
                return View(ApiResponseFailure);

            var requestType = resultApi.Response;

            // Only the request type's print setting and the permission types flagged for vacations
            // are passed to the view.
            ViewBag.RequestTypeRepoPrint = requestType.RequsetPrint;
            var permissionsTypesVacationResult = await _apiWFService.GetPermissionsTypesIsShowInVacations();

            var permissionsTypes = permissionsTypesVacationResult.Response.ToList();
            ViewBag.PermissionsTypes = permissionsTypes;
            return View();
        }

        /// <summary>
        /// Grid read for the Kendo data source: the server fills in the current user and this
        /// request type, overriding anything the client sent, so results stay limited to this user
        /// and type.
        /// </summary>
        public async Task<ActionResult> CombinedVacationsRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // The search form's date fields are copied into the creation-date and request-date
            // properties the API reads.
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;
            searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
            searchModel.ToRequestDate = searchModel.SrchRequestToDate;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var pagingResult = (await _apiWFService.GetSearchCombinedVacationRequest(searchModel)).Response;
            // A null page is replaced by an empty PagingResult, whose null Items then yields an
            // empty grid result below.
            if (pagingResult == null)
                pagingResult = new DALTATOArchitectureBase.Paging.PagingResult<ApiCombinedVacationsRequestModel>();

            return Json(ToDataSourceResultPaging(pagingResult, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Converts a page already cut by the API into a Kendo result, keeping the server's total
        /// so the pager shows every page.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<ApiCombinedVacationsRequestModel> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items == null)
                return new DataSourceResult();

            var Data = pagingResult.Items.ToList();
            // The items are already one page, so Kendo must not skip again: with page 3 and size
            // 10, leaving Page at 3 would skip 20 of the 10 items and return nothing. Sorting and
            // filtering from the request are still applied to this page in memory.
            request.Page = 1;
            var r = Data.ToDataSourceResult(request);
            // Kendo would count only the items on this page; the API's count is the total across
            // all pages.
            r.Total = pagingResult.Count;
            return r;
        }

        /// <summary>
        /// signatureApprove is handed to the view untouched; Ajax calls get the partial view so it
        /// can load inside a dialog or panel.
        /// </summary>
        public async Task<ActionResult> Details(long id, int? signatureApprove)
        {
            var resultApi = await _apiWFService.GetCombinedVacationRequestDetails(id);
            var vacationRequest = resultApi.Response;

            ViewBag.SignatureApprove = signatureApprove;
            if (Request.IsAjaxRequest())
            {
                return PartialView(vacationRequest);
            }
            return View(vacationRequest);
        }
        #region Save
        /// <summary>
        /// Opens the create or edit form from URL-encrypted arguments; each argument is decrypted
        /// before conversion.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3146, 3147 })]
        public async Task<ActionResult> Save(string strId, string strShowVacationTime, string strAddEmployees, string strFromSig)
        {
            // A decrypted id of 0 means a new request and is passed to the API as null.
            int? id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            if (id == 0)
                id = null;

            // The add-employees and from-signature flags default to false when their arguments are
            // absent.
            bool addEmployees = strAddEmployees == null ? false : Convert.ToBoolean(EncryptionManager.DecryptUrl(strAddEmployees));
            bool fromSig = strFromSig == null ? false : Convert.ToBoolean(EncryptionManager.DecryptUrl(strFromSig));

            var showVacationTime = Convert.ToBoolean(EncryptionManager.DecryptUrl(strShowVacationTime));

            // The API prepares the form model together with the lookup lists and settings copied
            // into ViewBag below.
            var resultApi = await _apiWFService.PrepareVacationRequest(id, showVacationTime, addEmployees, fromSig);


            var prepareModel = resultApi.Response;

            var model = prepareModel.CombinedVacation;
            // Months and year are only supplied when the form shows vacation time.
            if (showVacationTime)
            {
                ViewBag.Months = prepareModel.months;
                ViewBag.Year = prepareModel.Year;
            }


            ViewBag.MissionPlaces = prepareModel.MissionPlaces;
            ViewBag.VacationTypes = prepareModel.VacationTypes;

            ViewBag.IsMobile = false;
            // The view is told whether the browser reports a mobile device.
            if (Request.Browser.IsMobileDevice)
            {
                ViewBag.IsMobile = true;
            }

            // The dependency settings and the split permission are passed through for the form
            // script to use.
            ViewBag.WFDayOffDependOn = prepareModel.WFDayOffDependOn;
            ViewBag.WFOtherVacDependOn = prepareModel.WFOtherVacDependOn;
            ViewBag.WfHolidayBalanceVacDependOn = prepareModel.WfHolidayBalanceVacDependOn;
            ViewBag.WfVacBalanceCalcDependOn = prepareModel.WfVacBalanceCalcDependOn;
            ViewBag.AllowCombiendVacationSplit = prepareModel.AllowCombiendVacationSplit;
            ////////////////////////////// Add Employee /////////////////////////////////////
            if (addEmployees)
            {
                // The add-employees variant returns its own view before DisplayFromSig is set, so
                // that flag is set only on the normal form.
                return View("AddVacationEmployees", model);
            }
            ////////////////////////////// Add Employee /////////////////////////////////////
            model.DisplayFromSig = fromSig;
            return View(model);
        }

        /// <summary>
        /// Creates or updates a request and returns a JSON result for the form script.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3148 })]
        public async Task<ActionResult> SaveRequest(ApiCombinedVacationsRequestModel vacationRequest)
        {
            // Model validation errors return without calling the API.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, msg = GetModelError() });
            }
            var employeeId = vacationRequest.EmployeeId;
            string saveMessage = string.Empty;
            DALTATO.Integration.Dto.WebApiResponse<long> result;
            // A request that already has an id is edited, identified alongside its unit number;
            // one without an id is added.
            if (vacationRequest.VacationRequestId.HasValue)
                result = await _apiWFService.EditCombinedVacationRequest(vacationRequest, vacationRequest.UnitNumber);
            else
                result = await _apiWFService.AddCombinedVacationRequest(vacationRequest);

            // An API failure returns the API's own message to the client.
            if (!result.IsSucceded)
            {
                return Json(new { success = false, msg = result.Message });
            }
            saveMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;
            if (result.IsSucceded)
            {
                // Only a newly added request starts the workflow hub; edits do not.
                if (!vacationRequest.VacationRequestId.HasValue)
                {
                    StartWorkFlowHub(RequestTypeEnum);
                }
            }
            // The new or edited request id and the employee id go back so the client can continue
            // from the saved request.
            return Json(new { success = result.IsSucceded, msg = saveMessage, id = result.Response, employeeId = employeeId });
        }
        #endregion

        /// <summary>
        /// Renders a PDF of the request from a Crystal report, using the employee record and logo
        /// table as extra data.
        /// </summary>
        private Attachment GetVacationRequestAttachment(CombinedVacationsRequestModel vacationRequest, DataTable logo)
        {
            // The repository supplies the employee's codes that key the lookup queries below.
            var employee = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeInfo(vacationRequest.EmployeeId, (string)null);

            // Ten select statements go into one batch; the adapter returns their result sets as
            // tables in the same order, so the order of these appends must match the table renames
            // further down.
            var query = new StringBuilder();
            query.Append($"select * from dbo.Employees  where EmployeeCode = {employee.EmployeeCode}  ;");
            query.Append($"select * from dbo.Departments  where DepartmentCode = {employee.DepartmentCode};");
            query.Append($"select * from dbo.Divisions where DivisionCode = {employee.DivisionCode};");
            query.Append($"select * from dbo.Location where LocationCode = {employee.LocationCode};");
            query.Append($"select * from dbo.Banks where BankCode = {employee.BankCode};");
            query.Append($"select * from dbo.Positions where PositionCode = {employee.PositionCode};");
            query.Append($"select * from dbo.Sections where SectionCode = {employee.SectionCode};");
            // Selects the request rows of this employee for the given unit number, joined to the
            // vacation type whose name is returned as FileName.
            query.Append(string.Format("SELECT        dbo.WF_VacationRequest.VacationRequestId, dbo.WF_VacationRequest.EmployeeId, dbo.WF_VacationRequest.VacationTypeId, dbo.WF_VacationRequest.DaysCount, dbo.WF_VacationRequest.Comment, dbo.WF_VacationRequest.AddBy, dbo.WF_VacationRequest.AddDate, dbo.WF_VacationRequest.DepartmentApproval, dbo.WF_VacationRequest.HRApproval, dbo.WF_VacationRequest.HRApprovalUserId, dbo.WF_VacationRequest.HRApprovalDate, dbo.WF_VacationRequest.HRApprovalComment, dbo.WF_VacationRequest.MainType, dbo.WF_VacationRequest.Status, dbo.WF_VacationRequest.CalcelLink, dbo.WF_VacationRequest.CancelRequestNumber, dbo.WF_VacationRequest.CurrentBalance, dbo.WF_VacationRequest.NewBalance, dbo.WF_VacationRequest.AddDateHijri, dbo.WF_VacationRequest.HRApprovalDateHijri, dbo.WF_VacationRequest.ReplacementEmployeeCode, dbo.WF_VacationRequest.RequesStatus, dbo.WF_VacationRequest.TrackCode,dbo.WF_VacationRequest.StepNumber, dbo.WF_VacationRequest.SalaryAdvanceRequired, dbo.WF_VacationRequest.AirTicketRequired,dbo.WF_VacationRequest.Canceled, dbo.WF_VacationRequest.IsBridge, dbo.WF_VacationRequest.IsCombined, dbo.WF_VacationRequest.FromDate,dbo.WF_VacationRequest.ToDate, dbo.WF_VacationRequest.FromDateHijri, dbo.WF_VacationRequest.ToDateHijri, dbo.WF_VacationRequest.UnitNumber, dbo.VacationType.Name AS FileName FROM            dbo.WF_VacationRequest INNER JOIN    dbo.VacationType ON dbo.WF_VacationRequest.VacationTypeId = dbo.VacationType.VacationCode where EmployeeId = {0} and UnitNumber={1};", employee.EmployeeCode, vacationRequest.UnitNumber));
            query.Append(string.Format("select distinct VacationCode,Name,Arabic_Name,Abbreviation,discount,BandCode,AnnalLessenDue,DayoffLessenDue,HolidayLessenDue,ByRequest,MYColor,Closed,FinanceEffect,ConnectWithBus,DeductH,TransportationAllowance,VacationCollectCode,HidInDiscrepancy,Present,RequestSystem,HidinAttendanceSystem,OutofHolidayPayment,AutomaticPenalty,ExceptionDaysPerYear,HidingInLeavesView,FlexibleTimeTaken,AnnalLessenInCaseMoreDays,DayoffLessenInCaseMoreDays,HolidayLessenInCaseMoreDays,DeductThisDaysInEndOfServiceReward,DeductThisDaysInEndOfVacationBalance,VirtualWorkingHours,OutOfTotalAvailableHours,ForShowOnlyInAttendanceSystem,DropHolidayBalance,MaximumDaysConsumedPerYear,DeductionDays,HidInAttendanceSystemTemporary,WDName,OutOfImportAttendanceSheet,AccountHours,ConvertToPresentLetterInAttendanceSystem,YealyEvaluationPoint,YealyEvaluationExemption,DeductThisDaysWithPayWayByDays,AttachedFileMandatory,WF_IsMultiSelect from dbo.VacationType inner join WF_VacationRequest on WF_VacationRequest.VacationTypeId=VacationType.VacationCode where  WF_VacationRequest.UnitNumber = {0} ;", vacationRequest.UnitNumber));
            query.Append($"  select  * from dbo.LeaveTransaction  where EmployeeCode = {employee.EmployeeCode}; ");

            using (var dataSet = new DataSet())
            {
                // Fill names the tables Table, Table1 and so on; the renames give them the names
                // the report's data source expects.
                new SqlDataAdapter(query.ToString(), ConnectionString).Fill(dataSet);
                dataSet.Tables[0].TableName = "Employees";
                dataSet.Tables[1].TableName = "Departments";
                dataSet.Tables[2].TableName = "Divisions";
                dataSet.Tables[3].TableName = "Location";
                dataSet.Tables[4].TableName = "Banks";
                dataSet.Tables[5].TableName = "Positions";
                dataSet.Tables[6].TableName = "Sections";
                dataSet.Tables[7].TableName = "WF_VacationRequest";
                dataSet.Tables[8].TableName = "VacationType";
                dataSet.Tables[9].TableName = "LeaveTransaction";
                // A DataTable can belong to only one DataSet, so a copy of the logo table is added
                // instead of the caller's table.
                dataSet.Tables.Add(logo.Copy());

                using (var report = new ReportDocument())
                {
                    // The report file is loaded from the application's workflow reports folder.
                    var reportPath = Path.Combine(CommonHelper.ApplicationPath, "Areas\\WorkFlow\\Reports\\RPT\\550.RPT");
                    report.Load(reportPath);
                    report.SetDataSource(dataSet);
                    var stream = report.ExportToStream(ExportFormatType.PortableDocFormat);
                    // The export stream is rewound so the attachment reads the PDF from its start.
                    stream.Seek(0, SeekOrigin.Begin);
                    report.Close();
                    report.Dispose();
                    var fileName = "VacationRequest.pdf";
                    return new Attachment(stream, fileName, "application/pdf");
                }
            }
        }

        /// <summary>
        /// Removes a request through the API and reports the outcome as JSON.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3149 })]
        public async Task<ActionResult> Delete(long id)
        {
            bool success = false;
            string message;
            // API failures and exceptions both give success false; an exception is logged and
            // answered with the general error message.
            try
            {
                var resultApi = await _apiWFService.RemoveCombinedVacationRequest(id);
                if (resultApi.IsSucceded)
                {
                    success = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }

                else
                {
                    success = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;

                }

            }
            catch (Exception ex)
            {
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Vacation Request Error");


            }

            // The workflow hub starts only after a successful delete.
            if (success)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { success = success, msg = message });
        }

        /// <summary>
        /// Removes the request's file folder and everything in it, if present.
        /// </summary>
        private void DeleteRequestFile(double unitNumber)
        {
            // The folder is the branch workflow folder, the request type as three digits, then the
            // unit number as seven digits: type 11 and unit 42 give ".../011/0000042".
            var workFlowFolder = Path.Combine(Server.MapPath(string.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)), unitNumber.ToString("0000000"));

            if (Directory.Exists(workFlowFolder))
            {
                Directory.Delete(workFlowFolder, true);
            }
        }

        #region Cancel
        /// <summary>
        /// Cancels a request through the API; a failed result passes the API's message to the
        /// client.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3150 })]
        public async Task<ActionResult> Cancel(long id)
        {
            bool success;
            var message = string.Empty;
            try
            {
                var result = await _apiWFService.CancelVacationRequest(id);
                if (result.IsSucceded)
                {
                    success = true;
                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                }
                else
                {
                    success = false;
                    message = result.Message;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and answered with the general error message.
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Overtime Request Error");
            }

            if (success)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            // An empty message is replaced by a resource fallback so the client always gets text.
            return Json(new { success = success, msg = string.IsNullOrEmpty(message) ? Models.WorkFlow.Resources.OverTimeRequestRes.CancelOverTimeFailed : message });
        }
        #endregion
        /// <summary>
        /// Returns the employee's balance for one vacation type over the given range, as reported
        /// by the API.
        /// </summary>
        public async Task<JsonResult> GetEmployeeVacationBalanceByType(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime minFromDate, DateTime maxToDate, int vacationCode)
        {
            var resultApi = await _apiWFService.GetEmployeeVacationBalanceByType(employeeCode, requestDate, minFromDate, maxToDate, vacationCode);
            var data = resultApi.Response;

            return Json(data, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the employee's vacation balance over the given range, as reported by the API.
        /// </summary>
        public async Task<JsonResult> GetEmployeeVacationBalance(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime minFromDate, DateTime maxToDate)
        {
            var resultApi = await _apiWFService.GetEmployeeVacationBalance(employeeCode, requestDate, minFromDate, maxToDate);
            var data = resultApi.Response;

            return Json(data, JsonRequestBehavior.AllowGet);
        }
        

        /// <summary>
        /// Returns the API's day-off and holiday data for the employee between the two dates.
        /// </summary>
        public async Task<JsonResult> GetVacationDayOffAndHoliday(int employeeId, DateTime fromDate, DateTime toDate)
        {
            var resultApi = await _apiWFService.GetVacationDayOffAndHoliday(employeeId, fromDate, toDate);

            var vacationWeekendDays = resultApi.Response;

            return Json(vacationWeekendDays, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Tells the form whether the vacation type has a monthly maximum and, if so, the month
        /// start and end dates to use.
        /// </summary>
        public async Task<JsonResult> GetVacationToDateIfHaveMaxDaysPerMonth(int vacationTypeId, string fromDateStr)
        {
            var maxConfigResultAPi = await _apiWFService.GetVacationToDateIfHaveMaxDaysPerMonth(vacationTypeId, fromDateStr);
            var maxConfig = maxConfigResultAPi.Response;
            return Json(new { haveMaxDaysPerMonth = maxConfig.HaveMaxDaysPerMonth, monthStartDate = maxConfig.MonthStartDate, monthEndDate = maxConfig.MonthEndDate }, JsonRequestBehavior.AllowGet);
        }

        #region Vacation Request
        /// <summary>
        /// Prepares the report view for one request; the ids and disclaimer flag go to the view
        /// through ViewBag.
        /// </summary>
        public async Task<ActionResult> VacationRequestReportDetails(long id, int vacationTypeId, int isDisclaimer)
        {
            ViewBag.VacationRequestId = id;
            ViewBag.VacationTypeId = vacationTypeId;
            ViewBag.IsDisclaimer = isDisclaimer;
            // The type code is cast to byte, so codes are expected to lie within 0 to 255.
            var resultApi = await _apiWFService.GetVacationTypeInfo((byte)vacationTypeId);

            var vacationTypeModel = resultApi.Response;

            // The type's collect code and mission-place flag decide how the report view presents
            // the request.
            ViewBag.VacationCollectCode = vacationTypeModel.VacationCollectCode;
            ViewBag.IsMissionPlace = vacationTypeModel.IsMissionPlace;

            if (Request.IsAjaxRequest())
                return PartialView("Report");

            return View("Report");
        }
        /// <summary>
        /// Builds a where clause on the unit number for the signatures report; the view passes it
        /// on to the report.
        /// </summary>
        public ActionResult ReportSignatures(long unitNumber)
        {
            var filter = new StringBuilder();
            filter.AppendLine($"where [WF_VacationRequest].UnitNumber = {unitNumber}");

            ViewBag.Filter = filter;
            if (Request.IsAjaxRequest())
                return PartialView("ReportSignatures");

            return View("ReportSignatures");
        }
        /// <summary>
        /// Streams one stored file of a request inline, reading it from the request's folder.
        /// </summary>
        public ActionResult ShowRequstFile(int code, string filePath)
        {
            try
            {
                string requestFolder = Path.GetFullPath(Path.Combine(Server.MapPath(string.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)), code.ToString("0000000")));
                // Both paths are resolved to full paths so that relative segments in filePath are
                // collapsed before the check below.
                string targetFilePath = Path.GetFullPath(Path.Combine(requestFolder, filePath));
                string requestFolderPrefix = requestFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // A target that does not lie under the request folder gets empty content instead
                // of a file.
                if (!targetFilePath.StartsWith(requestFolderPrefix, StringComparison.OrdinalIgnoreCase))
                    return Content(string.Empty);

                // The header tells the browser to display the file inline under its given name.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                // The MIME type is chosen from the file name's extension.
                return new FileContentResult(System.IO.File.ReadAllBytes(targetFilePath), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                // Read failures are logged and fall through to empty content.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Vacation Requst File Error");
            }
            return Content(string.Empty);
        }
        #endregion

        #region VacationRequestReport
        /// <summary>
        /// Hands the built filter and the report definition name to the report viewer view.
        /// </summary>
        public ActionResult VacationRequestReport(RequestSearch searchModel)
        {
            var filter = GetVacationRequestFilter(searchModel);

            ViewBag.Filter = filter;
            ViewBag.ReportName = "LeavesAndVacationRequest.trdx";
            if (Request.IsAjaxRequest())
                return PartialView("VacationRequestReport", searchModel);

            return View("VacationRequestReport", searchModel);
        }
        /// <summary>
        /// Builds the SQL where clause for the vacation request report from the search model; each
        /// condition is appended on its own line.
        /// </summary>
        public StringBuilder GetVacationRequestFilter(RequestSearch searchModel)
        {
            var filter = new StringBuilder();
            // The always-true start lets every later condition begin with AND.
            filter.AppendLine($"where 1=1");
            // Rows are limited to the current user's own employee or to employees linked to that
            // user.
            filter.AppendLine($"and([WF_VacationRequest].EmployeeId in (select EmployeeCode from SecurityUser where SecurityUserCode ={CurrentUser.UserCode})" +
                $"or[WF_VacationRequest].EmployeeId in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {CurrentUser.UserCode}))");
            if (searchModel.SrchEmployeeId.HasValue)
                filter.AppendLine($"And  [WF_VacationRequest].EmployeeId = {searchModel.SrchEmployeeId}");
            if (searchModel.SrchMainType.HasValue)
                filter.AppendLine($"And MainType = {searchModel.SrchMainType}");

            // Dates are written as month/day/year strings compared against AddDate, FromDate and
            // ToDate.
            if (searchModel.SrchFromDate.HasValue)
                filter.AppendLine("AND [WF_VacationRequest].AddDate >= '" + searchModel.SrchFromDate.Value.ToString("MM/dd/yyyy") + "'");
            if (searchModel.SrchToDate.HasValue)
                filter.AppendLine("AND [WF_VacationRequest].AddDate <= '" + searchModel.SrchToDate.Value.ToString("MM/dd/yyyy") + "'");

            if (searchModel.SrchRequestFromDate.HasValue)
                filter.AppendLine("AND [WF_VacationRequest].FromDate >= '" + searchModel.SrchRequestFromDate.Value.ToString("MM/dd/yyyy") + "'");
            if (searchModel.SrchRequestToDate.HasValue)
                filter.AppendLine("AND [WF_VacationRequest].ToDate <= '" + searchModel.SrchRequestToDate.Value.ToString("MM/dd/yyyy") + "'");

            // A section that is not a whole number adds no condition.
            if (!string.IsNullOrEmpty(searchModel.SrchSection) && long.TryParse(searchModel.SrchSection, out var sectionCode))
                filter.AppendLine("AND Employees.SectionCode = " + sectionCode);

            // The three approval checkboxes choose which DepartmentApproval values pass: 0 for
            // pending, 1 for accepted, 2 for refused. Pending with refused gives "0 or 2"; no box
            // checked adds no condition, so every status passes.
            if (searchModel.DeptPending && !searchModel.DeptAccepted && !searchModel.DeptRefused)
                filter.AppendLine("And DepartmentApproval = 0 ");
            else if (!searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
                filter.AppendLine("And DepartmentApproval = 1 ");
            else if (!searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
                filter.AppendLine("And DepartmentApproval = 2 ");
            else if (searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
                filter.AppendLine("And (DepartmentApproval = 0 or DepartmentApproval = 1)");
            else if (!searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
                filter.AppendLine("And(DepartmentApproval = 1 or DepartmentApproval = 2) ");
            else if (searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
                filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 2) ");
            else if (searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
                filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 1 or DepartmentApproval = 2) ");

            // The general type condition is added whenever a code is given.
            if (searchModel.SrcGeneralTypeCode != null)
                filter.AppendLine($"AND GeneralTypes.GeneralTypeCode = {searchModel.SrcGeneralTypeCode}");

            if (searchModel.SrchSalaryAdvanceRequired != null)
            {
                var salaryAdvanceRequired = Convert.ToBoolean(searchModel.SrchSalaryAdvanceRequired);
                // The boolean is written as the bit value 1 or 0.
                filter.AppendLine($"AND [WF_VacationRequest].SalaryAdvanceRequired = {(salaryAdvanceRequired ? 1 : 0)}");
            }
            return filter;
        }
        #endregion

        /// <summary>
        /// Asks the API whether the employee's fingerprint check blocks the request and turns the
        /// answer into JSON flags.
        /// </summary>
        [HttpPostAttribute]
        public async Task<ActionResult> CheckEmpHaveFingerprint(ApiCombinedVacationsRequestModel vacationRequest)
        {
            try
            {
                var resultApi = await _apiWFService.CheckEmpHaveFingerprint(vacationRequest);
                var result = resultApi.Response;
                // An API failure is reported as checkFinger true with the API's message; success
                // gives false with an empty message.
                if (!resultApi.IsSucceded)
                {
                    return Json(new { checkFinger = true, message = resultApi.Message });
                }
                return Json(new { checkFinger = false, message = "" });
            }
            catch (Exception ex)
            {
                // After an exception the result is checkFinger false with the general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Check Employee Have Fingerprint Error");
            }

            return Json(new { checkFinger = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Forwards both optional employee codes to the API and returns its replacement data as
        /// JSON.
        /// </summary>
        public async Task<JsonResult> GetEmployeesReplacement(int? employeeCode, int? replacementEmployeeCode)
        {
            var resultApi = await _apiWFService.GetEmployeesReplacement(employeeCode, replacementEmployeeCode);

            var vacationWeekendDays = resultApi.Response;

            return Json(vacationWeekendDays, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
