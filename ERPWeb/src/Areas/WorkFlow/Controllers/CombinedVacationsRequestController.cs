/*
 * Serves the workflow screens for combined vacation requests: listing, viewing, creating or
 * editing, deleting and cancelling them, plus JSON endpoints for balances, monthly limits, day-off
 * counts and fingerprint checks. One request is a unit number that groups one or more detail rows,
 * each with its own vacation type and date range. The POST Save validates every target employee
 * first. Then, inside one TransactionScope, it optionally splits details around holidays and
 * day-offs and writes each detail and the signature chain; attachments, email and mobile
 * notifications follow only after commit. A single CombinedVacationsRequestModel is reused as a
 * working record: helpers copy each detail onto its header fields before each repository call, so
 * the order of those calls matters. Audit entries are built on background threads that reread the
 * saved rows.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using VacationTypeModel = Models.WorkFlow.VacationTypeModel;
using EmployeeInfoAndVacationBalance = Models.WorkFlow.ApiDto.EmployeeInfoAndVacationBalance;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Text;
using ISOLATION = System.Transactions.IsolationLevel;
using Models.Attendance;
using Models.BasicData;
using Models.Dashboard;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Every action and helper below builds its repositories per call from ConnectionString and
    /// CurrentLanguage, so no repository state survives between HTTP requests. CheckAuthorization,
    /// CurrentUser and the notification and attachment helpers it calls are inherited from
    /// WorkFlowBaseController.
    /// </summary>
    public class CombinedVacationsRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Enum form of the request type; the int constant below is the value the repositories,
        /// track lookups and path formats receive.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.CombinedVacationsRequest;
        /// <summary>
        /// Numeric request-type code passed to repositories, track lookups, notification models and
        /// attachment folders; as a folder segment it is formatted with "000", giving "011".
        /// </summary>
        const int RequestTypeInt = 11;

        #region Actions
        /// <summary>
        /// Renders the list page after the CombinedVacationsRequest privilege check; ViewBag
        /// carries the print configuration for this request type and the permission types flagged
        /// for display on vacation requests.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CombinedVacationsRequest))
                return View(UnAuthorized);
            ViewBag.RequestTypeRepoPrint = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetRequestTypeRepoPrint(RequestTypeInt);
            ViewBag.PermissionsTypes = new PermissionsTypeConfigRepository(ConnectionString, CurrentLanguage).GetPermissionsTypesIsShowInVacationsReq();
            return View();
        }

        /// <summary>
        /// Grid data source for the list page: the Kendo request is converted into the repository's
        /// paging request, and the returned page of items plus total count is wrapped back into a
        /// DataSourceResult.
        /// </summary>
        public ActionResult CombinedVacationsRequest_Read([DataSourceRequest]DataSourceRequest request,  RequestSearch searchModel)
        {
            // Overwrites whatever user id the client posted, so the search is always run for the
            // signed-in user.
            searchModel.SrchUserId = CurrentUser.UserCode;

            PagingResult<CombinedVacationsRequestModel> result = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage).GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));
            var DataSourceResult = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };
            return Json(DataSourceResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Read-only view of one request; the employee card and the vacation type lookup reach the
        /// view through ViewBag.
        /// </summary>
        public ActionResult Details(long id, int? signatureApprove)
        {
            CombinedVacationsRequestModel requestModel = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);
            ViewBag.EmployeeModel = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeInfo(requestModel.EmployeeId, null);
            ViewBag.VacationTypes = new LookupRepository(ConnectionString, CurrentLanguage).GetAllVacationTypes();
            // Adds each detail's DaysCount onto the header's DaysCount so the view shows a total
            // across detail rows; details of 3 and 2 days on a header starting at 0 show 5.
            foreach (var item in requestModel.CombinedVacationsRequestDetails)
                requestModel.DaysCount += item.DaysCount;
            // signatureApprove is handed to the view unchanged; AJAX callers get the partial view,
            // direct navigation the full page.
            ViewBag.SignatureApprove = signatureApprove;
            if (Request.IsAjaxRequest())
                return PartialView(requestModel);
            return View(requestModel);
        }

        /// <summary>
        /// Returns the signature chain stored for the given request id, as a partial view for AJAX
        /// calls.
        /// </summary>
        public ActionResult CombinedVacationsRequestSignatures(long id)
        {
            List<CombinedVacationsRequestSignatureModel> lstModels = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage).GetAllByVacationRequest(id);
            if (Request.IsAjaxRequest())
                return PartialView(lstModels);
            return View(lstModels);
        }

        /// <summary>
        /// Same pattern as the vacation signatures, but reads the disclaimer signature chain for
        /// the id.
        /// </summary>
        public ActionResult DisclaimerRequestSignatures(int id)
        {
            List<DisclaimerRequestSignatureModel> lstModels = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage).GetDisclaimerRequestSignatures(id);
            if (Request.IsAjaxRequest())
                return PartialView(lstModels);
            return View(lstModels);
        }

        /// <summary>
        /// Opens the add or edit form. A null id means a new request and needs the add privilege;
        /// any id needs the edit privilege and loads the stored request. showVacationTime switches
        /// the form to time-based entry and a different vacation-type filter, addEmployees selects
        /// the multi-employee view, and fromSig is handed to the view as DisplayFromSig.
        /// </summary>
        public ActionResult Save(long? id, bool showVacationTime, bool addEmployees = false,bool fromSig=false)
        {
            WorkFlowPrivileges workflowPriv = id.HasValue ? WorkFlowPrivileges.EditCombinedVacationsRequest : WorkFlowPrivileges.AddCombinedVacationsRequest;

            if (!CheckAuthorization((int)workflowPriv))
                return View(UnAuthorized);
            CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestModel vacationRequest;
            if (id == null)
                vacationRequest = PrepareVacationsRequestModel();
            else
                vacationRequest = PrepareVacationsRequestById(id, repository);

            if (showVacationTime)
                PrepareShowVacationTime(vacationRequest);

            ViewBag.MissionPlaces = new MissionPlaceRepository(ConnectionString, CurrentLanguage).GetMissionPlaces();
            LookupRepository repo = new LookupRepository(ConnectionString, CurrentLanguage);
            // With time entry on, the type list is limited to types shown in leave claims and
            // split types are not excluded; otherwise addEmployees is passed as the first filter
            // argument and true as the second.
            if (showVacationTime)
                ViewBag.VacationTypes = repo.GetVacationTypeSearch(excludeSplit: false, showInVacationClaim: false, showInLeavesClaim: true);
            else
                ViewBag.VacationTypes = repo.GetVacationTypeSearch(addEmployees, true);
            ViewBag.IsMobile = false;
            if (Request.Browser.IsMobileDevice)
                ViewBag.IsMobile = true;
            // Each of the four balance-period settings stores a config lookup code. The code is
            // parsed with Convert.ToInt32, where a non-numeric value throws FormatException, and
            // resolved to its lookup name: Arabic_Name when the current language is Arabic, Name
            // otherwise. The result goes to the view beside the balances.
            var configParmRepository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            int dependFromPeriod = Convert.ToInt32(configParmRepository.GetById("VacDayoffBalanceCalcPeriod").ConfigValue);
            ConfigLookupModel commFromVacModel = configParmRepository.GetConfigLookupsNameByConfigLookupCode(dependFromPeriod);
            ViewBag.WFDayOffDependOn = CurrentLanguage == Languages.Arabic ? commFromVacModel.Arabic_Name : commFromVacModel.Name;
            int otherDependFromPeriod = Convert.ToInt32(configParmRepository.GetById("VacOtherBalanceCalcPeriod").ConfigValue);
            ConfigLookupModel commOtherFromVacModel = configParmRepository.GetConfigLookupsNameByConfigLookupCode(otherDependFromPeriod);
            ViewBag.WFOtherVacDependOn = CurrentLanguage == Languages.Arabic ? commOtherFromVacModel.Arabic_Name : commOtherFromVacModel.Name;
            int holidayDependFromPeriod = Convert.ToInt32(configParmRepository.GetById("VacHolidayBalanceCalcPeriod").ConfigValue);
            ConfigLookupModel commOWfHolidayVacModel = configParmRepository.GetConfigLookupsNameByConfigLookupCode(holidayDependFromPeriod);
            ViewBag.WfHolidayBalanceVacDependOn = CurrentLanguage == Languages.Arabic ? commOWfHolidayVacModel.Arabic_Name : commOWfHolidayVacModel.Name;
            int vacBalanceDependFromPeriod = Convert.ToInt32(configParmRepository.GetById("VacBalanceCalcPeriod").ConfigValue);
            ConfigLookupModel commVacBalanceModel = configParmRepository.GetConfigLookupsNameByConfigLookupCode(vacBalanceDependFromPeriod);
            ViewBag.WfVacBalanceCalcDependOn = CurrentLanguage == Languages.Arabic ? commVacBalanceModel.Arabic_Name : commVacBalanceModel.Name;

            // The multi-employee view is returned before fromSig is applied, so that view receives
            // DisplayFromSig exactly as the model was loaded or constructed.
            if (addEmployees) { return View("AddVacationEmployees", vacationRequest); }
            vacationRequest.DisplayFromSig = fromSig;
            return View(vacationRequest);
        }

        private void FillVactionsInfo()
        {
        }

        /// <summary>
        /// Loads a stored request for editing and reshapes it for the form. A single legacy
        /// FileName becomes an entry in RequestsFiles, and the modification stamp is set to the
        /// current user and client time. Detail totals are accumulated onto the header, and
        /// CantEdit is raised when the request may no longer be changed.
        /// </summary>
        private CombinedVacationsRequestModel PrepareVacationsRequestById(long? id, CombinedVacationsRequestRepository repository)
        {
            CombinedVacationsRequestModel vacationRequest = repository.GetBylongId(id.GetValueOrDefault());
            // Only a non-empty FileName becomes a RequestsFiles entry; the list is created first
            // when the repository returned null.
            if (!string.IsNullOrEmpty(vacationRequest.FileName))
            {
                if (vacationRequest.RequestsFiles == null)
                    vacationRequest.RequestsFiles = new List<RequestsFileModel>();
                vacationRequest.RequestsFiles.Add(new RequestsFileModel { RequestId = id.GetValueOrDefault(), RequestTypeCode = RequestTypeInt, FileName = vacationRequest.FileName });
            }
            vacationRequest.ModifiedBy = CurrentUser.UserCode;
            vacationRequest.ModificationDate = GetClientDateTime(DateTime.UtcNow);
            // Nullable codes become strings for the form's dropdowns, with a null code giving "0".
            // DaysCount and EffectDaysCount are added onto the header, and a null EffectDaysCount
            // counts as 0. Details of 2 and 3 days with effect days 2 and null add 5 and 2.
            vacationRequest.CombinedVacationsRequestDetails.ForEach(x =>
            {
                x.MissionPlaceCodeStr = x.MissionPlaceCode.GetValueOrDefault().ToString();
                x.Periodstr = x.Period.GetValueOrDefault().ToString();
                vacationRequest.DaysCount += x.DaysCount;
                vacationRequest.EffectDaysCount = vacationRequest.EffectDaysCount.GetValueOrDefault() + x.EffectDaysCount.GetValueOrDefault();
                vacationRequest.VacationTypeId = vacationRequest.VacationTypeId + x.VacationTypeId;
            });
            // Same rule the POST Save enforces for an existing unit: any approval, a MainType
            // other than 0, or an author other than the current user makes the form read-only.
            if (vacationRequest.HaveAnyApproval || vacationRequest.MainType != 0 || vacationRequest.AddBy != CurrentUser.UserCode)
                vacationRequest.CantEdit = true;
            return vacationRequest;
        }

        /// <summary>
        /// Prepares the month choices, and for new requests the year, for time-based requests,
        /// starting from the latest closed year and period returned by
        /// GetMaxClosingYearMonthByConfig.
        /// </summary>
        private void PrepareShowVacationTime(CombinedVacationsRequestModel vacationRequest)
        {
            vacationRequest.ShowVacationTime = true;
            var clsModel = new CommonRepository(ConnectionString, CurrentLanguage).GetMaxClosingYearMonthByConfig(false);
            int year = clsModel.PYear;
            byte closingMonth = clsModel.Period;
            if (vacationRequest.VacationRequestId != null)
            {
                // Takes the Period of the first detail, not the smallest one.
                int? minMonth = vacationRequest.CombinedVacationsRequestDetails.Select(p => p.Period).FirstOrDefault();
                // With a first detail in period 4 the form offers months whose LookupCode is 4 or
                // more. With no detail period, a closing month of 12 offers every month, otherwise
                // only the months after the closing month.
                if (minMonth != null)
                    ViewBag.Months = CommonHelper.GetMonths().Where(p => p.LookupCode >= minMonth);
                else if (closingMonth == 12)
                    ViewBag.Months = CommonHelper.GetMonths();
                else
                    ViewBag.Months = CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth);
            }
            else
            {
                // A new request's year comes from the closing year. For Hijri branches the
                // Gregorian date is built in that year with today's month and day, and the first
                // four characters of the converted Hijri string are parsed as the Hijri year.
                DateTime now = DateTime.UtcNow;
                // The day is clamped to the month's length in the closing year, so running on 29
                // February against a non-leap closing year builds the 28th instead of throwing.
                string hYear = DateUtilities.ConvertDateToHijri(new DateTime(year, now.Month, Math.Min(now.Day, DateTime.DaysInMonth(year, now.Month))), 0);
                int hYearInt = Convert.ToInt32(hYear.Substring(0, 4));
                // A fully closed year (closing month 12) moves the form to the next year with all
                // months. Otherwise the same year is kept and only later months are offered, so
                // closing month 5 leaves months 6 to 12.
                if (closingMonth == 12)
                {
                    ViewBag.Year = !AppBranchProperties.IsHijri ? year + 1 : hYearInt + 1;
                    ViewBag.Months = CommonHelper.GetMonths().ToList();
                }
                else
                {
                    ViewBag.Year = !AppBranchProperties.IsHijri ? year : hYearInt;
                    ViewBag.Months = CommonHelper.GetMonths().Where(p => p.LookupCode > closingMonth);
                }
            }
        }

        /// <summary>
        /// Builds the blank model for a new request. Both dates default to tomorrow in client time,
        /// with their Hijri strings. The count is one day, MainType and both approvals are 0, and
        /// the model is stamped as added by the current user now.
        /// </summary>
        private CombinedVacationsRequestModel PrepareVacationsRequestModel()
        {
            DateTime now = GetClientDateTime(DateTime.UtcNow);

            CombinedVacationsRequestModel vacationRequest = new CombinedVacationsRequestModel();
            DateTime ClosingDate = now.AddDays(1);
            vacationRequest.FromDate = ClosingDate;
            vacationRequest.FromDateHijri = DateUtilities.ConvertDateToHijri(ClosingDate);
            vacationRequest.ToDate = ClosingDate;
            vacationRequest.ToDateHijri = DateUtilities.ConvertDateToHijri(ClosingDate);
            vacationRequest.DaysCount = 1;
            vacationRequest.MainType = 0;
            vacationRequest.DepartmentApproval = 0;
            vacationRequest.HRApproval = 0;
            vacationRequest.AddBy = CurrentUser.UserCode;
            vacationRequest.AddDate = now;
            vacationRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(now);
            // Only users linked to an employee get that employee and the employee's track
            // pre-filled; other users leave EmployeeId and the track at their defaults.
            if (CurrentUser.EmployeeCode != null)
            {
                EmployeeTrackRepository employeeTrackRepo = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                EmployeeTrackModel employeeTrackModel = employeeTrackRepo.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                vacationRequest.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
                vacationRequest.TrackName = employeeTrackModel.TrackName;
                vacationRequest.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
            }
            return vacationRequest;
        }

        /// <summary>
        /// Saves a new or edited request for one employee or for a comma-separated list of
        /// employees. The steps run in a fixed order. Configuration and guard checks come first,
        /// then validation of every employee with no writes. All writes and signature chains follow
        /// inside one transaction, then attachments, email, audit, hub refresh and mobile
        /// notifications after commit. Any failure before ts.Complete returns JSON with success
        /// false, and the scope is disposed uncommitted.
        /// </summary>
        [HttpPost]
        public ActionResult Save(CombinedVacationsRequestModel vacationRequest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveCombinedVacationsRequest))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            EmployeeTrackRepository employeeTrackRepo = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            RequestTypeRepository typeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            OtherEmployeeTrackRepository otherEmployeeRepo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            VacationDueRepository vacBalRepo = new VacationDueRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestRepository vacRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestSignatureRepository signRepo = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // Read once so the post-commit steps can consult SendEmailNotification and IsMobile
            // for this request type.
            RequestTypeModel requestType = typeRepo.GetById(RequestTypeInt);
            var vacationTypeRepo = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage);
            string errorMessage = string.Empty;
            bool saved = false;
            List<EmployeeSendEmailModel> lstMailingList = new List<EmployeeSendEmailModel>();
            List<int> employeeCodeLst = new List<int>();
            List<int> userIdz = new List<int>();
            bool isMultipleRequest = false;
            // UnitNumber 0 marks a brand-new request. Any positive unit number is treated as an
            // edit of that unit, which selects the edit guard, the audit snapshot, row cleanup and
            // the Edit path further down.
            bool isAddRequestOneEmp = vacationRequest.UnitNumber == 0;
            List<CombinedVacationsRequestModel> oldEntities = null;
            List<CombinedVacationsRequestModel> allSavedVacationRequest = new List<CombinedVacationsRequestModel>();
            // Boolean settings are parsed with Convert.ToBoolean, so the stored values must read
            // "True" or "False" in any casing, else FormatException is thrown before any write.
            bool allowMultipkeVaction = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAllowMultipleVacationRequest").ConfigValue);
            bool replacementApprove = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFReplacementApprove").ConfigValue);
            bool vacationRequestAttachment = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFVacationRequestAttachment").ConfigValue);
            // Balances are loaded for the posted EmployeeId only, before the employee loops below
            // change that field.
            vacationRequest.EmpVacationBalances = vacBalRepo.GetEmployeeVacationBalances(vacationRequest.EmployeeId);
            // A non-empty EmployeeCodes string switches to multi-employee mode: "12,15,20" yields
            // employees 12, 15 and 20, and int.Parse throws on any entry that is not an integer.
            // Otherwise the single posted EmployeeId is the only target.
            isMultipleRequest = !string.IsNullOrEmpty(vacationRequest.EmployeeCodes);

            if (isMultipleRequest)
                employeeCodeLst = vacationRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
            else
                employeeCodeLst.Add(vacationRequest.EmployeeId);

            // Stamps every attached file with this request type before the attachment helpers
            // receive the list.
            if (vacationRequest.RequestsFiles != null && vacationRequest.RequestsFiles.Count > 0)
                vacationRequest.RequestsFiles.ForEach(p => { p.RequestTypeCode = RequestTypeInt; });

            // Editing an existing unit re-reads the stored record so a form opened earlier cannot
            // overwrite a request that has since been acted on; the check is skipped for saves
            // made from the signature screen.
            if (vacationRequest.UnitNumber > 0 && !vacationRequest.DisplayFromSig)
            {
                var existRequest = vacRepo.GetDetailsById(Convert.ToInt64(vacationRequest.UnitNumber));
                if (existRequest.HaveAnyApproval || existRequest.MainType != 0 || existRequest.AddBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Single-employee requests get two extra checks. Every detail whose type requires a
            // replacement employee needs ReplacementEmployeeCode, and compensation-date types may
            // not be combined with other details.
            if (!isMultipleRequest)
            {
                foreach (var item1 in vacationRequest.CombinedVacationsRequestDetails)
                {
                    if (vacationTypeRepo.GetById(item1.VacationTypeId).ReplacementEmployeeRequired)// Get Replacement Employee Required
                    {
                        if (!vacationRequest.ReplacementEmployeeCode.HasValue)
                        {
                            return Json(new { success = false, message = CombinedVacationsRequestRes.ReplacementEmployeeRequired });
                        }
                    }

                }


                // Applies only when VacCompensationDateRequired is on, the request is day-based
                // and it has more than one detail. If CheckAnyVacationTypeIsFourth returns true
                // for the detail types, the combined request is rejected with the
                // compensation-date message.
                if (Convert.ToBoolean(CommonHelper.GetConfigParameter("VacCompensationDateRequired").ConfigValue) && !vacationRequest.ShowVacationTime && vacationRequest.CombinedVacationsRequestDetails.Count > 1)
                {
                    if (vacRepo.CheckAnyVacationTypeIsFourth(vacationRequest.CombinedVacationsRequestDetails.Select(p => p.VacationTypeId).ToList()))
                        if ((vacationRequest.CombinedVacationsRequestDetails.Count > 1) && (vacRepo.CheckAnyVacationTypeIsFourth(vacationRequest.CombinedVacationsRequestDetails.Select(p => p.VacationTypeId).ToList())))
                            return Json(new { success = false, message = CombinedVacationsRequestRes.MsgCantAddMoreThanOneVacationhaveCompensationDate });
                }
            }


            // Validation pass: every employee is checked before anything is written, so a failure
            // for the third employee leaves no rows for the first two. The shared model's
            // EmployeeId is switched per employee, and the failing employee code is appended to
            // the message in parentheses.
            foreach (var empNumber in employeeCodeLst)
            {
                vacationRequest.EmployeeId = empNumber;
                saved = PreSaveVacationRequestValidations(vacationRequest, ref errorMessage, isAddRequestOneEmp);
                if (!saved)
                    return Json(new { success = false, message = errorMessage + "(" + WFCommonRes.EmployeeCodeLabel + ":" + empNumber.ToString() + ")" });
            }

            // On edits with auditing on, the unit's current rows are captured before any write so
            // the background audit can compare them with what is saved.
            if (!isAddRequestOneEmp && AppSettings.AuditingDataEnabled)
                oldEntities = vacRepo.GetVacationsByUnitNumber(vacationRequest.UnitNumber);

            List<long> vacationRequestIdz = new List<long>();
            // Client users are read once, in English, and later used to build per-recipient
            // signature links in the email templates.
            List<SecurityUserModel> clientUserLst = new SecurityUserRepository(ConnectionString, Languages.English).GetClientUser(CommonHelper.AppConnectionString);
            // Nothing in this scope awaits, so it needs no async flow (which Mono 6.8 does not implement).
            TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions() { IsolationLevel = ISOLATION.ReadCommitted, Timeout = TransactionManager.MaximumTimeout });
            try
            {
                // Write pass. Each employee reuses the same model; EmployeeId, and for new
                // requests UnitNumber, are reassigned before its details are written.
                foreach (var empNumber in employeeCodeLst)
                {
                    vacationRequest.EmployeeId = empNumber;
                    // New requests draw a fresh unit number per employee from GetMaxUnitNumber, so
                    // a three-employee request becomes three separate units; edits keep the posted
                    // unit number.
                    if (isAddRequestOneEmp)
                        vacationRequest.UnitNumber = vacRepo.GetMaxUnitNumber();

                    // Splitting around holidays and day-offs applies only to single-employee
                    // requests and only when WFAllowMultipleVacationRequest is on; a rejected
                    // split returns before ts.Complete, aborting the whole save.
                    if (allowMultipkeVaction && !isMultipleRequest)
                    {
                        bool isValidSplitVacation = true;
                        CombinedVacationsRequestModel vacationRequestTemp = SplitVacation(vacationRequest, ref isValidSplitVacation, ref errorMessage);
                        if (!isValidSplitVacation)
                            return Json(new { success = false, message = errorMessage });
                        // The split returns the same model with its detail list replaced, so the
                        // loop below iterates the split rows.
                        vacationRequest = vacationRequestTemp;
                    }
                    // Name lists are reset per employee and filled in step with the saved details
                    // for the email template.
                    vacationRequest.VacationTypeNameList = new List<string>();
                    vacationRequest.VacationTypeNameArList = new List<string>();
                    foreach (var item in vacationRequest.CombinedVacationsRequestDetails)
                    {
                        VacationTypeModel vacationType = vacationTypeRepo.GetById((int)item.VacationTypeId);

                        // Copies this detail's dates, type, days and ids onto the header fields
                        // the repository writes, and computes EffectDaysCount.
                        PrepareVacationModelForSave(vacationRequest, employeeTrackRepo, vacationType, item);

                        // Multi-employee requests resolve the track per employee, since each
                        // employee carries its own track.
                        if (isMultipleRequest)
                            PrepareVacationFromEmpLst(vacationRequest, employeeTrackRepo, otherEmployeeRepo, empNumber);

                        // An employee with no track aborts the save. Returning here leaves ts
                        // uncompleted, so the finally block's Dispose rolls back every write
                        // enlisted in the scope during this call.
                        if (vacationRequest.TrackCode == 0)
                        {
                            return Json(new { success = false, message = string.Format(WFCommonRes.MsgEmployeeDontHavetrack, empNumber) });
                        }

                        // Each detail is written as its own record. The ids already saved in this
                        // call are passed along, and a failure stops the remaining details for
                        // this employee.
                        saved = SaveVacationRequest(vacationRequest, ref errorMessage, isAddRequestOneEmp, vacationRequestIdz);
                        if (!saved)
                            break;
                        // The collected ids let DeleteVacationAndSigNotFound keep exactly the rows
                        // saved now when an existing unit is edited.
                        vacationRequestIdz.Add(vacationRequest.VacationRequestId.GetValueOrDefault());
                        vacationRequest.VacationTypeNameList.Add(vacationType.Name);
                        vacationRequest.VacationTypeNameArList.Add(vacationType.Arabic_Name);
                    }
                    // Once all details of an employee are written, the signature chain is created
                    // unless the save came from the signature screen.
                    if (saved && !vacationRequest.DisplayFromSig)
                    {
                        bool foundEmployees = false;
                        List<EmployeeModel> toMailingList = new List<EmployeeModel>();
                        // On edits, rows of the unit whose ids are not in vacationRequestIdz are
                        // removed by the repository, and its boolean result is passed to the
                        // signature save as foundEmployees.
                        if (!isAddRequestOneEmp)
                            foundEmployees = vacRepo.DeleteVacationAndSigNotFound(vacationRequest.UnitNumber, vacationRequestIdz);

                        // With WFReplacementApprove on and a replacement employee named,
                        // SaveReplacementEmployee builds the chain; otherwise
                        // SaveRequestSignatures does. Both return recipients and user ids through
                        // ref parameters.
                        if (replacementApprove && vacationRequest.ReplacementEmployeeCode != null)
                            saved = signRepo.SaveReplacementEmployee(vacationRequest, isAddRequestOneEmp, foundEmployees, ref errorMessage, ref toMailingList, ref userIdz);
                        else
                            saved = signRepo.SaveRequestSignatures(vacationRequest, isAddRequestOneEmp, foundEmployees, ref errorMessage, ref toMailingList, ref userIdz);

                        // Records this employee's unit number, track, recipients and user ids for
                        // the post-commit loop, which looks entries up by employee code.
                        lstMailingList.Add(PrepareSendEmailModel(vacationRequest, userIdz, toMailingList));

                        allSavedVacationRequest.Add(vacationRequest);
                    }
                    // A failed record or signature save returns here, before ts.Complete, so the
                    // whole save rolls back.
                    if (!saved)
                        return Json(new { success = false, message = errorMessage + "(" + WFCommonRes.EmployeeCodeLabel + ":" + empNumber.ToString() + ")" });
                }
                // Reached only when every employee and detail saved; completing the scope here is
                // what makes the writes permanent when Dispose runs.
                ts.Complete();
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.GetAllMessages(), LogInterface.LogCategory.Error, "");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }
            finally
            {
                if (ts != null)
                    ts.Dispose();
            }
            // Post-commit notifications. A failure to build the PDF attachment does not undo the
            // save; it only changes the success message.
            bool attachError = false;
            if (saved && !vacationRequest.DisplayFromSig)
            {
                List<Attachment> attachment = new List<Attachment>();

                try
                {
                    // The PDF is rendered once, for the unit number left on the model by the last
                    // employee, and the same attachment list is passed with every employee's
                    // email.
                    if (vacationRequestAttachment)
                        attachment.Add(GetVacationRequestAttachment(vacationRequest.UnitNumber));
                }
                catch (Exception)
                {
                    attachError = true;
                }

                int empNumCount = 0;
                // Restores each employee's unit number, track and code from the entry recorded
                // during the write pass before attachments are saved and mail is sent.
                foreach (var employeeCode in employeeCodeLst)
                {
                    EmployeeSendEmailModel mailingListEmployee = lstMailingList.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                    var toMailingListEmployee = mailingListEmployee.ToMailingList;
                    vacationRequest.UnitNumber = mailingListEmployee.RequestId;
                    vacationRequest.TrackCode = mailingListEmployee.TrackCode;
                    vacationRequest.EmployeeId = employeeCode;

                    empNumCount++;
                    // The copyFile flag handed to SaveListAttachment is true for every employee
                    // except the last; with three employees it is true, true, false.
                    bool mlTrackList = empNumCount == employeeCodeLst.Count ? false : true;

                    // At this point the request rows are already committed, so a failed attachment
                    // save only changes the returned message to FileNotSaved.
                    if (!SaveListAttachment(vacationRequest, mlTrackList))
                        return Json(new { success = false, message = ValidationMessageRes.FileNotSaved });

                    // Email goes out only when the request type enables notifications; the
                    // template is built with the recipients recorded for this employee.
                    if (requestType.SendEmailNotification)
                    {
                        EmailTemplateModel emailTemplate = GetEmailTemplateForRequest(vacationRequest, EmailTemplateCodes.NotifyAnEmployeeByNewVacationRequestCreation, toMailingListEmployee, clientUserLst);
                        SendRequestNotification(requestType, (RequestType)RequestTypeInt, vacationRequest.TrackCode, toMailingListEmployee, null, attachment, emailTemplate, (long)vacationRequest.UnitNumber);
                    }
                }

                // The success text tells the user whether the PDF attachment could be produced.
                errorMessage = attachError ? CombinedVacationsRequestRes.SaveSuccessWithAttachementNotExist : ValidationMessageRes.SaveSuccessWithSendingEmail;
            }
            // Saves from the signature screen skip notifications and report plain SaveSuccess.
            if (vacationRequest.DisplayFromSig)
            {
                errorMessage = ValidationMessageRes.SaveSuccess;
            }
            // One audit thread is started per saved unit number, each comparing against the
            // snapshot taken before the writes, or treating the unit as an insert when no snapshot
            // was taken.
            if (AppSettings.AuditingDataEnabled)
            {
                lstMailingList.ForEach(x => LogDataSave(x.RequestId, oldEntities));
            }

            // The workflow hub refresh and the mobile notifications run only for new requests, not
            // for edits.
            if (saved && isAddRequestOneEmp)
                StartWorkFlowHub(RequestType.CombinedVacationsRequest);
            if (saved && isAddRequestOneEmp && requestType.IsMobile)
                SendFirebaseNotification(vacationRequest, lstMailingList, employeeCodeLst);
            return Json(new { success = saved, message = errorMessage });
        }

        #endregion Actions

        #region Methods

        /// <summary>
        /// Snapshot of one employee's notification data; RequestId holds the unit number cast to
        /// long, not a detail id.
        /// </summary>
        private EmployeeSendEmailModel PrepareSendEmailModel(CombinedVacationsRequestModel vacationRequest, List<int> userIdz, List<EmployeeModel> toMailingList)
        {
            return new EmployeeSendEmailModel
            {
                EmployeeCode = vacationRequest.EmployeeId,
                ToMailingList = toMailingList,
                RequestId = (long)vacationRequest.UnitNumber,
                TrackCode = vacationRequest.TrackCode,
                UserIdz = userIdz,
            };
        }

        /// <summary>
        /// Points the model at one employee and that employee's track. When WFWorkByVacationTracks
        /// is on and the request has exactly one detail, a track defined for that vacation type
        /// replaces the general one if the lookup returns a TrackName.
        /// </summary>
        private static void PrepareVacationFromEmpLst(CombinedVacationsRequestModel vacationRequest, EmployeeTrackRepository employeeTrackRepo, OtherEmployeeTrackRepository otherEmployeeRepo, int employeeCode)
        {
            vacationRequest.EmployeeId = employeeCode;
            EmployeeTrackModel employeeTrackModel = employeeTrackRepo.GetEmployeeTrack(employeeCode, RequestTypeInt, false);
            vacationRequest.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
            vacationRequest.TrackName = employeeTrackModel.TrackName;
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkByVacationTracks").ConfigValue) && vacationRequest.CombinedVacationsRequestDetails.Count == 1)
            {
                OtherEmployeeTrackModel otherTrackModel = otherEmployeeRepo.GetVacationEmployeeTrack(vacationRequest.EmployeeId, RequestTypeInt, vacationRequest.CombinedVacationsRequestDetails[0].VacationTypeId);
                if (otherTrackModel.TrackName != null)
                {
                    vacationRequest.TrackCode = otherTrackModel.TrackId.GetValueOrDefault();
                    vacationRequest.TrackName = otherTrackModel.TrackName;
                }
            }
        }

        /// <summary>
        /// Copies one detail onto the header fields the repository saves. Dates are cut to midnight
        /// unless the request is time-based. In that case the full timestamps are kept, and
        /// TimeFrom and TimeTo take their time of day, so a FromDate at 09:30 gives 09:30:00.
        /// </summary>
        private static void PrepareVacationModelForSave(CombinedVacationsRequestModel vacationRequest, EmployeeTrackRepository employeeTrackRepo, VacationTypeModel vacationType, CombinedVacationsRequestDetailModel item)
        {

            vacationRequest.VacationTypeId = item.VacationTypeId;
            vacationRequest.FromDate = item.FromDate.Date;
            vacationRequest.ToDate = item.ToDate.Date;
            vacationRequest.FromDateHijri = item.FromDateHijri;
            vacationRequest.ToDateHijri = item.ToDateHijri;
            vacationRequest.DaysCount = item.DaysCount;
            vacationRequest.VacationRequestId = item.VacationRequestId;
            // A mission place of 0 is stored as null, the same as no mission place.
            vacationRequest.MissionPlaceCode = item.MissionPlaceCode != null && item.MissionPlaceCode != 0 ? item.MissionPlaceCode : null;
            vacationRequest.Period = item.Period;
            vacationRequest.PYear = item.PYear;
            if (vacationRequest.ShowVacationTime)
            {
                vacationRequest.FromDate = item.FromDate;
                vacationRequest.ToDate = item.ToDate;
                vacationRequest.TimeFrom = new TimeSpan(0, item.FromDate.Hour, item.FromDate.Minute, item.FromDate.Second, item.FromDate.Millisecond);
                vacationRequest.TimeTo = new TimeSpan(0, item.ToDate.Hour, item.ToDate.Minute, item.ToDate.Second, item.ToDate.Millisecond);
            }
            // Requests with a disclaimer get the employee's track for request-type code 17 and a
            // disclaimer department approval of 0; without one both disclaimer fields are cleared.
            if (vacationRequest.IsHaveDisclaimer)
            {
                EmployeeTrackModel employeeTrackModel = employeeTrackRepo.GetEmployeeTrack(vacationRequest.EmployeeId, 17, false);
                vacationRequest.DisclaimerTrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                vacationRequest.DisclaimerDepartmentApproval = 0;
            }
            else
            {
                vacationRequest.DisclaimerTrackCode = null;
                vacationRequest.DisclaimerDepartmentApproval = null;
            }
            // EffectDaysCount starts as DaysCount and is multiplied by the type's
            // FixedNumberOfDays when that is set: 2 days of a type with FixedNumberOfDays 3 give
            // 6.
            vacationRequest.EffectDaysCount = vacationRequest.DaysCount;

            if (vacationType.FixedNumberOfDays != null)
                vacationRequest.EffectDaysCount = vacationRequest.DaysCount * vacationType.FixedNumberOfDays;
        }

        /// <summary>
        /// Saves the single legacy attachment named by FileName into the workflow folder for this
        /// request type and unit, with the unit padded to seven digits (42 becomes "0000042").
        /// Returns true when there is no file name, otherwise the result of SaveRequestFile.
        /// </summary>
        private bool SaveAttachment(CombinedVacationsRequestModel model, bool copyFile)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                string serverDir;
                string dbDir = GetWorkFlowPathAttachment(model.FileName, model.UnitNumber, (RequestType)RequestTypeInt, out serverDir);
                return SaveRequestFile(ERPWeb.Helper.CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"), model.UnitNumber.ToString("0000000"), model.FileName, serverDir, dbDir, copyFile, true);
            }
            return string.IsNullOrEmpty(model.FileName);
        }

        /// <summary>
        /// Wraps SaveRequestsAttachments so any exception becomes false, which the caller reports
        /// as FileNotSaved.
        /// </summary>
        private bool SaveListAttachment(CombinedVacationsRequestModel model, bool copyFile)
        {
            try
            {
                SaveRequestsAttachments(model.RequestsFiles,model.UnitNumber,(RequestType)RequestTypeInt, copyFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes audit entries for one saved unit on a background thread. The request, user code
        /// and connection strings are captured into locals first, so the thread works with values
        /// read while the HTTP request was active.
        /// </summary>
        private void LogDataSave(double unitNumber, List<CombinedVacationsRequestModel> oldEntities)
        {
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
            {
                CombinedVacationsRequestRepository vacationRepository = new CombinedVacationsRequestRepository(connectionString, CurrentLanguage);
                CombinedVacationsRequestSignatureRepository sigRepository = new CombinedVacationsRequestSignatureRepository(connectionString, CurrentLanguage);

                // Rows and signatures are reread after commit, so the audit reflects what was
                // actually stored.
                List<CombinedVacationsRequestModel> newEntities = vacationRepository.GetVacationsByUnitNumber(unitNumber);
                List<CombinedVacationsRequestSignatureModel> newSignatureEntities = sigRepository.GetAll(unitNumber);
                List<LoggingModel> lstEntities = new List<LoggingModel>();
                // No snapshot means an insert: every row and every signature is logged as Add,
                // with the employee of the first row named in the message.
                if (oldEntities == null)
                {
                    int employeeNumber = newEntities[0].EmployeeId;

                    string msgEn = string.Format("Inserting Vacation request for Employee {0}", employeeNumber);
                    string msgAr = string.Format("إضافة طلب أجازة للموظف {0}", employeeNumber);
                    foreach (CombinedVacationsRequestModel item in newEntities)
                    {
                        lstEntities.Add(new LoggingModel()
                        {
                            NewEntity = item,
                            Remarks = msgEn,
                            RemarksAr = msgAr,
                            AuditType = AuditTypes.Add
                        });
                    }
                    foreach (CombinedVacationsRequestSignatureModel item in newSignatureEntities)
                    {
                        lstEntities.Add(new LoggingModel()
                        {
                            NewEntity = item,
                            Remarks = msgEn,
                            RemarksAr = msgAr,
                            AuditType = AuditTypes.Add
                        });
                    }
                }
                else
                {
                    int employeeNumber = newEntities[0].EmployeeId;
                    string msgEn = string.Format("Updating Vacation request for Employee {0}", employeeNumber);
                    string msgAr = string.Format("تعديل طلب الأجازة للموظف {0}", employeeNumber);
                    // For an edit, the ids of old and new rows are merged without duplicates and
                    // each id is classified: only old is Delete, only new is Add, both is Update.
                    // Old ids 5 and 6 with new ids 6 and 7 log 5 as Delete, 6 as Update and 7 as
                    // Add. Signatures are not compared on this path.
                    var existVacRequestIdz = oldEntities.Select(p => p.VacationRequestId).ToList();
                    foreach (CombinedVacationsRequestModel newModel in newEntities)
                    {
                        if (existVacRequestIdz.All(a => a != newModel.VacationRequestId))
                            existVacRequestIdz.Add(newModel.VacationRequestId);
                    }
                    foreach (var vacationRequestId in existVacRequestIdz)
                    {
                        var oldModel = oldEntities.SingleOrDefault(fk => fk.VacationRequestId == vacationRequestId);
                        var newModel = newEntities.SingleOrDefault(fk => fk.VacationRequestId == vacationRequestId);
                        AuditTypes auditType;
                        if (oldModel == null && newModel != null)
                        {
                            auditType = AuditTypes.Add;
                        }
                        else if (oldModel != null && newModel == null)
                        {
                            auditType = AuditTypes.Delete;
                        }
                        else
                        {
                            auditType = AuditTypes.Update;
                        }
                        lstEntities.Add(new LoggingModel() { OldEntity = oldModel, NewEntity = newModel, Remarks = msgEn, RemarksAr = msgAr, AuditType = auditType });
                    }
                }

                LogAsync(request, userCode,SystemMenus.CombinedVacationsRequestApproval, lstEntities, connectionString, loggingConnectionString);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Audit variant that logs every row and signature of a unit as Add. Entries are attributed
        /// to the security user linked to the employee of the first row, or 0 when there is none,
        /// and timestamped with that row's AddDate.
        /// </summary>
        private void LogDataSaveGeneration(double unitNumber)
        {
            HttpRequestBase request = HttpContext.Request;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
            {
                CombinedVacationsRequestRepository vacationRepository = new CombinedVacationsRequestRepository(connectionString, CurrentLanguage);
                SecurityUserRepository securityUserRepository = new SecurityUserRepository(connectionString, CurrentLanguage);
                List<CombinedVacationsRequestModel> newEntities = vacationRepository.GetVacationsByUnitNumber(unitNumber);

                List<LoggingModel> lstEntities = new List<LoggingModel>();

                int employeeNumber = newEntities[0].EmployeeId;
                int? userIdToLookIn = securityUserRepository.GetUserCodeByEmployeeCode(employeeNumber);
                string msgEn = string.Format("Inserting Vacation request for Employee {0}", employeeNumber);
                string msgAr = string.Format("إضافة طلب أجازة للموظف {0}", employeeNumber);

                foreach (CombinedVacationsRequestModel newModel in newEntities)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        NewEntity = newModel,
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Add
                    });
                }

                CombinedVacationsRequestSignatureRepository signatureRepo = new CombinedVacationsRequestSignatureRepository(connectionString, CurrentLanguage);
                List<CombinedVacationsRequestSignatureModel> sigModels = signatureRepo.GetAll(unitNumber);
                foreach (CombinedVacationsRequestSignatureModel newModel in sigModels)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        NewEntity = newModel,
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Add
                    });
                }

                LogAsync(request, userIdToLookIn.GetValueOrDefault(), SystemMenus.CombinedVacationsRequestApproval, lstEntities, connectionString, loggingConnectionString, newEntities[0].AddDate);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs each per-detail business rule for one employee against the shared model and stops
        /// at the first failure with errorMessage set. PreparevacationRequest copies each detail
        /// onto the header first, because the checks below read the header fields. Any exception is
        /// logged and reported as a general error with false.
        /// </summary>
        private bool PreSaveVacationRequestValidations(CombinedVacationsRequestModel vacationRequest, ref string errorMessage, bool isadd)
        {
            try
            {
                var isEmployeesTracker = CommonHelper.GetConfigParameter("WFWorkByVacationTracks");
                bool checkCalculationWay = Convert.ToBoolean(CommonHelper.GetConfigParameter("VacCheckCalculationWays").ConfigValue);
                int vacationCalculationPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("VacBalanceCalcPeriod").ConfigValue);
                bool replacementApprove = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFReplacementApprove").ConfigValue);
                bool chekOverlappingVacation = Convert.ToBoolean(CommonHelper.GetConfigParameter("VacOverlappingVacation").ConfigValue);
                OtherEmployeeTrackRepository otherEmployeeRepo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
                CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                BLL.Common.VacationTypeRepository vacTypeRepository = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage);
                LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
                VacationDueRepository vacDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);
                foreach (var item in vacationRequest.CombinedVacationsRequestDetails)
                {
                    PreparevacationRequest(vacationRequest, item);
                    // With vacation-type tracks enabled, a multi-detail request is rejected when
                    // any of its types has a track of its own, and the message names that type.
                    if (Convert.ToBoolean(isEmployeesTracker.ConfigValue) && vacationRequest.CombinedVacationsRequestDetails.Count > 1)
                    {
                        OtherEmployeeTrackModel otherTrackModel = otherEmployeeRepo.GetVacationEmployeeTrack(vacationRequest.EmployeeId, RequestTypeInt, item.VacationTypeId);
                        if (otherTrackModel.TrackName != null)
                        {
                            errorMessage = ValidationMessageRes.VactionNotValid + "(" + otherTrackModel.VacationName + ")";
                            return false;
                        }
                    }

                    // A conflicting request for the same employee and dates stops validation; the
                    // repository fills the message.
                    if (repository.CheckEmpHaveConflictRequestInDate(item.FromDate, item.ToDate, vacationRequest.EmployeeId, ref errorMessage))
                        return false;
                    // Only new requests from users without the ApproveInWorkflow privilege are
                    // held to the submission window checked by
                    // ValidateSubmitRequestBeforeAfterRequestDate.
                    if (isadd && !CheckAuthorization((int)SystemPrivileges.ApproveInWorkflow))
                        if (!repository.ValidateSubmitRequestBeforeAfterRequestDate(item, ref errorMessage))
                            return false;
                    var vacationType = vacTypeRepository.GetById((int)item.VacationTypeId);
                    if (!repository.VacationTypeValidation(vacationType, item, vacationRequest, ref errorMessage))
                        return false;
                    // The monthly cap is checked against the header, which now carries this
                    // detail's type and dates.
                    if (!CheckMaxDaysPerMonthValidation(vacationRequest, repository, vacTypeRepository, ref errorMessage))
                        return false;

                    // The collect code of the detail's type feeds the balance and
                    // compensation-date checks. The first-months-after-hiring check runs only for
                    // collect code 1 with VacCheckCalculationWays on and VacBalanceCalcPeriod
                    // equal to 10.
                    byte vacationCollectCode = lookupRepository.GetVacationCollectCode(item.VacationTypeId);
                    if (!repository.BalanceValidation(item, vacationRequest, vacationCollectCode, vacDueRepository, ref errorMessage))
                        return false;
                    if (!repository.CheckCompensationDateValidation(item, vacationRequest, vacationCollectCode, ref errorMessage))
                        return false;
                    if (checkCalculationWay && vacationCollectCode == 1 && vacationCalculationPeriod == 10 && !VacationCalculationWaysforFirstMonthsAfterHiring(vacationRequest, vacDueRepository, vacationCollectCode, ref errorMessage))
                        return false;
                    // Replacement availability is checked only when WFReplacementApprove is on and
                    // a replacement employee is named.
                    if (replacementApprove)
                    {
                        if (vacationRequest.ReplacementEmployeeCode != null)
                            if (!ReplacementEmployeeValid(vacationRequest, repository, ref errorMessage))
                                return false;
                    }
                    // The overlap checks run only when VacOverlappingVacation is false; when it is
                    // true, overlapping vacations are not checked here.
                    if (!chekOverlappingVacation && !CheckOverlappingVacationValidation(vacationRequest, repository, ref errorMessage))
                        return false;
                    // A leave transaction already covering these dates blocks the request whatever
                    // the overlap setting.
                    if (repository.CheckDuplicateLeaveTransaction(vacationRequest))
                    {
                        errorMessage = CombinedVacationsRequestRes.MsgEmployeeHaveOverlappedLeaveTransaction;
                        return false;
                    }

                    // Time-based requests with several details must keep all details within one
                    // month.
                    if (vacationRequest.ShowVacationTime && vacationRequest.CombinedVacationsRequestDetails != null && vacationRequest.CombinedVacationsRequestDetails.Count > 1)
                    {
                        if (repository.CheckDifferentMonth(vacationRequest))
                        {
                            errorMessage = CombinedVacationsRequestRes.MsgCanNotAddMultyVacationTypeWithDifferentMonths;
                            return false;
                        }
                    }
                    #region CheckFingerPrint

                    // Types flagged CantAddRequestForEmpHaveFingerPrint reject the request if any
                    // day from FromDate to ToDate inclusive has a recorded check-in or check-out
                    // time; a 3-day range makes three lookups.
                    if (vacationType.CantAddRequestForEmpHaveFingerPrint)
                    {
                        EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                        #region GetFromToDateByPeriod
                        int fromPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
                        #endregion
                        string acTimeIn, acTimeOut;
                        for (DateTime actionDate = item.FromDate; actionDate <= item.ToDate; actionDate = actionDate.AddDays(1))
                        {
                            EmployeeWorkMinuteDto tranSTime = employeeRepository.GetEmployeeWorkMinutes(vacationRequest.EmployeeId, actionDate, fromPeriod);
                            acTimeIn = tranSTime.AcTimeIn;
                            acTimeOut = tranSTime.AcTimeOut;

                            if (!string.IsNullOrEmpty(acTimeIn) || !string.IsNullOrEmpty(acTimeOut))
                            {
                                errorMessage = CombinedVacationsRequestRes.CantAddRequestForEmpHaveFingerPrint;
                                return false;
                            }
                        }
                    }
                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Vacation Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Copies one detail onto the header for validation; unlike PrepareVacationModelForSave it
        /// leaves the times, disclaimer fields and EffectDaysCount untouched.
        /// </summary>
        private void PreparevacationRequest(CombinedVacationsRequestModel vacationRequest, CombinedVacationsRequestDetailModel item)
        {

            vacationRequest.VacationTypeId = item.VacationTypeId;
            vacationRequest.FromDate = item.FromDate.Date;
            vacationRequest.ToDate = item.ToDate.Date;
            vacationRequest.FromDateHijri = item.FromDateHijri;
            vacationRequest.ToDateHijri = item.ToDateHijri;
            vacationRequest.DaysCount = item.DaysCount;
            vacationRequest.VacationRequestId = item.VacationRequestId;
            vacationRequest.MissionPlaceCode = item.MissionPlaceCode != null && item.MissionPlaceCode != 0 ? item.MissionPlaceCode : null;
            vacationRequest.Period = item.Period;
            vacationRequest.PYear = item.PYear;

        }

        /// <summary>
        /// Enforces a vacation type's maximum days per month. The range must lie inside the period
        /// computed from its FromDate and the WFStartPeriodTransaction setting. Days already
        /// requested in that period plus this range's inclusive day count may then not exceed the
        /// cap. Types without a cap pass.
        /// </summary>
        private bool CheckMaxDaysPerMonthValidation(CombinedVacationsRequestModel vacationRequest, CombinedVacationsRequestRepository repository, BLL.Common.VacationTypeRepository vacTypeRepository, ref string errorMessage)
        {
            int fromPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            int? vacMaxPerMonth = vacTypeRepository.GetMaxDaysPerMonth((int)vacationRequest.VacationTypeId);
            if (vacMaxPerMonth != null)
            {
                DateTime frombydate, todatebydate, fromDatePeriod;
                fromDatePeriod = CommonFunctions.GetFromToDateByPeriod(vacationRequest.FromDate.GetValueOrDefault(), fromPeriod, out frombydate);
                if (!(vacationRequest.FromDate >= fromDatePeriod && vacationRequest.ToDate <= frombydate)) // Check if the vacation date is between the from/to date
                {
                    errorMessage = string.Format(CombinedVacationsRequestRes.MsgDateMustBeBetweenDate, fromDatePeriod.ToString("yyyy-MM-dd"), frombydate.ToString("yyyy-MM-dd"));
                    return false;
                }
                int dbDays = repository.GetTotalVacationRequestCountDate(vacationRequest, fromDatePeriod, frombydate);
                // Inclusive count: the 3rd to the 5th gives 3 days; with 4 days already requested
                // and a cap of 6, the total of 7 fails.
                var calDays = (vacationRequest.ToDate.Value - vacationRequest.FromDate.Value).Days + 1;
                var totalDays = dbDays + calDays;
                if (totalDays > vacMaxPerMonth)
                {
                    errorMessage = CombinedVacationsRequestRes.MsgMaxDaysPerMonthValidation;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two overlap rules. With more than one detail, CheckDuplicateVacationListRequest judges
        /// the details as a group. The header's current range must also not clash with another
        /// request.
        /// </summary>
        private bool CheckOverlappingVacationValidation(CombinedVacationsRequestModel vacationRequest, CombinedVacationsRequestRepository repository, ref string errorMessage)
        {

            if (vacationRequest.CombinedVacationsRequestDetails.Count() > 1 && repository.CheckDuplicateVacationListRequest(vacationRequest, vacationRequest.CombinedVacationsRequestDetails))
            {
                errorMessage = CombinedVacationsRequestRes.MsgCantOverlappingVacation;
                return false;
            }
            if (repository.CheckDuplicateVacationRequest(vacationRequest))
            {
                errorMessage = CombinedVacationsRequestRes.MsgEmployeeHaveOverlappedRequests;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when the employee has no balance in the month of the vacation's FromDate for the
        /// given collect code.
        /// </summary>
        private bool VacationCalculationWaysforFirstMonthsAfterHiring(CombinedVacationsRequestModel vacationRequest, VacationDueRepository vacDueRepository, byte vacationCollectCode, ref string errorMessage)
        {
            if (!vacDueRepository.CheckVacationMonthHaveBalance(vacationRequest.EmployeeId, vacationRequest.FromDate.GetValueOrDefault(), vacationCollectCode))
            {
                errorMessage = CombinedVacationsRequestRes.MsgEmployeeNotHaveVacationBalanceInThisMonth;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails with ReplacementHaveRequest or ReplacementHaveVacation depending on which
        /// repository check reports a clash; the request check runs first, so its message wins when
        /// both apply.
        /// </summary>
        private bool ReplacementEmployeeValid(CombinedVacationsRequestModel vacationRequest, CombinedVacationsRequestRepository repository, ref string errorMessage)
        {
            if (repository.CheckDuplicateReplacementRequest(vacationRequest))
            {
                errorMessage = CombinedVacationsRequestRes.ReplacementHaveRequest;
                return false;
            }
            else if (repository.CheckDuplicateReplacementVacation(vacationRequest))
            {
                errorMessage = CombinedVacationsRequestRes.ReplacementHaveVacation;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the header as one record. On an edited unit a VacationRequestId other than 0 is
        /// updated in place. Otherwise the id is cleared and Add returns the new id, with the ids
        /// already saved in this call passed along. An OperationResult of 0 or less counts as
        /// failure.
        /// </summary>
        private bool SaveVacationRequest(CombinedVacationsRequestModel vacationRequest, ref string errorMessage, bool isadd, List<long> vacationRequestIdz)
        {
            try
            {
                CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                if (vacationRequest.VacationRequestId != 0 && !isadd)
                {
                    repository.Edit(vacationRequest);
                }
                else
                {
                    vacationRequest.VacationRequestId = null;
                    vacationRequest.VacationRequestId = repository.Add(vacationRequest, vacationRequestIdz, isadd);
                }
                if (repository.OperationResult <= 0)
                {
                    errorMessage = ValidationMessageRes.SaveFailed;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into false with a general error, so the caller
                // stops and the transaction is not completed.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Vacation Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Builds the notification email. With a client user list, the signature link is keyed by
        /// the first recipient's user id; Cancel passes null and gets the plain link. The template
        /// is chosen by code and the employee's level. Its body and optional message template are
        /// rendered with Razor against the request fields, and the message template is stripped of
        /// HTML.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(CombinedVacationsRequestModel vacationRequest, EmailTemplateCodes emailTemplateCode, List<EmployeeModel> lstMailAddresses, List<SecurityUserModel> clientUserLst)
        {
            string linkString = string.Empty;
            if (clientUserLst != null)
                linkString = GetSignatureLink(RequestTypeInt, vacationRequest.UnitNumber, lstMailAddresses[0].UserId, clientUserLst);
            else
                linkString = GetSignatureLink(RequestTypeInt, vacationRequest.UnitNumber);
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employee = repo.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);
            EmployeeModel currentEmployee = repo.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());
            EmailTemplateRepository emailtempRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = emailtempRepository.GetEmailTemplate((int)emailTemplateCode, levelCode: employee.LevelCode.GetValueOrDefault(), LevelGroupCode: null);
            CombinedVacationsRequestFields templateFields = GetTemplateFields(linkString, vacationRequest, lstMailAddresses, currentEmployee, employee);
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(templateFields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }
            // SubjectAppendCode picks one value to append after a space; a code not handled here
            // appends only the space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEn:
                        subjectAppend = employee.English_Name;
                        break;
                    case SubjectAppendItems.VacationTypeNameAr:
                        subjectAppend = templateFields.VacationTypeNameAr;
                        break;
                    case SubjectAppendItems.VacationTypeNameEn:
                        subjectAppend = templateFields.VacationTypeName;
                        break;
                }
                emailTemplate.Subject += " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Renders the Crystal report for the unit as a PDF mail attachment. A branch-specific
        /// 550.RPT under Custom/&lt;database name&gt; is preferred, and the shared report is used
        /// when that file is missing.
        /// </summary>
        private static Attachment GetVacationRequestAttachment(double unitNumber)
        {
            string path = "Areas/WorkFlow/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/550.RPT";
            string physicalPath1 = Path.Combine(CommonHelper.ApplicationPath, path);
            if (!System.IO.File.Exists(physicalPath1))
            {
                path = "Areas/WorkFlow/Reports/Rpt/550.RPT";
                physicalPath1 = Path.Combine(CommonHelper.ApplicationPath, path);
            }
            // Record selection formula for the unit; unit 42 gives
            // {WF_VacationRequest.UnitNumber}=42.
            const string formula = "{WF_VacationRequest.UnitNumber}=";
            string reportFrm = formula + unitNumber.ToString();
            FormulaFieldModel fieldModel = new FormulaFieldModel();
            // The formula values are wrapped in single quotes so the report reads them as string
            // literals.
            fieldModel.Company = "'" + CommonHelper.BranchNameAr + "'";
            fieldModel.UserName = "'" + CommonHelper.CurrentUser.UserName + "'";

            ReportDocument rptDoc = CrystalReportHelper.ConfigureCrystalReport(physicalPath1, reportFrm, fieldModel);
            // The exported stream is rewound so the Attachment reads it from the start; the report
            // document is closed and disposed while the stream stays with the Attachment.
            Stream stream = rptDoc.ExportToStream(ExportFormatType.PortableDocFormat);
            stream.Seek(0, SeekOrigin.Begin);
            rptDoc.Close();
            rptDoc.Dispose();
            const string fileName = @"VacationRequest.pdf";
            return new Attachment(stream, fileName, "application/pdf");
        }

        /// <summary>
        /// Deletes a whole unit when the current user authored it and nobody has approved it. Rows
        /// are deleted and attachments removed inside a transaction that completes only when the
        /// repository reports success. Audit, the deletion email and the hub refresh follow the
        /// commit.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.DeleteCombinedVacationsRequest))
                return View(UnAuthorized);

            bool deleted = false;
            string errorMessage;
            try
            {
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                CombinedVacationsRequestSignatureRepository sigRepository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
                EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                RequestTypeRepository typeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                // The employee behind the first signature is the only recipient of the deletion
                // email.
                int userIdToLook = sigRepository.GetUserCodeForFirstSign(id);
                EmployeeModel firstEmployee = empRepository.GetEmployeeByUserId(userIdToLook);
                lstMailAddresses.Add(firstEmployee);

                CombinedVacationsRequestModel vacationRequest = repository.GetDetailsById(id);
                if (vacationRequest.HaveAnyApproval || vacationRequest.AddBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                List<CombinedVacationsRequestModel> oldEntities = null;
                List<CombinedVacationsRequestSignatureModel> oldSignatures = null;
                // Audit snapshots are taken before the delete, since the rows cannot be reread
                // once removed.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntities = repository.GetVacationsByUnitNumber(id);
                    oldSignatures = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage).GetAll(id);
                }
                // Attachment files are removed only when the delete affected rows and the request
                // had files; ts.Complete runs only when deleted is true.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    repository.Delete(id);
                    if (repository.OperationResult > 0)
                    {
                        if (vacationRequest.RequestsFiles != null && vacationRequest.RequestsFiles.Count > 0)
                            DeleteAttachments(vacationRequest);
                        deleted = true;
                    }
                    if (deleted)
                        ts.Complete();
                }

                errorMessage = deleted ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;
                if (deleted && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntities, oldSignatures);
                if (deleted)
                {
                    RequestTypeModel requestType = typeRepository.GetById(RequestTypeInt);
                    EmailTemplateModel emailTemplate = GetEmailTemplateForDeleteRequest(vacationRequest, EmailTemplateCodes.RequestDeletionNotification, lstMailAddresses);
                    SendRequestNotification(requestType, (RequestType)RequestTypeInt, vacationRequest.TrackCode, lstMailAddresses, null, null, emailTemplate, (long)vacationRequest.UnitNumber);
                }
            }
            catch (Exception ex)
            {
                deleted = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(),LogInterface.LogCategory.Error, "Delete Vacation Request Error");
            }
            // The hub refresh also runs only after a successful delete.
            if (deleted)
                StartWorkFlowHub(RequestType.CombinedVacationsRequest);
            return Json(new { success = deleted, message = errorMessage });
        }

        /// <summary>
        /// Builds the deletion email from the deleted-request field set; only the employee's Arabic
        /// or English name can be appended to the subject here.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForDeleteRequest(CombinedVacationsRequestModel vacationRequest, EmailTemplateCodes emailTemplateCode, List<EmployeeModel> lstMailAddresses)
        {
            EmployeeRepository repo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employee = repo.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);
            EmployeeModel currentEmployee = repo.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());
            EmailTemplateRepository emailtempRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = emailtempRepository.GetEmailTemplate((int)emailTemplateCode, levelCode: employee.LevelCode.GetValueOrDefault(), LevelGroupCode: null);
            DeletedRequestFields templateFields = GetDeletedRequestTemplateFields(vacationRequest, lstMailAddresses, currentEmployee, employee);
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(templateFields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEn:
                        subjectAppend = employee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + subjectAppend;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Removes the unit's folder, &lt;WorkFlowFolder&gt;/011/&lt;unit padded to seven
        /// digits&gt;, with everything in it, when that folder exists.
        /// </summary>
        private void DeleteRequestFile(double unitNumber)
        {
            string serverDir = Path.Combine(Server.MapPath(string.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)), unitNumber.ToString("0000000"));

            if (Directory.Exists(serverDir))
                Directory.Delete(serverDir, true);
        }

        /// <summary>
        /// Audits a deletion on a background thread. Every removed row and signature is logged as
        /// Delete, and a removed row that had cancelled another request also logs that request's
        /// Canceled flag going from true to false.
        /// </summary>
        private void LogDataDelete(List<CombinedVacationsRequestModel> oldEntities, List<CombinedVacationsRequestSignatureModel> oldSignatures)
        {

            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
            {
                int employeeNumber = oldEntities[0].EmployeeId;

                string msgEn = string.Format("Removing Vacation request for Employee {0}", employeeNumber);
                string msgAr = string.Format("حذف طلب اجازة للموظف {0}", employeeNumber);
                List<LoggingModel> lstEntities = new List<LoggingModel>();
                foreach (var oldEntity in oldEntities)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Delete
                    });
                    if (oldEntity.CancelRequestNumber != null)
                        lstEntities.Add(new LoggingModel()
                        {
                            OldEntity = new CombinedVacationsRequestModel()
                            {
                                VacationRequestId = oldEntity.CancelRequestNumber,
                                Canceled = true,
                            },
                            Remarks = msgEn,
                            RemarksAr = msgAr,
                            AuditType = AuditTypes.Update,
                            NewEntity = new CombinedVacationsRequestModel()
                            {
                                VacationRequestId = oldEntity.CancelRequestNumber,
                                Canceled = false
                            }
                        });
                }
                foreach (CombinedVacationsRequestSignatureModel item in oldSignatures)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        OldEntity = item,
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Delete
                    });
                }

                LogAsync(request, userCode,SystemMenus.CombinedVacationsRequestApproval, lstEntities, connectionString, loggingConnectionString);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Cancels a request by creating a new cancellation request instead of changing the
        /// original. The new unit has MainType 1, a fresh unit number, the current user and client
        /// time as author, and one record per original detail whose CancelRequestNumber points at
        /// that detail. Its signature chain is created in the same transaction, and notifications
        /// and audit follow the commit.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CancelCombinedVacationsRequest))
                return View(UnAuthorized);

            List<int> userIdz = new List<int>();
            bool saved;
            string errorMessage = string.Empty;
            // Client time is taken once so the author stamp and its Hijri form agree.
            DateTime clientTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                CombinedVacationsRequestSignatureRepository signatureRepository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
                // This copy supplies the header fields carried into the cancellation; its id and
                // FileName are cleared before any write.
                CombinedVacationsRequestModel model = repository.GetBylongId(id);
                model.VacationRequestId = null;
                model.MainType = 1;
                model.Canceled = false;
                model.AddDate = clientTime;
                model.AddDateHijri = DateUtilities.ConvertDateToHijri(clientTime);
                model.AddBy = CurrentUser.UserCode;
                model.FileName = null;
                List<EmployeeModel> MailingList = new List<EmployeeModel>();
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The details to cancel are read again inside the transaction scope.
                    CombinedVacationsRequestModel oldcomb = repository.GetBylongId(id);
                    model.VacationRequestId = null;

                    CombinedVacationsRequestRepository vacRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                    model.UnitNumber = vacRepo.GetMaxUnitNumber();
                    // For each original detail the model takes that detail's dates, type, days and
                    // period, approvals are reset to 0, and CancelVacation writes one cancellation
                    // record.
                    foreach (var item in oldcomb.CombinedVacationsRequestDetails)
                    {
                        model.CancelRequestNumber = item.VacationRequestId;
                        model.FromDate = item.FromDate;
                        model.FromDateHijri = item.FromDateHijri;
                        model.ToDate = item.ToDate;
                        model.ToDateHijri = item.ToDateHijri;
                        model.VacationTypeId = item.VacationTypeId;
                        model.DaysCount = item.DaysCount;
                        model.DepartmentApproval = 0;
                        model.HRApproval = 0;
                        model.MissionPlace = item.MissionPlace;
                        model.Period = item.Period;
                        model.PYear = item.PYear;
                        var vacId = repository.CancelVacation(model);
                        // The model keeps the id returned for the first detail whose original id
                        // is still found; later ids are not kept, and this id is what the mobile
                        // notification points to.
                        if (model.VacationRequestId == null)
                        {
                            if (repository.CheckVacationRequestIdIsFound(item.VacationRequestId))
                                model.VacationRequestId = vacId;
                        }

                    }
                    // OperationResult is read from the repository after the loop; only when it is
                    // positive is the signature chain created as for a new request.
                    if (repository.OperationResult > 0)
                        saved = signatureRepository.SaveRequestSignatures(model, true, false, ref errorMessage, ref MailingList, ref userIdz);
                    else
                    {
                        saved = false;
                        errorMessage = CombinedVacationsRequestRes.CancelVacationFailed;
                    }
                    if (saved)
                        ts.Complete();
                }
                if (saved)
                {
                    var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
                    if (requestType.IsMobile)
                    {
                        // The mobile notification targets the first signature, with template code
                        // 40 and step 1.
                        long SignatureLatestId = signatureRepository.GetSignatureIdForNotificationFirstSign(model.VacationRequestId.GetValueOrDefault());
                        FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = model.TrackCode,
                            MailingList = MailingList,
                            NotificationTemplateCode = 40,
                            SignatureLink = GetSignatureLink(RequestTypeInt, model.UnitNumber),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = model.VacationRequestId.GetValueOrDefault(),
                                SignatureId = SignatureLatestId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };
                        SendFirebaseNotification(model, firebaseNotification);
                    }
                    // The email uses the plain signature link because no client user list is
                    // passed.
                    EmailTemplateModel emailTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.NotifyAnEmployeeByCancelVacationRequestCreation, MailingList,null);
                    SendRequestNotification(requestType, (RequestType)RequestTypeInt, model.TrackCode, MailingList, null, null, emailTemplate, (long)model.UnitNumber);
                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    // The audit receives the original request id and the new unit number.
                    if (AppSettings.AuditingDataEnabled)
                        LogDataCancel(id, model.UnitNumber);
                }
            }
            catch (Exception ex)
            {
                saved = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(),LogInterface.LogCategory.Error, "Cancel Combined Vacations Request Error");
            }
            if (saved)
                StartWorkFlowHub(RequestType.CombinedVacationsRequest);
            return Json(new { success = saved, message = errorMessage });
        }

        /// <summary>
        /// Audits a cancellation on a background thread. unitNumber carries the original request
        /// id, whose rows are logged as Canceled going from false to true. unitNumberCancelled
        /// carries the new cancellation unit, whose rows and signatures are logged as Add.
        /// </summary>
        private void LogDataCancel(double unitNumber, double unitNumberCancelled)
        {
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
            {
                CombinedVacationsRequestRepository repository = new CombinedVacationsRequestRepository(connectionString, CurrentLanguage);

                List<CombinedVacationsRequestModel> items = repository.GetVacationsByUnitNumber(unitNumberCancelled);
                List<CombinedVacationsRequestModel> canceledItems = repository.GetVacationsByUnitNumber(unitNumber);

                int employeeNumber = items[0].EmployeeId;

                string msgEn = string.Format("Cancelling Vacation request for Employee {0}", employeeNumber);
                string msgAr = string.Format("إلغاء طلب أجازة للموظف {0}", employeeNumber);
                List<LoggingModel> lstEntities = new List<LoggingModel>();
                foreach (var item in canceledItems)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        OldEntity = new CombinedVacationsRequestModel() { VacationRequestId = item.VacationRequestId, Canceled = false },
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new CombinedVacationsRequestModel() { VacationRequestId = item.VacationRequestId, Canceled = true },
                    });
                }
                foreach (var item in items)
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Add,
                        NewEntity = item
                    });
                }
                foreach (CombinedVacationsRequestSignatureModel item in new CombinedVacationsRequestSignatureRepository(connectionString, CurrentLanguage).GetAll(unitNumberCancelled))
                {
                    lstEntities.Add(new LoggingModel()
                    {
                        NewEntity = item,
                        Remarks = msgEn,
                        RemarksAr = msgAr,
                        AuditType = AuditTypes.Add
                    });
                }
                LogAsync(request, userCode, SystemMenus.CombinedVacationsRequestApproval, lstEntities, connectionString, loggingConnectionString);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Returns the balance for the collect code of one vacation type. With
        /// WFVacationBalanceSource 77 the separated vacation due is read; with 78 the balance is
        /// computed from the employee's balance rows and WFMonthOfEndYear. Any other value returns
        /// 0. The result is floored when RemoveDecimalPointVacation is on, else rounded to three
        /// decimals: 4.56789 gives 4 or 4.568.
        /// </summary>
        public JsonResult GetEmployeeVacationBalanceByType(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime minFromDate, DateTime maxToDate, int vacationCode)
        {
            VacationDueRepository vacDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);
            BLL.Common.VacationTypeRepository vacationTypeRepo = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage);
            string minHijrifromDate = DateUtilities.ConvertDateToHijri(minFromDate);
            string maxHijritoDate = DateUtilities.ConvertDateToHijri(maxToDate);
            int vacationBalanceSource = Convert.ToInt32(CommonHelper.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
            var vacationType = vacationTypeRepo.GetById(vacationCode);
            double balance = 0.0;
            bool removeDecimalPoint = Convert.ToBoolean(CommonHelper.GetConfigParameter("RemoveDecimalPointVacation").ConfigValue);
            if (vacationBalanceSource == 77) // using vacation due
            {
                balance = vacDueRepository.GetEmployeeVacationDueSeperated(employeeCode, requestDate, requestDateHijri, Convert.ToInt32(vacationType.VacationCollectCode), minFromDate, minHijrifromDate, maxToDate, maxHijritoDate);
            }
            else if (vacationBalanceSource == 78) // using vacation funciton without cancel
            {
                List<VacationsBalancesModel> empVacations = vacDueRepository.GetEmployeeVacationBalances(employeeCode);
                int accountActionTypeClosing = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthOfEndYear").ConfigValue);
                balance = vacDueRepository.GetEmployeeVacationBalance(empVacations, requestDate, requestDateHijri, Convert.ToInt32(vacationType.VacationCollectCode), minFromDate, minHijrifromDate, maxToDate, maxHijritoDate, accountActionTypeClosing);

            }
            if (removeDecimalPoint)
                balance = Math.Floor(balance);
            else
                balance = Math.Round(balance, 3);
            return Json(new { VacationCollectCode = vacationType.VacationCollectCode, Balance = balance }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns balances and pending counts for collect codes 1, 2, 3 and 8, assigned to the
        /// annual, day-off, holiday and other fields, plus the employee's placement and hiring
        /// details for the form header. Balance source and rounding follow the same rules as
        /// GetEmployeeVacationBalanceByType.
        /// </summary>
        public JsonResult GetEmployeeVacationBalance(int employeeCode, DateTime requestDate, string requestDateHijri, DateTime minFromDate, DateTime maxToDate)
        {
            VacationDueRepository vacDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var repository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeModel = empRepository.GetById(employeeCode);
            string minHijrifromDate = DateUtilities.ConvertDateToHijri(minFromDate);
            string maxHijritoDate = DateUtilities.ConvertDateToHijri(maxToDate);
            int vacationBalanceSource = Convert.ToInt32(CommonHelper.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
            double annualBalance = 0.0;
            double dayOffBalance = 0.0;
            double holidayBalance = 0.0;
            double otherBalance = 0.0;
            if (vacationBalanceSource == 77) // using vacation due
            {
                annualBalance = vacDueRepository.GetEmployeeVacationDueSeperated(employeeCode, requestDate, requestDateHijri, 1, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate);
                dayOffBalance = vacDueRepository.GetEmployeeVacationDueSeperated(employeeCode, requestDate, requestDateHijri, 2, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate);
                holidayBalance = vacDueRepository.GetEmployeeVacationDueSeperated(employeeCode, requestDate, requestDateHijri, 3, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate);
                otherBalance = vacDueRepository.GetEmployeeVacationDueSeperated(employeeCode, requestDate, requestDateHijri, 8, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate);
            }
            else if (vacationBalanceSource == 78) // using vacation funciton without cancel
            {
                List<VacationsBalancesModel> empVacations = vacDueRepository.GetEmployeeVacationBalances(employeeCode);
                int accountActionTypeClosing = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthOfEndYear").ConfigValue);
                annualBalance = vacDueRepository.GetEmployeeVacationBalance(empVacations, requestDate, requestDateHijri, 1, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate, accountActionTypeClosing);
                dayOffBalance = vacDueRepository.GetEmployeeVacationBalance(empVacations, requestDate, requestDateHijri, 2, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate, accountActionTypeClosing);
                holidayBalance = vacDueRepository.GetEmployeeVacationBalance(empVacations, requestDate, requestDateHijri, 3, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate, accountActionTypeClosing);
                otherBalance = vacDueRepository.GetEmployeeVacationBalance(empVacations, requestDate, requestDateHijri, 8, minFromDate, minHijrifromDate, maxToDate, maxHijritoDate, accountActionTypeClosing);
            }
            bool showAnnual = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFShowAnnualBalance").ConfigValue);
            bool showDayoff = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFShowDayoffBalance").ConfigValue);
            bool showHoliday = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFShowHolidayBalance").ConfigValue);
            bool showOther = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFVacShowOtherBalance").ConfigValue);
            bool removeDecimalPoint = Convert.ToBoolean(CommonHelper.GetConfigParameter("RemoveDecimalPointVacation").ConfigValue);
            if (removeDecimalPoint)
            {
                annualBalance = Math.Floor(annualBalance);
                dayOffBalance = Math.Floor(dayOffBalance);
                holidayBalance = Math.Floor(holidayBalance);
                otherBalance = Math.Floor(otherBalance);
            }
            else
            {
                annualBalance = Math.Round(annualBalance, 3);
                dayOffBalance = Math.Round(dayOffBalance, 3);
                holidayBalance = Math.Round(holidayBalance, 3);
                otherBalance = Math.Round(otherBalance, 3);
            }
            EmployeeInfoAndVacationBalance balance = new EmployeeInfoAndVacationBalance();
            balance.Annual = annualBalance;
            balance.DayOff = dayOffBalance;
            balance.Holiday = holidayBalance;
            balance.Other = otherBalance;
            // Totals include only categories switched on by their show settings: with annual 10.5,
            // day-off 2, holiday 1 and other 3, and only annual and holiday shown, the total is
            // 11.5. The pending total uses the same flags.
            balance.TotalVacationsBalance = (showAnnual ? annualBalance : 0) + (showDayoff ? dayOffBalance : 0) + (showHoliday ? holidayBalance : 0) + (showOther ? otherBalance : 0);
            balance.PendingAnnual = repository.GetPendingVacationRequest(employeeCode, (byte?)1);
            balance.PendingDayOff = repository.GetPendingVacationRequest(employeeCode, (byte?)2);
            balance.PendingHoliday = repository.GetPendingVacationRequest(employeeCode, (byte?)3);
            balance.PendingOther = repository.GetPendingVacationRequest(employeeCode, (byte?)8);
            balance.TotalPendingVacationsBalance = (showAnnual ? balance.PendingAnnual : 0) + (showDayoff ? balance.PendingDayOff : 0) + (showHoliday ? balance.PendingHoliday : 0) + (showOther ? balance.PendingOther : 0);
            balance.PositionName = employeeModel.PositionName;
            balance.LocationName = employeeModel.LocationName;
            balance.DivisionName = employeeModel.DivisionName;
            balance.DepartmentName = employeeModel.DepartmentName;
            balance.SectionName = employeeModel.SectionName;
            balance.HiringDateString = employeeModel.HiringDateString;
            balance.HiringDateHijri = employeeModel.HiringDateHijri;
            return Json((balance), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Counts day-offs and holidays for the employee in the range; a null count from the
        /// repository is returned as 0.
        /// </summary>
        public JsonResult GetVacationDayOffAndHoliday(int employeeId, DateTime fromDate, DateTime toDate)
        {
            int dayOffAndHolidayCount = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDayOffandHolidayCount(fromDate, toDate, employeeId).GetValueOrDefault();
            return Json(dayOffAndHolidayCount, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Tells the form whether the vacation type has a monthly cap and, if so, the period that
        /// the cap applies to around fromDateStr. Without a cap both period dates stay
        /// default(DateTime). fromDateStr is parsed with Convert.ToDateTime in the current culture.
        /// </summary>
        public JsonResult GetVacationToDateIfHaveMaxDaysPerMonth(int vacationTypeId, string fromDateStr)
        {
            int fromPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            BLL.Common.VacationTypeRepository vacTypeRepository = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage);
            DateTime fromDate = Convert.ToDateTime(fromDateStr);
            int? vacMaxPerMonth = vacTypeRepository.GetMaxDaysPerMonth(vacationTypeId);
            DateTime toDatePeriod = default(DateTime), fromDatePeriod = default(DateTime);
            bool HaveMaxDaysPerMonth = false;
            if (vacMaxPerMonth != null)
            {
                HaveMaxDaysPerMonth = true;
                fromDatePeriod = CommonFunctions.GetFromToDateByPeriod(fromDate, fromPeriod, out toDatePeriod);
            }
            return Json(new { HaveMaxDaysPerMonth = HaveMaxDaysPerMonth, FromDatePeriod = fromDatePeriod, ToDatePeriod = toDatePeriod }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the report view for one request; the type's collect code and mission-place flag
        /// reach the view through ViewBag.
        /// </summary>
        public ActionResult VacationRequestReportDetails(long id, int vacationTypeId, int isDisclaimer)
        {
            ViewBag.VacationRequestId = id;
            ViewBag.IsDisclaimer = isDisclaimer;
            var vacationModel = new LookupRepository(ConnectionString, CurrentLanguage).GetVacationType((byte)vacationTypeId);
            ViewBag.VacationCollectCode = vacationModel.VacationCollectCode;
            ViewBag.IsMissionPlace = vacationModel.IsMissionPlace;
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }

        /// <summary>
        /// Hands the view a where-clause selecting the unit's rows by UnitNumber.
        /// </summary>
        public ActionResult ReportSignatures(long unitNumber)
        {
            StringBuilder Filter = new StringBuilder();
            Filter.AppendLine(string.Format("where [WF_VacationRequest].UnitNumber = {0}", unitNumber));
            ViewBag.Filter = Filter;
            if (Request.IsAjaxRequest())
                return PartialView("ReportSignatures");
            return View("ReportSignatures");
        }

        /// <summary>
        /// Streams a stored attachment inline. filePath is combined with the unit's folder and
        /// resolved to a full path, and empty content is returned unless the result lies inside
        /// that folder. For unit 42, a filePath of ../0000043/a.pdf resolves outside 0000042 and
        /// returns empty. Read errors are logged and also return empty content.
        /// </summary>
        public ActionResult ShowRequstFile(int code, string filePath)
        {
            try
            {
                string serverDir = Path.Combine(Server.MapPath(string.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)), code.ToString("0000000"));
                // The trailing separator keeps a sibling folder such as 0000042x from passing the
                // case-insensitive StartsWith test.
                string baseDir = Path.GetFullPath(serverDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string filePat = Path.GetFullPath(Path.Combine(serverDir, filePath));
                if (!filePat.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    return Content(string.Empty);
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(filePat), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(),LogInterface.LogCategory.Error, "Show Vacation Requst File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Opens the vacation report with a where-clause built from the search model and the report
        /// definition LeavesAndVacationRequest.trdx.
        /// </summary>
        public ActionResult VacationRequestReport(RequestSearch searchModel)
        {
            StringBuilder Filter = GetVacationRequestFilter(searchModel);
            ViewBag.Filter = Filter;
            ViewBag.ReportName = "LeavesAndVacationRequest.trdx";
            if (Request.IsAjaxRequest())
                return PartialView("VacationRequestReport", searchModel);
            return View("VacationRequestReport", searchModel);
        }

        /// <summary>
        /// Builds the report where-clause as SQL text, one line per condition. Rows are limited to
        /// employees linked to the current user through SecurityUser or SecurityUserEmployee. Each
        /// search field that has a value adds an AND condition, with dates written as MM/dd/yyyy
        /// literals.
        /// </summary>
        public StringBuilder GetVacationRequestFilter(RequestSearch searchModel)
        {
            StringBuilder Filter = new StringBuilder();
            Filter.AppendLine("where 1=1");
            Filter.AppendLine(string.Format("and([WF_VacationRequest].EmployeeId in (select EmployeeCode from SecurityUser where SecurityUserCode ={0})", CurrentUser.UserCode)
                        + string.Format("or[WF_VacationRequest].EmployeeId in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {0}))", CurrentUser.UserCode));
            if (searchModel.SrchEmployeeId.HasValue)
                Filter.AppendLine(string.Format("And  [WF_VacationRequest].EmployeeId = {0}", searchModel.SrchEmployeeId));
            if (searchModel.SrchMainType.HasValue)
                Filter.AppendLine(string.Format("And MainType = {0}", searchModel.SrchMainType));
            if (searchModel.SrchFromDate.HasValue)
                Filter.AppendLine("AND [WF_VacationRequest].AddDate >= '" + searchModel.SrchFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            if (searchModel.SrchToDate.HasValue)
                Filter.AppendLine("AND [WF_VacationRequest].AddDate <= '" + searchModel.SrchToDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            if (searchModel.SrchRequestFromDate.HasValue)
                Filter.AppendLine("AND [WF_VacationRequest].FromDate >= '" + searchModel.SrchRequestFromDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            if (searchModel.SrchRequestToDate.HasValue)
                Filter.AppendLine("AND [WF_VacationRequest].ToDate <= '" + searchModel.SrchRequestToDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            long sectionCode;
            // The section is appended only when it parses as a long; a non-numeric value adds no
            // condition.
            if (!string.IsNullOrEmpty(searchModel.SrchSection) && long.TryParse(searchModel.SrchSection, out sectionCode))
                Filter.AppendLine("AND Employees.SectionCode = " + sectionCode);
            // The department flags map to approval values 0, 1 and 2 for pending, accepted and
            // refused, and each combination adds one condition, so pending plus refused gives 0 or
            // 2. With no flag set, no condition is added.
            if (searchModel.DeptPending && !searchModel.DeptAccepted && !searchModel.DeptRefused)
                Filter.AppendLine("And DepartmentApproval = 0 ");
            if (!searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
                Filter.AppendLine("And DepartmentApproval = 1 ");
            if (!searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
                Filter.AppendLine("And DepartmentApproval = 2 ");
            if (searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
                Filter.AppendLine("And (DepartmentApproval = 0 or DepartmentApproval = 1)");
            if (!searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
                Filter.AppendLine("And(DepartmentApproval = 1 or DepartmentApproval = 2) ");
            if (searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
                Filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 2) ");
            if (searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
                Filter.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 1 or DepartmentApproval = 2) ");
            if (searchModel.SrcGeneralTypeCode.HasValue)
                Filter.AppendLine(string.Format("AND GeneralTypes.GeneralTypeCode = {0}", searchModel.SrcGeneralTypeCode));
            if (searchModel.SrchSalaryAdvanceRequired.HasValue)
            {
                // string.Format writes the boolean as True or False in the clause.
                bool salaryAdvance = Convert.ToBoolean(searchModel.SrchSalaryAdvanceRequired);
                Filter.AppendLine(string.Format("AND [WF_VacationRequest].SalaryAdvanceRequired = {0}", salaryAdvance));
            }
            return Filter;
        }

        /// <summary>
        /// Rewrites the request's details so that, for splittable types, each run of consecutive
        /// days becomes its own detail. Holidays take the holiday code, day-offs the day-off code
        /// and working days the original type. Details of non-splittable types are kept as they
        /// are. state and message are set only on rejection, and the detail objects passed in are
        /// consumed, since their FromDate is advanced past ToDate.
        /// </summary>
        public CombinedVacationsRequestModel SplitVacation(CombinedVacationsRequestModel vacationRequest, ref bool state, ref string message)
        {
            #region Default
            var lstVacationRequest = new List<CombinedVacationsRequestDetailModel>();
            var lstVacationType = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage).GetVacationTypesByIdz((vacationRequest.CombinedVacationsRequestDetails.Select(p => p.VacationTypeId)).ToList());
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The day-off and holiday codes come from configuration. When
            // WFAddSplitDayOffAndHoliday is off, holiday and day-off runs are dropped and only
            // working-day runs and unsplit details remain.
            byte dayOffVacationCode = Convert.ToByte(CommonHelper.GetConfigParameter("WFDayoffVacationCode").ConfigValue);
            byte holidayVacationCode = Convert.ToByte(CommonHelper.GetConfigParameter("WFHolidayVacationCode").ConfigValue);
            bool addSplitDayOffAndHoliday = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddSplitDayOffAndHoliday").ConfigValue);
            List<int> emplyeeDayOffLst = employeeRepository.GetDayoffForEmp(vacationRequest.EmployeeId); //get dayoff for emloyee.
            var firstVacation = vacationRequest.CombinedVacationsRequestDetails.FirstOrDefault();

            #endregion Default
            #region Check Dayoff And Single Day
            // Pre-check for a single detail of one or two days that is splittable and not itself
            // of the day-off type. A one-day request on a day-off, or a two-day request whose two
            // days are both day-offs, is rejected.
            if (vacationRequest.CombinedVacationsRequestDetails.Count == 1)
                if (firstVacation.DaysCount == 2 || firstVacation.DaysCount == 1)
                    if (firstVacation.VacationTypeId != dayOffVacationCode)
                    {

                        bool isCanSplitVacation = lstVacationType.Where(p => p.VacationCode == firstVacation.VacationTypeId).Select(p => p.CanSplitVacation).FirstOrDefault();
                        if (firstVacation.DaysCount == 1 & isCanSplitVacation == true)
                        {
                            var fromdatevacation = DateUtilities.GetDayOfWeek(firstVacation.FromDate);
                            if (emplyeeDayOffLst.Contains(fromdatevacation)) //To make sure that from date <> dayoff 
                            {

                                message = CombinedVacationsRequestRes.MsgCantSplitVacationCouseVacationType;
                                state = false;
                                return vacationRequest;
                            }

                        }

                        else if (firstVacation.DaysCount == 2 & isCanSplitVacation == true)
                        {
                            var fromdatevacation = DateUtilities.GetDayOfWeek(firstVacation.FromDate);
                            var todatevacation = DateUtilities.GetDayOfWeek(firstVacation.ToDate);
                            if ((emplyeeDayOffLst.Contains(fromdatevacation)) && (emplyeeDayOffLst.Contains(todatevacation))) //To make sure that from and dates <> dayoff 
                            {

                                message = CombinedVacationsRequestRes.MsgCantSplitVacationCouseVacationType;
                                state = false;
                                return vacationRequest;
                            }

                        }
                    }
            #endregion
            // doNotSplit stays true only when every processed day was a holiday, because any
            // day-off run, working-day run or unsplit detail clears it.
            bool doNotSplit = true;
            foreach (CombinedVacationsRequestDetailModel vacation in vacationRequest.CombinedVacationsRequestDetails)
            {
                if (lstVacationType.Where(p => p.VacationCode == vacation.VacationTypeId).Select(p => p.CanSplitVacation).FirstOrDefault() == true)
                {
                    // Holidays are loaded once per detail for its range; the loop then walks the
                    // range by advancing the detail's own FromDate.
                    List<DateTime> holidaysforvacation = employeeRepository.GetHolidaysForVacation(vacation.FromDate, vacation.ToDate);
                    while (vacation.ToDate >= vacation.FromDate)
                    {
                        var currentWeek = DateUtilities.GetDayOfWeek(vacation.FromDate);
                        CombinedVacationsRequestDetailModel holidayVacation;
                        //Handling the case where the day is a day off and holiday, treat it as holiday in that case.
                        if (holidaysforvacation.Contains(vacation.FromDate.Date)) //Vacation request date equals to holiday date save this request as holiday vacation  divided in holidays start                        
                        {
                            // Holiday run: a one-day detail under the holiday code, extended day
                            // by day while the following days are also holidays. A holiday that
                            // falls on a day-off stays in this run.
                            holidayVacation = SetVacationsRequestDetail(vacation, holidayVacationCode);
                            vacation.FromDate = vacation.FromDate.AddDays(1);
                            while (vacation.ToDate >= vacation.FromDate && holidaysforvacation.Contains(vacation.FromDate.Date))
                            {
                                if (holidayVacation.ToDate.AddDays(1) != vacation.FromDate)
                                    break;

                                holidayVacation.ToDate = vacation.FromDate;
                                holidayVacation.ToDateHijri = DateUtilities.ConvertDateToHijri(vacation.FromDate);
                                holidayVacation.DaysCount = ++holidayVacation.DaysCount;
                                vacation.FromDate = vacation.FromDate.AddDays(1);
                            }

                            if (addSplitDayOffAndHoliday)
                                lstVacationRequest.Add(holidayVacation);
                            continue;
                        }

                        // Day-off run: extended while the next days are day-offs that are not
                        // holidays, so a holiday inside ends the run and starts a holiday run.
                        if (emplyeeDayOffLst.Contains(currentWeek))  //Vacation date request date equals to dayoff, check this request in holiday list because we want to solve a problem if dayoff in holiday. 
                        {
                            doNotSplit = false;
                            holidayVacation = SetVacationsRequestDetail(vacation, dayOffVacationCode);
                            vacation.FromDate = vacation.FromDate.AddDays(1);
                            currentWeek = DateUtilities.GetDayOfWeek(vacation.FromDate);
                            while (vacation.ToDate >= vacation.FromDate && emplyeeDayOffLst.Contains(currentWeek) && !(holidaysforvacation.Contains(vacation.FromDate.Date)))
                            {
                                if (holidayVacation.ToDate.AddDays(1) != vacation.FromDate)
                                    break;

                                holidayVacation.ToDate = vacation.FromDate;
                                holidayVacation.ToDateHijri = DateUtilities.ConvertDateToHijri(vacation.FromDate);
                                holidayVacation.DaysCount = ++holidayVacation.DaysCount;
                                vacation.FromDate = vacation.FromDate.AddDays(1);
                                currentWeek = DateUtilities.GetDayOfWeek(vacation.FromDate);
                            }

                            if (addSplitDayOffAndHoliday)
                                lstVacationRequest.Add(holidayVacation);
                        }
                        else //Else this request save as some vacation  divided in holidays end
                        {
                            // Working-day run under the original type, extended until the next
                            // day-off or holiday. A Sunday-to-Saturday request, with Friday and
                            // Saturday in the day-off list and a Tuesday holiday, gives
                            // Sunday–Monday original type (2 days), Tuesday holiday (1) and
                            // Wednesday–Thursday original type (2). Friday–Saturday becomes a
                            // day-off run (2).
                            doNotSplit = false;
                            var nonHolidayVacation = SetVacationsRequestDetail(vacation, vacation.VacationTypeId);
                            vacation.FromDate = vacation.FromDate.AddDays(1);
                            currentWeek = DateUtilities.GetDayOfWeek(vacation.FromDate);
                            while (vacation.ToDate >= vacation.FromDate && !emplyeeDayOffLst.Contains(currentWeek) && !holidaysforvacation.Contains(vacation.FromDate.Date))
                            {
                                if (nonHolidayVacation.ToDate.AddDays(1) != vacation.FromDate)
                                    break;

                                nonHolidayVacation.ToDate = vacation.FromDate;
                                nonHolidayVacation.ToDateHijri = DateUtilities.ConvertDateToHijri(vacation.FromDate);
                                nonHolidayVacation.DaysCount = ++nonHolidayVacation.DaysCount;
                                vacation.FromDate = vacation.FromDate.AddDays(1);
                                currentWeek = DateUtilities.GetDayOfWeek(vacation.FromDate);
                            }
                            lstVacationRequest.Add(nonHolidayVacation);
                        }
                    }
                    continue;
                }
                doNotSplit = false;
                lstVacationRequest.Add(vacation);
            }
            // A request made only of holiday days is rejected unless every detail already carries
            // the holiday code; otherwise the split list replaces the details.
            if (doNotSplit && vacationRequest.CombinedVacationsRequestDetails.Any(p => p.VacationTypeId != holidayVacationCode))
            {
                message = CombinedVacationsRequestRes.MsgCantSplitVacationCouseVacationType;
                state = false;
                return vacationRequest;
            }
            vacationRequest.CombinedVacationsRequestDetails = lstVacationRequest;
            return vacationRequest;
        }


        /// <summary>
        /// Starts a one-day run at the detail's current FromDate under the given type, keeping the
        /// detail's request id and mission place; callers extend ToDate and DaysCount as the run
        /// grows.
        /// </summary>
        private CombinedVacationsRequestDetailModel SetVacationsRequestDetail(CombinedVacationsRequestDetailModel vacationRequest, byte vacationType)
        {

            CombinedVacationsRequestDetailModel lastVacation = new CombinedVacationsRequestDetailModel();
            string hijriDate = DateUtilities.ConvertDateToHijri(vacationRequest.FromDate);
            lastVacation.VacationRequestId = vacationRequest.VacationRequestId;
            lastVacation.FromDate = vacationRequest.FromDate;
            lastVacation.ToDate = vacationRequest.FromDate;
            lastVacation.DaysCount = 1;
            lastVacation.MissionPlaceCode = vacationRequest.MissionPlaceCode;
            lastVacation.VacationTypeId = vacationType;
            lastVacation.FromDateHijri = hijriDate;
            lastVacation.ToDateHijri = hijriDate;
            return lastVacation;
        }

        /// <summary>
        /// Removes the unit's attachment folder through the module, type and unit overload, with
        /// the type formatted as "011" and the unit padded to seven digits.
        /// </summary>
        private void DeleteAttachments(CombinedVacationsRequestModel model)
        {
            DeleteRequestFile(ERPWeb.Helper.CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"), model.UnitNumber.ToString("0000000"));
        }

        /// <summary>
        /// Sends one mobile notification per employee of a new request, with the recipients, track
        /// and unit recorded for that employee and template code 37. Each iteration sets EmployeeId
        /// on the shared model before the notification fields are rendered.
        /// </summary>
        private void SendFirebaseNotification(CombinedVacationsRequestModel vacationRequest, List<EmployeeSendEmailModel> toMailingListEmployee, List<int> employeeCodeLst)
        {
            CombinedVacationsRequestSignatureRepository sigRepo = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
            foreach (int employee in employeeCodeLst)
            {
                EmployeeSendEmailModel mailingListEmployee = toMailingListEmployee.FirstOrDefault(x => x.EmployeeCode == employee);
                vacationRequest.EmployeeId = employee;
                // The signature id is looked up by the unit number stored in RequestId.
                long SignatureLatestId = sigRepo.GetSignatureIdForNotificationFirstSign(mailingListEmployee.RequestId);
                FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
                {
                    UserIdz = mailingListEmployee.UserIdz,
                    RequestType = RequestTypeInt,
                    TrackCode = mailingListEmployee.TrackCode,
                    MailingList = mailingListEmployee.ToMailingList,
                    NotificationTemplateCode = 37,
                    SignatureLink = GetSignatureLink(RequestTypeInt, vacationRequest.UnitNumber),
                    FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = mailingListEmployee.RequestId,
                        SignatureId = SignatureLatestId,
                        RequestType = RequestTypeInt,
                        StepNumber = 1
                    }
                };
                SendFirebaseNotification(vacationRequest, firebaseNotification);
            }
        }

        /// <summary>
        /// Fills connection, language and sender into the notification model and renders its
        /// template on the request thread; only the send runs on a background thread, which then
        /// finds everything it needs in the model.
        /// </summary>
        private void SendFirebaseNotification(CombinedVacationsRequestModel vacationRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(vacationRequest, firebaseNotification);
            new Thread((t) =>
            {
                SendFirebaseNotification(firebaseNotification);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Renders both the English and Arabic bodies of the mobile template for this request type
        /// with the same fields used for email, through the connection and language stored on the
        /// notification model.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(CombinedVacationsRequestModel vacationRequest,
            FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository repo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel employee = repo.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);
            MobileNotificationTemplateRepository repository = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileNotificationTemplateModel =
                repository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel currentEmployee = repo.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());
            CombinedVacationsRequestFields templateFields = GetTemplateFields(firebaseNotification.SignatureLink, vacationRequest, firebaseNotification.MailingList, currentEmployee, employee);
            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(templateFields);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(templateFields);
            return mobileNotificationTemplateModel;
        }
        /// <summary>
        /// Maps request and employee data onto the template fields. The receiver name is "All",
        /// with its Arabic counterpart, for several recipients, the recipient's own names for one,
        /// and empty for none. Dates appear as yyyy-MM-dd and dd-MM-yyyy, so a null From or To date
        /// prints as 0001-01-01. Signatory names are empty when currentEmployee is null.
        /// </summary>
        private CombinedVacationsRequestFields GetTemplateFields(string signatureLink, CombinedVacationsRequestModel vacationRequest, List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {
            string receiverUserNameAr, receiverUserNameEn;
            if (lstReceiverUser.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstReceiverUser.Count == 1)
            {
                receiverUserNameAr = lstReceiverUser[0].Arabic_Name;
                receiverUserNameEn = lstReceiverUser[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }
            CombinedVacationsRequestFields employeeModel = new CombinedVacationsRequestFields
            {
                #region requestFields
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = vacationRequest.AddDate.ToString("yyyy-MM-dd"),
                RequestDateEn = vacationRequest.AddDate.ToString("dd-MM-yyyy"),
                FromDate = vacationRequest.FromDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                ToDate = vacationRequest.ToDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                FromDateEN = vacationRequest.FromDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                ToDateEn = vacationRequest.ToDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                DaysCount = vacationRequest.DaysCount.ToString(),
                VacationTypeName = vacationRequest.VacationTypeName,
                VacationTypeNameAr = vacationRequest.VacationTypeNameAr,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                #endregion
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink
            };
            return employeeModel;
        }

        /// <summary>
        /// Field set for the deletion email, including the request type names read for this request
        /// type code.
        /// </summary>
        private DeletedRequestFields GetDeletedRequestTemplateFields(CombinedVacationsRequestModel vacationRequest, List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {
            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            DeletedRequestFields employeeModel = new DeletedRequestFields
            {
                RequestDate = vacationRequest.AddDate.ToString("yyyy-MM-dd"),
                EmployeeCode = vacationRequest.EmployeeId.ToString(),
                EmployeeName = employee.Name,
                EmployeeNameAr = employee.Arabic_Name,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                DepartmentNameAr = employee.DepartmentNameAr,
                DepartmentName = employee.DepartmentName,
                SectionName = employee.SectionNameEn,
                SectionNameAr = employee.SectionNameAr,
                RequestTypeNameEn = requestType.RequestTypeNameEn,
                RequestTypeName = requestType.RequestTypeName,
            };
            return employeeModel;
        }

        /// <summary>
        /// Scans every day of every detail for a recorded check-in or check-out time. success true
        /// here means a punch was found, and the message names the first such date; success false
        /// means none was found.
        /// </summary>
        [HttpPost]
        public ActionResult CheckEmpHaveFingerprint(CombinedVacationsRequestModel vacationRequest)
        {
            #region GetFromToDateByPeriod
            int fromPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            #endregion

            string acTimeIn, acTimeOut;
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            foreach (var item in vacationRequest.CombinedVacationsRequestDetails)
            {
                for (DateTime actionDate = item.FromDate; actionDate <= item.ToDate; actionDate = actionDate.AddDays(1))
                {
                    EmployeeWorkMinuteDto tranSTime = employeeRepository.GetEmployeeWorkMinutes(vacationRequest.EmployeeId, actionDate, fromPeriod);
                    acTimeIn = tranSTime.AcTimeIn;
                    acTimeOut = tranSTime.AcTimeOut;
                    if (!string.IsNullOrEmpty(acTimeIn) || !string.IsNullOrEmpty(acTimeOut)) 
                        return Json(new { success = true, message = string.Format(CombinedVacationsRequestRes.MsgEmpHaveFingerprintOnDate, actionDate.ToString("yyyy-MM-dd")) });
                }
            }

            return Json(new { success = false, message = string.Empty });
        }
        #endregion Methods
    }
}
