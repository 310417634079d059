/*
 * Serves the workflow pages for monthly effects requests: a grid read, the add and edit forms,
 * saving one request or one request per selected employee, delete, cancel, and small JSON lookups
 * for the form. A save runs every employee's repository save, attachment save and email inside one
 * TransactionScope. It completes the scope only after all of them succeed, so any early return
 * rolls back the saves already made for earlier employees. Mobile push notifications, audit
 * logging and the workflow hub update run after the scope. The logging and notification work runs
 * on background threads that use only values captured before each thread starts.
 */
using BLL.Base;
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
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for one request type. Every repository call, template lookup and attachment path
    /// is keyed by the constants below rather than by a value sent from the client.
    /// </summary>
    public class MonthlyEffectsRequestController : WorkFlowBaseController
    {
        #region Variables
        /// <summary>
        /// RequestTypeEnum goes to the mail, hub and attachment-path helpers. RequestTypeInt is the
        /// same value as an int for repositories and lookups, and it is zero-padded to three digits
        /// in attachment folder names.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.MonthlyEffects;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        #endregion

        #region Index Page

        /// <summary>
        /// Index renders the empty grid page only when the user passes the authorization code
        /// checked below; otherwise it renders the UnAuthorized view.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!ERPWeb.Helper.CommonHelper.CheckAuthorization(3472))
                return View(UnAuthorized);

            return View();
        }

        #endregion

        #region Transactions

        //Read Request
        public ActionResult MonthlyEffectsRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // The user code and request type sent by the client are overwritten with the signed-in
            // user and this controller's type before the query runs. The Kendo paging request is
            // converted to the repository's paging model and back.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<MasterRequestsModel> searchResult = new BLL.WorkFlow.MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage).GetAll(searchModel);
            return Json(ConvertPagingResultToDataSourceResult(searchResult), JsonRequestBehavior.AllowGet);
        }

        //Save Request
        public ActionResult Save(int? id, bool addEmployees = false)
        {
            // Opening an existing request (id given) checks a different authorization code from
            // opening a blank one, so edit and add rights are separate.
            if (!ERPWeb.Helper.CommonHelper.CheckAuthorization(id.HasValue ? 3474 : 3473))
                return View(UnAuthorized);

            MasterRequestsModel model;
            MonthlyEffectsRequestRepository repo = new BLL.WorkFlow.MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
            // Client date and time Now
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ////if update get id to update
            if (id != null)
            {
                // Edit path: loads the stored request, then stamps the modifier and the
                // client-local modification time in both Gregorian and Hijri form on the model
                // shown in the form.
                model = repo.GetById(id.GetValueOrDefault());
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);

                // The department name is read from the request's employee, not from the current
                // user. An EmployeeCode of null is looked up as 0.
                var employeeModel = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDetails(model.EmployeeCode.GetValueOrDefault());
                model.DepartmentName = employeeModel.DepartmentName;


                // Links the detail record to its master code so a later post keeps the two
                // together.
                model.WF_MonthlyEffectsRequest.MasterRequestCode = id.GetValueOrDefault();

                // GetDetails is read separately from GetById to get the approval flag, main status
                // and creator used to lock the form.
                MasterRequestsModel masterRequestModel = repo.GetDetails(id.GetValueOrDefault());
                // The form opens read-only (CantEdit) if any approval exists, the status is no
                // longer Pending, or the current user did not create the request. Any one of the
                // three is enough.
                if (masterRequestModel.HaveAnyApproval || masterRequestModel.MainType != (byte)RequestMainStatustype.Pending
                    || masterRequestModel.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
            }
            else
            {
                // New path: the request starts Pending at both main and department level, with
                // creation and request dates set to the client-local now in both calendars and an
                // empty detail model.
                model = new MasterRequestsModel()
                {
                    MainType = (byte)RequestMainStatustype.Pending,
                    DepartmentApproval = (byte)DepartmentApprovalStatustype.Pending,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                    WF_MonthlyEffectsRequest = new MonthlyEffectsRequestModel(),
                    RequestDate = clientDateTime,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                };
                // A user with no employee code gets EmployeeCode 0 and skips the track, cost
                // center and department lookups below.
                model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    // The employee's workflow track for this request type supplies the track name,
                    // track code and request type code shown in the form. A missing TrackId
                    // becomes 0.
                    EmployeeTrackModel row = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(model.EmployeeCode.GetValueOrDefault(), RequestTypeInt);
                    model.TrackName = row.TrackName;
                    model.WF_Track = row.WF_Track;
                    model.TrackCode = row.TrackId.GetValueOrDefault();
                    model.RequestTypeCode = row.RequestTypeId;
                    EmployeeRepository empRepo = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
                    var employeeModel = empRepo.GetDetails(model.EmployeeCode.GetValueOrDefault());
                    model.CostCenter = empRepo.GetEmployeeCostCenter(CurrentUser.EmployeeCode.GetValueOrDefault());
                    model.DepartmentName = employeeModel.DepartmentName;

                }
            }
            // The same prepared model can be shown in the multi-employee partial or in the default
            // Save partial, chosen by the addEmployees flag.
            if (addEmployees)
                return PartialView("AddMonthlyEffectsEmployees", model);
            else
                return PartialView(model);
        }

        /// <summary>
        /// Posted save for both new and edited requests. It can create one request per selected
        /// employee, each with its own track, cost center, amount, attachments and email.
        /// </summary>
        [HttpPost]
        public ActionResult Save(MasterRequestsModel model)
        {
            // Saving has its own authorization code, separate from the add and edit codes used
            // when the form is opened.
            if (!ERPWeb.Helper.CommonHelper.CheckAuthorization(3475))
                return View(UnAuthorized);

            // Counts attachment saves across all employees so the last one can be told apart; see
            // isCopyFile below.
            int filesCount = 0;
            //Check of using not last closing year or month
            var lastClosing = new BLL.WorkFlow.CommonRepository(ConnectionString, CurrentLanguage).GetMaxClosingYearMonth();
            // Rejects a year and period earlier than the last closing. For example, with last
            // closing year Y and period 5, period 4 of year Y or any period of an earlier year is
            // refused, while period 5 of Y passes.
            if (model.WF_MonthlyEffectsRequest.PYear < lastClosing.PYear || (model.WF_MonthlyEffectsRequest.PYear == lastClosing.PYear
                && model.WF_MonthlyEffectsRequest.Period < lastClosing.Period))
                return Json(new { success = false, msg = WFCommonRes.MsgCantSelectYearAndPeriodLessThanLastClosing });
            // An edit is refused if the stored request already has an approval or was created by
            // another user. This runs before model validation.
            if (model.MasterRequestCode != null)
            {
                MasterRequestsModel masterRequestModelCheck = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage).GetDetails(model.MasterRequestCode.GetValueOrDefault());
                if (masterRequestModelCheck.HaveAnyApproval
                   || masterRequestModelCheck.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, msg = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            // Model validation errors are returned as one message only after the closing and
            // ownership checks have passed.
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });

            // Result of another authorization check is stored on the model for the repository save
            // to use.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization(1132);
            MonthlyEffectsRequestRepository repo = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
            string errorMessage = string.Empty;

            // isNew is captured once, before the loop resets or fills MasterRequestCode, so later
            // steps still know whether the post created requests.
            var isNew = model.MasterRequestCode == null;

            // Get Request Before update
            MasterRequestsModel oldEntity = null;
            // The stored state before the update is read only for edits and only when data
            // auditing is on; it stays null for new requests, which LogDataSave treats as an
            // insert.
            if (!isNew && AppSettings.AuditingDataEnabled)
                oldEntity = repo.GetByIdForLogData(model.MasterRequestCode.GetValueOrDefault());

            List<int> empcodelist = new List<int>();
            bool saveSuccess = false;
            bool employeeSelected = false;
            bool costCenterEnabled = false;
            // Configuration switch: when true, each selected employee carries its own amount in
            // monthlyEffectEmployees instead of one shared amount and a comma list of codes.
            var monthlyEffectsEmployeesWithDiffAmount = Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WF_MonthlyEffectsEmployeesWithDiffAmount").ConfigValue);

            // Employees count as selected either through a non-empty EmployeeCodes string or, in
            // per-employee-amount mode, through a non-null monthlyEffectEmployees list. Otherwise
            // only the request's own employee is saved.
            if (!string.IsNullOrEmpty(model.EmployeeCodes) || (monthlyEffectsEmployeesWithDiffAmount && model.WF_MonthlyEffectsRequest.monthlyEffectEmployees != null))
            {
                employeeSelected = true;
                if (monthlyEffectsEmployeesWithDiffAmount)
                {
                    // Per-employee-amount mode takes the codes from the posted rows in their
                    // posted order.
                    empcodelist = model.WF_MonthlyEffectsRequest.monthlyEffectEmployees.Select(x => x.EmployeeCode).ToList();
                }
                else
                {
                    // Comma list mode. For example, "12,40" becomes [12, 40]; a non-numeric entry
                    // makes int.Parse throw before any save happens.
                    empcodelist = model.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                }
                // Only when the form left the cost center empty is each selected employee's own
                // cost center fetched inside the loop. The flag stays on for every pass even after
                // the first pass fills model.CostCenter.
                if (string.IsNullOrEmpty(model.CostCenter))
                    costCenterEnabled = true;
            }
            else
                empcodelist.Add(model.EmployeeCode.GetValueOrDefault());



            // Collects, per employee, the mailing list, user ids and request id that the save
            // returns. The email loop and the notification loop later look them up by employee
            // code.
            List<EmployeeSendEmailModel> lstMailToEmployeeCode = new List<EmployeeSendEmailModel>();
            // Everything up to scope.Complete shares one ambient transaction. A return or
            // exception before Complete disposes the scope uncompleted, which rolls back all saves
            // in it.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    // The same model instance is reused for every employee; its employee, track,
                    // cost center and amount are overwritten on each pass.
                    foreach (int employeeCode in empcodelist)
                    {
                        var lstMailAddresses = new List<EmployeeModel>();
                        List<int> userIds = new List<int>();

                        if (employeeSelected)
                        {
                            // For new requests the code is cleared on every pass, so a code filled
                            // in by the previous employee's save cannot turn this employee's save
                            // into an edit.
                            if (isNew)
                                model.MasterRequestCode = null;
                            //set the employee for request
                            model.EmployeeCode = employeeCode;

                            // get the track
                            EmployeeTrackModel employeeTrackModel = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(employeeCode, RequestTypeInt);
                            // Each employee's own track for this request type replaces the one
                            // posted from the form.
                            model.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                            model.TrackName = employeeTrackModel.TrackName;
                            //set CostCenter
                            if (costCenterEnabled)
                            {
                                var cc = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeCostCenter(employeeCode);
                                model.CostCenter = cc;
                            }
                            // An employee without a track (TrackId missing becomes 0) stops the
                            // whole save. The message names that employee, and earlier employees'
                            // saves are rolled back with the scope.
                            if (model.TrackCode == 0)
                            {
                                return Json(new { success = false, msg = string.Format(WFCommonRes.MsgEmployeeDontHavetrack, employeeCode) });
                            }
                            if (monthlyEffectsEmployeesWithDiffAmount)
                            {
                                // Picks this employee's amount from the posted rows. If a code
                                // appears twice, the first matching row's amount is used.
                                model.WF_MonthlyEffectsRequest.Amount = model.WF_MonthlyEffectsRequest.monthlyEffectEmployees.FirstOrDefault(x => x.EmployeeCode == employeeCode).Amount;
                            }
                        }
                        // Saves one request and fills errorMessage, lstMailAddresses and userIds
                        // through ref. The code the model holds afterwards is what is recorded as
                        // this employee's request id.
                        saveSuccess = SaveMonthlyEffectsRequest(model, ref errorMessage, ref lstMailAddresses, ref userIds);
                        if (!saveSuccess)
                        {
                            // A failed save returns the repository's message with the employee
                            // code appended, without completing the scope.
                            return Json(new { success = saveSuccess, msg = errorMessage + "(" + WFCommonRes.EmployeeCodeLabel + ":" + employeeCode + ")" });
                        }

                        // Add Employee Model for sending email
                        var employeeSendEmailModel = new EmployeeSendEmailModel();
                        // Snapshot of this employee's save result. It is needed because the shared
                        // model is overwritten on the next pass.
                        employeeSendEmailModel.EmployeeCode = model.EmployeeCode.GetValueOrDefault();
                        employeeSendEmailModel.ToMailingList = lstMailAddresses;
                        employeeSendEmailModel.RequestId = model.MasterRequestCode.GetValueOrDefault();
                        employeeSendEmailModel.UserIdz = userIds;

                        lstMailToEmployeeCode.Add(employeeSendEmailModel);

                        //Log Data for each Employee
                        if (AppSettings.AuditingDataEnabled)
                        {
                            // With auditing on, each employee's saved state is logged against the
                            // same oldEntity, which is null for new requests.
                            var newEntity = repo.GetByIdForLogData(model.MasterRequestCode.GetValueOrDefault());
                            LogDataSave(newEntity, oldEntity);
                        }

                    }
                    // After a loop that returned on any failure, saveSuccess here means the last
                    // save succeeded, so attachments and emails are handled only when every save
                    // went through.
                    if (saveSuccess)
                    {
                        RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                        // The request type record decides whether email notifications are sent at
                        // all. RequestTypeCode is expected to have been set on the model during
                        // the save.
                        RequestTypeModel requestTypeModel = requestTypeRepository.GetById(model.RequestTypeCode.Value);

                        EmployeeTrackRepository emptrack = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);

                        // Send email to every employee
                        foreach (int employeeCode in empcodelist)
                        {
                            // Restores this employee's request id and mailing list onto the shared
                            // model, because attachment paths and email templates read them from
                            // the model.
                            var sendEmailModel = lstMailToEmployeeCode.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                            List<EmployeeModel> lstMailAddresses = sendEmailModel.ToMailingList;
                            model.MasterRequestCode = (int)sendEmailModel.RequestId; //temp to use one function enhanced later
                            model.EmployeeCode = employeeCode;
                            //temp to be continued needed in save attachment
                            EmployeeTrackModel employeeTrackModel = emptrack.GetEmployeeTrack(employeeCode, RequestTypeInt);
                            // The track code is read again so the email for this employee carries
                            // its own track.
                            model.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                            #region SaveAttachment
                            // The same posted attachments are saved again under every employee's
                            // request.
                            if (model.WF_MasterRequestsFiles != null && model.WF_MasterRequestsFiles.Any())
                            {
                                foreach (MasterRequestsFileModel attachmentModel in model.WF_MasterRequestsFiles)
                                {
                                    filesCount += 1;
                                    // isCopyFile is true for every save except the very last. For
                                    // example, 2 files and 3 employees give 6 saves: saves 1 to 5
                                    // pass true and save 6 passes false.
                                    bool isCopyFile = filesCount != model.WF_MasterRequestsFiles.Count * empcodelist.Count;
                                    attachmentModel.MasterRequestCode = (int)sendEmailModel.RequestId;
                                    if (!SaveAttachment(attachmentModel, isCopyFile))
                                        return Json(new { success = false, msg = ValidationMessageRes.FileNotSaved });
                                }
                            }
                            #endregion SaveAttachment

                            // Unlike Cancel, the send email is gated by the request type's
                            // SendEmailNotification flag.
                            if (requestTypeModel.SendEmailNotification)
                            {
                                // Builds the send template from this employee's details and this
                                // employee's mailing list, then hands it to the asynchronous mail
                                // sender.
                                EmailTemplateModel templateModel = GetEmailTemplateForRequest(model, EmailTemplateCodes.MonthlyEffectsSend, lstMailAddresses);

                                SendMailWithEmbeddedImagesAsync((RequestType)RequestTypeInt, model.TrackCode,
                                lstMailAddresses, null, null,
                                templateModel.Subject, templateModel.Body, model.MasterRequestCode.GetValueOrDefault());
                            }                          
                        }
                        // The transaction is committed only after every save, attachment and
                        // queued email succeeded. The message then switches to the
                        // success-with-email text.
                        scope.Complete();
                        errorMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the scope is logged with all inner messages and reported as
                    // a general error. The uncompleted scope rolls back.
                    LogInterface.WriteLog(ex.GetAllMessages(), LogInterface.LogCategory.Exception);
                    return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
                }
            }
            // Push notifications and the hub update happen only for newly created requests and
            // only after the transaction has been committed.
            if (saveSuccess && isNew)
            {
                // Push notifications are sent only when the request type record marks it as
                // mobile-enabled.
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt).IsMobile)
                {
                    // Send notification to every employee
                    foreach (int employeeCode in empcodelist)
                    {
                        // The same per-employee lookup as in the email loop; its request id and
                        // user ids drive the notification.
                        var sendEmailModel = lstMailToEmployeeCode.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                        List<EmployeeModel> lstMailAddresses = sendEmailModel.ToMailingList;
                        // The model is replaced by a minimal one for each employee. TrackCode is
                        // copied from the model being replaced, so it carries the value that was
                        // set last before this loop.
                        model = new MasterRequestsModel
                        {
                            MasterRequestCode = (int)sendEmailModel.RequestId,
                            EmployeeCode = employeeCode,
                            TrackCode = model.TrackCode
                        };
                        // Send Notification For First approval
                        int signatureId = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage)
                            .GetSignatureIdForNotificationFirstSign(model.MasterRequestCode.GetValueOrDefault());
                        // Notification payload for the first approval step of this request, using
                        // template code 101, the request's signature link and the signature id for
                        // its first signature.
                        var firebaseNotificationCommenModel = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = sendEmailModel.UserIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = model.TrackCode,
                            MailingList = sendEmailModel.ToMailingList,
                            NotificationTemplateCode = 101,
                            SignatureLink = GetSignatureLink(RequestTypeInt, model.MasterRequestCode.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = model.MasterRequestCode.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };
                       
                        // Returns at once; template building and sending happen on a background
                        // thread.
                        SendFirebaseNotification(model, firebaseNotificationCommenModel);
                    }
                }
                // Tells the workflow hub that requests of this type changed. Edits do not trigger
                // it.
                StartWorkFlowHub(RequestTypeEnum);
            }
            // Reaches here on success, or when no save ran. errorMessage then holds the success
            // text or whatever the repository left in it.
            return Json(new { success = saveSuccess, msg = errorMessage });
        }

        //Log Save Data
        private void LogDataSave(MasterRequestsModel newEntity, MasterRequestsModel oldEntity)
        {
            // Request, user code and connection strings are read on the request thread into
            // locals; the background thread below works only from these captured values.
            var request = HttpContext.Request;
            var sessionUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var localRepository = new MonthlyEffectsRequestRepository(connectionString, CurrentLanguage);
            // Logging runs on a fire-and-forget background thread, so it does not delay the
            // response and is not part of the save transaction.
            new Thread(delegate (object t)
            {
                var lstLogTransaction = new List<global::Models.Base.LoggingModel>();
                // A null oldEntity, as for every new request, is logged as an Insert with only the
                // new state.
                if (oldEntity == null)
                {
                    lstLogTransaction.Add(new global::Models.Base.LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = string.Format("Inserting Monthly Effects request for Employee {0}", newEntity.EmployeeCode),
                        RemarksAr = string.Format("إضافة طلب موثرات شهرية {0}", newEntity.EmployeeCode),
                        AuditType = AuditTypes.Insert
                    });
                }
                //if old value
                else
                {
                    // An edit is logged as an Update that pairs the stored state before the save
                    // with the state after it.
                    string remarks = string.Format("Updating MonthlyEffects request for Employee {0}", newEntity.EmployeeCode);
                    string remarksAr = string.Format("تعديل طلب موثرات شهرية {0}", newEntity.EmployeeCode);
                    lstLogTransaction.Add(new global::Models.Base.LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }
                // All entries go to the logging store under this request's system menu in one
                // call.
                LogAsync(request, sessionUserCode, SystemMenus.MonthlyEffectsRequest, lstLogTransaction,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        //Save MonthlyEffects Request
        private bool SaveMonthlyEffectsRequest(MasterRequestsModel model, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            // Any exception is turned into a false result with the general error message, so the
            // caller's loop returns instead of throwing inside the scope.
            try
            {
                // A new repository is created for each employee and disposed at the end of the
                // save.
                using (var repository = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage))
                {
                    //assign Request Type
                    model.RequestTypeCode = RequestTypeInt;
                    // The detail record takes the master code before saving. For a new request
                    // this is 0, because the code has no value yet.
                    model.WF_MonthlyEffectsRequest.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
                    // Edit when the model already has a master code, Add otherwise. Both fill the
                    // mailing list and user ids through ref.
                    if (model.MasterRequestCode.HasValue)
                        //call edit function in MonthlyEffectsRequestReposotry.cs
                        repository.Edit(model, ref errorMessage, ref lstMailAddresses, ref userIdz);
                    else
                    {
                        //call add function in MonthlyEffectsRequestReposotry.cs
                        repository.Add(model, ref errorMessage, ref lstMailAddresses, ref userIdz);
                    }
                    // When this configuration switch is true, OperationResult is replaced by the
                    // result of SaveChangeMonthlyEffectsRequest, so that call alone decides
                    // success.
                    if (Convert.ToBoolean(ERPWeb.Helper.CommonHelper.GetConfigParameter("WF_SaveChangeMonthlyEffectsRequest").ConfigValue))
                    {
                        repository.OperationResult = repository.SaveChangeMonthlyEffectsRequest(model);
                    }
                    // Success means a positive operation result from the repository; zero or a
                    // negative value is a failure.
                    if (repository.OperationResult > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged, while the caller only sees the general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save MonthlyEffects Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        //Get Email Template
        private EmailTemplateModel GetEmailTemplateForRequest(MasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            // Builds the email from the stored template, filled with the request's employee and
            // the signing user.
            string signatureLink = GetSignatureLink(RequestTypeInt, model.MasterRequestCode.GetValueOrDefault());

            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode.GetValueOrDefault());
            var currentEmployee = empRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());
            BLL.Common.EmailTemplateRepository emailTemplateRepository = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // The template is chosen by template code and the employee's level code. A missing
            // level code is looked up as 0.
            EmailTemplateModel templateModel = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);

            // The same field set is used for the mobile notification body in
            // GetNotificationFieldForRequest.
            MonthlyEffectsRequestFields templateFields = GetTemplateFields(signatureLink, lstMailAddresses, employee , currentEmployee);
            // The template body is a Razor text rendered against templateFields.
            templateModel.Body = templateModel.Body.RazorParse(templateFields);
            // Optionally appends the employee's Arabic or English name to the subject, separated
            // by a space. Any other append code leaves the appended text empty, so only the space
            // is added.
            if (templateModel.SubjectAppendCode.HasValue)
            {
                string appendFieldText = string.Empty;
                switch ((SubjectAppendItems)templateModel.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.ArabicName:
                        appendFieldText = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EnglishName:
                        appendFieldText = employee.English_Name;
                        break;
                }
                templateModel.Subject = templateModel.Subject + " " + appendFieldText;
            }
            return templateModel;
        }

        //Get Email Fields
        private MonthlyEffectsRequestFields GetTemplateFields(string signatureLink, List<EmployeeModel> lstMailAddresses , EmployeeModel employee, EmployeeModel currentEmployee)
        {
            string nameSingleAr, nameSingleEn;
            // Receiver name for the greeting: more than one recipient gives a generic "all" text
            // in both languages, exactly one gives that recipient's names, and none gives empty
            // strings.
            if (lstMailAddresses.Count > 1)
            {
                nameSingleAr = "جميعاً";
                nameSingleEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                nameSingleAr = lstMailAddresses[0].Arabic_Name;
                nameSingleEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                nameSingleAr = string.Empty;
                nameSingleEn = string.Empty;
            }
            // The signatory is the current user's employee record when one is found, otherwise the
            // user account's own names.
            MonthlyEffectsRequestFields templateFields = new MonthlyEffectsRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                SignatoryName = (currentEmployee != null ? currentEmployee.English_Name : CurrentUser.Name),
                SignatoryNameAr = (currentEmployee != null ? currentEmployee.Arabic_Name : CurrentUser.Arabic_Name),
                ReceiverUserNameAr = nameSingleAr,
                ReceiverUserNameEn = nameSingleEn,
                SignatureLink = signatureLink
            };
            return templateFields;
        }
        #endregion

        #region Delete Transaction

        //Delete Request
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Delete uses its own authorization code and returns the UnAuthorized view when it
            // fails.
            if (!CheckAuthorization(3476))
            {
                return View(UnAuthorized);
            }
            bool success;
            string message;
            try
            {
                MonthlyEffectsRequestRepository repo = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
                // The same three locks as the edit form (any approval, status not Pending, another
                // creator) block deletion.
                MasterRequestsModel masterRequestModel = repo.GetDetails(id);

                if (masterRequestModel.HaveAnyApproval || masterRequestModel.MainType != (byte)RequestMainStatustype.Pending
                    || masterRequestModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, msg = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                // Get Request Before update
                MasterRequestsModel oldEntity = null;
                // The state before the delete is read first so it can still be logged after the
                // row is gone.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = repo.GetByIdForLogData(id);
                //Call Delete Fn in MonthlyEffectsRequest Repository
                repo.Delete(id);
                // The repository's operation result decides success; nothing is logged unless the
                // delete succeeded and auditing is on.
                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                // oldEntity is non-null here, because both conditions match the one under which it
                // was loaded.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Monthly Effects Request Error");

            }
            // The hub is updated only after a successful delete; errors return the general error
            // message.
            if (success)
                StartWorkFlowHub(RequestTypeEnum);
            return Json(new { success, msg = message });
        }

        //Log Delete
        private void LogDataDelete(MasterRequestsModel oldEntity)
        {
            // Captures request and connection values on the request thread for use by the
            // background logging thread.
            var request = HttpContext.Request;
            var sessionUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            // Delete logging runs on a background thread, like save logging.
            new Thread(delegate (object t)
            {
                string remarks = string.Format("Removing Monthly Effects request for Employee {0}", oldEntity.EmployeeCode);
                string remarksAr = string.Format("حذف طلب موثرات شهرية {0}", oldEntity.EmployeeCode);

                var lstLogTransaction = new List<global::Models.Base.LoggingModel>
                                        {
                                            new global::Models.Base.LoggingModel
                                            {
                                                OldEntity = oldEntity,
                                                Remarks = remarks,
                                                RemarksAr = remarksAr,
                                                AuditType = AuditTypes.Delete
                                            }
                                        };
                // When the deleted request carries a CancelRequestNumber, a second Update entry
                // records the request with that number going from Canceled true to Canceled false.
                if (oldEntity.CancelRequestNumber != null)
                {
                    lstLogTransaction.Add(new global::Models.Base.LoggingModel
                    {
                        OldEntity = new MasterRequestsModel { MasterRequestCode = oldEntity.CancelRequestNumber, Canceled = true },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new MasterRequestsModel { MasterRequestCode = oldEntity.CancelRequestNumber, Canceled = false }
                    });
                }
                // Both entries are written in one logging call under this request's menu.
                LogAsync(request, sessionUserCode, SystemMenus.MonthlyEffectsRequest, lstLogTransaction,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        #endregion

        #region Cancel Transaction

        //Cancel Request
        [HttpPost]
        public ActionResult Cancel(int id)
        {
            // Cancel uses its own authorization code.
            if (!ERPWeb.Helper.CommonHelper.CheckAuthorization(3477))
                return View(UnAuthorized);

            bool isSuccess;
            string errorMessage = string.Empty;

            // Client date and time Now
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                MonthlyEffectsRequestRepository repo = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
                // The request is loaded before cancelling, so its employee, track and code are
                // available for the email and notification afterwards.
                var model = repo.GetWithOutSigById(id);
                // Get Mailing List
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                List<int> userIdz = new List<int>();
                //Call Cancel Fn in MonthlyEffectsRequest
                isSuccess = repo.CancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), ref errorMessage, ref lstMailAddresses, ref userIdz);

                // The cancel call fills the mailing list and user ids through ref; everything
                // below runs only when it reports success.
                if (isSuccess)
                {
                    // Unlike Save, the canceled email is sent without checking the request type's
                    // SendEmailNotification flag.
                    EmailTemplateModel templateModel = GetEmailTemplateForRequest(model, EmailTemplateCodes.MonthlyEffectsCanceled, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync((RequestType)RequestTypeInt, model.TrackCode,
                        lstMailAddresses, null, null,
                        templateModel.Subject, templateModel.Body, model.MasterRequestCode.GetValueOrDefault());

                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    // The push notification uses template code 104 and is sent only when the
                    // request type is marked mobile-enabled.
                    var requestDetails = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
                    if (requestDetails.IsMobile)
                    {
                        // Send Notification For First approval
                        int signatureId = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage)
                            .GetSignatureIdForNotificationFirstSign(model.MasterRequestCode.GetValueOrDefault());
                        // Carries the user ids and mailing list returned by CancelRequest, and the
                        // first signature of the loaded request's code.
                        var firebaseNotificationCommenModel = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = model.TrackCode,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = 104,
                            SignatureLink = GetSignatureLink(RequestTypeInt, model.MasterRequestCode.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = model.MasterRequestCode.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }

                        };

                        SendFirebaseNotification(model, firebaseNotificationCommenModel);
                    }

                    // Logs the update of the cancelled id and the loaded request's state, each on
                    // a background thread.
                    if (AppSettings.AuditingDataEnabled)
                        LogDataCancel(id, model.MasterRequestCode.GetValueOrDefault());
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Cancel MonthlyEffects Request Error");
            }

            // The hub is updated only when the cancel succeeded; any exception becomes the general
            // error message.
            if (isSuccess)
                StartWorkFlowHub(RequestTypeEnum);
            return Json(new { success = isSuccess, msg = errorMessage });
        }

        //Log Cancel
        private void LogDataCancel(int masterRequestCode, int monthlyEffectsRequestIdCancelled)
        {
            var request = HttpContext.Request;
            var sessionUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new Thread(delegate (object t)
            {
                // Loads the full state of the request whose code was passed second, on the
                // background thread, and uses its employee code in the remarks.
                var oldEntityAllData = new MonthlyEffectsRequestRepository(connectionString, CurrentLanguage).GetByIdForLogData(monthlyEffectsRequestIdCancelled);

                string remarks = string.Format("Cancelling MonthlyEffects request for Employee {0}", oldEntityAllData.EmployeeCode);
                string remarksAr = string.Format("إلغاء طلب موثرات شهرية {0}", oldEntityAllData.EmployeeCode);

                var lstLogTransaction = new List<global::Models.Base.LoggingModel>();
                lstLogTransaction.Add(new global::Models.Base.LoggingModel
                {
                    // First entry: an Update of the request passed first, from Canceled false to
                    // Canceled true.
                    OldEntity = new MasterRequestsModel { MasterRequestCode = masterRequestCode, Canceled = false },
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update,
                    NewEntity = new MasterRequestsModel { MasterRequestCode = masterRequestCode, Canceled = true }
                });
                // Second entry: an Insert carrying the full state loaded above.
                lstLogTransaction.Add(new global::Models.Base.LoggingModel
                {
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert,
                    NewEntity = oldEntityAllData
                });
                LogAsync(request, sessionUserCode, SystemMenus.MonthlyEffectsRequest, lstLogTransaction,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        #endregion

        //Get Request Signatures
        public ActionResult MonthlyEffectsRequestSignatures(int id)
        {
            // Returns the signature entries of one request for the partial view. No authorization
            // check is made here.
            var requestSignatureModel = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage).GetMasterRequestsSignatures(id);
            return PartialView(requestSignatureModel);
        }

        //Show Details Page
        public ActionResult Details(int id)
        {
            // Details loads the same GetDetails model used for the edit and delete locks and
            // renders it read-only.
            MasterRequestsModel requestModel = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage).GetDetails(id);
            return PartialView(requestModel);
        }

        //Get Employee Info
        public JsonResult GetEmployeeInfo(int employeeCode)
        {
            // Returns selected employee fields as JSON. The hiring date is formatted as
            // dd/MM/yyyy, and a missing date becomes the default DateTime, 01/01/0001.
            EmployeeModel employee = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage).GetById(employeeCode);
            return Json(new { PositionName = employee.PositionName, HiringDate = employee.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"), HiringDateHijri = employee.HiringDateHijri, NationalityName = employee.NationalityName , CostCenter = employee.CostCenter }, JsonRequestBehavior.AllowGet);
        }

        //for supporting multiple employee
        public ActionResult AddMonthlyEffectsEmployees(int? id)
        {
            // The multi-employee form uses the add authorization code.
            if (!ERPWeb.Helper.CommonHelper.CheckAuthorization(3473))
            {
                return View(UnAuthorized);
            }
            var repository = new BLL.WorkFlow.MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
            MasterRequestsModel model;
            // Client date and time Now
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // Same initial state as a blank request in Save, but with no employee, track or cost
            // center set, because those are resolved per employee when saving.
            model = new MasterRequestsModel()
            {
                MainType = (byte)RequestMainStatustype.Pending,
                DepartmentApproval = (byte)DepartmentApprovalStatustype.Pending,
                CreatedBy = CurrentUser.UserCode,
                CreationDate = clientDateTime,
                CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                WF_MonthlyEffectsRequest = new MonthlyEffectsRequestModel(),
                RequestDate = clientDateTime,
                RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),

            };
            return PartialView(model);
        }

        // Save Attachment
        private bool SaveAttachment(MasterRequestsFileModel model, bool copyFile)
        {
            // Only an attachment with a file name is stored, in a folder keyed by the request type
            // padded to three digits and the request code padded to seven. For example, request
            // code 42 becomes "0000042".
            if ((!string.IsNullOrEmpty(model.FileName)))
            {

                string filePhysicalPath;
                // Resolves the attachment path for this request and returns its physical path
                // through the out parameter.
                string filePath = GetWorkFlowPathAttachment(model.FileName
                    , model.MasterRequestCode.GetValueOrDefault(), RequestTypeEnum, out filePhysicalPath);
                // copyFile comes from the caller's isCopyFile, which is false only for the final
                // attachment save of a multi-employee post.
                return SaveRequestFile(ERPWeb.Helper.CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"),
                     model.MasterRequestCode.GetValueOrDefault().ToString("0000000"), model.FileName, filePhysicalPath, filePath, copyFile);

            }
            // Reached only when FileName is null or empty, so this returns true: an attachment
            // without a name counts as saved.
            return string.IsNullOrEmpty(model.FileName);
        }

        //Get Monthly Effects Employees
        public ActionResult GetEmployeesMonthlyEffects([DataSourceRequest]DataSourceRequest request, List<int> employeeCodes)
        {
            var repository = new BLL.WorkFlow.MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
            // Loads the rows for the given employee codes and lets Kendo apply the grid's paging,
            // sorting and filtering in memory.
            List<MonthlyEffectEmployeesModel> empDatasource = repository.GetEmployeesByCodes(employeeCodes);
            return Json(empDatasource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        //Send Firebase Notifcation
        private void SendFirebaseNotification(MasterRequestsModel masterRequests, FirebaseNotificationCommenModel firebaseNotification)
        {
            // Connection, language and current employee are copied onto the payload before the
            // thread starts; the thread builds the template only from these values.
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            // Thread data for error logging is captured on the request thread, because the catch
            // below runs on the background thread.
            var dataThread = GetSendEmailDataThread();

            // Template building and sending run on a background thread; an exception there is
            // logged and never reaches the caller.
            new Thread(delegate (object t)
            {
                try
                {
                    //Multi Logic By Type of Request
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(masterRequests, firebaseNotification);
                    // Calls the single-argument overload with the completed payload, including the
                    // rendered template.
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception ex)
                {
                    // Errors are written with the thread-safe log call using the connection,
                    // branch and user captured before the thread started.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }

        //Get Notification field for Request
        private global::Models.Common.MobileNotificationTemplateModel GetNotificationFieldForRequest(MasterRequestsModel masterRequests, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository repository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            // Employee details for the template come from the request's employee, and the
            // signatory comes from the employee code stored on the payload.
            var employee = repository.GetEmpInfoForEmailTemplate(masterRequests.EmployeeCode.GetValueOrDefault());

            BLL.Common.MobileNotificationTemplateRepository mobileNotificationTemplateRepository
                = new BLL.Common.MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            var currentEmployee = repository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());

            // The mobile template is chosen by notification template code and request type.
            var templateModel = mobileNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            // Uses the same field builder as the email, so the receiver greeting follows the
            // payload's mailing list count.
            MonthlyEffectsRequestFields templateFields = GetTemplateFields(firebaseNotification.SignatureLink, firebaseNotification.MailingList, employee, currentEmployee);

            // Both the default and the Arabic bodies are rendered, because the mobile template
            // carries both.
            templateModel.Body = templateModel.Body.RazorParse(templateFields);
            templateModel.Arabic_Body = templateModel.Arabic_Body.RazorParse(templateFields);

            return templateModel;
        }

        //Return Date from and Date to
        public JsonResult GetFromAndToDate(int year,int period)
        {
            // The start day of a period comes from configuration and is passed with the year and
            // period to compute the period's date range.
            int fromDay = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            DateTime toDate;
            // The start date is returned, and the end date comes back through the out parameter.
            DateTime fromDate = CommonFunctions.GetFromToDateByYearAndPeriod(year, period, fromDay, out toDate);
            return Json(new { dateFrom = fromDate, dateTo = toDate }, JsonRequestBehavior.AllowGet);
        }

        //Return MonthlyEffectsRequest Currency
        public JsonResult GetMonthlyEffectsRequestCurrency(int? monthlyEffectTypeCode)
        {
            // Returns the currency for a monthly effect type. A null type code is passed to the
            // repository as it is.
            CurrencyModel currency = new BLL.WorkFlow.MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage).GetMonthlyEffectsRequestCurrency(monthlyEffectTypeCode);
            return Json(new { MonthlyEffectsRequestCurrency = currency}, JsonRequestBehavior.AllowGet);
        }

    }
}
