/*
 * Serves the fingerprint request workflow pages: listing, viewing, creating, editing, validating,
 * deleting and cancelling a request, with most actions checking a workflow privilege first. Saving
 * is a two-step exchange: the client first posts to ValidateFingerPrintRequest for the business
 * rules, then to Save, which writes the request and its approval signatures inside one
 * TransactionScope. Only after that commit does Save store the attachment, send email and write
 * the audit log, and for new requests it also pushes mobile notifications and starts the workflow
 * hub. SaveRequestSignatures builds the signature rows from the request's track and is used by
 * both Save and Cancel. Audit logging and mobile notifications run on background threads, so the
 * values they need are read on the request thread before each thread starts.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using System;
using System.Transactions;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Threading;
using Language = BLL.WorkFlow.Enums.Language;
using NotificationTemplateCodeTypes = Models.Common.MobileNotificationTemplateCodes;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public partial class FingerPrintRequestController : WorkFlowBaseController
    {
        #region Variables
        private const RequestType RequestTypeEnum = Models.Base.RequestType.FingerPrintRequest;
        /// <summary>
        /// Integer request type id, used for the request type lookups and for the RequestType
        /// fields of the mobile notification models.
        /// </summary>
        private const int RequestTypeInt = 6;
        #endregion
        #region Actions
        [Audit]
        public ActionResult Index()
        {
            // Users without the search privilege get the UnAuthorized view, not an HTTP error
            // status.
            if (!CheckAuthorization((int)WorkFlowPrivileges.FingerPrintRequestSearch))
                return View(UnAuthorized);
            return View();
        }
        public ActionResult FingerPrintRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites any user id the grid posted, so the search always runs for the signed-in
            // user.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Converts the Kendo grid request (page, sort, filter) into the repository's paging
            // request. Items holds the current page and Count the total across all pages, which
            // the grid needs for its pager.
            PagingResult<FingerPrintRequestModel> fingerPrints = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage).GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));
            var result = new DataSourceResult
            {
                Data = fingerPrints.Items,
                Total = fingerPrints.Count
            };
            // AllowGet is needed because MVC refuses to return JSON to GET requests by default.
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Details(long id)
        {
            FingerPrintRequestModel model = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);
            // The same action feeds both a popup, as a partial view over AJAX, and a full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        public ActionResult FingerPrintRequestSignatures(long id)
        {
            // Lists the approval signature rows stored for the request with the given id.
            var model = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage).GetAllByFingerPrintRequest(id);
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        public ActionResult Save(long? id)
        {
            // Editing and adding are guarded by different privileges, chosen by whether an id was
            // passed.
            WorkFlowPrivileges constant = id.HasValue ? WorkFlowPrivileges.FingerPrintRequestEdit : WorkFlowPrivileges.FingerPrintRequestAdd;
            if (!CheckAuthorization((int)constant))
                return View(UnAuthorized);

            // Day of month on which a transaction period starts, read from config. Because it is
            // used as a day, a value larger than the closing month's length makes the DateTime
            // constructor below throw.
            int startPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter(CommonConfigParameters.WFStartPeriodTransaction).ConfigValue);
            FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            int year = fingerPrintRequestRepository.GetClosingYear();
            int month = fingerPrintRequestRepository.GetClosingMonth(year);
            // First date open for requests after the last closed month. With closing month 5 and
            // start day 1, this is day 1 of month 6. With start day 20, the next line takes the
            // added month back off, giving day 20 of month 5.
            DateTime monthStartDate = new DateTime(year, month, startPeriod).AddMonths(1);
            if (startPeriod > 1)
                monthStartDate = monthStartDate.AddMonths(-1);
            ViewBag.MonthStartDate = monthStartDate;
            DateTime clientNow = GetClientDateTime(DateTime.UtcNow);
            // If the open period has not started yet by the client's clock, the form is not shown
            // and a JSON failure is returned instead, even though this action normally returns a
            // view.
            if (monthStartDate > clientNow)
                return Json(new ResultModel<bool, string>(false, FingerPrintRequestRes.MsgFingerPrintRequestNotAvailable), JsonRequestBehavior.AllowGet);

            FingerPrintRequestModel fingerPrintRequest;
            FingerPrintRequestRepository fingerPrintRequestRep = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                // GetById supplies the editable model, and GetDetailsById supplies the approval
                // state and creator used for the lock check.
                fingerPrintRequest = fingerPrintRequestRep.GetById(id.GetValueOrDefault());
                var v = fingerPrintRequestRep.GetDetailsById(id.GetValueOrDefault());
                // The form becomes read-only if any approver has acted, if MainType is not 0 (the
                // value new requests get), or if the user is not the creator.
                // ValidateFingerPrintRequest and Save repeat this check when the form is posted.
                if (v.HaveAnyApproval || v.MainType != 0 || v.RecordAddBy != CurrentUser.UserCode)
                    fingerPrintRequest.CantEdit = true;
            }
            else
            {
                // The time is formatted to hours and minutes and parsed back, so RequestTime
                // carries no seconds; for example, 14:37:52 becomes 14:37.
                string currentTime = clientNow.ToString("HH:mm");
                fingerPrintRequest = new FingerPrintRequestModel();
                fingerPrintRequest.RequestDate = clientNow.Date;
                fingerPrintRequest.MainType = 0;
                // Dates are kept both as Gregorian values and as Hijri text, converted with the
                // Arabic language setting.
                fingerPrintRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(clientNow, ((int)Language.Arabic));
                fingerPrintRequest.DepartmentApproval = 0;
                fingerPrintRequest.RecordAddBy = CurrentUser.UserCode;
                fingerPrintRequest.RecordAddDate = clientNow;
                fingerPrintRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(clientNow, ((int)Language.Arabic));

                // A user without an employee code gets employee 0 and no track, because the track
                // lookup below is skipped.
                fingerPrintRequest.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
                fingerPrintRequest.RequestTime = TimeSpan.Parse(currentTime);
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    EmployeeTrackRepository employeeTrackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    // Resolves this employee's approval track for fingerprint requests; its code
                    // later decides which users must sign.
                    EmployeeTrackModel empsTrack = employeeTrackRepository.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), (int)RequestType.FingerPrintRequest, false);
                    fingerPrintRequest.TrackName = empsTrack.TrackName;
                    fingerPrintRequest.TrackCode = empsTrack.TrackId.GetValueOrDefault();
                }
            }
            if (Request.IsAjaxRequest())
                return PartialView(fingerPrintRequest);
            return View(fingerPrintRequest);
        }
        /// <summary>
        /// Lets the client ask whether requests are currently allowed before opening the form.
        /// </summary>
        [HttpPost]
        public ActionResult CheckFingerPrint()
        {
            int startPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter(CommonConfigParameters.WFStartPeriodTransaction).ConfigValue);
            FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            int year = fingerPrintRequestRepository.GetClosingYear();
            int month = fingerPrintRequestRepository.GetClosingMonth(year);
            // Unlike the Save form, the start here is the configured day of the closing month
            // itself, with no month added. For example, closing month 5 and start day 20 give day
            // 20 of month 5, and the end date is one day before day 20 of month 6, so day 19 of
            // month 6.
            DateTime monthStartDate = new DateTime(year, month, startPeriod);
            ViewBag.MonthStartDate = monthStartDate;
            ViewBag.MonthEndDate = new DateTime(year, month, startPeriod).AddMonths(1).AddDays(-1);
            DateTime clientNow = GetClientDateTime(DateTime.UtcNow);
            // Only the period start is compared with the client clock; the end date is only placed
            // in ViewBag.
            if (monthStartDate > clientNow)
                return Json(new ResultModel<bool, string>(false, FingerPrintRequestRes.MsgFingerPrintRequestNotAvailable));

            return Json(new ResultModel<bool, string>(true, string.Empty));
        }

        [HttpPost]
        public ActionResult ValidateFingerPrintRequest(FingerPrintRequestModel fingerPrintRequest)
        {
            // Checks the same privilege that Save checks, so validation and submission are granted
            // together.
            if (!CheckAuthorization((int)WorkFlowPrivileges.FingerPrintRequestSave))
                return View(UnAuthorized);

            // GetModelError turns the data-annotation failures into the message returned to the
            // client.
            if (!ModelState.IsValid)
                return Json(new ResultModel<bool, string>(false, GetModelError()));

            // An existing id means an edit, so the same lock rule as the edit form applies and the
            // "has action" message is returned.
            if (fingerPrintRequest.FingerPrintRequestId != null)
            {
                var v = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
                if (v.HaveAnyApproval || v.MainType != 0 || v.RecordAddBy != CurrentUser.UserCode)
                    return Json(new ResultModel<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
            }

            // Users holding CreateRequestAtPassedDays skip the request-date window check entirely.
            if (!CheckAuthorization((int)DefinedPrivileges.CreateRequestAtPassedDays))
            {
                // The window is checked against the server's local date (DateTime.Now), not the
                // client-adjusted time that Save and the forms use.
                DateTime requestDateOnly = fingerPrintRequest.RequestDate.Date, currentClientDateOnly = DateTime.Now.Date;
                int RequestType = (int)Models.Base.RequestType.FingerPrintRequest;
                if (!new RequestTypeRepository(ConnectionString, CurrentLanguage).RequestDateIsValid(requestDateOnly, currentClientDateOnly, RequestType))
                    return Json(new ResultModel<bool, string>(false, WFCommonRes.MsgRequestDateNotValid));
            }
            // The request date is passed as both start and end, so any vacation request covering
            // that single day blocks the fingerprint request.
            if (new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage).CheckEmpHaveVacationRequestInDate(fingerPrintRequest.RequestDate, fingerPrintRequest.RequestDate, fingerPrintRequest.EmployeeId))
                return Json(new ResultModel<bool, string>(false, PermissionRequestRes.MsgHaveConflictWithVacation));
            using (FingerPrintRequestRepository fingerPrintRequestRep = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage))
            {
                // The employee's existing requests are loaded once and reused by the duplicate,
                // per-day and per-period checks below.
                var lstRequest = fingerPrintRequestRep.GetEmployeeFingerPrintRequests(fingerPrintRequest.EmployeeId);
                bool checkIsDuplciate = fingerPrintRequestRep.CheckDuplicateFingerPrintRequest(fingerPrintRequest, lstRequest);
                if (checkIsDuplciate)
                    return Json(new ResultModel<bool, string>(false, FingerPrintRequestRes.MsgEmployeeHaveOverlappedRequests));
                int startPeriod = Convert.ToInt32(CommonHelper.GetConfigParameter(CommonConfigParameters.WFStartPeriodTransaction).ConfigValue);
                FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
                int year = fingerPrintRequestRepository.GetClosingYear();
                int month = fingerPrintRequestRepository.GetClosingMonth(year);
                var periodDate = new DateTime(year, month, startPeriod);
                // Same boundary as the Save form: with start day 1 it is the first day after the
                // closing month, otherwise it is the start day of the closing month. A request
                // dated before it falls in a closed month and is rejected.
                DateTime monthStartDate = periodDate.AddMonths(1);
                if (startPeriod > 1)
                    monthStartDate = monthStartDate.AddMonths(-1);
                if (monthStartDate > fingerPrintRequest.RequestDate)
                    return Json(new ResultModel<bool, string>(false, FingerPrintRequestRes.CanNotAddFingerPrintInClosingMonth));

                //Check Max Number Of fingerPrintRequest For FingerPrint Type
                FingerPrintTypeRepository fingerPrintTypeRepository = new FingerPrintTypeRepository(ConnectionString, CurrentLanguage);
                // A missing type code becomes 0 through GetValueOrDefault, so type 0 is looked up.
                var fingerPrintTypeModel = fingerPrintTypeRepository.GetById(fingerPrintRequest.FingerPrintTypeCode.GetValueOrDefault());
                int maxTotal = fingerPrintTypeModel.RequestMaxNumberInMonth;
                var maxTotalInDay = fingerPrintTypeModel.RequestMaxNumberPeDay;
                // The per-day limit is optional: null or 0 switches it off. With a limit of 2 and
                // two requests already counted for that day, the count of 2 reaches the limit and
                // the request is rejected.
                if (maxTotalInDay != null && maxTotalInDay > 0)
                {
                    int fingerPrintRequestInDay = fingerPrintRequestRep.CheckmaximumLimitFingerPrintRequestPerDay(fingerPrintRequest, lstRequest);
                    if (fingerPrintRequestInDay >= maxTotalInDay)
                        return Json(new ResultModel<bool, string>(false, string.Format(FingerPrintRequestRes.MsgFingerPrintRequestMaxNumberPeDay, maxTotalInDay)));
                }

                DateTime from;
                // Computes the period that contains the request date from the configured start
                // day. The return value and the out parameter are the two period bounds, both
                // passed to the period count below.
                var result = CommonFunctions.GetFromToDateByPeriod(fingerPrintRequest.RequestDate, startPeriod, out from);

                var totalFingerPrintRequest = fingerPrintRequestRep.CheckMaxNumberFingerPrintRequest(fingerPrintRequest, lstRequest, result, from);
                // The period limit has no off switch: with RequestMaxNumberInMonth set to 0, any
                // count, even 0, meets it, so validation fails for that type.
                if (totalFingerPrintRequest >= maxTotal)
                    return Json(new ResultModel<bool, string>(false, FingerPrintRequestRes.MsgFingerPrintRequestMaxNumber));
                // Success carries an int payload of 0, while the failures carry string messages.
                return Json(new ResultModel<bool, int>(true, 0));
            }
        }
        [HttpPost]
        public ActionResult Save(FingerPrintRequestModel fingerPrintRequest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.FingerPrintRequestSave))
                return View(UnAuthorized);

            var isSucess = false;
            var message = string.Empty;
            var lstMailAddresses = new List<EmployeeModel>();
            var lstUsers = new List<int>();
            // isAdd is fixed before saving, because SaveFingerPrintRequest fills in the id and
            // later steps still need to know whether this was an insert.
            var isAdd = !fingerPrintRequest.FingerPrintRequestId.HasValue;
            if (!isAdd)
            {
                var v = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage).GetDetailsById(fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
                // Repeats the lock rule on the server, so a posted edit is refused even if the
                // read-only form was bypassed.
                if (v.HaveAnyApproval || v.MainType != 0 || v.RecordAddBy != CurrentUser.UserCode)
                    return Json(new ResultModel<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
            }
            // get old record for logging & auditing.
            FingerPrintRequestModel oldEntity = null;
            // The stored record is read before the update so the audit log can compare old and new
            // values. For inserts oldEntity stays null, which LogDataSave treats as an insert.
            if (!isAdd && AppSettings.AuditingDataEnabled)
            {
                oldEntity = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage).GetByIdForlog(fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
            }
            // The request type settings decide below whether email and mobile notifications are
            // sent.
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage)
                .GetById(RequestTypeInt);
            // The request row and the signature rows commit together. If either step fails,
            // Complete is not called, and disposing the scope rolls both back.
            using (TransactionScope tc = new TransactionScope(TransactionScopeOption.Required))
            {
                // Every save, including an edit, resets the status to Open.
                fingerPrintRequest.RequesStatus = (int)RequestStatus.Open;
                isSucess = SaveFingerPrintRequest(fingerPrintRequest, ref message);
                // Signatures are only attempted after the request row is saved, because they need
                // its id.
                if (isSucess)
                    isSucess = SaveRequestSignatures(fingerPrintRequest, isAdd, ref message, ref lstMailAddresses, ref lstUsers);
                if (isSucess)
                    tc.Complete();
            }
            if (isSucess)
            {
                // Attachment, email and audit log run only after the transaction has committed, so
                // a failure in them does not undo the saved request.
                if (fingerPrintRequest.FileName != null)
                    SaveAttachment(fingerPrintRequest);
                if (requestType.SendEmailNotification)
                {
                    // lstMailAddresses was filled by SaveRequestSignatures: only the first-step
                    // approver for an ordered track, or every resolved approver otherwise.
                    var emailTemplateModel = GetEmailTemplateForRequest(fingerPrintRequest, EmailTemplateCodes.FingerPrintRequestAdd, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.FingerPrintRequest, fingerPrintRequest.TrackCode, lstMailAddresses, cc: null, attachments: null, subject: emailTemplateModel.Subject, mailBody: emailTemplateModel.Body, transactionCode: fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
                }
                // Replaces any message from the save steps with the success text.
                message = ValidationMessageRes.SaveSuccessWithSendingEmail;

                //log
                if (AppSettings.AuditingDataEnabled)
                    LogDataSave(fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault(), oldEntity);
            }

            // Mobile notification and the workflow hub run only for new requests; edits get the
            // email only.
            if (isSucess && isAdd)
            {
                if (requestType.IsMobile)
                {
                    //Firebase notification
                    var signatureId = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage).GetSignatureIdForNotificationFirstSign(fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
                    // lstUsers holds the distinct user ids returned by SaveRequestSignatures.
                    // StepNumber is set to 1 for a newly added request, and the first-step
                    // signature id lets the app open that signature.
                    var firebase = new FirebaseNotificationCommenModel()
                    {
                        UserIdz = lstUsers,
                        RequestType = RequestTypeInt,
                        TrackCode = fingerPrintRequest.TrackCode,
                        MailingList = lstMailAddresses,
                        NotificationTemplateCode = (int)NotificationTemplateCodeTypes.FingerPrintRequestAdd,
                        SignatureLink = GetSignatureLink((int)RequestType.FingerPrintRequest, fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault()),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel()
                        {
                            RequestId = fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault(),
                            SignatureId = signatureId,
                            RequestType = RequestTypeInt,
                            StepNumber = 1
                        }
                    };
                    // Runs on a background thread, so the response returns without waiting for the
                    // notification.
                    SendFirebaseNotification(fingerPrintRequest, firebase);
                }
                StartWorkFlowHub(RequestType.FingerPrintRequest);
            }
            return Json(new ResultModel<bool, string>(isSucess, message));
        }

        private void SendFirebaseNotification(FingerPrintRequestModel fingerPrintRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            // Connection data and employee code are copied onto the model on the request thread,
            // because the background thread builds the template from these values instead of from
            // the controller's request state.
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            // Logging context for the thread's error handler, fetched before the thread starts.
            var dataThread = GetSendEmailDataThread();

            // A background thread does not keep the process alive, so the notification can be lost
            // if the application shuts down first.
            var asyncThread = new Thread(new ParameterizedThreadStart(_ =>
            {
                // Exceptions are caught inside the thread because an unhandled exception on a raw
                // Thread terminates the process; they are logged with the context captured above.
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(fingerPrintRequest, firebaseNotification);
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            }))
            { IsBackground = true };
            asyncThread.Start();
        }
        private void LogDataSave(long fingerPrintRequestId, FingerPrintRequestModel oldEntity)
        {
            // The request, user code and connection strings are read here on the request thread
            // and captured by the thread below.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;


            var asyncThread = new Thread(new ParameterizedThreadStart(_ =>
            {
                FingerPrintRequestRepository repository = new FingerPrintRequestRepository(connectionString, CurrentLanguage);
                // The new state is reread after the save, so the log shows what was actually
                // stored. A null oldEntity marks an insert; otherwise the entry is an update with
                // both states.
                FingerPrintRequestModel newEntity = repository.GetByIdForlog(fingerPrintRequestId);
                LoggingModel auditLog = new LoggingModel();
                auditLog.OldEntity = oldEntity;
                auditLog.NewEntity = newEntity;
                auditLog.Remarks = oldEntity == null ? $"Inserting Fingerprint request for Employee {newEntity.EmployeeId}"
                : $"Updating Fingerprint request for Employee {newEntity.EmployeeId}";
                auditLog.RemarksAr = oldEntity == null ? $"إضافة طلب بصمة للموظف {newEntity.EmployeeId}"
                : $"تعديل طلب بصمة للموظف {newEntity.EmployeeId}";
                auditLog.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;
                LogAsync(request, userCode, SystemMenus.WorkFlowRequests, new List<LoggingModel> { auditLog }, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            asyncThread.Start();
        }
        /// <summary>
        /// Logs an insert by id where the acting user comes from the request's employee, not the
        /// signed-in user, and the log time is the record's add date.
        /// </summary>
        private void LogDataSaveGeneration(long fingerPrintRequestId)
        {
            var request = HttpContext.Request;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;


            var asyncThread = new Thread(new ParameterizedThreadStart(_ =>
            {
                FingerPrintRequestRepository repository = new FingerPrintRequestRepository(connectionString, CurrentLanguage);
                SecurityUserRepository userrepository = new SecurityUserRepository(connectionString, CurrentLanguage);
                FingerPrintRequestModel newEntity = repository.GetById(fingerPrintRequestId);
                // An employee without a user account gives null, which is logged as user code 0.
                int? userCode = userrepository.GetUserCodeByEmployeeCode(newEntity.EmployeeId);
                LoggingModel auditLog = new LoggingModel();
                auditLog.NewEntity = newEntity;
                auditLog.Remarks = $"Inserting Fingerprint request for Employee {newEntity.EmployeeId}";
                auditLog.RemarksAr = $"إضافة طلب بصمة للموظف {newEntity.EmployeeId}";
                auditLog.AuditType = AuditTypes.Insert;
                LogAsync(request, userCode.GetValueOrDefault(), SystemMenus.WorkFlowRequests, new List<LoggingModel> { auditLog }, connectionString, loggingConnectionString, newEntity.RecordAddDate);
            }))
            { IsBackground = true };

            asyncThread.Start();
        }
        /// <summary>
        /// Inserts or updates depending on whether the model has an id. On insert, the new id is
        /// written back into the model, which SaveRequestSignatures and everything after it in Save
        /// rely on.
        /// </summary>
        private bool SaveFingerPrintRequest(FingerPrintRequestModel FingerPrintRequest, ref string errorMessage)
        {
            try
            {
                using (FingerPrintRequestRepository repository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage))
                {
                    if (FingerPrintRequest.FingerPrintRequestId.HasValue)
                        repository.Edit(FingerPrintRequest);
                    else
                        FingerPrintRequest.FingerPrintRequestId = repository.Add(FingerPrintRequest);
                    // An OperationResult of 0 or less counts as failure with SaveFailed.
                    // Exceptions are logged and reported as GeneralError instead.
                    if (repository.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Permission Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }
        /// <summary>
        /// Builds one pending signature row per resolved approver of the request's track and stores
        /// them. It also fills, through the ref parameters, the approvers to email and the user ids
        /// to notify. Rows are built only for a new request or when the config flag is true;
        /// otherwise the email list is still filled, no rows are added and the method returns true.
        /// </summary>
        private bool SaveRequestSignatures(FingerPrintRequestModel FingerPrintRequest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // Config value read as a boolean; when true, signature rows are built for edits as
                // well as for new requests.
                var waitingStepToSign = Convert.ToBoolean(CommonHelper.GetConfigParameter(CommonConfigParameters.WFDeleteSignatureAndAddInRequestModified).ConfigValue);
                var trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                var trackModel = trackRepository.GetById(FingerPrintRequest.TrackCode);
                var empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var empDelegationRepository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                List<FingerPrintRequestSignatureModel> FingerPrintRequestSignatures = new List<FingerPrintRequestSignatureModel>();
                var totalSkipped = 0;
                // In an ordered track only the lowest step starts active and later steps wait. In
                // an unordered track every approver is active at once.
                if (trackModel.IsOrdered)
                {
                    // First throws on a track without steps; the catch below turns that into
                    // GeneralError.
                    var trackDetail = trackModel.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    // Finds the user who fills this step's user type for the employee. A null
                    // result or UserId 0 means nobody does, and in this branch the first step
                    // fails even if it is skippable.
                    var userModel = empRepository.GetEmployeeByUserType(FingerPrintRequest.EmployeeId, trackDetail.UserTypeId, trackDetail.UserId);
                    if (userModel == null || userModel.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }
                    // Looks for a delegate of that approver for fingerprint requests at the
                    // request's add date. A delegate with UserId 0 fails a non-skippable step; on
                    // a skippable step the original approver stays. A delegate with UserId above 0
                    // replaces the approver.
                    var delegatorEmployee = empDelegationRepository.GetDelegatorId(FingerPrintRequest.RecordAddDate, userModel.EmployeeCode, RequestType.FingerPrintRequest, FingerPrintRequest.EmployeeId);
                    if (delegatorEmployee != null && delegatorEmployee.UserId == 0 && !trackDetail.Skippable)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }
                    if (delegatorEmployee != null && delegatorEmployee.UserId > 0)
                        userModel = delegatorEmployee;
                    // In an ordered track only this first approver is emailed.
                    lstMailAddresses.Add(userModel);
                    if (isAdd || waitingStepToSign)
                    {
                        FingerPrintRequestSignatures.Add(new FingerPrintRequestSignatureModel()
                        {
                            UserId = userModel.UserId,
                            StepNumber = trackDetail.StepNumber,
                            Turn = (int)CommonStatus.Activated,
                            Approved = (int)RequestApprovalStatus.Pending,
                            FingerPrintRequestId = FingerPrintRequest.FingerPrintRequestId.GetValueOrDefault(),
                            UserTypeCode = trackDetail.UserTypeId
                        });
                        // Later steps are added with Turn Deactivated, and no delegation lookup is
                        // made for them.
                        foreach (var detail in trackModel.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            var otherUser = empRepository.GetEmployeeByUserType(FingerPrintRequest.EmployeeId, detail.UserTypeId, detail.UserId);
                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                // A skippable step without a user is left out and counted, so
                                // later step numbers close the gap. With steps 1, 2 and 3 and step
                                // 2 skipped, step 3 is stored as step 2.
                                if (detail.Skippable)
                                {
                                    totalSkipped++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                                return false;
                            }
                            if (otherUser != null)
                            {
                                // With IgnoreDuplicateUser set, a user who already has a signature
                                // row is not added a second time.
                                if (!(trackModel.IgnoreDuplicateUser && FingerPrintRequestSignatures.Any(x => x.UserId == otherUser.UserId)))
                                {
                                    FingerPrintRequestSignatures.Add(new FingerPrintRequestSignatureModel()
                                    {
                                        UserId = otherUser.UserId,
                                        StepNumber = detail.StepNumber - totalSkipped,
                                        Approved = (int)RequestApprovalStatus.Pending,
                                        Turn = (int)CommonStatus.Deactivated,
                                        FingerPrintRequestId = FingerPrintRequest.FingerPrintRequestId.GetValueOrDefault(),
                                        UserTypeCode = detail.UserTypeId
                                    });
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Each step is resolved the same way, with delegation applied per step. A
                    // missing user, or a delegate with UserId 0, skips the step when it is
                    // skippable and fails the save otherwise.
                    foreach (var detail in trackModel.WF_TrackDetail)
                    {
                        var userModel = empRepository.GetEmployeeByUserType(FingerPrintRequest.EmployeeId, detail.UserTypeId, detail.UserId);
                        if (userModel == null || userModel.UserId == 0)
                        {
                            if (detail.Skippable)
                            {
                                totalSkipped++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }
                        if (userModel != null)
                        {
                            var delegatorEmployee = empDelegationRepository.GetDelegatorId(FingerPrintRequest.RecordAddDate, userModel.EmployeeCode, RequestType.FingerPrintRequest, FingerPrintRequest.EmployeeId);
                            if (delegatorEmployee != null && delegatorEmployee.UserId == 0)
                            {
                                if (detail.Skippable)
                                {
                                    totalSkipped++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                                return false;
                            }
                            if (delegatorEmployee != null && delegatorEmployee.UserId > 0)
                                userModel = delegatorEmployee;
                            // In an unordered track every resolved approver is emailed.
                            lstMailAddresses.Add(userModel);
                            if (isAdd || waitingStepToSign)
                            {
                                FingerPrintRequestSignatures.Add(new FingerPrintRequestSignatureModel()
                                {
                                    UserId = userModel.UserId,
                                    StepNumber = detail.StepNumber - totalSkipped,
                                    Approved = (int)RequestApprovalStatus.Pending,
                                    Turn = (int)CommonStatus.Activated,
                                    FingerPrintRequestId = FingerPrintRequest.FingerPrintRequestId.GetValueOrDefault(),
                                    UserTypeCode = detail.UserTypeId
                                });
                            }
                        }
                    }
                }
                // There are no rows for an edit without the config flag, or when every step was
                // skipped; this case returns true.
                if (FingerPrintRequestSignatures.Any())
                {
                    var repo = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    repo.AddRange(FingerPrintRequestSignatures);
                    FingerPrintRequest.FingerPrintRequestSignatures = FingerPrintRequestSignatures;
                    // Notified user ids are taken from the rows, limited to step 1 when the track
                    // is ordered, with duplicates removed.
                    userIdz = FingerPrintRequestSignatures.WhereIf(trackModel.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                    return repo.OperationResult > 0;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as GeneralError. Inside Save's or Cancel's
                // transaction, the resulting false leaves Complete uncalled.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Request Signatures Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }
        /// <summary>
        /// Picks the template by its code and the requester's level, fills the body from
        /// GetTemplateFields, and may append the requester's name to the subject.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(FingerPrintRequestModel fingerPrintRequest, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            string linkUrl = GetSignatureLink((int)RequestType.FingerPrintRequest, fingerPrintRequest.FingerPrintRequestId.GetValueOrDefault());
            EmployeeRepository repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = repository.GetEmpInfoForEmailTemplate(fingerPrintRequest.EmployeeId);
            // A requester without a level is looked up with level 0.
            EmailTemplateModel emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);

            // The signatory is the signed-in user's employee record. It may be null, in which case
            // GetTemplateFields leaves the signatory names empty.
            var currentEmployee = repository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());
            var fields = GetTemplateFields(linkUrl, fingerPrintRequest, lstMailAddresses, currentEmployee, employee);

            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            // For an append code other than the two name codes, appendText stays empty and the
            // subject only gains a trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var appendText = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmpArabicNameAppended:
                        appendText = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmpEnglishNameAppended:
                        appendText = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + appendText;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Runs on the notification thread, so every connection and user value comes from the
        /// firebase model filled on the request thread.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(FingerPrintRequestModel fingerPrintRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var repository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = repository.GetEmpInfoForEmailTemplate(fingerPrintRequest.EmployeeId);
            // The template is chosen by notification type and request type; its English and Arabic
            // bodies are then filled from the same fields.
            MobileNotificationTemplateModel mobileTemplate = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage).GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            var currentEmployee = repository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());
            var fields = GetTemplateFields(firebaseNotification.SignatureLink, fingerPrintRequest, firebaseNotification.MailingList, currentEmployee, employee);

            mobileTemplate.Body = mobileTemplate.Body.RazorParse(fields);
            mobileTemplate.Arabic_Body = mobileTemplate.Arabic_Body.RazorParse(fields);
            return mobileTemplate;
        }
        /// <summary>
        /// Flattens the requester, request and recipient data into the placeholder object used by
        /// both the email and the mobile templates.
        /// </summary>
        private FingerPrintRequestFields GetTemplateFields(string signatureLink, FingerPrintRequestModel fingerPrintRequest,
                  List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {
            string receiverUserNameAr = string.Empty;
            string receiverUserNameEn = string.Empty;
            // Several recipients are addressed collectively ("All" and its Arabic counterpart), a
            // single recipient by name, and an empty list with empty text.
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

            FingerPrintRequestFields fields = new FingerPrintRequestFields();
            fields.EmployeeName = employee.English_Name;
            fields.EmployeeNameAr = employee.Arabic_Name;
            fields.DepartmentName = employee.DepartmentName;
            fields.DepartmentNameAr = employee.DepartmentNameAr;
            fields.SectionName = employee.SectionName;
            fields.SectionNameAr = employee.SectionNameAr;
            // Fixed pattern of four-digit year, two-digit month and two-digit day joined by
            // hyphens, independent of culture.
            fields.RequestDate = fingerPrintRequest.RequestDate.ToString("yyyy-MM-dd");
            fields.RequestTime = fingerPrintRequest.RequestTimeFormatted;
            fields.PositionName = employee.PositionName;
            fields.PositionNameAr = employee.PositionNameAr;
            fields.EmployeeCode = employee.EmployeeCode.ToString();
            fields.SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "";
            fields.SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "";
            fields.ReceiverUserNameAr = receiverUserNameAr;
            fields.ReceiverUserNameEn = receiverUserNameEn;
            fields.SignatureLink = signatureLink;
            return fields;
        }
        [HttpPost]
        public ActionResult Delete(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.FingerPrintRequestDelete))
                return View(UnAuthorized);

            bool isSucess;
            string message;
            try
            {
                FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
                var model = fingerPrintRequestRepository.GetDetailsById(id);
                // Only the creator may delete, and only before any approval. Unlike the edit
                // checks, MainType is not tested here.
                if (model.HaveAnyApproval || model.RecordAddBy != CurrentUser.UserCode)
                    return Json(new ResultModel<bool, string>(false, WFCommonRes.MsgCantDeleteRequestHaveAction));
                // get old record for logging & auditing.
                FingerPrintRequestModel oldEntity = null;
                // The old state is read before deletion, because it cannot be read afterwards.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = fingerPrintRequestRepository.GetByIdForlog(id);
                }
                fingerPrintRequestRepository.Delete(id);
                if (fingerPrintRequestRepository.OperationResult > 0)
                {
                    isSucess = true;
                    // model was loaded before the delete, so its file name is still available for
                    // removing the attachment.
                    DeleteAttachments(model);
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucess = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                if (isSucess && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception ex)
            {
                isSucess = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Delete Fingerprint Request Error");
            }

            // The workflow hub is started only after a successful delete.
            if (isSucess)
                StartWorkFlowHub(RequestType.FingerPrintRequest);
            return Json(new ResultModel<bool, string>(isSucess, message));
        }

        /// <summary>
        /// Writes the delete audit entry on a background thread. If the deleted record had a
        /// CancelRequestNumber, a second entry logs the request it points to going from Closed true
        /// back to false.
        /// </summary>
        private void LogDataDelete(FingerPrintRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var asyncThread = new Thread(new ParameterizedThreadStart(_ =>
            {
                var remarks = $"Removing Fingerprint request for Employee {oldEntity.EmployeeId}";
                var remarksAr = $"حذف طلب بصمة للموظف {oldEntity.EmployeeId}";
                var auditLogs = new List<LoggingModel>();
                auditLogs.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                if (oldEntity.CancelRequestNumber.HasValue)
                {
                    auditLogs.Add(new LoggingModel()
                    {
                        OldEntity = new FingerPrintRequestModel()
                        {
                            FingerPrintRequestId = oldEntity.CancelRequestNumber,
                            Closed = true
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new FingerPrintRequestModel()
                        {
                            FingerPrintRequestId = oldEntity.CancelRequestNumber,
                            Closed = false
                        }
                    });
                }
                LogAsync(request, userCode, SystemMenus.WorkFlowRequests, auditLogs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };
            asyncThread.Start();
        }

        [HttpPost]
        public ActionResult Cancel(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.FingerPrintRequestCancel))
                return View(UnAuthorized);
            bool isSucess;
            string message = string.Empty;
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            var lstMailAddresses = new List<int>();
            var cancelTrackCode = 0;
            try
            {
                FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
                var model = fingerPrintRequestRepository.GetById(id);
                // Clearing the id turns the loaded original into a new record. CancelRequestNumber
                // points back at the original, and the record is stamped as added now by the
                // current user.
                model.FingerPrintRequestId = null;
                model.MainType = (int)RquestAproveType.FingerPrintRequestCancel;
                model.Closed = false;
                model.CancelRequestNumber = id;
                model.RecordAddDate = currentDate;
                model.AddDateHijri = DateUtilities.ConvertDateToHijri(currentDate, ((int)Language.Arabic));
                model.RecordAddBy = CurrentUser.UserCode;
                model.DepartmentApproval = 0;
                // The track code is kept outside the try, so the mobile notification after it can
                // use it.
                cancelTrackCode = model.TrackCode;
                var lstEmail = new List<EmployeeModel>();
                using (TransactionScope tc = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The id returned by CancelFingerPrint becomes the model's id. It shares the
                    // transaction with the signatures, and both must succeed for Complete to be
                    // called.
                    model.FingerPrintRequestId = fingerPrintRequestRepository.CancelFingerPrint(model);
                    if (fingerPrintRequestRepository.OperationResult > 0)
                    {
                        // isAdd is passed as true, so signature rows are always built for a
                        // cancellation, whatever the config flag says.
                        isSucess = SaveRequestSignatures(model, true, ref message, ref lstEmail, ref lstMailAddresses);
                    }
                    else
                    {
                        isSucess = false;
                        message = ValidationMessageRes.SaveFailed;
                    }
                    if (isSucess)
                        tc.Complete();
                }
                if (isSucess)
                {
                    // Uses the cancel template, addressed to the approvers gathered by
                    // SaveRequestSignatures.
                    var emailTemplateModel = GetEmailTemplateForRequest(model, EmailTemplateCodes.FingerPrintRequestCancel, lstEmail);
                    SendMailWithEmbeddedImagesAsync(RequestType.FingerPrintRequest, model.TrackCode, lstEmail, cc: null, attachments: null, subject: emailTemplateModel.Subject, mailBody: emailTemplateModel.Body, transactionCode: model.FingerPrintRequestId.GetValueOrDefault());

                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    //log
                    if (AppSettings.AuditingDataEnabled)
                        LogDataCancel(id, model.FingerPrintRequestId.GetValueOrDefault());
                }
            }
            catch (Exception ex)
            {
                isSucess = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Cancel Fingerprint Request Error");
            }
            // The request type is read after the try, so this lookup runs even when the cancel
            // failed.
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage)
                 .GetById(RequestTypeInt);
            if (isSucess && requestType.IsMobile)
            {
                // Only user ids, request type and track code are set, for the one-argument
                // SendFirebaseNotification.
                var firebase = new FirebaseNotificationCommenModel()
                {
                    UserIdz = lstMailAddresses,
                    RequestType = RequestTypeInt,
                    TrackCode = cancelTrackCode
                };
                SendFirebaseNotification(firebase);
            }
            if (isSucess)
                StartWorkFlowHub(RequestType.FingerPrintRequest);

            return Json(new ResultModel<bool, string>(isSucess, message));
        }

        /// <summary>
        /// Writes two audit entries: the original request moving from Closed false to true, and the
        /// insert of the cancellation record reread from storage.
        /// </summary>
        private void LogDataCancel(long fingerprintRequestId, long fingerprintRequestIdCancelled)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;


            var asyncThread = new Thread(new ParameterizedThreadStart(_ =>
            {
                FingerPrintRequestRepository repository = new FingerPrintRequestRepository(connectionString, CurrentLanguage);
                FingerPrintRequestModel newEntity = repository.GetByIdForlog(fingerprintRequestIdCancelled);
                string remarks = $"Cancelling Fingerprint request for Employee {newEntity.EmployeeId}";
                string remarksAr = $"إلغاء طلب بصمة للموظف {newEntity.EmployeeId}";
                var auditLogs = new List<LoggingModel>();
                auditLogs.Add(new LoggingModel()
                {
                    OldEntity = new FingerPrintRequestModel()
                    {
                        FingerPrintRequestId = fingerprintRequestId,
                        Closed = false
                    },
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update,
                    NewEntity = new FingerPrintRequestModel()
                    {
                        FingerPrintRequestId = fingerprintRequestId,
                        Closed = true
                    }
                });
                auditLogs.Add(new LoggingModel()
                {
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert,
                    NewEntity = newEntity
                });

                LogAsync(request, userCode, SystemMenus.WorkFlowRequests, auditLogs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            asyncThread.Start();
        }
        /// <summary>
        /// Stores the attachment's database record first and then the file itself. Both are keyed
        /// by the request type padded to three digits and the id padded to seven, so id 42 becomes
        /// 0000042.
        /// </summary>
        private void SaveAttachment(FingerPrintRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                var physicalPath = string.Empty;
                // Resolves the storage container name and, through the out parameter, the physical
                // path for the file.
                var containerName = GetWorkFlowPathAttachment(model.FileName, model.FingerPrintRequestId.GetValueOrDefault(), RequestType.FingerPrintRequest, out physicalPath);
                //save to DB
                SaveRequestFile(CommonHelper.WorkFlowModuel, ((int)RequestType.FingerPrintRequest).ToString("000"), model.FingerPrintRequestId.GetValueOrDefault().ToString("0000000"), model.FileName, physicalPath, containerName, false, false);
                // save to file
                DALTATOWeb.Helper.AttachmentHelper.SaveRequestFile(containerName, physicalPath, model.FileName, true, false);
            }
        }

        /// <summary>
        /// Removes the stored file using the same padded keys as SaveAttachment; nothing happens
        /// when the request has no file name.
        /// </summary>
        private void DeleteAttachments(FingerPrintRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                DeleteRequestFile(CommonHelper.WorkFlowModuel, ((int)RequestType.FingerPrintRequest).ToString("000"), model.FingerPrintRequestId.GetValueOrDefault().ToString("0000000"));
            }
        }
        #endregion
    }
}
