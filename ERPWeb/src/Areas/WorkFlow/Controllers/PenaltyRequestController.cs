/*
 * Serves the penalty-request screens of the workflow area: listing, creating, editing, cancelling
 * and deleting requests, plus viewing signatures, details and a report. Saving runs in one
 * TransactionScope that writes the request row, its attachments and one signature row per approver
 * on the chosen track, and completes only when every step succeeds. After commit, email goes to
 * the signers gathered while the signatures were built, a Firebase push is sent for mobile-enabled
 * request types, and the workflow hub is called. Audit entries and pushes run on background
 * threads that use values captured on the request thread before they start. Save and Cancel share
 * the signature builder, and Cancel always runs it as an add.
 */
#region Using Directives

using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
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
using DateUtilities = ERPWeb.Helper.DateUtilities;

#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller bound to a single request type through the two constants below. Each action
    /// checks a WorkFlowPrivileges value, cast to int, through the inherited CheckAuthorization
    /// before it does any work.
    /// </summary>
    public class PenaltyRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Ties every repository lookup, attachment tag, email template and notification in this
        /// controller to the penalty request type. RequestTypeInt holds the same value as an int
        /// for repository calls that take a number.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.PenaltyRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        #region Actions

        /// <summary>
        /// Landing page of the request list. It requires the ServiceList privilege and hands the
        /// view this request type's print setting through ViewBag.RequestTypeRepoPrint.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ServiceList))
                return View(UnAuthorized);

            var requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RequestTypeRepoPrint = requestTypeRepository.GetRequestTypeRepoPrint(RequestTypeInt);
            return View();
        }

        /// <summary>
        /// Data source for the Kendo grid. The search model's user id is overwritten with the
        /// logged-in user's code before the query runs, so any value the client posts is ignored.
        /// Kendo's paging and sort settings become the repository's paging request, and the current
        /// page plus the total count go back as JSON, with GET allowed.
        /// </summary>
        public ActionResult PenaltyRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            PagingResult<PenaltyRequestModel> data = repository.GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));
            var dataSourceResult = new DataSourceResult { Data = data.Items, Total = data.Count };
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the request form. A missing id means add and needs the Add privilege, and a
        /// present id means edit and needs Edit. An existing request is loaded and stamped with the
        /// current user as modifier. A new request gets defaults and a track chosen from the user's
        /// privileges.
        /// </summary>
        public ActionResult Save(int? id)
        {
            //Check Authorization
            WorkFlowPrivileges userPrivilege = !(id.HasValue) ? WorkFlowPrivileges.Add : WorkFlowPrivileges.Edit;
            if (!CheckAuthorization((int)userPrivilege))
                return View(UnAuthorized);

            PenaltyRequestModel model;
            // Client-local time derived from UTC. It feeds both the Gregorian and the Hijri stamp
            // fields, so both describe the same moment.
            var currentDateTime = GetClientDateTime(System.DateTime.UtcNow);
            // Set to false first so the view finds a value on every path. Only the new-request
            // branch with a usable skippable main track sets it to true.
            ViewBag.SkippableMainTrack = false;
            if (id.HasValue)
            {
                var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
                model = repository.GetById(id.Value);
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = currentDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
                var modelInfo = repository.GetDetails(id.Value);
                // Editing is locked when any approver has acted, when the request is not a Normal
                // one (a cancel request, for example), or when the current user did not create it.
                // The POST Save checks the same three conditions again, so this flag is not the
                // only guard.
                if (modelInfo.HaveAnyApproval || modelInfo.MainType != (byte)MainType.Normal || modelInfo.CreatedBy != CurrentUser.UserCode)
                    model.CantEdit = true;
            }
            else
            {
                // Defaults for a new request: Normal type, both approvals not given, creation and
                // penalty dates set to now, and the employee set to the current user's employee
                // code. A user without an employee record gets 0 as the employee code.
                model = new PenaltyRequestModel
                {
                    MainType = (byte)MainType.Normal,
                    DepartmentApproval = (byte)HrApproval.NotApproved,
                    HRApproval = (byte)HrApproval.NotApproved,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = currentDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime),
                    PenaltyDate = currentDateTime,
                    PenaltyDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime),
                    EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault()
                };

                // when make request for employee , retrieve track from EmployeeTrackLoad table, according to request type and employee
                TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                // Id of the skippable main track for this request type, or null when none is
                // configured.
                int? mainTrackId = trackRepository.GetSkippableMainTrack(RequestTypeInt);

                // A user with no employee record gets no track assigned here.
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    // A user holding the SkippableMainTrack privilege gets the main track directly
                    // when one exists, and the view is told so through ViewBag. Otherwise the
                    // track comes from the employee's own track assignment for this request type.
                    if (CheckAuthorization((int)WorkFlowPrivileges.SkippableMainTrack) && mainTrackId != null)
                    {
                        var track = trackRepository.GetById(mainTrackId.Value);
                        model.TrackName = track.TrackName;
                        model.TrackCode = track.TrackId.GetValueOrDefault();
                        ViewBag.SkippableMainTrack = true;

                    }
                    else
                    {
                        // TrackId is nullable here, and GetValueOrDefault turns a missing id into
                        // 0.
                        var employeeTrackModel = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false);
                        model.TrackName = employeeTrackModel.TrackName;
                        model.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                    }

                }
            }

            // Ajax callers receive only the partial view. Other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// Validates and saves a new or edited request, then sends notifications. The checks run in
        /// a fixed order: privilege, edit lock, model state, date window, then overlap. Each
        /// failure returns JSON with isSuccess false and a message before anything is written.
        /// </summary>
        [HttpPost]
        public ActionResult Save(PenaltyRequestModel model)
        {
            //Check Authorization
            if (!CheckAuthorization((int)WorkFlowPrivileges.Save))
                return View(UnAuthorized);

            // Loaded up front because its SendEmailNotification and IsMobile flags decide which
            // notifications go out after the commit.
            RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestTypeModel = requestTypeRepository.GetById(RequestTypeInt);

            // SaveRequestSignatures fills this list through ref with the ids of the users who must
            // act first. It is used only for the Firebase push.
            List<int> userIdz = new List<int>();
            // For an edit, the stored request is checked again with the same lock rules as the GET
            // form. This matters because the posted model could target a request that has since
            // been approved or that belongs to someone else.
            if (model.PenaltyRequestCode != null)
            {
                var repo = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
                var modelInfo = repo.GetDetails(model.PenaltyRequestCode.Value);
                if (modelInfo.HaveAnyApproval || modelInfo.MainType != (byte)MainType.Normal || modelInfo.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { isSuccess = false, errorMessage = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            if (model.RequestsFiles != null && model.RequestsFiles.Count > 0)
            {
                // Each attachment is tagged with this request type before saving, so its rows are
                // tied to penalty requests.
                model.RequestsFiles.ForEach(p => p.RequestTypeCode = RequestTypeInt);
            }

            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, errorMessage = GetModelError() });

            //Check Date validation
            if (!CheckAuthorization((int)WorkFlowPrivileges.CanSpecifyAnyDate))
            {
                // Users without CanSpecifyAnyDate may only use a penalty date that the request
                // type accepts relative to today. Only the date parts are compared, and "today" is
                // the server's local DateTime.Now, not the client time used for the stamps.
                if (!requestTypeRepository.RequestDateIsValid(model.PenaltyDate.Date, DateTime.Now.Date, RequestTypeInt))
                {
                    var message = WFCommonRes.MsgRequestDateNotValid;
                    return Json(new { isSuccess = false, errorMessage = message });
                }
            }

            var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            // A result of -1 from the repository is reported as an overlapping request for the
            // employee. Any other result lets the save continue.
            if (repository.ValidatePenaltyRequest(model) == -1)
            {
                var message = PenaltyRequestRes.MsgEmployeeHaveOverlappedRequests;
                return Json(new { isSuccess = false, errorMessage = message });
            }

            var errorMessage = string.Empty;
            var lstMailAddresses = new List<EmployeeModel>();
            // Decided before the save because SavePenaltyRequest writes the new id into
            // PenaltyRequestCode on add, and the flag must still say "add" after that point.
            var isAdd = !model.PenaltyRequestCode.HasValue;
            PenaltyRequestModel oldEntity = null;
            if (!isAdd)
            {
                // The pre-edit snapshot for the audit log is read before the transaction changes
                // the row. For adds it stays null, which LogDataSave treats as an insert.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetByIdForLogData(model.PenaltyRequestCode.Value);
                }

            }
            bool isSuccessOperation;
            // The request row and the signatures are meant to commit together. Leaving the using
            // block without ts.Complete() rolls back the work enlisted in the scope, and that
            // includes the early return when the attachments fail to save.
            using (var ts = new TransactionScope(TransactionScopeOption.Required))
            {
                //Save Penalty Request 
                isSuccessOperation = SavePenaltyRequest(model, ref errorMessage);
                if (isSuccessOperation)
                {
                    // Attachments are saved only after the row exists, because they are keyed by
                    // the PenaltyRequestCode that the save just assigned.
                    if (!SaveListAttachment(model))
                        return Json(new { isSuccess = false, errorMessage = Models.Base.Resources.ValidationMessageRes.FileNotSaved });

                    //Save Signatures
                    isSuccessOperation = SaveRequestSignatures(model, isAdd, ref errorMessage, ref lstMailAddresses, ref userIdz);
                }
                if (isSuccessOperation)
                {
                    ts.Complete();
                }
            }

            // Notifications, the success message and auditing happen only after the scope has been
            // disposed, so they run against committed data.
            if (isSuccessOperation)
            {
                // The recipients are the people gathered while the signatures were built. For an
                // ordered track that is the first-step signer; for an unordered track it is every
                // resolved signer. In both cases a delegator replaces the approver where one is
                // set.
                if (requestTypeModel.SendEmailNotification)
                {
                    //Prepare mail elements
                    var templateModel = GetEmailTemplateForRequest(model, EmailTemplateCodes.PenaltyRequest, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.PenaltyRequest, model.TrackCode, lstMailAddresses, null, null,
                        templateModel.Subject, templateModel.Body, model.PenaltyRequestCode.GetValueOrDefault());
                }
                // This success text is returned whether or not email was enabled for the request
                // type.
                errorMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;

                if (AppSettings.AuditingDataEnabled)
                {
                    // Runs after the commit so the background reader sees the saved row. A null
                    // oldEntity marks the entry as an insert.
                    LogDataSave(model.PenaltyRequestCode.GetValueOrDefault(), oldEntity);
                }
            }

            // The push notification and the hub call happen only for newly added requests.
            if (isSuccessOperation && isAdd)
            {
                if (requestTypeModel.IsMobile)
                {

                    // Signature id of the first signer. It goes into the push payload together
                    // with StepNumber 1.
                    var signatureId = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage).GetSignatureIdForNotificationFirstSign(model.PenaltyRequestCode.GetValueOrDefault());
                    var firebaseNotification = new FirebaseNotificationCommenModel
                    {
                        UserIdz = userIdz,
                        RequestType = RequestTypeInt,
                        TrackCode = model.TrackCode,
                        MailingList = lstMailAddresses,
                        NotificationTemplateCode = (short)NotificationTemplateCodes.SendRequestToEmployee,
                        SignatureLink = GetSignatureLink(RequestTypeInt, model.PenaltyRequestCode.GetValueOrDefault()),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel
                        {
                            RequestId = model.PenaltyRequestCode.GetValueOrDefault(),
                            SignatureId = signatureId,
                            RequestType = RequestTypeInt,
                            StepNumber = 1
                        }
                    };

                    // Sent on a background thread. Failures there are logged and do not change the
                    // JSON result.
                    SendFirebaseNotification(model, firebaseNotification);
                }
                StartWorkFlowHub(RequestTypeEnum);
            }
            // On success errorMessage carries the success text; otherwise it carries the failure
            // reason.
            return Json(new { isSuccess = isSuccessOperation, errorMessage = errorMessage });
        }

        #region Logging

        /// <summary>
        /// Writes the insert or update audit entry on a background thread. The request, user code
        /// and both connection strings are copied into locals on the request thread before the
        /// worker starts. The saved row is read again from the database inside the thread, so the
        /// new state is whatever was committed.
        /// </summary>
        private void LogDataSave(int penaltyRequestId, PenaltyRequestModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            // IsBackground lets the process exit without waiting for the audit write to finish.
            Thread executeLogDataLoad = new Thread(new ParameterizedThreadStart(x =>
            {
                var repository = new PenaltyRequestRepository(connectionString, CurrentLanguage);
                PenaltyRequestModel penaltyModel = repository.GetByIdForLogData(penaltyRequestId);
                List<LoggingModel> modelList = new List<LoggingModel>();
                // A null old entity means the save was an add. That choice sets the Insert audit
                // type and picks the insert wording for both the English and the Arabic remark.
                LoggingModel savePenaltyLogging = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = penaltyModel,
                    Remarks = oldEntity == null ? "Inserting Penalty request for Employee " + penaltyModel.EmployeeCode :
                    "Updating Penalty request for Employee " + penaltyModel.EmployeeCode,
                    RemarksAr = oldEntity == null ? "إضافة طلب جزاء للموظف " + penaltyModel.EmployeeCode :
                    "تعديل طلب جزاء للموظف " + penaltyModel.EmployeeCode,
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                modelList.Add(savePenaltyLogging);
                LogAsync(httpRequest, userCode, SystemMenus.PenaltyRequest, modelList, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            executeLogDataLoad.Start();
        }
        #endregion

        /// <summary>
        /// Adds or edits the row depending on whether PenaltyRequestCode is set. On add, the new id
        /// is written back into the model, and the attachment, signature, email and notification
        /// steps all rely on it. An OperationResult of zero or below counts as failure. Exceptions
        /// are logged and turned into the general error, so the caller only ever sees false plus
        /// errorMessage.
        /// </summary>
        private bool SavePenaltyRequest(PenaltyRequestModel model, ref string errorMessage)
        {
            try
            {
                using (var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage))
                {
                    if (model.PenaltyRequestCode.HasValue)
                        repository.Edit(model);
                    else
                        model.PenaltyRequestCode = repository.Add(model);

                    if (repository.OperationResult <= 0)
                    {
                        errorMessage = Models.Base.Resources.ValidationMessageRes.SaveFailed; //Operation Failed
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Penalty Request Error");
                errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Looks up a user name for the inactive-user error messages built during signature
        /// creation.
        /// </summary>
        private string GetUserName(int userId)
        {
            SecurityUserRepository securityUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            return securityUserRepo.GetById(userId).UserName;
        }

        /// <summary>
        /// Turns the request's track into one signature row per approver and collects who must be
        /// notified. Each step's approver is resolved for the request's employee by user type and
        /// user id. On a Skippable step, an unresolved approver is dropped and skipedIds is
        /// increased; on a non-skippable step the whole save fails with a message naming the user
        /// type. Rows are built only for adds, or for edits when the config flag allows it.
        /// </summary>
        private bool SaveRequestSignatures(PenaltyRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses,
            ref List<int> userIdz)
        {
            try
            {
                // When this config value reads true, an edit also builds and adds signature rows,
                // the same as an add. When it reads false, edits still validate the approvers and
                // gather mail recipients but write no signatures. A value that cannot convert to a
                // boolean throws, lands in the catch, and fails the save with the general error.
                Boolean enableDelete = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);
                var trackModel = new TrackRepository(ConnectionString, CurrentLanguage).GetById(model.TrackCode);
                EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employeeDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                // Number of steps skipped so far. Each later row subtracts it from its step
                // number, so the stored steps close the gaps left by skipped ones.
                var skipedIds = 0;
                var lstSignatures = new List<PenaltyRequestSignatureModel>();

                // On an ordered track only the lowest step gets OwnTurn and a delegation check.
                // Rows for later steps are stored with a Pending turn.
                if (trackModel.IsOrdered)
                {
                    #region Ordered Track Signatures

                    // The lowest step number acts first. First() throws on a track with no
                    // details, and the catch turns that into the general error.
                    TrackDetailModel trackDetail = trackModel.WF_TrackDetail.OrderBy(p => p.StepNumber).First();

                    // get the employee info
                    var requestEmployeeModel = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId);

                    // The first step of an ordered track cannot be skipped: a missing approver
                    // fails the save whatever its Skippable flag says.
                    if (requestEmployeeModel == null || requestEmployeeModel.UserId == 0)
                    {
                        errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    //get the employee's delegator if i'm set in the delegation screen
                    var delegator = employeeDelegationRepo.GetDelegatorId(model.CreationDate, requestEmployeeModel.EmployeeCode, RequestType.PenaltyRequest, model.EmployeeCode);

                    // A delegator record with no user id is treated as a missing approver. An
                    // inactive delegator fails the save with a message naming that user.
                    if (delegator != null && delegator.UserId == 0)
                    {
                        errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    if (delegator != null && delegator.Active == (byte)UserActive.NonActive)
                    {
                        errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegator.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // The original approver must also be active, even when a delegator will sign
                    // in their place.
                    if (requestEmployeeModel.Active == (byte)UserActive.NonActive)
                    {
                        errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.MsgUserNotActive, GetUserName(requestEmployeeModel.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // Email goes to whoever will actually sign, which is the delegator when one
                    // exists.
                    lstMailAddresses.Add(delegator ?? requestEmployeeModel);

                    if (isAdd || enableDelete)
                    {
                        lstSignatures.Add(
                            new PenaltyRequestSignatureModel
                            {
                                UserCode = delegator == null ? requestEmployeeModel.UserId : delegator.UserId,
                                StepNumber = trackDetail.StepNumber,
                                Turn = (int)TurnOptions.OwnTurn,
                                Approved = (byte)ApprovalStatus.Pending,
                                PenaltyRequestCode = model.PenaltyRequestCode.GetValueOrDefault(),
                                UserTypeCode = trackDetail.UserTypeId
                            });

                        // Later steps get no delegator lookup and are visited in the order the
                        // track detail list holds them.
                        foreach (TrackDetailModel detail in trackModel.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            EmployeeModel otherUser = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, detail.UserTypeId, detail.UserId);

                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (detail.Skippable == true)
                                {
                                    skipedIds++;
                                    continue;
                                }
                                errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                                return false;
                            }

                            // An inactive approver on a skippable step is skipped the same way as
                            // a missing one.
                            if (otherUser != null && otherUser.Active == (byte)UserActive.NonActive)
                            {
                                if (detail.Skippable == true)
                                {
                                    skipedIds++;
                                    continue;
                                }
                                errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), detail.UserTypeName);
                                return false;
                            }

                            // With IgnoreDuplicateUser set, a user who already holds a signature
                            // on this request is not added again, and later step numbers are not
                            // shifted for that omission. Example: for steps 1 to 4 where step 2 is
                            // skippable and unresolved, step 3 is stored as 2 and step 4 as 3.
                            if (otherUser != null && (!trackModel.IgnoreDuplicateUser || !lstSignatures.Any(x => x.UserCode == otherUser.UserId)))
                            lstSignatures.Add(new PenaltyRequestSignatureModel
                            {
                                UserCode = otherUser.UserId,
                                StepNumber = detail.StepNumber - skipedIds,
                                Approved = (byte)ApprovalStatus.Pending,
                                Turn = (int)TurnOptions.Pending,
                                PenaltyRequestCode = model.PenaltyRequestCode.GetValueOrDefault(),
                                UserTypeCode = detail.UserTypeId
                            });


                        }
                    }

                    #endregion Ordered Track Signatures
                }
                else
                {
                    #region Unordered Track Signatures

                    // On an unordered track every step's approver is resolved and checked for a
                    // delegator. All rows get OwnTurn, and every resolved signer receives email.
                    foreach (TrackDetailModel detail in trackModel.WF_TrackDetail)
                    {
                        var employee = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, detail.UserTypeId, detail.UserId);

                        if (employee == null || employee.UserId == 0)
                        {
                            if (detail.Skippable == true)
                            {
                                skipedIds++;
                                continue;
                            }
                            errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }

                        //get the employee's delegator if i'm set in the delegation screen
                        var delegator = employeeDelegationRepo.GetDelegatorId(model.CreationDate, employee.EmployeeCode, RequestType.PenaltyRequest, model.EmployeeCode);

                        // Here a delegator without a user id can be skipped on a Skippable step,
                        // unlike on the first step of an ordered track.
                        if (delegator != null && delegator.UserId == 0)
                        {
                            if (detail.Skippable == true)
                            {
                                skipedIds++;
                                continue;
                            }
                            errorMessage = String.Format(Models.Base.Resources.ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }
                        lstMailAddresses.Add(delegator ?? employee);

                        if (isAdd || enableDelete)
                        {
                            lstSignatures.Add(
                                new PenaltyRequestSignatureModel
                                {
                                    UserCode = delegator==null? employee.UserId : delegator.UserId,
                                    StepNumber = detail.StepNumber - skipedIds,
                                    Approved = (byte)ApprovalStatus.Pending,
                                    Turn = (int)TurnOptions.OwnTurn,
                                    PenaltyRequestCode = model.PenaltyRequestCode.GetValueOrDefault(),
                                    UserTypeCode = detail.UserTypeId
                                });
                        }
                    }

                    #endregion Unordered Track Signatures
                }

                // Nothing is written when no rows were built, as happens on an edit with the
                // config flag off or when every unordered step was skipped. That case still counts
                // as success.
                if (lstSignatures.Any())
                {
                    var signatureRepository = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    signatureRepository.AddRange(lstSignatures);
                    // userIdz holds the users who act first: for an ordered track it is filtered
                    // to rows with StepNumber 1, and for an unordered track it is every signer.
                    // The list is de-duplicated.
                    userIdz = lstSignatures.WhereIf(trackModel.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();
                    // The result comes from the repository's OperationResult after AddRange. A
                    // value of zero or below fails the save, and the caller then leaves its
                    // transaction uncompleted.
                    return signatureRepository.OperationResult > 0;
                }

                return true;
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Request Signatures Error");
                errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError; //Operation Failed
                return false;
            }
        }


        /// <summary>
        /// Builds the email subject and body. The template is chosen by template code and the
        /// requested employee's level, with a missing level read as 0. The body is rendered against
        /// PenaltyRequestFields, and the subject may get the employee's Arabic or English name
        /// appended.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(PenaltyRequestModel model, EmailTemplateCodes emailTemplateCodes,
            List<EmployeeModel> lstMailAddresses)
        {
            string signatureLink = GetSignatureLink(RequestTypeInt, model.PenaltyRequestCode.GetValueOrDefault());
            EmployeeRepository empRpo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Get subject and Body for Email
            EmployeeModel empModel = empRpo.GetEmpInfoForEmailTemplate(model.EmployeeCode);
            // The signatory fields use the current user's name. A user with no employee code is
            // looked up as 0.
            EmployeeModel currentUserEmpModel = empRpo.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());

            EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            EmailTemplateModel templateModel = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, empModel.LevelCode.GetValueOrDefault(), null);

            PenaltyRequestFields templateFields = GetTemplateFields(signatureLink, model, lstMailAddresses, currentUserEmpModel, empModel);
            templateModel.Body = ExtentionMethods.RazorParse(templateModel.Body, templateFields);

            #region Subject Append

            // SubjectAppendCode picks which name to append. Any other code appends a single space
            // followed by an empty string.
            if (templateModel.SubjectAppendCode != null)
            {
                var subject = string.Empty;
                switch ((SubjectAppendItems)templateModel.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subject = empModel.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEn:
                        subject = empModel.English_Name;
                        break;
                }
                templateModel.Subject = templateModel.Subject + " " + subject;
            }

            #endregion

            return templateModel;
        }

        /// <summary>
        /// Deletes a request that nobody has approved and that the current user created. Requests
        /// of any main type can be deleted, because only HaveAnyApproval and the creator are
        /// checked.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            //Check Authorization
            if (!CheckAuthorization((int)WorkFlowPrivileges.Delete))
                return View(UnAuthorized);

            bool isDeleted;
            string message;
            try
            {
                var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
                var modelInfo = repository.GetDetails(id);
                if (modelInfo.HaveAnyApproval || modelInfo.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { isSuccess = false, errorMessage = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }
                PenaltyRequestModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The snapshot is taken before the delete, because afterwards the row can no
                    // longer be read for the audit entry.
                    oldEntity = repository.GetByIdForLogData(id);
                }
                repository.Delete(id);

                if (repository.OperationResult > 0)
                {
                    // Attachment files are removed only after the row delete succeeds, using the
                    // file list loaded before the delete.
                    if (modelInfo.RequestsFiles != null && modelInfo.RequestsFiles.Count > 0)
                    {
                        DeleteAttachments(modelInfo);
                    }

                    isDeleted = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isDeleted = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed; //Operation Failed

                }
                if (isDeleted && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

            }
            catch (Exception e)
            {
                isDeleted = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError; //Operation Failed
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Penalty Request Error");
            }
            // Only a successful delete calls the hub for this request type.
            if (isDeleted)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { isSuccess = isDeleted, errorMessage = message });
        }

        /// <summary>
        /// The attachment location is built from the workflow module, the attachment type padded to
        /// three digits, and the request id padded to seven. For example, request 42 becomes
        /// 0000042.
        /// </summary>
        private void DeleteAttachments(PenaltyRequestModel model)
        {
            DeleteRequestFile(CommonHelper.WorkFlowModuel, ((int)AttachmentType.PenaltyRequest).ToString("000"), model.PenaltyRequestCode.GetValueOrDefault().ToString("0000000"));
        }

        #region Logging

        /// <summary>
        /// Writes the delete audit on a background thread from the snapshot taken before the
        /// delete. It is called only when auditing is on, which is the same condition under which
        /// that snapshot was loaded. When the deleted row was a cancel request, a second entry logs
        /// an update of the request it cancelled, with Closed going from true to false.
        /// </summary>
        private void LogDataDelete(PenaltyRequestModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread executeLogDataLoad = new Thread(new ParameterizedThreadStart(x =>
            {
                string remarks = "Removing Penalty request for Employee " + oldEntity.EmployeeCode;
                string remarksAr = "حذف طلب جزاء للموظف " + oldEntity.EmployeeCode;
                List<LoggingModel> modelList = new List<LoggingModel>();
                modelList.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                if (oldEntity.CancelRequestNumber != null)
                {
                    modelList.Add(new LoggingModel
                    {
                        OldEntity = new PenaltyRequestModel()
                        {
                            PenaltyRequestCode = oldEntity.CancelRequestNumber,
                            Closed = true
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new PenaltyRequestModel()
                        {
                            PenaltyRequestCode = oldEntity.CancelRequestNumber,
                            Closed = false
                        },
                    });
                }
                LogAsync(httpRequest, userCode, SystemMenus.PenaltyRequest, modelList, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            executeLogDataLoad.Start();
        }
        #endregion

        /// <summary>
        /// Creates a cancel request for an existing request. The stored request is copied, cleared
        /// of its id, and marked as a Cancel main type that points back to the original through
        /// CancelRequestNumber. It is then stamped with the current user and time, reset to no
        /// approvals, and saved with a new set of signatures on the same track.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(int id)
        {
            //Check Authorization
            if (!CheckAuthorization((int)WorkFlowPrivileges.Cancel))
                return View(UnAuthorized);

            bool isSuccess;
            string errorMessage = string.Empty;
            var currentDateTime = GetClientDateTime(System.DateTime.UtcNow);

            try
            {
                var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
                PenaltyRequestModel model = repository.GetById(id);
                List<int> userIdz = new List<int>();
                // Clearing the id makes the copy a new row. CancelPenaltyRequest below returns the
                // new id, which is written back into the model.
                model.PenaltyRequestCode = null;
                model.MainType = (byte)MainType.Cancel;
                model.Closed = false;
                model.CancelRequestNumber = id;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = currentDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
                model.DepartmentApproval = (byte)HrApproval.NotApproved;
                model.HRApproval = (byte)HrApproval.NotApproved;
                var lstMailAddresses = new List<EmployeeModel>();
                using (var ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    model.PenaltyRequestCode = repository.CancelPenaltyRequest(model);
                    if (repository.OperationResult > 0)
                    {
                        // isAdd is passed as true, so signatures are always built for a cancel
                        // request whatever the config flag says.
                        isSuccess = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIdz);
                    }
                    else
                    {
                        isSuccess = false;
                        errorMessage = PenaltyRequestRes.CancelPenaltyFailed;
                    }

                    if (isSuccess)
                    {
                        ts.Complete();
                    }

                }
                // Cancel always sends email; it does not check the SendEmailNotification flag that
                // Save checks.
                if (isSuccess)
                {
                    #region Sending Mail

                    //Prepare mail elements
                    var emailTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.PenaltyRequestCancel, lstMailAddresses);

                    SendMailWithEmbeddedImagesAsync(RequestType.PenaltyRequest, model.TrackCode, lstMailAddresses, null, null,
                        emailTemplate.Subject, emailTemplate.Body, model.PenaltyRequestCode.GetValueOrDefault());
                    #endregion Sending Mail

                    #region send notification

                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    // Loaded only after the commit, to read IsMobile.
                    RequestTypeRepository requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                    RequestTypeModel requestTypeModel = requestTypeRepository.GetById(RequestTypeInt);

                    if (requestTypeModel.IsMobile)
                    {
                        var masterRequestsSignatureRepository = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        var signatureId = masterRequestsSignatureRepository.GetSignatureIdForNotificationFirstSign(model.PenaltyRequestCode.GetValueOrDefault());
                        var firebaseNotification = new FirebaseNotificationCommenModel
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = model.TrackCode,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = (short)NotificationTemplateCodes.CancelRequestByEmployee,
                            SignatureLink = GetSignatureLink(RequestTypeInt, model.PenaltyRequestCode.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = model.PenaltyRequestCode.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };
                        SendFirebaseNotification(model, firebaseNotification);
                    }

                    #endregion
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Passes both the original request's id and the new cancel request's id.
                        LogDataCancel(id, model.PenaltyRequestCode.GetValueOrDefault());
                    }
                }
            }
            catch (Exception e)
            {
                isSuccess = false;
                errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError; //Operation Failed
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Cancel Penalty Request Error");

            }

            return Json(new { isSuccess = isSuccess, errorMessage = errorMessage });
        }

        #region Logging

        /// <summary>
        /// Logs two entries on a background thread. The first records the original request moving
        /// from Closed false to true. The second records the insertion of the cancel request, which
        /// is read again from the database inside the thread.
        /// </summary>
        private void LogDataCancel(int penaltyRequestId, int penaltyRequestIdCancelled)
        {
            var httpRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread executeLogDataLoad = new Thread(new ParameterizedThreadStart(x =>
            {
                var repository = new PenaltyRequestRepository(connectionString, CurrentLanguage);
                PenaltyRequestModel penaltyCanceledModel = repository.GetByIdForLogData(penaltyRequestIdCancelled);

                string remarks = "Cancelling Penalty request for Employee " + penaltyCanceledModel.EmployeeCode;
                string remarksAr = "إلغاء طلب جزاء للموظف " + penaltyCanceledModel.EmployeeCode;
                List<LoggingModel> modelList = new List<LoggingModel>();
                modelList.Add(new LoggingModel
                {
                    OldEntity = new PenaltyRequestModel()
                    {
                        PenaltyRequestCode = penaltyRequestId,
                        Closed = false
                    },
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update,
                    NewEntity = new PenaltyRequestModel()
                    {
                        PenaltyRequestCode = penaltyRequestId,
                        Closed = true
                    }
                });
                modelList.Add(new LoggingModel
                {
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert,
                    NewEntity = penaltyCanceledModel
                });
                LogAsync(httpRequest, userCode, SystemMenus.PenaltyRequest, modelList, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            executeLogDataLoad.Start();
        }
        #endregion

        /// <summary>
        /// Signature list for one request. Ajax callers receive the partial view.
        /// </summary>
        public ActionResult PenaltyRequestSignatures(int id)
        {
            var lstSignatures = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage).GetPenaltyRequestSignatures(id);
            if (Request.IsAjaxRequest())
                return PartialView(lstSignatures);
            return View(lstSignatures);
        }

        public ActionResult Details(int id)
        {
            var repository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            PenaltyRequestModel model = repository.GetDetails(id);

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// The id reaches the shared Report view only through ViewBag.PenaltyRequestId.
        /// </summary>
        public ActionResult PenaltyRequestReportDetails(long id)
        {
            ViewBag.PenaltyRequestId = id;
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }

        #region Firebase Notification

        /// <summary>
        /// Fills in the connection, language and employee code on the request thread, then renders
        /// and sends the push on a background thread. GetSendEmailDataThread runs first, so the
        /// catch block logs with values captured before the thread started. The inner call takes
        /// only the notification model and is a different overload.
        /// </summary>
        private void SendFirebaseNotification(PenaltyRequestModel penaltyRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            var dataThread = GetSendEmailDataThread();
            Thread executeLogDataLoad = new Thread(new ParameterizedThreadStart(x =>
            {
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(penaltyRequest, firebaseNotification);
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception e)
                {
                    LogInterface.WriteLogThread(e.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            }))
            { IsBackground = true };
            executeLogDataLoad.Start();
        }

        /// <summary>
        /// Runs inside the worker thread and takes the connection and language from the
        /// notification model, not from controller properties. It renders both the English and the
        /// Arabic body of the template chosen by notification template code and request type.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PenaltyRequestModel penaltyRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel empModel = employeeRepository.GetEmpInfoForEmailTemplate(penaltyRequest.EmployeeCode);
            var mobileNotificationTemplateModel = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage)
                .GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel currentUserEmpModel = employeeRepository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());
            PenaltyRequestFields templateFields = GetTemplateFields(firebaseNotification.SignatureLink, penaltyRequest, firebaseNotification.MailingList
                , currentUserEmpModel, empModel);
            mobileNotificationTemplateModel.Body = ExtentionMethods.RazorParse(mobileNotificationTemplateModel.Body, templateFields);
            mobileNotificationTemplateModel.Arabic_Body = ExtentionMethods.RazorParse(mobileNotificationTemplateModel.Arabic_Body, templateFields);

            return mobileNotificationTemplateModel;
        }
        /// <summary>
        /// Fills the fields that email and push templates bind to. With more than one receiver, a
        /// fixed collective word is used ("All" in English); with exactly one, that receiver's
        /// names are used; with none, both are empty. The signatory names are empty when
        /// currentEmployee is null, and the penalty date is formatted as yyyy-MM-dd.
        /// </summary>
        private PenaltyRequestFields GetTemplateFields(string signatureLink, PenaltyRequestModel penaltyRequest, List<EmployeeModel> lstReceiverUser,
            EmployeeModel currentEmployee, EmployeeModel employee)
        {
            string receiverUserNameAr;
            string receiverUserNameEn;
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

            return new PenaltyRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                PenaltyDate = penaltyRequest.PenaltyDate.ToString("yyyy-MM-dd"),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink
            };
        }

        #endregion Firebase Notification

        /// <summary>
        /// Cached on the client for 60 seconds, so repeat calls within that time may be answered by
        /// the browser without reaching the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPenalitiesRequest()
        {
            var repository = new PenaltiesListRepository(ConnectionString, CurrentLanguage);
            List<PenaltiesListModel> list = repository.GetPenalitiesRequest();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Any exception from saving the attachments becomes a false result. The caller then
        /// returns FileNotSaved from inside its transaction without completing it.
        /// </summary>
        private bool SaveListAttachment(PenaltyRequestModel model)
        {
            try
            {
                SaveRequestsAttachments(model.RequestsFiles, model.PenaltyRequestCode.GetValueOrDefault(),
                RequestTypeEnum, false);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
