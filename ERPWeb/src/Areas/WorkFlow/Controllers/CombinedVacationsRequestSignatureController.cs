/*
 * Runs the signing workflow for combined vacation requests: it lists the current user's pending
 * signatures, builds a signing screen with the employee's vacation balances before and after the
 * request, and saves batches of signature decisions. The POST Save validates each signature and
 * writes it inside a TransactionScope together with any disclaimer-request signatures. For every
 * committed item it collects one CombinedVacationSendMailThread. After the loop, that list drives
 * background threads for mobile push notifications and email/message notifications, and a separate
 * thread writes audit entries built from a snapshot taken before saving. Both grid reads cache
 * their query result in TempData, so later grid pages reuse the first page's list.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using LookupRepository = BLL.WorkFlow.LookupRepository;
namespace ERPWeb.Areas.WorkFlow.Controllers
{

    /// <summary>
    /// Every action here creates its own repositories from the controller's ConnectionString and
    /// CurrentLanguage. Nothing is cached in fields between requests except the two constants
    /// below.
    /// </summary>
    public class CombinedVacationsRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Enum form of the request type, passed to the hub and to notification helpers that take a
        /// RequestType.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.CombinedVacationRequest;
        /// <summary>
        /// Integer form of the same request type, for repository and link helpers that take an int
        /// id.
        /// </summary>
        const int RequestTypeInt = (int)RequestType.CombinedVacationRequest;

        #region Index

        /// <summary>
        /// Shows the list screen. It first checks the verification permission, then puts the
        /// request type's mandatory-comment flags and its print setting in the ViewBag for the
        /// view.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {

            if (!CheckAuthorization((int)Operations.CombineVacationRequestVerification))
            {
                return View(UnAuthorized);
            }
            // Request-type settings decide whether a refusal or an approval needs a comment.
            // validateSaveSignature enforces the same flags on the server.
            var repoReq = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var reqModel = repoReq.GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = reqModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = reqModel.SignatureApprovedCommentMandatory;
            // ViewBag.RequestId stays unset when no requestId is in the URL.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            // A second RequestTypeRepository instance is opened just to read the print setting for
            // this request type.
            int RequestTypeRepoPrint = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetRequestTypeRepoPrint(RequestTypeInt);
            ViewBag.RequestTypeRepoPrint = RequestTypeRepoPrint;
            return View();
        }

        /// <summary>
        /// Kendo grid source. The database query runs only on page 1 or on an explicit search. For
        /// any other page, the list cached in TempData is paged in memory by ToDataSourceResult.
        /// For example, opening the grid queries and caches the list, and moving to page 3 then
        /// pages that cached list without a new query.
        /// </summary>
        public ActionResult CombinedVacationsRequest_Read([DataSourceRequest]DataSourceRequest request,
            RequestSearch searchModel, bool? isSearch)
        {

            if (request.Page == 1 || isSearch == true)
            {
                // The search is always narrowed to the signed-in user, whatever user id the client
                // sent.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["CombinedVacationsRequestSignatures"] = repository.GetVacationRequestByUser(searchModel);
            }
            // Peek reads without marking the entry for removal, so the cached list survives for
            // the next page request.
            var model = TempData.Peek("CombinedVacationsRequestSignatures") as List<CombinedVacationsRequestModel>;
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Save

        /// <summary>
        /// GET form of the signing screen. The signature id and request id arrive encrypted in the
        /// URL. The method computes the employee's balances per category before and after this
        /// request and loads the lookups the view needs.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {

            if (!CheckAuthorization((int)Operations.CombineVacationRequestProcessSignature))
            {
                return View(UnAuthorized);
            }

            // Convert.ToInt32 and Convert.ToInt64 throw if the decrypted text is not numeric, so a
            // tampered or malformed URL ends the action with an exception.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var repository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var sig = repository.GetById(id);

            CombinedVacationsRequestRepository requestRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);

            //Get all vacation request details
            CombinedVacationsRequestModel requestModel = requestRepo.GetBylongId(requestId);
            // This is true only when the request names a replacement employee and this signature
            // is at step 0. In that case the balance lookups below are skipped and every balance
            // stays 0.
            bool IsReplacementEmployee = false;
            if (requestModel.ReplacementEmployeeCode != null)
            {
                IsReplacementEmployee = sig.StepNumber == 0;
            }
            ViewBag.IsReplacementEmployee = IsReplacementEmployee;
            foreach (var vacationDetailModel in requestModel.CombinedVacationsRequestDetails)
            {
                // The view takes the mission place as a string. A null code becomes "0" through
                // GetValueOrDefault.
                vacationDetailModel.MissionPlaceCodeStr = vacationDetailModel.MissionPlaceCode.GetValueOrDefault().ToString();

            }
            // Total days over all detail rows, cast to byte. In an unchecked context a total above
            // 255 wraps; for example, 260 becomes 4.
            requestModel.DaysCount = (byte)requestModel.CombinedVacationsRequestDetails.Sum(p => p.DaysCount);
            ViewBag.RequestModel = requestModel;

            var vacationDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);

            // The balance window runs from the earliest FromDate to the latest ToDate over all
            // details. Min and Max throw on an empty detail list.
            var minFromDate = requestModel.CombinedVacationsRequestDetails.Select(p => p.FromDate).Min();
            var minFromDateHijri = DateUtilities.ConvertDateToHijri(minFromDate);

            var maxToDate = requestModel.CombinedVacationsRequestDetails.Select(p => p.ToDate).Max();
            var maxToDateHijri = DateUtilities.ConvertDateToHijri(maxToDate);

            // A config parameter chooses where balances come from. If it matches neither branch
            // below, all four balances stay 0.
            int vacationBalanceSource = Convert.ToInt32(CommonHelper.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
            //Annual vacation
            double annual = 0;
            double dayOff = 0;
            double holiday = 0;
            double other = 0;
            // Vacation-dues source: one repository call per balance category, with the category
            // passed as the fourth argument and the same date window each time.
            if (IsReplacementEmployee == false && vacationBalanceSource == (int)VacationBalanceSource.Vacationdues)
            {
                annual = vacationDueRepository.GetEmployeeVacationDueSeperated(requestModel.EmployeeId, requestModel.AddDate, requestModel.AddDateHijri, 1, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri);
                dayOff = vacationDueRepository.GetEmployeeVacationDueSeperated(requestModel.EmployeeId, requestModel.AddDate, requestModel.AddDateHijri, 2, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri);
                holiday = vacationDueRepository.GetEmployeeVacationDueSeperated(requestModel.EmployeeId, requestModel.AddDate, requestModel.AddDateHijri, 3, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri);
                other = vacationDueRepository.GetEmployeeVacationDueSeperated(requestModel.EmployeeId, requestModel.AddDate, requestModel.AddDateHijri, 8, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri);
            }
            else if (IsReplacementEmployee == false && vacationBalanceSource == (int)VacationBalanceSource.VacationBalance)
            {
                // Balance-table source: the employee's balances are fetched once and reused for
                // all four categories. The configured end-of-year month is passed along with them.
                var balances = vacationDueRepository.GetEmployeeVacationBalances(requestModel.EmployeeId);
                var monthOfEndYear = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthOfEndYear").ConfigValue);
                annual = vacationDueRepository.GetEmployeeVacationBalance(balances, requestModel.AddDate, requestModel.AddDateHijri, 1, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri, monthOfEndYear);
                dayOff = vacationDueRepository.GetEmployeeVacationBalance(balances, requestModel.AddDate, requestModel.AddDateHijri, 2, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri, monthOfEndYear);
                holiday = vacationDueRepository.GetEmployeeVacationBalance(balances, requestModel.AddDate, requestModel.AddDateHijri, 3, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri, monthOfEndYear);
                other = vacationDueRepository.GetEmployeeVacationBalance(balances, requestModel.AddDate, requestModel.AddDateHijri, 8, minFromDate, minFromDateHijri, maxToDate, maxToDateHijri, monthOfEndYear);
            }
            // This config decides how balances are trimmed. Floor removes all decimals, so 12.6789
            // becomes 12 and -0.5 becomes -1. Otherwise the value is rounded to three places, so
            // 12.6789 becomes 12.679.
            bool removeDecimalPointVacation = Convert.ToBoolean(CommonHelper.GetConfigParameter("RemoveDecimalPointVacation").ConfigValue);

            if (removeDecimalPointVacation)
            {
                annual = Math.Floor(annual);
                dayOff = Math.Floor(dayOff);
                holiday = Math.Floor(holiday);
                other = Math.Floor(other);
            }
            else
            {
                annual = Math.Round(annual, 3);
                dayOff = Math.Round(dayOff, 3);
                holiday = Math.Round(holiday, 3);
                other = Math.Round(other, 3);
            }


            // These are the balances before this request is deducted.
            ViewBag.Annual = annual;
            ViewBag.DayOff = dayOff;
            ViewBag.Holiday = holiday;
            ViewBag.OtherBalance = other;

            // The details are loaded again through GetDetailsById, which carries each row's
            // VacationTypeId for the deduction loop.
            var vacationRequestWithVacTypeDetail = requestRepo.GetDetailsById(requestId);

            var vacTypesRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.VacationTypes = vacTypesRepository.GetAllVacationTypes();

            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employee = empRepository.GetEmployeeInfo(requestModel.EmployeeId);
            // This is the only awaited call. The image lookup is keyed by the employee code from
            // the freshly loaded employee record.
            employee.UserImage = await GetEmployeeImage(employee.EmployeeCode);
            ViewBag.EmployeeModel = employee;
            MissionPlaceRepository MissionPlaceRepo = new MissionPlaceRepository(ConnectionString, CurrentLanguage);
            ViewBag.MissionPlaces = MissionPlaceRepo.GetMissionPlaces();


            // Each detail row's days are deducted from the bucket chosen by its vacation type's
            // collect code. For example, with annual 30 and rows of 10 Annual days and 2 Normal
            // days, annual becomes 20 and dayOff drops by 2. An unknown collect code only sets
            // isVacCollectCodeValid to false, and the other rows are still deducted.
            // requestVacationTypeId ends holding the type of the last row, or 0 when there are no
            // rows.
            bool isVacCollectCodeValid = true;
            byte requestVacationTypeId = 0;
            foreach (var item in vacationRequestWithVacTypeDetail.CombinedVacationsRequestDetails)
            {
                requestVacationTypeId = item.VacationTypeId;
                byte VacationCollectCode = vacTypesRepository.GetVacationCollectCode(item.VacationTypeId);
                switch (VacationCollectCode)
                {
                    //Annual vacation
                    case (int)VacationCollectCodes.Annual: annual = annual - item.DaysCount; break;
                    case (int)VacationCollectCodes.Normal: dayOff = dayOff - item.DaysCount; break;
                    case (int)VacationCollectCodes.Exceptional: holiday = holiday - item.DaysCount; break;
                    case (int)VacationCollectCodes.Other: other = other - item.DaysCount; break;
                    default:
                        isVacCollectCodeValid = false;
                        break;
                }
            }

            // These are the balances after deduction. They may be negative when the request
            // exceeds the balance.
            ViewBag.AnnualAfter = annual;
            ViewBag.DayOffAfter = dayOff;
            ViewBag.HolidayAfter = holiday;
            ViewBag.OtherBalanceAfter = other;

            ViewBag.IsVacCollectCodeValid = isVacCollectCodeValid;

            // When enabled, each Annual row adds back the count of days off and holidays inside
            // its own date range. For example, AnnualAfter 20 plus a range containing 2 such days
            // shows 22. A null count adds 0. The addition works on the dynamic ViewBag value set
            // above.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDiscountDayOffAndHolidayFromAnuual").ConfigValue))
            {
                foreach (var item in vacationRequestWithVacTypeDetail.CombinedVacationsRequestDetails)
                {
                    byte VacationCollectCode = vacTypesRepository.GetVacationCollectCode(item.VacationTypeId);
                    if (VacationCollectCode == (int)VacationCollectCodes.Annual)
                    {
                        ViewBag.AnnualAfter = ViewBag.AnnualAfter + empRepository.GetDayOffandHolidayCount(item.FromDate, item.ToDate, requestModel.EmployeeId).GetValueOrDefault();
                    }
                }
            }

            // These are the request's own flags, shown read-only on the signing screen.
            ViewBag.SalaryAdvanceRequired = vacationRequestWithVacTypeDetail.SalaryAdvanceRequired;
            ViewBag.AirTicketRequired = vacationRequestWithVacTypeDetail.AirTicketRequired;
            ViewBag.IsHaveDisclaimer = vacationRequestWithVacTypeDetail.IsHaveDisclaimer;

            // Both flags default to false. They can only become true in single-request mode below.
            ViewBag.VacationShowAirTicketRequired = false;
            ViewBag.VacationShowSalaryAdvanceRequired = false;

            // When multiple vacation requests are not allowed, the air-ticket and salary-advance
            // options follow the vacation type of the last detail row found in the deduction loop.
            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAllowMultipleVacationRequest").ConfigValue))
            {
                var vacationType = new BLL.Common.VacationTypeRepository(ConnectionString, CurrentLanguage).GetById(requestVacationTypeId);
                if (vacationType.ShowAirTicketRequired)
                    ViewBag.VacationShowAirTicketRequired = true;
                if (vacationType.ShowSalaryAdvanceRequired)
                    ViewBag.VacationShowSalaryAdvanceRequired = true;
            }
            RequestTypeModel reqModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(11);
            ViewBag.SignatureRefusedComentMandatory = reqModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = reqModel.SignatureApprovedCommentMandatory;
            // The posted-back model must carry the signature id, unit number and step number so
            // the POST Save can find the signature and the request. AddTrackDisclaimer is
            // prefilled from the stored signature.
            return View(new CombinedVacationsRequestSignatureModel()
            { VacationRequestSignatureId = id, UnitNumber = requestModel.UnitNumber, RepacementName = requestModel.RepacementName, 
                StepNumber = sig.StepNumber, AddTrackDisclaimer = sig.AddTrackDisclaimer });
        }//end Save

        #region SaveHelper

        /// <summary>
        /// Decides whether saving this signature also attaches a disclaimer track or creates
        /// disclaimer-request signatures. The first branch handles a request without a disclaimer
        /// whose signer asked for one while the department decision is not yet Approved: it only
        /// links the employee's disclaimer track, and only when the track code is positive. The
        /// second branch handles a request that already has a disclaimer, or a signer who asked for
        /// one. It acts only after department approval, looking up the track code if missing and
        /// then saving the disclaimer signatures. status is replaced only when that save runs;
        /// otherwise the caller's value is kept.
        /// </summary>
        private void SaveDisclaimerRequest(CombinedVacationsRequestSignatureModel requestSignatureModel,
            CombinedVacationsRequestSignatureRepository repository, ref bool status, ref string message, ref List<EmployeeModel> disclaimerMailingList, CombinedVacationsRequestModel vacationRequest, ref List<int> userIdz)
        {

            if (!vacationRequest.IsHaveDisclaimer && requestSignatureModel.AddTrackDisclaimer && vacationRequest.DepartmentApproval != (byte)DepartmentApproval.Approved)
            {
                var trackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                // A missing track id becomes 0 through GetValueOrDefault, and 0 skips the update.
                int disclaimerTrackCode = trackRepository.GetEmployeeTrack(vacationRequest.EmployeeId, (int)RequestType.DisclaimerRequest).TrackId.GetValueOrDefault();
                if (disclaimerTrackCode > 0)
                    repository.UpdateDecimilarTrack(requestSignatureModel, disclaimerTrackCode);
            }
            else if (vacationRequest.IsHaveDisclaimer || requestSignatureModel.AddTrackDisclaimer)
            {
                if (vacationRequest.DepartmentApproval == (int)DepartmentApproval.Approved)
                {

                    // The looked-up code is assigned even when it is 0. DisclaimerTrackCode is
                    // therefore non-null after this block, and the save at the end of the method
                    // runs in that case too.
                    if (vacationRequest.DisclaimerTrackCode == null)
                    {
                        var trackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                        int disclaimerTrackCode = trackRepository.GetEmployeeTrack(vacationRequest.EmployeeId, (int)RequestType.DisclaimerRequest).TrackId.GetValueOrDefault();
                        vacationRequest.DisclaimerTrackCode = disclaimerTrackCode;
                        if (disclaimerTrackCode > 0)
                            repository.UpdateDecimilarTrack(requestSignatureModel, disclaimerTrackCode);
                    }
                    // A signer who did not ask for a disclaimer inherits the request's own
                    // IsHaveDisclaimer flag, so later steps see the disclaimer as requested.
                    if (requestSignatureModel.AddTrackDisclaimer == false)
                        requestSignatureModel.AddTrackDisclaimer = vacationRequest.IsHaveDisclaimer;

                    if (vacationRequest.DisclaimerTrackCode != null)
                        status = repository.SaveDisclaimerRequestSignatures(vacationRequest, true, ref message, ref disclaimerMailingList, ref userIdz);

                }

            }


        }

        /// <summary>
        /// Renders the vacation request report to an in-memory PDF attachment. When called from the
        /// mail thread, it reads the connection, language and application path captured in
        /// dataThread. Otherwise it uses the controller's own values.
        /// </summary>
        private System.Net.Mail.Attachment GetVacationRequestAttachment(CombinedVacationsRequestModel vacationRequest, DataTable logo, SendEmailDataThread dataThread = null)
        {
            string connectionString = string.Empty;
            Languages language = Languages.English;
            string applicationPath = string.Empty;

            if (dataThread != null)
            {
                connectionString = dataThread.ConnectionString;
                language = dataThread.CurrentLanguage;
                applicationPath = dataThread.ApplicationPath;
            }
            else
            {
                connectionString = ConnectionString;
                language = CurrentLanguage;
                applicationPath = CommonHelper.ApplicationPath;
            }

            // Employee info supplies the lookup codes for the department, division, location,
            // bank, position and section queries below.
            EmployeeModel employeeInfo = new EmployeeRepository(connectionString, language).GetEmployeeInfo(vacationRequest.EmployeeId);
            StringBuilder commandText = new StringBuilder();
            // Ten statements run in one batch. Fill creates one table per result set, in statement
            // order, so the positional renaming below depends on this exact order.
            commandText.Append("select * from dbo.Employees  where EmployeeCode = @EmployeeCode  ;");
            commandText.Append("select * from dbo.Departments  where DepartmentCode = @DepartmentCode;");
            commandText.Append("select * from dbo.Divisions where DivisionCode = @DivisionCode;");
            commandText.Append("select * from dbo.Location where LocationCode = @LocationCode;");
            commandText.Append("select * from dbo.Banks where BankCode = @BankCode;");
            commandText.Append("select * from dbo.Positions where PositionCode = @PositionCode;");
            commandText.Append("select * from dbo.Sections where SectionCode = @SectionCode;");
            commandText.Append("select * from dbo.WF_VacationRequest where EmployeeId = @EmployeeCode and UnitNumber=@UnitNumber;");
            commandText.Append("select * from dbo.VacationType inner join WF_VacationRequest on WF_VacationRequest.VacationTypeId=VacationType.VacationCode where WF_VacationRequest.UnitNumber = @UnitNumber and VacationTypeId=@VacationTypeId;");
            commandText.Append("select * from dbo.LeaveTransaction  where EmployeeCode = @EmployeeCode and VacationCode=@VacationTypeId;");
            using (DataSet employeeDataSet = new DataSet())
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                using (SqlCommand command = new SqlCommand(commandText.ToString(), connection))
                {
                    // Nulls become DBNull so every parameter in the batch is always declared.
                    // Boxed non-nullable values are never null and pass through unchanged.
                    command.Parameters.AddWithValue("@EmployeeCode", (object)employeeInfo.EmployeeCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@DepartmentCode", (object)employeeInfo.DepartmentCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@DivisionCode", (object)employeeInfo.DivisionCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@LocationCode", (object)employeeInfo.LocationCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@BankCode", (object)employeeInfo.BankCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@PositionCode", (object)employeeInfo.PositionCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@SectionCode", (object)employeeInfo.SectionCode ?? DBNull.Value);
                    command.Parameters.AddWithValue("@UnitNumber", (object)vacationRequest.UnitNumber ?? DBNull.Value);
                    command.Parameters.AddWithValue("@VacationTypeId", (object)vacationRequest.VacationTypeId ?? DBNull.Value);
                    // Fill opens and closes the connection itself when the connection is closed,
                    // so no explicit Open is needed.
                    SqlDataAdapter EmployeeDataAdapter = new SqlDataAdapter(command);
                    EmployeeDataAdapter.Fill(employeeDataSet);
                }
                // Tables are renamed by position to the names the report's data source uses.
                // Adding or reordering a statement above shifts every name after it.
                employeeDataSet.Tables[0].TableName = "Employees";
                employeeDataSet.Tables[1].TableName = "Departments";
                employeeDataSet.Tables[2].TableName = "Divisions";
                employeeDataSet.Tables[3].TableName = "Location";
                employeeDataSet.Tables[4].TableName = "Banks";
                employeeDataSet.Tables[5].TableName = "Positions";
                employeeDataSet.Tables[6].TableName = "Sections";
                employeeDataSet.Tables[7].TableName = "WF_VacationRequest";
                employeeDataSet.Tables[8].TableName = "VacationType";
                employeeDataSet.Tables[9].TableName = "LeaveTransaction";
                // A copy is added because a DataTable can belong to only one DataSet. The same
                // logo table is reused for every item in the mail loop.
                employeeDataSet.Tables.Add(logo.Copy());
                using (ReportDocument cryRpt3 = new ReportDocument())
                {
                    string ReportPath = Path.Combine(applicationPath, "Areas\\WorkFlow\\Reports\\RPT\\550.RPT");
                    cryRpt3.Load(ReportPath);
                    cryRpt3.SetDataSource(employeeDataSet);
                    // The exported stream is rewound so the Attachment reads the PDF from the
                    // start. The stream is handed to the Attachment and is not disposed here.
                    var stream = cryRpt3.ExportToStream(ExportFormatType.PortableDocFormat);
                    stream.Seek(0, SeekOrigin.Begin);
                    // The report is closed and disposed explicitly before returning. The using
                    // block disposes it again on exit.
                    cryRpt3.Close();
                    cryRpt3.Dispose();
                    string strAttachment = "VacationRequest.pdf";
                    Attachment attachment = new Attachment(stream, strAttachment, "application/pdf");
                    return attachment;
                }

            }
        }

        #endregion

        #endregion

        #region The Signature Bridge

        /// <summary>
        /// Entry screen for the bridge signing list. It requires the same verification permission
        /// as Index.
        /// </summary>
        public ActionResult IndexBridge()
        {
            if (!CheckAuthorization((int)Operations.CombineVacationRequestVerification))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        #region Save
        /// <summary>
        /// Checks run in order and the first failure sets errorMessage and returns false. A refusal
        /// or an approval without a comment fails only when the request type marks that comment as
        /// mandatory. Inverse always needs a comment, and InProgress is never accepted. The stored
        /// signature must then not be Turn 1 or Turn 2, and must belong to the current user.
        /// Because of short-circuit evaluation, the request-type repository is queried only when
        /// the comment is empty.
        /// </summary>
        private bool validateSaveSignature(CombinedVacationsRequestSignatureModel dto, ref string errorMessage)
        {
            if (dto.Approved == (int)ApprovedTypes.Refused && string.IsNullOrEmpty(dto.SignatureComment)
                && new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                return false;
            }
            else if (dto.Approved == (int)ApprovedTypes.Approved && string.IsNullOrEmpty(dto.SignatureComment)
                && new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                return false;
            }
            else if (dto.Approved == (int)ApprovedTypes.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (int)ApprovedTypes.InProgress)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            // The stored copy is read so the turn and owner checks use database state, not the
            // posted values.
            var model = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(dto.VacationRequestSignatureId);
            if (model.Turn == 1)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            else if (model.Turn == 2)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            else if (model.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }


            return true;
        }

        /// <summary>
        /// Batch POST save for signatures. JsonFilter deserializes the posted JSON into the list.
        /// The permission required depends on whether the call comes from the bridge screen.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<CombinedVacationsRequestSignatureModel>))]
        public ActionResult Save(List<CombinedVacationsRequestSignatureModel> lstRequestSignatureModel, bool fromSaveIndex, bool isFromBridge)
        {
            int requiredOperation = isFromBridge ? (int)Operations.BridgeVacationSignature : (int)Operations.CombineVacationRequestVerification;
            if (!CheckAuthorization(requiredOperation))
            {
                return View(UnAuthorized);
            }
            // hasErrorInApproved collects failures across the batch. message keeps only the latest
            // error text.
            bool hasErrorInApproved = false;
            string message = string.Empty;
            List<CombinedVacationsRequestSignatureModel> oldSignatures = new List<CombinedVacationsRequestSignatureModel>();
            List<CombinedVacationSendMailThread> combinedVacationSendMailLst = new List<CombinedVacationSendMailThread>();
            CombinedVacationsRequestSignatureRepository repository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestRepository requestRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            var trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            // Unit numbers are taken before saving and are used for the audit snapshot and for
            // LogDataLstSave.
            var lstUnitNumbers = lstRequestSignatureModel.Select(x => x.UnitNumber).ToList();
            // One pending item rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (byte)ApprovedTypes.InProgress))
            {
                return Json(new CJson<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }
            // The snapshot of the current signatures is taken before any change, so the audit
            // thread can pair old and new values later.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(repository.GetAllByListUnitNumber(lstUnitNumbers));
            }
            // userIdz and disclaimerMailingList are created once for the whole batch. Every
            // send-mail item below references these same two list objects, and each disclaimer
            // save appends to them. userIds, by contrast, is reassigned for each item.
            var userIdz = new List<int>();
            var disclaimerMailingList = new List<EmployeeModel>();
            CombinedVacationsRequestModel vacReqWithVacTypeDetail = null;
            List<int> userIds = new List<int>();

            var requestTypeModel = requestTypeRepo.GetById(RequestTypeInt);

            #region Saving
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // Each item is handled on its own. A failure in one item is recorded and the
                    // loop moves on to the next.
                    bool isValidForSave = false;
                    isValidForSave = validateSaveSignature(item, ref message);

                    if (isValidForSave)
                    {

                        // Signature time comes from the client's time zone conversion of the
                        // current UTC time. The Gregorian date, time text and Hijri date are all
                        // taken from that one value.
                        DateTime curDate = GetClientDateTime(DateTime.UtcNow);
                        item.SignatureDate = curDate;
                        item.SignatureTime = curDate.ToString("HH:mm:ss");
                        item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(curDate);
                        item.Turn = 1;
                        item.UserId = CurrentUser.UserCode;
                        // Only non-refused decisions on new requests (MainType 0) are checked for
                        // overlapping leave. A true result means an overlap exists. The item is
                        // then skipped with its message, and continue bypasses the
                        // hasErrorInApproved check below, which is already set.
                        if (item.Approved != (byte)ApprovedTypes.Refused)
                        {
                            CombinedVacationsRequestModel requestModel = requestRepo.GetBylongId((long)item.UnitNumber);
                            if (requestModel.MainType == 0) // means new request not edit 
                            {
                                isValidForSave = requestRepo.CheckDuplicateLeaveTransactionForListDetailsVacation(requestModel.CombinedVacationsRequestDetails, requestModel.EmployeeId);
                                if (isValidForSave == true)
                                {
                                    isValidForSave = false;
                                    hasErrorInApproved = true;
                                    message = CombinedVacationsRequestRes.MsgEmployeeHaveOverlappedLeaveTransaction;
                                    continue;
                                }
                                else
                                    isValidForSave = true;
                            }
                        }
                    }
                    if (isValidForSave)
                    {
                        List<int> UserIdZAfterTrack = new List<int>();
                        long SignatureId = 0;
                        List<SecurityUserModel> ClientUserGroup;
                        // The client user group is loaded before the transaction. It is only used
                        // to build the next signer's link.
                        ClientUserGroup = new SecurityUserRepository(ConnectionString, Languages.English).GetClientUser(CommonHelper.AppConnectionString);
                        // The signature save, disclaimer signatures and after-track checks run
                        // inside one TransactionScope. SqlConnections opened inside it enlist by
                        // default. If any check fails, or an exception occurs, Complete is never
                        // called and disposing the scope rolls the work back.
                        using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                        {
                            // SaveSignature returns the next signer ids and the new signature id.
                            // OperationResult greater than 0 marks success.
                            userIds = repository.SaveSignature(item, out SignatureId);
                            vacReqWithVacTypeDetail = repository.GetVacationRequestById(item.VacationRequestId);
                            bool isValidForGeneral = true;
                            if (repository.OperationResult > 0)
                            {
                                isValidForGeneral = true;
                                // From the signing screen, disclaimer signatures are created only
                                // for a new request that already has a disclaimer and whose
                                // department decision is Approved. Other callers go through
                                // SaveDisclaimerRequest, which can also attach a disclaimer track
                                // added during an edit.
                                if (fromSaveIndex)
                                {
                                    if (vacReqWithVacTypeDetail.IsHaveDisclaimer
                                        && vacReqWithVacTypeDetail.DepartmentApproval == (int)DepartmentApproval.Approved
                                        && vacReqWithVacTypeDetail.MainType == 0)
                                    {
                                        isValidForGeneral = repository.SaveDisclaimerRequestSignatures(vacReqWithVacTypeDetail, true, ref message, ref disclaimerMailingList, ref userIdz);
                                    }
                                }
                                else // it's from index in case edit -juts disclaimer track may added after edit
                                {
                                    SaveDisclaimerRequest(item, repository, ref isValidForGeneral, ref message, ref disclaimerMailingList, vacReqWithVacTypeDetail, ref userIdz);
                                }

                                // Once the department decision is Approved and email notification
                                // is on, every user type listed on the track must resolve to an
                                // employee. A missing one fails the item unless the track sets
                                // SkippSendEmailAfterTrack.
                                if (vacReqWithVacTypeDetail.DepartmentApproval == (byte)DepartmentApproval.Approved && requestTypeModel.SendEmailNotification)
                                {
                                    var trackModel = trackRepo.GetById(vacReqWithVacTypeDetail.TrackCode);
                                    var employeeModel = empRepo.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, CurrentUser.UserCode);
                                    if (!String.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                                    {
                                        // The comma list is parsed with int.Parse; for example,
                                        // "3,5" gives [3, 5]. A non-numeric entry throws, the
                                        // catch below marks the item failed, and the transaction
                                        // rolls back.
                                        UserIdZAfterTrack = trackModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                        foreach (var UserType in UserIdZAfterTrack)
                                        {
                                            var employeeAfterTrackModel = empRepo.GetEmployeeByUserType(vacReqWithVacTypeDetail.EmployeeId, UserType);
                                            if (employeeAfterTrackModel == null)
                                            {
                                                if (trackModel.SkippSendEmailAfterTrack == false)
                                                {
                                                    message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                                    isValidForGeneral = false;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                                isValidForGeneral = false;

                            // The item's final validity now also covers the disclaimer and
                            // after-track checks.
                            isValidForSave = isValidForGeneral;
                            if (isValidForGeneral)
                            {
                                // The notification payload is built inside the scope, and Complete
                                // runs only after it has been queued. Only committed items reach
                                // the notification threads.
                                int GetStepNumber = repository.GetSignatureStepNumber(SignatureId);
                                var sendMailThread = new CombinedVacationSendMailThread();
                                sendMailThread.VacationRequest = requestRepo.GetDetailByUnitNumber((long)item.UnitNumber);

                                sendMailThread.RequestSignatureModel = item;
                                // FirstOrDefault gives 0 when no next signer exists. The
                                // notification code treats 0 as the end of the signing chain.
                                sendMailThread.NextUserId = userIds.FirstOrDefault();
                                sendMailThread.NextSignId = SignatureId;
                                sendMailThread.StepNumber = GetStepNumber;
                                sendMailThread.UserIdZAfterTrack = UserIdZAfterTrack;
                                sendMailThread.DisclaimerMailingList = disclaimerMailingList;
                                sendMailThread.UserIdzForDisclaimer = userIdz;

                                // Three links are built: one for the next signer (resolved against
                                // the client user group), a general link for this request, and a
                                // link for the disclaimer request on the same unit number.
                                sendMailThread.NextUserSignatureLink = GetSignatureLink(RequestTypeInt, vacReqWithVacTypeDetail.UnitNumber, sendMailThread.NextUserId, ClientUserGroup);
                                sendMailThread.SignatureLink = GetSignatureLink(RequestTypeInt, vacReqWithVacTypeDetail.UnitNumber);
                                sendMailThread.DisclaimerSignatureLink = GetSignatureLink((int)RequestType.DisclaimerRequest, vacReqWithVacTypeDetail.UnitNumber);
                                combinedVacationSendMailLst.Add(sendMailThread);
                                ts.Complete();
                            }
                        }
                    }


                    if (!isValidForSave)
                        hasErrorInApproved = true;
                }
                catch (Exception ex)
                {
                    hasErrorInApproved = true;
                    string methodName = isFromBridge ? "Save Bridge Vaction Signature Error" : "Save Vacation Request Signature Error";
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, methodName);
                }
            }

            // A single-item batch reports its own failure directly, using the last message or the
            // generic failure text. Larger batches go on and report partial success.
            if (hasErrorInApproved && lstRequestSignatureModel.Count == 1)
                return Json(new CJson<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            // The notification and logging steps below run on whatever items committed. With none
            // committed, they receive empty lists.
            if (requestTypeModel.IsMobile)
                SendFirebaseNotification(combinedVacationSendMailLst);

            StartWorkFlowHub(RequestTypeEnum);

            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures, lstUnitNumbers);
            }

            // userIds here holds only the last item's next-signer ids.
            if (requestTypeModel.SendEmailNotification)
                SendMailInThread(combinedVacationSendMailLst, userIds, requestTypeModel);


            // The approval-request update runs for every submitted signature, whether or not it
            // saved.
            foreach (var signature in lstRequestSignatureModel)
            {
                repository.UdatetApprovalRequest(signature);
            }


            if (hasErrorInApproved)
                return Json(new CJson<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            return Json(new CJson<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
            #endregion Saving
        }//end Save
        #endregion

        #region Grid

        /// <summary>
        /// Bridge grid source. It uses the same page-1-or-search caching as the main grid, but
        /// under its own TempData key and element type. The query is narrowed to the current user
        /// and to department-pending requests, and MainType defaults to 0 when the client sends
        /// none. Each row then gets its current balance from a separate repository call, so the
        /// number of calls grows with the number of rows.
        /// </summary>
        public ActionResult VacationRequest_ReadBridge([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                searchModel.SrchUserId = CurrentUser.UserCode;
                searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
                searchModel.DeptPending = true;
                var list = new VacationRequestSignatureRepository(ConnectionString, CurrentLanguage).GetVacationRequestByUser(searchModel);

                var vaationDueRepository = new VacationDueRepository(ConnectionString, CurrentLanguage);
                foreach (var item in list)
                {
                    var balance = vaationDueRepository.GetEmployeeBalanceByVacationDue(item.EmployeeId, item.AddDate, item.AddDateHijri, item.FromDate, item.FromDateHijri);
                    item.CurrentBalance = balance;
                }

                TempData["VacationRequestSignatures"] = list;
            }
            var model = TempData.Peek("VacationRequestSignatures") as List<VacationRequestModel>;
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion Grid

        #endregion The Signature Bridge

        #region MailBody

        /// <summary>
        /// Builds the disclaimer-request email for a list of recipients. With more than one
        /// recipient, the receiver name becomes the fixed collective name in each language. With
        /// exactly one, it becomes that person's names. An empty list would throw at index 0, and
        /// the only caller checks Any() first.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(string signatureLink, CombinedVacationsRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int currEmployeeCode)
        {
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeId);
            EmployeeModel systemUserInfo = empRepository.GetEmployeeName(currEmployeeCode);

            // The template is chosen by code and by the employee's level, with a null level
            // treated as 0.
            EmailTemplateModel emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            string receiverUserNameAr, receiverUserNameEn;
            if (lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }

            var fields = new DisclaimerRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                DisclaimerDate = model.DisclaimerSignatureDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDate = model.AddDate.ToString("yyyy-MM-dd"),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = systemUserInfo.English_Name,
                SignatoryNameAr = systemUserInfo.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink

            };
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            // Only the two employee-name append codes fill a value here. Any other code appends an
            // empty item, which leaves a trailing space on the subject.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var SubjectAppendItem = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        SubjectAppendItem = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeNameEn:
                        SubjectAppendItem = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + SubjectAppendItem;
            }

            return emailTemplate;
        }

        /// <summary>
        /// Sends the email and message notifications for all committed items on a background
        /// thread. Connection, language, user and branch data are captured in dataThread, and the
        /// logo is loaded, while still on the request thread, and the thread uses only those
        /// captured values. One try block surrounds the whole loop, so an exception on one item
        /// stops the notifications for the items after it and is logged once.
        /// </summary>
        private void SendMailInThread(List<CombinedVacationSendMailThread> combinedVacationSendMailLst, List<int> userIdList, RequestTypeModel requestTypes)
        {
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            DataTable logo = GetLogo(dataThread.LocationCode);

            Thread t = new Thread((object o) =>
            {
                try
                {
                    var empRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The signer shown in templates is resolved once from the captured user code
                    // and shared by all items.
                    var HRManager = empRepo.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, dataThread.UserCode);
                    var trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var lookRepo = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    List<int> userTypeList = new List<int>();
                    foreach (var v in combinedVacationSendMailLst)
                    {
                        var model = v.VacationRequest;
                        var requestSignatureModel = v.RequestSignatureModel;
                        var signatureLink = v.SignatureLink;
                        string disclaimerSignatureLink = v.DisclaimerSignatureLink;
                        // AddEmp is the employee record of the user who created the request. It is
                        // the recipient of the refusal and approval notices sent to the creator.
                        var AddEmp = empRepo.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, model.AddBy);

                        // After-track notifications go out only once the department decision is no
                        // longer InProgress.
                        if (model.DepartmentApproval != (int)DepartmentApproval.InProgress)
                        {
                            var track = trackRepo.GetById(model.TrackCode);
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // emailTemplate lives outside the user-type loop. The in-app
                                // notification after the loop receives the last template built, or
                                // an empty model when no user type resolved to an employee. It is
                                // given the user-type list itself.
                                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                                userTypeList = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var UserType in userTypeList)
                                {
                                    var employeeAfterTrackModel = empRepo.GetEmployeeByUserType(model.EmployeeId, UserType);
                                    if (employeeAfterTrackModel != null)
                                    {
                                        // The track supplies separate templates for approved and
                                        // refused department decisions. Passing a template code
                                        // makes MailBody ignore the decision value argument.
                                        var emailtemplateCode = model.DepartmentApproval == (int)DepartmentApproval.Approved ?
                                                                               track.EmailUserTypeAfterTrackTemplateCode : track.EmailUserTypeRefusedAfterTrackTemplateCode;
                                        emailTemplate = MailBody(signatureLink, model, model.DepartmentApproval
                                       , HRManager, employeeAfterTrackModel, empRepo, emailTemplateRepo, emailtemplateCode);
                                        SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { employeeAfterTrackModel }, null, null, emailTemplate, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                                    }
                                }
                                if (userTypeList.Count() > 0)
                                {
                                    SendWorkFlowNotificationToUser(DateTime.Now, (int)model.UnitNumber, emailTemplate, userTypeList, dataThread);
                                }
                            }
                            // A fixed address configured on the track is notified only on
                            // department approval. The receiver argument is null, so the receiver
                            // names in the template come out empty.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack) && model.DepartmentApproval == (int)DepartmentApproval.Approved)
                            {
                                EmployeeModel mail = new EmployeeModel();
                                var url = signatureLink;
                                var checkApprove = requestSignatureModel.Approved;
                                mail.EMail = track.SendEmailAfterTrack;
                                var emailTemplate = MailBody(url, model, checkApprove, HRManager, null, empRepo, emailTemplateRepo);
                                SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { mail }, null, null, emailTemplate, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);

                            }

                        }

                        // The requesting employee is notified of every committed signature, with
                        // the template chosen by this signer's decision.
                        var empMini = empRepo.GetEmpMiniInfo(model.EmployeeId);
                        EmailTemplateModel emailTemplate1 = MailBody(signatureLink, model, requestSignatureModel.Approved
                            , HRManager, empMini, empRepo, emailTemplateRepo);
                        SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { empMini }, null, null, emailTemplate1, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);

                        // A NextUserId of 0 means no further signer, so no next-step notice goes
                        // out. The PDF is attached only when the captured settings ask for it.
                        if (v.NextUserId != 0)
                        {
                            List<Attachment> attachments = new List<Attachment>();

                            if (dataThread.VacationRequestAttachment)
                            {
                                var attach = GetVacationRequestAttachment(model, logo, dataThread);
                                attachments.Add(attach);
                            }
                            var nextUserEmpInfo = empRepo.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, v.NextUserId);
                            // Decision value 0 selects the add-event template, which is used for
                            // the next signer's request to sign.
                            EmailTemplateModel emailTemplate2 = MailBody(v.NextUserSignatureLink, model, 0
                                , HRManager, nextUserEmpInfo, empRepo, emailTemplateRepo);
                            SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { nextUserEmpInfo }, null, attachments, emailTemplate2, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                        }





                        // The creator gets a separate notice only when the creator is not the
                        // employee's own user, who was already notified above. A null userId means
                        // the employee has no user account, so the creator is always notified.
                        var userId = empRepo.GetUserIdByEmployeeCode(model.EmployeeId);
                        if (requestSignatureModel.Approved == (int)ApprovedTypes.Refused)
                        {
                            if ((userId == null || model.AddBy != userId) && requestTypes.SendEmailNotification)
                            {
                                EmailTemplateModel emailTemplate3 = MailBody(signatureLink, model, requestSignatureModel.Approved
                                    , HRManager, AddEmp, empRepo, emailTemplateRepo);
                                SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { AddEmp }, null, null, emailTemplate3, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                            }
                        }
                        // A final department approval combined with an approving signature
                        // notifies the creator. Unlike the neighbouring branches, this branch does
                        // not test SendEmailNotification here, although the flag is still passed
                        // to SendSignatureNotification.
                        if (model.DepartmentApproval == (int)DepartmentApproval.Approved && requestSignatureModel.Approved == (int)ApprovedTypes.Approved)
                        {
                            if ((userId == null || model.AddBy != userId))
                            {
                                EmailTemplateModel emailTemplate5 = MailBody(signatureLink, model, requestSignatureModel.Approved
                                    , HRManager, AddEmp, empRepo, emailTemplateRepo);
                                SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { AddEmp }, null, null, emailTemplate5, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                            }
                        }
                        else if (requestSignatureModel.Approved == 1)
                        {
                            if ((userId == null || model.AddBy != userId) && requestTypes.SendEmailNotification)
                            {
                                EmailTemplateModel emailTemplate6 = MailBody(signatureLink, model, requestSignatureModel.Approved
                                    , HRManager, AddEmp, empRepo, emailTemplateRepo);
                                SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestTypeEnum, model.TrackCode, new List<EmployeeModel>() { AddEmp }, null, null, emailTemplate6, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                            }
                        }
                        // The mailing list object is shared across the whole batch. Once any item
                        // has added recipients, every later item in the batch also sends the
                        // disclaimer notice.
                        if (v.DisclaimerMailingList.Any())
                        {
                            var emailEmpToTemplate = GetEmailTemplateForRequest(disclaimerSignatureLink, model, EmailTemplateCodes.DisclaimerRequest_AfterTrackSignature, v.DisclaimerMailingList, empRepo, emailTemplateRepo, dataThread.CurrEmployeeCode);

                            SendSignatureNotification(requestTypes.SendEmailNotification, dataThread.HasWhatsAppService && requestTypes.AsyncWhatsAppMessage, RequestType.DisclaimerRequest, model.DisclaimerTrackCode.GetValueOrDefault(), v.DisclaimerMailingList, null, null, emailEmpToTemplate, model.VacationRequestId.GetValueOrDefault(), dataThread: dataThread);
                        }
                        // A final department decision, approved or rejected, sends an in-app
                        // notification to the employee's own user, but only when that user exists.
                        if (model.DepartmentApproval == (int)DepartmentApproval.Approved || model.DepartmentApproval == (int)DepartmentApproval.Reject)
                        {
                            if (empMini.UserId > 0)
                            {
                                userId = empRepo.GetUserIdByEmployeeCode(model.EmployeeId);
                                var userIdz = new List<int>();
                                userIdz.Add(userId.GetValueOrDefault());
                                EmailTemplateModel emailTemplate7 = MailBody(signatureLink, model, requestSignatureModel.Approved
                                    , HRManager, AddEmp, empRepo, emailTemplateRepo);

                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)model.UnitNumber, emailTemplate7, userIdz, dataThread);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send Mail In Thread", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            t.Start(dataThread);
        }

        /// <summary>
        /// Writes audit entries on a background thread by comparing the pre-save snapshot with the
        /// signatures now stored for each distinct unit number. It also logs department-decision
        /// changes and disclaimer signatures added during the save. Repositories and logging
        /// context are created on the request thread before the thread starts.
        /// </summary>
        private void LogDataLstSave(List<CombinedVacationsRequestSignatureModel> oldSignatures, List<double> unitNumberLst)
        {
            LogDataThread logDataThread = GetLogDataThread();

            CombinedVacationsRequestRepository requestRepo = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);

            CombinedVacationsRequestSignatureRepository repository = new CombinedVacationsRequestSignatureRepository(ConnectionString, CurrentLanguage);
            DisclaimerRequestSignatureRepository repoDisclaimer = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // Distinct keeps a unit that appears twice in the batch from being logged twice.
            unitNumberLst = unitNumberLst.Distinct().ToList();

            Thread t = new Thread((object o) =>
            {
                try
                {
                    List<LoggingModel> logDataLst = new List<LoggingModel>();
                    List<DisclaimerRequestSignatureModel> dataAddDisclaimer = new List<DisclaimerRequestSignatureModel>();

                    dataAddDisclaimer = repoDisclaimer.GetAllByRequestIdz(unitNumberLst);
                    var lstAllRequests = requestRepo.GetVacationsByUnitNumberLst(unitNumberLst);
                    foreach (var item in unitNumberLst)
                    {
                        var currentRequstModel = lstAllRequests.Where(p => p.UnitNumber == item).ToList();
                        var oldLst = repository.GetAll(item);
                        foreach (var newEntity in oldLst)
                        {
                            // Single throws unless exactly one snapshot row matches. That happens
                            // for any stored signature missing from, or duplicated in, the
                            // snapshot. The catch then drops the log for the whole batch.
                            var oldEntity = oldSignatures.Single(p => p.VacationRequestSignatureId == newEntity.VacationRequestSignatureId);
                            logDataLst.Add(new LoggingModel()
                            {
                                Remarks = "Updating vacation  request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الأجازة    ",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        // No old department decision is captured, so the old entity is synthesized
                        // as InProgress. The new value is taken from the first request row of the
                        // unit.
                        if (currentRequstModel.Any(p => p.DepartmentApproval != (int)DepartmentApproval.InProgress))
                            foreach (var requestModel in lstAllRequests.Where(p => p.UnitNumber == item))
                            {
                                logDataLst.Add(new LoggingModel()
                                {
                                    Remarks = "Updating vacation  request Signatures",
                                    RemarksAr = "تعديل اعتمادات طلب الأجازة    ",
                                    AuditType = AuditTypes.Update,
                                    OldEntity = new CombinedVacationsRequestModel() { VacationRequestId = requestModel.VacationRequestId, DepartmentApproval = (byte)DepartmentApproval.InProgress },
                                    NewEntity = new CombinedVacationsRequestModel() { VacationRequestId = requestModel.VacationRequestId, DepartmentApproval = currentRequstModel.FirstOrDefault().DepartmentApproval }
                                });
                            }
                        // Disclaimer signatures of this unit are logged as inserts with no old
                        // entity.
                        if (dataAddDisclaimer.Count > 0)
                            foreach (var modelDisclaimer in dataAddDisclaimer.Where(p => p.RequestCode == item))
                            {
                                logDataLst.Add(new LoggingModel()
                                {
                                    Remarks = "Add Disclaimer From vacation  Signatures",
                                    RemarksAr = "إضافة اعتمادات طلب إخلاء طرف من الأجازة  ",
                                    AuditType = AuditTypes.Insert,
                                    OldEntity = null,
                                    NewEntity = modelDisclaimer
                                });

                            }

                    }

                    // Nothing is written when no entries were produced.
                    if (logDataLst.Count > 0)
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.CombinedVacationRequestSignature, logDataLst, logDataThread.ConnectionString
                            , logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Log Data Error From Menu:VacationRequestSignature", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true };
            t.Start(logDataThread);
        }

        /// <summary>
        /// Builds a notification template for the vacation request. emptype 0, 1 and 2 pick the
        /// add, approved and refused templates by employee level, and any other value leaves an
        /// empty new model. A non-null afterTrackEmailTemplateCode replaces that choice entirely
        /// with the template of that id. The body and any message template are then filled from the
        /// same fields; the message template is also stripped of HTML. Finally, the subject gets
        /// one optional appended name.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, CombinedVacationsRequestModel vacationRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository,
            EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);

            EmailTemplateModel emailTemplate = new EmailTemplateModel();

            switch (emptype)
            {
                //add
                case 0:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CombinedVacationsRequestAddEvent, employee.LevelCode.GetValueOrDefault());
                    break;

                //approved
                case 1:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CombinedVacationsRequestApprovedEvent, employee.LevelCode.GetValueOrDefault());
                    break;
                //refused
                case 2:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CombinedVacationsRequestRefusedEvent, employee.LevelCode.GetValueOrDefault());
                    break;
            }

            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            // One fields object feeds the body, the message template and the subject append, so
            // all three show the same names and dates.
            var fields = GetTemplateFields(signatureLink, vacationRequest, signatoryEmployee, receiverUser, employee);
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);

            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(fields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }
            // Four append codes are handled: employee name and vacation type name, each in Arabic
            // or English. Any other code appends an empty item after a space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var SubjectAppendItem = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        SubjectAppendItem = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeNameEn:
                        SubjectAppendItem = employee.English_Name;
                        break;

                    case SubjectAppendItems.VacationTypeNameAr:
                        SubjectAppendItem = fields.VacationTypeNameAr;
                        break;

                    case SubjectAppendItems.VacationTypeNameEn:
                        SubjectAppendItem = fields.VacationTypeName;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + SubjectAppendItem;
            }

            return emailTemplate;
        }

        /// <summary>
        /// Wraps a single recipient in a list and sends asynchronously with any attachments, tagged
        /// with this request type, the track and the request id.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, List<Attachment> attachments, int trackId, long vacationRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> mailAddresses = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, mailAddresses,
                    null, attachments, emailTemplate.Subject, emailTemplate.Body, vacationRequestId: vacationRequestId, dataThread: dataThread);
        }

        #region SendFirebaseNotification

        /// <summary>
        /// Sends mobile push notifications on a background thread. The two notification models are
        /// created once and reused, and their properties are overwritten for each item. For each
        /// item the template is chosen in this order: end of chain (NextUserId 0) first, whatever
        /// the decision, then an approved step, then a refusal. Items matching none of these are
        /// skipped. The config flag is read on the request thread.
        /// </summary>
        private void SendFirebaseNotification(List<CombinedVacationSendMailThread> combinedVacationSendMailLst)
        {

            bool addDisclaimerRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddDisclaimerRequestAfterResignationApproval").ConfigValue);

            var firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            var firebaseNotificationDisclaimer = new FirebaseNotificationCommenModel();
            firebaseNotificationDisclaimer.RequestType = RequestTypeInt;
            firebaseNotificationDisclaimer.ConnectionString = ConnectionString;
            firebaseNotificationDisclaimer.CurrentLanguage = CurrentLanguage;
            firebaseNotificationDisclaimer.CurrentUserCode = CurrentUser.UserCode;
            var repositorySignature = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);

            SendEmailDataThread dataThread = GetSendEmailDataThread();
            Thread t = new Thread((object o) =>
            {
                try
                {
                int notificationTemplateCode = 0;
                foreach (var v in combinedVacationSendMailLst)
                {
                    firebaseNotification.NextUserId = v.NextUserId;
                    firebaseNotification.AddBy = v.VacationRequest.AddBy;
                    firebaseNotification.EmployeeCode = v.VacationRequest.EmployeeId;
                    firebaseNotification.RequestDate = v.VacationRequest.AddDate;
                    firebaseNotification.TrackCode = v.VacationRequest.TrackCode;
                    firebaseNotification.UserIdZAfterTrack = v.UserIdZAfterTrack;
                    // The code is reset to 0 on every item, so a code chosen for the previous item
                    // never carries over.
                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 0;


                    if (v.NextUserId == 0)
                    {
                        firebaseNotification.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.CombinedVacationsRequestApprovedEvent;
                    }
                    else if (v.RequestSignatureModel.Approved == (int)ApprovedTypes.Approved)
                    {
                        firebaseNotification.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.CombinedVacationsRequestApprovedEventPhase;
                    }
                    else if (v.RequestSignatureModel.Approved == (int)ApprovedTypes.Refused)
                    {
                        firebaseNotification.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.CombinedVacationsRequestRefusedEvent;
                    }
                    if (notificationTemplateCode == 0)
                        continue;
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel() { RequestId = v.RequestSignatureModel.VacationRequestId, SignatureId = v.NextSignId, StepNumber = v.StepNumber, RequestStatus = v.NextUserId > 0 ? (byte)ApprovedTypes.InProgress : v.RequestSignatureModel.Approved, RequestType = RequestTypeInt };
                    // The template fields are built while NotificationTemplateCode still holds the
                    // signature-level code. The line below changes the code for the after-track
                    // template, so reversing these two steps would load the wrong template.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(v.VacationRequest, firebaseNotification);

                    if (v.VacationRequest.DepartmentApproval != (int)DepartmentApproval.InProgress)
                    {
                        firebaseNotification.NotificationTemplateCode = v.VacationRequest.DepartmentApproval == (int)DepartmentApproval.Approved ? (int)NotificationTemplateCodes.RequestDepartmentApproveEvent : (int)NotificationTemplateCodes.NotificationRefusedDepartment;
                        firebaseNotification.MobileNotificationTemplateAfterTrackModel = GetNotificationFieldForRequest(v.VacationRequest, firebaseNotification);
                    }
                    SendFirebaseNotificationSig(firebaseNotification);


                    // The disclaimer notice goes out when the config flag is on or the department
                    // approved. It always points at step 1 of the disclaimer request on the same
                    // unit number.
                    if (addDisclaimerRequest || v.VacationRequest.DepartmentApproval == (int)DepartmentApproval.Approved)
                    {

                        long requestDisclaimerSignatureId = repositorySignature.GetSignatureIdForNotificationFirstSign(v.VacationRequest.UnitNumber);
                        firebaseNotificationDisclaimer.UserIdz = v.UserIdzForDisclaimer;
                        firebaseNotificationDisclaimer.RequestType = RequestTypeInt;
                        firebaseNotificationDisclaimer.TrackCode = v.VacationRequest.DisclaimerTrackCode.GetValueOrDefault();
                        firebaseNotificationDisclaimer.MailingList = v.DisclaimerMailingList;
                        // This resets the shared notificationTemplateCode as well, so the
                        // disclaimer code chosen below does not affect the next item's skip check
                        // before it is reset again.
                        firebaseNotificationDisclaimer.NotificationTemplateCode = notificationTemplateCode = 0;
                        if (v.NextUserId == 0)
                        {
                            firebaseNotificationDisclaimer.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.DisclaimerEmployeeInfoApproved;

                        }
                        else if (v.RequestSignatureModel.Approved == (int)ApprovedTypes.Approved)
                        {
                            firebaseNotificationDisclaimer.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.DisclaimerRequestSignatureApproved;
                        }
                        else if (v.RequestSignatureModel.Approved == (int)ApprovedTypes.Refused)
                        {
                            firebaseNotificationDisclaimer.NotificationTemplateCode = notificationTemplateCode = (int)NotificationTemplateCodes.DisclaimerRequestSignatureRefused;
                        }
                        firebaseNotificationDisclaimer.MobileNotificationTemplateModel = GetNotificationFieldForRequest(v.VacationRequest, firebaseNotificationDisclaimer);
                        firebaseNotificationDisclaimer.FirebaseRequestDataModel = new FirebaseRequestDataModel() { RequestId = (long)v.RequestSignatureModel.UnitNumber, SignatureId = requestDisclaimerSignatureId, StepNumber = 1, RequestType = (int)RequestType.DisclaimerRequest };
                        // base. calls the base class's sender directly instead of this class's
                        // private method with the same name.
                        base.SendFirebaseNotification(firebaseNotificationDisclaimer);
                    }
                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send Firebase Notification In Thread", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            t.Start();
        }

        /// <summary>
        /// Loads the mobile template for the model's current NotificationTemplateCode and request
        /// type, then fills its English and Arabic bodies. The receiver is the next signer when
        /// NextUserId is non-zero, otherwise the requesting employee. The signatory is resolved
        /// from the current user code carried in the model.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(CombinedVacationsRequestModel vacationRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository empRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);
            EmployeeModel systemUserInfo = empRepository.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, firebaseNotification.CurrentUserCode);
            EmployeeModel empMini = empRepository.GetEmpMiniInfo(vacationRequest.EmployeeId);
            MobileNotificationTemplateRepository mobileNotificationTemplateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileEmailTemplate = mobileNotificationTemplateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel receiverUser;
            if (firebaseNotification.NextUserId != 0)
            {
                receiverUser = empRepository.GetEmployeeByUserType((int)AppUser.None, (int)UserTypes.Manager, firebaseNotification.NextUserId);
            }
            else
            {
                receiverUser = employee;
            }
            var fields = GetTemplateFields(firebaseNotification.SignatureLink, vacationRequest, systemUserInfo, receiverUser, employee);
            mobileEmailTemplate.Body = mobileEmailTemplate.Body.RazorParse(fields);
            mobileEmailTemplate.Arabic_Body = mobileEmailTemplate.Arabic_Body.RazorParse(fields);
            return mobileEmailTemplate;
        }

        /// <summary>
        /// Maps the request and the involved employees into template fields. The signatory and
        /// receiver may be null and then yield empty names. The request and the employee must not
        /// be null. Dates are formatted as year-month-day, with separate day-month-year variants. A
        /// null FromDate or ToDate formats as DateTime.MinValue.
        /// </summary>
        private static CombinedVacationsRequestFields GetTemplateFields(string signatureLink, CombinedVacationsRequestModel vacationRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            var fields = new CombinedVacationsRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = vacationRequest.AddDate.ToString("yyyy-MM-dd"),
                DaysCount = vacationRequest.SumDaysCount.ToString(),
                FromDate = vacationRequest.FromDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                ToDate = vacationRequest.ToDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                FromDateEN = vacationRequest.FromDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                ToDateEn = vacationRequest.ToDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                RequestDateEn = vacationRequest.AddDate.ToString("dd-MM-yyyy"),

                VacationTypeName = vacationRequest.VacationTypeName,
                VacationTypeNameAr = vacationRequest.VacationTypeNameAr,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink,

            };
            return fields;
        }

        #endregion SendFirebaseNotification

        #endregion
    }
}
