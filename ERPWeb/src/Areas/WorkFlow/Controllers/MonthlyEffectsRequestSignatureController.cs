/*
 * Lets a workflow signer review and sign monthly effects requests. Index and the paged read action
 * build a grid of the signatures waiting for the current user, and the read action caches that
 * list in TempData between pages. The GET Save action loads one request for the signing form. The
 * POST Save action validates and saves each selected signature in its own transaction, collecting
 * one mail record per saved row. Those records then drive push notifications, background e-mails
 * and a background audit log that compares the signature rows read before the save with those read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using ERPWeb.WebModels;
using BLL.Base;
using BLL.WorkFlow;
using BLL.Personal;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI.Fluent;
using BLL.Common;
using Models.Common;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Every action works only on the monthly effects request type, through the two constants
    /// below.
    /// </summary>
    public class MonthlyEffectsRequestSignatureController : WorkFlowBaseController
    {

        /// <summary>
        /// Passed to repository and workflow calls that take the enum.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.MonthlyEffectsRequest;
        /// <summary>
        /// The same type as an int, used for type lookups, search filters, notification payloads
        /// and signature links.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.MonthlyEffectsRequest;

        #region New Mothods

        /// <summary>
        /// Opens the signing grid page and can preselect one request when the page is opened from a
        /// link that carries its id.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Stops at an unauthorized view if the user lacks this numeric permission code.
            if (!CommonHelper.CheckAuthorization(3479))
            {
                return View(UnAuthorized);
            }

            // The request type's settings tell the view whether a comment is required when
            // refusing or approving, so the client can check before posting.
            RequestTypeModel requestTypeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            return View();
        }

        /// <summary>
        /// Feeds the Kendo grid with the signatures assigned to the current user, paged and sorted
        /// by ToDataSourceResult.
        /// </summary>
        public ActionResult MonthlyEffectsRequestSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The list is reloaded when the grid asks for page 1, when isSearch is true, or when
            // the TempData entry is not a list. Peek reads the entry without marking it for
            // removal, so later pages reuse it.
            if (request.Page == 1 ? true : (isSearch ?? false) || !(TempData.Peek("MonthlyEffectsRequestSignatures") is List<MasterRequestsModel>))
            {
                // The user and request type are forced onto the search model, so the client cannot
                // list another user's signatures or another type.
                searchModel.SrchUserId = CurrentUser.UserCode;
                searchModel.SrchRequestType = RequestTypeInt;
                MonthlyEffectsRequestRepository repo = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
                TempData["MonthlyEffectsRequestSignatures"] = repo.GetRequestSignaturesByUser(searchModel);
            }
            // The list is reloaded above when the cache entry has expired or was never filled, for
            // instance when the first request arrives with a page above 1.
            var list = TempData.Peek("MonthlyEffectsRequestSignatures") as List<MasterRequestsModel>;
            // Paging, sorting and filtering run in memory on the cached list.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the signing form for one signature. Both ids arrive encrypted in the URL and must
        /// decrypt to integer text, or Convert.ToInt32 throws.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CommonHelper.CheckAuthorization(3480))
            {
                return View(UnAuthorized);
            }
            int Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int RequestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            // This model only carries the two keys back to the form; the request details travel in
            // ViewBag.
            MasterRequestsModel model = new MasterRequestsModel()
            {
                MasterRequestCode = RequestId,
                MasterRequestSignatureCode = Id
            };
            MasterRequestsModel requestModel = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage).GetDetails(RequestId);
            MasterRequestsSignatureModel curr = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage).GetSignaturesById(Id);
            // The view gets the step of this signature and whether the track is ordered.
            ViewBag.StepNumber = curr.StepNumber;
            var track = new TrackRepository(ConnectionString, CurrentLanguage).GetById(requestModel.TrackCode);
            ViewBag.TrackIsOrdered = track.IsOrdered;
            ViewBag.RequestModel = requestModel;
            EmployeeRepository _empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel EmployeeModel = _empRepo.GetEmployeeInfo(requestModel.EmployeeCode.GetValueOrDefault());
            // The employee photo is fetched asynchronously before it is attached to the employee
            // model.
            String Image = await GetEmployeeImage(EmployeeModel.EmployeeCode);
            EmployeeModel.UserImage = Image;
            ViewBag.EmployeeModel = EmployeeModel;
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            // An Ajax call gets the form as a partial view for a popup, and a normal call gets the
            // full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Saves a batch of signatures posted as JSON. Each row is validated and saved in its own
        /// transaction, so one failing row does not undo the others.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<MonthlyEffectsRequestSignatureSaveModel>))]
        public ActionResult Save(List<MonthlyEffectsRequestSignatureSaveModel> lstRequestSignatureModel, bool fromSaveIndex)
        {
            // This permission code differs from the one checked by the GET form.
            if (!CommonHelper.CheckAuthorization(3481))
            {
                return View(UnAuthorized);
            }
            // HasInnerErrors records whether any row failed, and message keeps only the last error
            // text set by any row.
            bool HasInnerErrors = false;
            string message = string.Empty;
            // One client-local timestamp is taken for the whole batch, so every row saved by this
            // call gets the same signature date and time.
            DateTime signDate = this.GetClientDateTime(DateTime.UtcNow);
            MasterRequestsModel monthlyEffectsRequest = null;
            // Gets one entry per row whose transaction completed, and is later read by the push,
            // mail and log steps.
            var MasterRequestSendMailLst = new List<MasterRequestSendMailThread>();
            List<MasterRequestsSignatureModel> oldSignatures = new List<MasterRequestsSignatureModel>();
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);

            var masterRequestSignatureRepository = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage);
            // This permission enables the year and period check and the update of the request's
            // monthly effects data further down.
            bool edtMonthlyEffects = CommonHelper.CheckAuthorization(3994);
            // A row with Approved equal to 0 has no decision, and rejects the whole batch before
            // anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }
            // When auditing is on, the signatures are read before saving so LogData can compare
            // them with the saved state. The lookup is by master request code, not by signature
            // code.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(masterRequestSignatureRepository.GetAllByIdz(lstRequestSignatureModel.Select(x => x.MasterRequestCode).ToList()));
            }

            foreach (MonthlyEffectsRequestSignatureSaveModel item in lstRequestSignatureModel)
            {
                try
                {
                    // Each selected row is processed once, on its own pass of the outer loop.
                    MonthlyEffectsRequestSignatureSaveModel dto = item;
                    {
                        MasterRequestsSignatureModel model = new MasterRequestsSignatureModel
                        {
                            MasterRequestSignatureCode = dto.MasterRequestSignatureCode,
                            MasterRequestCode = dto.MasterRequestCode,
                            Approved = dto.Approved,
                            SignatureComment = dto.SignatureComment
                        };
                        // Rows posted from the index grid skip this check. The edit form checks it
                        // only when the user may edit the monthly effects data.
                        if (!fromSaveIndex && edtMonthlyEffects)
                        {
                            var max = new CommonRepository(ConnectionString, CurrentLanguage).GetMaxClosingYearMonth();
                            // A row is rejected when its year and period fall before the last
                            // closed year and period. For example, with the last closing at period
                            // 6, the same year with period 5 is rejected, period 6 passes, and any
                            // earlier year is rejected.
                            if ((dto.PYear < max.PYear || (dto.PYear == max.PYear && dto.Period < max.Period)))
                            {
                                // The row is marked as failed and skipped, and the other rows go on.
                                message = WFCommonRes.MsgCantSelectYearAndPeriodLessThanLastClosing;
                                HasInnerErrors = true;
                                continue;
                            }
                        }

                        model.SignatureDate = signDate;
                        // The time is stored separately as 24-hour text, such as 14:05:09.
                        model.SignatureTime = signDate.ToString("HH:mm:ss");
                        // A Hijri copy of the same date is stored beside the Gregorian one.
                        model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(signDate);
                        model.UserCode = CurrentUser.UserCode;
                        model.Turn = 1;

                        int nextUserId = 0;
                        bool saveResult = false;
                        int nextSignId = 0;
                        // Comment rules and the signature's current state are checked outside the
                        // transaction. A failed check leaves saveResult false, so the row is
                        // counted as an error with the validator's message.
                        saveResult = ValidateSaveSignature(dto, ref message);
                        if (saveResult)
                        {
                            // Work that enlists in this scope commits only when Complete is
                            // reached below. If any step fails, or an exception leaves the block,
                            // the signature save and the monthly effects update are rolled back
                            // together.
                            using (var scope = new TransactionScope(TransactionScopeOption.Required))
                            {
                                saveResult = false;
                                // Returns the user of the next signature, or 0 when there is none,
                                // and gives the next signature's id through the out parameter.
                                nextUserId = masterRequestSignatureRepository.SaveSignature(model, RequestTypeEnum, out nextSignId);
                                // The repository reports success through OperationResult, not
                                // through the return value.
                                if (masterRequestSignatureRepository.OperationResult > 0)
                                {
                                    saveResult = true;
                                    // The request is read again together with its signatures. The
                                    // after-track check and the mail and push data need the state
                                    // as it stands after this save.
                                    monthlyEffectsRequest = masterRequestSignatureRepository.GetMasterRequestWithSigOnly(model.MasterRequestCode);
                                }
                                // The changed monthly effects values sent with the row are
                                // written, stamped with the signer and the signature date.
                                if (saveResult && edtMonthlyEffects && !fromSaveIndex)
                                {
                                    MonthlyEffectsRequestRepository _MRR = new MonthlyEffectsRequestRepository(ConnectionString, CurrentLanguage);
                                    dto.CreatedBy = model.UserCode;
                                    dto.CreationDate = model.SignatureDate.GetValueOrDefault();
                                    _MRR.UpdateMonthlyEffectsRequestChange(dto);
                                }
                                if (saveResult)
                                {
                                    if (requestType.SendEmailNotification)
                                    {
                                        // May set saveResult to false and replace message. The
                                        // scope is then not completed and the row's work rolls
                                        // back.
                                        CheckSendEmailAfterTrackToUserType(monthlyEffectsRequest, model, ref saveResult, ref message);
                                    }
                                }

                                if (saveResult)
                                {
                                    // The step of the next signature goes into the mail record and
                                    // the push payload.
                                    int stepNumber = masterRequestSignatureRepository.GetSignatureStepNumber(nextSignId);
                                    MasterRequestSendMailThread obj = new MasterRequestSendMailThread();
                                    obj.MasterRequests = monthlyEffectsRequest;
                                    obj.MasterRequestsSignatureModel = model;
                                    obj.NextUserId = nextUserId;
                                    obj.NextSignId = nextSignId;
                                    obj.StepNumber = stepNumber;
                                    // A link to the signing page for this request is built now, on
                                    // the request thread, for the mail templates.
                                    obj.SignatureLink = GetSignatureLink(RequestTypeInt, monthlyEffectsRequest.MasterRequestCode.GetValueOrDefault());
                                    MasterRequestSendMailLst.Add(obj);
                                    // Completing here, after the mail record is queued, means only
                                    // rows whose work commits reach the notification and mail
                                    // lists.
                                    scope.Complete();

                                }

                            }
                        }
                        // Covers both a failed validation and a failure inside the transaction.
                        if (saveResult == false)
                            HasInnerErrors = true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception fails only this row. It is logged and the loop moves on to the
                    // next row.
                    HasInnerErrors = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save MonthlyEffects Request Signature Error", false);
                }
            }
            // A single-row post reports the failure directly, with the last message or a generic
            // save-failed text. A multi-row post goes on and later reports success with a note
            // that some rows failed.
            if (HasInnerErrors && lstRequestSignatureModel.Count == 1)
            {
                return Json(new Tuple<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }

            // Push notifications are sent on the request thread, one for each saved row.
            if (requestType.IsMobile)
            {
                var firebaseData = new FirebaseNotificationCommenModel();
                // Keeps the template chosen for the previous row. A row that matches none of the
                // cases below keeps that code, or 0 for the first row.
                int nextRequestNotificationCode = 0;
                foreach (var sendMail in MasterRequestSendMailLst)
                {
                    firebaseData = new FirebaseNotificationCommenModel();
                    firebaseData.RequestType = RequestTypeInt;
                    firebaseData.NextUserId = sendMail.NextUserId;
                    firebaseData.AddBy = sendMail.MasterRequests.CreatedBy;
                    firebaseData.EmployeeCode = sendMail.MasterRequests.EmployeeCode;
                    firebaseData.RequestDate = sendMail.MasterRequests.RequestDate;
                    firebaseData.TrackCode = sendMail.MasterRequests.TrackCode;
                    firebaseData.NotificationTemplateCode = nextRequestNotificationCode;
                    // Without a next user the request has finished its track, so the approved
                    // template is used. Otherwise the choice follows the signer's decision:
                    // approved maps to the next-user template and refused to the refused template.
                    if (sendMail.NextUserId == 0)
                        firebaseData.NotificationTemplateCode = nextRequestNotificationCode = (int)NotificationTemplateCodes.Approved;
                    else if (sendMail.MasterRequestsSignatureModel.Approved == (int)RequestState.Approved)
                        firebaseData.NotificationTemplateCode = nextRequestNotificationCode = (int)NotificationTemplateCodes.NextUser;
                    else if (sendMail.MasterRequestsSignatureModel.Approved == (int)RequestState.Refused)
                        firebaseData.NotificationTemplateCode = nextRequestNotificationCode = (int)NotificationTemplateCodes.RefusedUser;

                    firebaseData.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {

                        RequestId = sendMail.MasterRequests.MasterRequestCode.GetValueOrDefault(),
                        SignatureId = sendMail.NextSignId,
                        StepNumber = sendMail.StepNumber,
                        RequestStatus = sendMail.NextUserId > 0 ? (byte)0 : sendMail.MasterRequestsSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };
                    this.SendFirebaseNotificationSig(firebaseData);




                }
            }
            // Runs once per post, after all rows, even when some rows failed.
            StartWorkFlowHub(RequestTypeEnum);

            if (AppSettings.AuditingDataEnabled)
            {
                // Starts the background audit comparison against the signatures read before the
                // save.
                this.LogData(oldSignatures);
            }

            if (requestType.SendEmailNotification)
            {
                // Mails go out on a background thread, so the response does not wait for them.
                SendMailInThread(MasterRequestSendMailLst);
            }
            if (HasInnerErrors)
            {
                // Reached only when at least one row failed and more than one row was posted.
                return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }
            return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
        /// <summary>
        /// Returns false and sets errorMessage on the first failed rule. The comment rules are
        /// checked first, then the stored state of the signature, then its owner.
        /// </summary>
        private bool ValidateSaveSignature(MonthlyEffectsRequestSignatureSaveModel dto, ref string errorMessage)
        {
            // An empty comment on a refusal fails only when the request type says refusal comments
            // are mandatory. The approval branch below follows the same rule with its own setting.
            if (dto.Approved == (int)RequestState.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (int)RequestState.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (int)RequestState.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (int)RequestState.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            // The signature is read again from the store so decisions made after the grid loaded
            // are seen. A missing Turn counts as 0.
            var signature = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage).GetSignaturesById(dto.MasterRequestSignatureCode);
            // A stored Turn equal to the Approved state value stops the save with the action-taken
            // message.
            if (signature.Turn.GetValueOrDefault() == ((int)RequestState.Approved))
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            // A stored Turn equal to the Refused state value stops the save with the not-your-turn
            // message.
            if (signature.Turn.GetValueOrDefault() == ((int)RequestState.Refused))
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            // Only the user the signature is assigned to may sign it.
            if (signature.UserCode != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs only at the last step of the track. It checks that the track's after-track
        /// recipients exist and, unless the track allows skipping, sets status to false and message
        /// when one is missing.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(MasterRequestsModel monthlyEffectsRequest, MasterRequestsSignatureModel model, ref bool status, ref string message)
        {
            var masterRequestSignatureRepository = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage);
            // Max throws on an empty signature list. FirstOrDefault returns null when the saved
            // signature is not among them, and reading StepNumber then throws. Either exception
            // reaches the row's catch in Save.
            int LastStepNumber = monthlyEffectsRequest.WF_MasterRequestsSignature.Select(x => x.StepNumber).Max();
            int CurrentStepNumber = monthlyEffectsRequest.WF_MasterRequestsSignature.FirstOrDefault(x => x.MasterRequestSignatureCode == model.MasterRequestSignatureCode).StepNumber;
            // Steps before the last one need no after-track recipients.
            if (LastStepNumber == CurrentStepNumber)
            {
                var track = new TrackRepository(ConnectionString, CurrentLanguage).GetById(monthlyEffectsRequest.TrackCode);
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    EmployeeRepository EmpRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    var ToTers = EmpRepo.GetEmployeeByUserType(0, (int)UserTypes.Admin, CurrentUser.UserCode);
                    // The setting is a comma-separated list of user type numbers, such as "2,5",
                    // and each must parse as an int, or int.Parse throws. Each type is looked up
                    // for the request's employee.
                    foreach (var sendEmailUserType in track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                    {
                        if (EmpRepo.GetEmployeeByUserType(monthlyEffectsRequest.EmployeeCode.GetValueOrDefault(), sendEmailUserType) == null)
                        {
                            // When the track allows skipping, a missing recipient is ignored and
                            // the save goes on.
                            if (!track.SkippSendEmailAfterTrack)
                            {
                                message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                status = false;
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Sends the mails for each saved row on a background thread. The connection, language and
        /// user are read from a snapshot taken on the request thread, because the thread runs after
        /// the response is returned.
        /// </summary>
        private void SendMailInThread(List<MasterRequestSendMailThread> MasterRequestSendMailList)
        {
            // The snapshot is taken before the thread starts.
            SendEmailDataThread dataThread = GetSendEmailDataThread();

            Thread thread = new Thread(t =>
            {
                try
                {

                    EmployeeRepository _EmpReop = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository _EmailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The current signer's employee record, found by user code, fills the
                    // signatory name in each template.
                    var HrAdmin = _EmpReop.GetEmployeeByUserType(0, (int)UserTypes.Admin, dataThread.UserCode);
                    TrackRepository _trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var requestType = new RequestTypeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage).GetById(RequestTypeInt);

                    foreach (MasterRequestSendMailThread MasterSendMail in MasterRequestSendMailList)
                    {
                        var masterRequestSignature = MasterSendMail.MasterRequestsSignatureModel;
                        var request = MasterSendMail.MasterRequests;
                        string signatureLink = MasterSendMail.SignatureLink;

                        // The employee record of the user who created the request, found by user
                        // code.
                        EmployeeModel requestEmployee = _EmpReop.GetEmployeeByUserType(0, (int)UserTypes.Admin, request.CreatedBy);

                        #region ToUserControllerOfDepartmentApproval
                        // For requests with DepartmentApproval equal to 1, the track's after-track
                        // recipients are mailed. These mails use the track's own template when one
                        // is set.
                        if (request.DepartmentApproval == 1 && requestType.SendEmailNotification)
                        {

                            var track = _trackRepo.GetById(request.TrackCode);
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                foreach (var sendEmailUserType in track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList())
                                {
                                    EmployeeModel sendEmailTo = _EmpReop.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), sendEmailUserType);
                                    if (sendEmailTo != null)
                                    {
                                        var mailBody = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, null, _EmpReop, _EmailTemplateRepo, track.EmailAfterTrackTemplateCode);
                                        // The mail goes to the employee found for this user type.
                                        SendMail(sendEmailTo, mailBody, request, dataThread);
                                    }
                                }

                            }
                            // A fixed address on the track gets the same mail through an employee
                            // model that holds only the address.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                EmployeeModel sendEmailTo = new EmployeeModel();
                                var mailBody = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, null, _EmpReop, _EmailTemplateRepo, track.EmailAfterTrackTemplateCode);
                                sendEmailTo.EMail = track.SendEmailAfterTrack;
                                SendMail(sendEmailTo, mailBody, request, dataThread);
                            }
                        }

                        #endregion

                        #region DataEntryApproval

                        // The request's employee is mailed on every pass, with a template chosen
                        // by the signer's decision.
                        EmployeeModel employeeInfo = _EmpReop.GetEmpMiniInfo(request.EmployeeCode.GetValueOrDefault());
                        var emailBody = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, employeeInfo, _EmpReop, _EmailTemplateRepo);

                        SendMail(employeeInfo, emailBody, request, dataThread);

                        #endregion

                        #region NextApproval
                        // When a next signer exists, that user is mailed. Passing 0 as the
                        // decision selects the next-approval template.
                        if (MasterSendMail.NextUserId != 0)
                        {
                            EmployeeModel NextUser = _EmpReop.GetEmployeeByUserType(0, (int)UserTypes.Admin, MasterSendMail.NextUserId);
                            var mailBodyNextApproval = MailBody(signatureLink, request, 0, HrAdmin, NextUser, _EmpReop, _EmailTemplateRepo);
                            SendMail(NextUser, mailBodyNextApproval, request, dataThread);
                        }
                        #endregion

                        #region Approved
                        // Compared with CreatedBy below. A null user id never equals a creator
                        // code, so the mail is sent in that case.
                        int? requestUserCode = _EmpReop.GetUserIdByEmployeeCode(request.EmployeeCode.GetValueOrDefault());
                        // On a refusal, the creator is mailed when the creator is not the
                        // request's employee, who was already mailed above.
                        if (masterRequestSignature.Approved == (int)RequestState.Refused && !(requestUserCode == request.CreatedBy))
                        {
                            var mailBodyApproved = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, requestEmployee, _EmpReop, _EmailTemplateRepo);
                            SendMail(requestEmployee, mailBodyApproved, request, dataThread);
                        }
                        #endregion

                        #region  refuse
                        // For requests with DepartmentApproval equal to 1, the creator is mailed
                        // as well when the creator is not the request's employee.
                        if (request.DepartmentApproval == 1 && !(requestUserCode == request.CreatedBy))
                        {
                            var mailBodyRefused = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, requestEmployee, _EmpReop, _EmailTemplateRepo);
                            SendMail(requestEmployee, mailBodyRefused, request, dataThread);
                        }
                        #endregion

                        #region UpdateEmployee
                        // For requests with DepartmentApproval equal to 1 or 2, an in-app workflow
                        // notification goes to the request's employee's user.
                        if (request.DepartmentApproval == 1 || request.DepartmentApproval == 2)
                        {
                            var mailBodyUpdateEmp = MailBody(signatureLink, request, masterRequestSignature.Approved, HrAdmin, requestEmployee, _EmpReop, _EmailTemplateRepo);
                            SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), request.MasterRequestCode.Value, mailBodyUpdateEmp, employeeInfo.UserId,
                             dataThread);
                        }
                        #endregion

                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop, so later rows get no mail. It is logged through
                    // the thread-safe logger using the connection details from the snapshot.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Exception, " Error in Sending Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                // A background thread does not keep the process alive at shutdown.
                IsBackground = true
            };
            thread.Start();
        }
        /// <summary>
        /// Writes audit entries on a background thread. Each signature of the touched requests is
        /// paired with its copy read before the save, and the request's DepartmentApproval value is
        /// logged too when it is not 0.
        /// </summary>
        private void LogData(List<MasterRequestsSignatureModel> oldSignatures)
        {
            LogDataThread logDataThread = GetLogDataThread();


            // The repository and the request codes are prepared on the request thread. Distinct
            // gives one pass per request even when several posted rows share it.
            var repository = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage);
            List<int> masterRequestCodeIdLst = oldSignatures.Select(x => x.MasterRequestCode).Distinct().ToList();

            Thread thread = new Thread(t =>
            {
                try
                {
                    // Reads the current, saved state of every touched request with its signatures.
                    List<MasterRequestsModel> masterRequest = repository.GetMasterRequestWithSigOnlyByListIds(masterRequestCodeIdLst);
                    List<LoggingModel> logs = new List<LoggingModel>();
                    foreach (int masterRequestCode in masterRequestCodeIdLst)
                    {
                        // Single throws unless exactly one request with this code was read back.
                        var DbmasterRequest = masterRequest.Single(p => p.MasterRequestCode == masterRequestCode);
                        foreach (var newEntity in DbmasterRequest.WF_MasterRequestsSignature)
                        {
                            // Single throws when a current signature has no copy among the
                            // signatures read before the save. The catch below then ends the whole
                            // log pass, so nothing is written.
                            MasterRequestsSignatureModel oldEntity = oldSignatures.Single(p => p.MasterRequestSignatureCode == newEntity.MasterRequestSignatureCode);

                            logs.Add(new LoggingModel
                            {
                                Remarks = "Updating Monthly Effects request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب موثرات شهرية",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity,


                            });
                        }

                        // The old value is always recorded as 0, so a non-zero DepartmentApproval
                        // appears as a change from 0.
                        if (DbmasterRequest.DepartmentApproval != 0)
                        {
                            logs.Add(new LoggingModel
                            {
                                Remarks = "Updating Monthly Effects request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب موثرات شهرية",
                                AuditType = AuditTypes.Update,
                                OldEntity = new MasterRequestsModel()
                                {
                                    MasterRequestCode = masterRequestCode,
                                    DepartmentApproval = 0
                                },
                                NewEntity = new MasterRequestsModel()
                                {
                                    MasterRequestCode = masterRequestCode,
                                    DepartmentApproval = DbmasterRequest.DepartmentApproval
                                },


                            });
                        }
                    }
                    // Nothing is written when there are no entries.
                    if (logs.Count > 0)
                    {
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.MonthlyEffectsRequestSignature, logs, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Exception, " Log DataError From Menu :MonthlyEffectsRequestSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            {
                IsBackground = true
            };
            thread.Start();
        }
        /// <summary>
        /// Builds the subject and body of one mail. The template is chosen by the decision value:
        /// approved, refused, or anything else, including 0, as the next-approval template. It is
        /// then filled with the request employee's names and the given signatory and receiver.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, MasterRequestsModel request, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository employeeRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var Employeemodel = employeeRepository.GetEmpInfoForEmailTemplate(request.EmployeeCode.GetValueOrDefault());
            EmailTemplateCodes emailTemplateCode;
            switch (emptype)
            {
                case (byte)RequestState.Approved:
                    emailTemplateCode = EmailTemplateCodes.MonthlyEffectsRequestSignatureApproved;
                    break;
                case (byte)RequestState.Refused:
                    emailTemplateCode = EmailTemplateCodes.MonthlyEffectsRequestSignatureRefused;
                    break;
                default:
                    emailTemplateCode = EmailTemplateCodes.MonthlyEffectsRequestSignatureNextApproval;
                    break;
            }

            // The template is looked up by code and by the employee's level, with a missing level
            // passed as 0.
            var mailBody = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCode, Employeemodel.LevelCode.GetValueOrDefault(), null);
            // A track template code replaces the decision template entirely.
            if (afterTrackEmailTemplateCode.HasValue)
            {
                mailBody = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            MonthlyEffectsRequestFields templeRequestFields = GetTemplateFields(signatureLink, signatoryEmployee, receiverUser, Employeemodel);
            // The body is a Razor template rendered with the field model.
            mailBody.Body = mailBody.Body.RazorParse(templeRequestFields);


            // When the template asks for it, the employee's Arabic or English name is appended to
            // the subject after a space. Any other code appends only the space.
            if (mailBody.SubjectAppendCode != null)
            {
                var body = string.Empty;

                switch (mailBody.SubjectAppendCode)
                {
                    case (int)SubjectAppendItems.Arabic:
                        body = Employeemodel.Arabic_Name;
                        break;

                    case (int)SubjectAppendItems.English:
                        body = Employeemodel.English_Name;
                        break;
                }

                mailBody.Subject += " " + body;
            }

            return mailBody;
        }
        /// <summary>
        /// A null signatory or receiver becomes empty strings. The employee must not be null, since
        /// its fields are read directly.
        /// </summary>
        private static MonthlyEffectsRequestFields GetTemplateFields(string signatureLink, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            MonthlyEffectsRequestFields templeRequestFields = new MonthlyEffectsRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };

            return templeRequestFields;
        }
        /// <summary>
        /// Sends one mail to one recipient, wrapped in a list because the shared mail sender takes
        /// a list. The request's track and code go with it.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, MasterRequestsModel model, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> employees = new List<EmployeeModel>() { employee };

            SendMailWithEmbeddedImagesAsync((RequestType)RequestTypeInt, model.TrackCode, employees, null, null, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode.GetValueOrDefault(), dataThread);
        }

        /// <summary>
        /// Fills the request type, connection, language and user once, before the thread starts,
        /// and then sends one push for each saved row.
        /// </summary>
        private void SendFirebaseNotification(List<MasterRequestSendMailThread> masterRequestSendMailLst)
        {
            var firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            Thread thread = new Thread(t =>
            {
                try
                {

                foreach (MasterRequestSendMailThread data in masterRequestSendMailLst)
                {
                    firebaseNotification.NextUserId = data.NextUserId;
                    firebaseNotification.AddBy = data.MasterRequests.CreatedBy;
                    firebaseNotification.EmployeeCode = data.MasterRequests.EmployeeCode;
                    firebaseNotification.RequestDate = data.MasterRequests.RequestDate;
                    firebaseNotification.TrackCode = data.MasterRequests.TrackCode;
                    firebaseNotification.NotificationTemplateCode = data.NextUserId != 0 ? (int)NotificationTemplateCodes.Approved : (int)NotificationTemplateCodes.NextUser;
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(data.MasterRequests, firebaseNotification);
                    SendFirebaseNotificationSig(firebaseNotification);
                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Exception, " Error in Sending Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                IsBackground = true
            };
            thread.Start();
        }
        /// <summary>
        /// Builds the push text for one request. It reads the template for the notification code
        /// and request type, then renders both the English and Arabic bodies with the same fields.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(MasterRequestsModel masterRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository _employeeRepo = new EmployeeRepository(
              firebaseNotification.ConnectionString,
              firebaseNotification.CurrentLanguage
            );


            var Employeemodel = _employeeRepo.GetEmpInfoForEmailTemplate(masterRequest.EmployeeCode.GetValueOrDefault());
            // The current user's employee record is used as the signatory name.
            var CurrentEmployee = _employeeRepo.GetEmployeeByUserType(0, (int)UserTypes.Admin, firebaseNotification.CurrentUserCode);
            var requestEmployeeName = _employeeRepo.GetEmpMiniInfo(masterRequest.EmployeeCode.GetValueOrDefault());
            MobileNotificationTemplateRepository _mobileNotificationRepo = new MobileNotificationTemplateRepository(
                firebaseNotification.ConnectionString,
                firebaseNotification.CurrentLanguage
                );
            var mailBody = _mobileNotificationRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);



            // The receiver is the next signer when one exists, and otherwise the request's own
            // employee.
            var signatoryEmployee = firebaseNotification.NextUserId != 0 ? _employeeRepo.GetEmployeeByUserType(0, (int)UserTypes.Admin, firebaseNotification.NextUserId) : Employeemodel;
            MonthlyEffectsRequestFields templeRequestFields = GetTemplateFields(
                firebaseNotification.SignatureLink,
                CurrentEmployee,
                signatoryEmployee,
                Employeemodel);
            mailBody.Body = mailBody.Body.RazorParse(templeRequestFields);
            mailBody.Arabic_Body = mailBody.Arabic_Body.RazorParse(templeRequestFields);
            return mailBody;
        }
        #endregion
    }
}
