/*
 * Serves the fingerprint-request signature screens: it lists requests awaiting the current user,
 * shows one signature for a decision, and saves batches of approve, refuse or inverse-approve
 * decisions. The POST Save validates each decision and writes it inside its own transaction. For
 * each committed row that needs email or mobile notice, it collects one FingerPrintSendMailThread
 * entry. After the loop, that list feeds SendFirebaseNotification and SendMailInThread, each on a
 * background thread. LogDataLstSave compares signatures read before the save with those read
 * afterwards. Background work reads connection, language and user data largely from objects built
 * on the request thread before the thread starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Personal;
using BLL.WorkFlow;
using Models.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using System.Threading;
using ERPWeb.Helper;
using Models.Personal;
using System.Transactions;
using BLL.Common;
using Models.Common;
using BLL.Base;
using Models.Base.Resources;
using Telerik.Reporting;
using CrystalDecisions.CrystalReports.Engine;
using ERPWeb.Areas.AdminComm.Controllers;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using NotificationTypee = Models.Common.MobileNotificationTemplateCodes;
using EmailTemplateNames = Models.Base.EmailTemplateCodes;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for deciding on fingerprint requests, sharing authorization, mail, hub and
    /// logging helpers with the other workflow signature controllers through
    /// WorkFlowBaseController.
    /// </summary>
    public class FingerPrintRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Both constants tie this controller to the fingerprint request type; the int form is what
        /// the repositories, the link builder and the notification payload take.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.FingerPrint;
        const int RequestTypeInt = (int)RequestType.FingerPrint;

        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Users without access to the signature form get the unauthorized view before any
            // repository is touched.
            if (!CheckAuthorization((int)ControllersFormsIds.FingerPrintRequestSignature))
                return View(UnAuthorized);


            // The request type's settings say whether a comment is required on refusal or
            // approval; the view gets both flags, and ValidateSaveSignature checks comment rules
            // again on the server when saving.
            RequestTypeRepository requestRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel model = requestRepo.GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = model.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = model.SignatureApprovedCommentMandatory;
            // The request id reaches the view only when one was supplied in the query.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }


        public ActionResult FingerPrintRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            FingerPrintRequestSignatureRepository repo = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // The list is queried only on the first page or an explicit search; later grid pages
            // reuse the list cached in TempData, so paging does not hit the database. The search
            // is always narrowed to the current user's code, whatever the client sent in
            // SrchUserId.
            if (request.Page == 1 || isSearch == true)
            {
                searchModel.SrchUserId = CurrentUser.UserCode;

                TempData["FingerPrintRequestSignatures"] = repo.GetFingerPrintRequestByUser(searchModel);
            }
            // Peek reads the entry without marking it for removal, so the cached list survives for
            // the next page request; ToDataSourceResult then applies the grid's paging, sorting
            // and filtering in memory.
            List<FingerPrintRequestModel> requests = TempData.Peek("FingerPrintRequestSignatures") as List<FingerPrintRequestModel>;
            DataSourceResult result = requests.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization(3086))
                return View(UnAuthorized);

            // Both ids arrive encrypted in the URL; Convert throws a FormatException when the
            // decrypted text is not a number.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));

            FingerPrintRequestSignatureRepository signatureRepo = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage);

            var fingerPrintRequest = signatureRepo.GetFingerPrintRequestById(requestId);
            EmployeeRepository empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            var requestEmp = empRepo.GetEmployeeInfo(fingerPrintRequest.RecordAddBy);
            FingerPrintTypeRepository requestTypeRepo = new FingerPrintTypeRepository(ConnectionString, CurrentLanguage);
            // A request without a fingerprint type code looks up type 0.
            var reqTypeModel = requestTypeRepo.GetById(fingerPrintRequest.FingerPrintTypeCode ?? 0);

            // The type name shown follows the UI language: the Arabic name for Arabic, the English
            // name for any other language.
            fingerPrintRequest.FingerPrintTypeName = CurrentLanguage == Languages.Arabic ? reqTypeModel.Arabic_Name : reqTypeModel.Name;

            // The step number of the signature being decided, and whether its track is ordered,
            // are passed to the view.
            FingerPrintRequestSignatureModel signature = signatureRepo.GetById(id);
            ViewBag.StepNumber = signature.StepNumber;

            TrackRepository trackRepo = new TrackRepository(ConnectionString, Languages.Arabic);
            TrackModel track = trackRepo.GetById(fingerPrintRequest.TrackCode);
            ViewBag.TrackIsOrdered = track.IsOrdered;

            EmployeeModel employeeInfo = empRepo.GetEmployeeInfo(fingerPrintRequest.EmployeeId);

            // The photo is awaited and attached to the employee model before the model goes into
            // ViewBag.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.FingerPrintRequest = fingerPrintRequest;


            var approveRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var reqModel = approveRepo.GetById(RequestTypeInt);

            ViewBag.SignatureApprovedCommentMandatory = reqModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = reqModel.SignatureRefusedComentMandatory;


            // The returned model carries only the two ids; everything else reaches the view
            // through ViewBag.
            return View(new FingerPrintRequestSignatureModel { FingerPrintRequestSignatureId = id, FingerPrintRequestId = requestId });
        }

        /// <summary>
        /// Saves a batch of signature decisions posted as JSON. Each row is validated and saved in
        /// its own transaction, so one failing row does not undo the others. The response is a
        /// KeyValuePair of success flag and message. A batch containing a Pending decision, or a
        /// one-row batch that fails, returns false. Any other batch with failures returns true with
        /// the partial-error message. Otherwise it returns true with the success message.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<FingerPrintRequestSignatureModel>))]
        public ActionResult Save(List<FingerPrintRequestSignatureModel> lstRequestSignatureModel)
        {
            if (!CheckAuthorization(3087))
                return View(UnAuthorized);

            FingerPrintRequestSignatureRepository repo = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage);
            FingerPrintRequestRepository fingerPrintRepo = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            TrackRepository trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);

            List<FingerPrintRequestSignatureModel> oldSignatures = new List<FingerPrintRequestSignatureModel>();

            var reqTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var reqModel = reqTypeRepo.GetById(RequestTypeInt);

            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var userEmployee = empRepo.GetEmployeeByUserType(0, (int)UserTypes.Client, CurrentUser.UserCode);

            // One client-side timestamp is taken for the whole batch, so every row saved in this
            // call gets the same signature date, time and Hijri date.
            var curDate = GetClientDateTime(DateTime.UtcNow);

            // Previous values for every signature of the affected requests are read before any
            // write, so the audit thread can later compare them with the saved state.
            if (AppSettings.AuditingDataEnabled)
                oldSignatures.AddRange(repo.GetAllByIdz(lstRequestSignatureModel.Select(x => x.FingerPrintRequestId).Distinct().ToList()));


            var isError = false;
            var message = string.Empty;

            List<FingerPrintSendMailThread> fingerPrintSendMailLst = new List<FingerPrintSendMailThread>();
            FingerPrintRequestModel fingerPrintRequest = null;

            // A batch containing any Pending decision is rejected as a whole before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)Approval.Pending))
                return Json(new KeyValuePair<bool, string>(false, ValidationMessageRes.SelectAnotherOption));


            foreach (var dto in lstRequestSignatureModel)
            {
                try
                {

                    var nextUserId = 0;
                    var status = false;
                    long nextSignId = 0;

                    // A validation failure leaves status false and skips the row; message keeps
                    // the text of the last failure, which the client sees only when the batch has
                    // one row.
                    status = ValidateSaveSignature(dto, ref message);

                    if (status)
                    {
                        //set base Data
                        dto.SignatureDate = curDate;
                        // Turn 1 marks the signature as acted on; ValidateSaveSignature rejects
                        // any signature whose stored Turn is already 1, so a decision can be saved
                        // only once.
                        dto.SignatureTime = curDate.ToString("HH:mm:ss");
                        dto.SignatureDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(curDate);
                        dto.Turn = 1;
                        dto.UserId = CurrentUser.UserCode;

                        // Everything from the save to the after-track check shares one ambient
                        // transaction; leaving the scope without calling Complete rolls the
                        // signature back.
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            // Returns the user code of the next signer and outputs the id of the
                            // next signature row; the notification code treats a next user code of
                            // 0 as a fully signed request.
                            int approvalNextUserCode = repo.SaveSignature(dto, out nextSignId);

                            if (repo.OperationResult > 0)
                            {
                                status = true;

                                // The request is reloaded with its signatures only when a
                                // notification channel is on; with both off, no notification entry
                                // is built for the row.
                                if (reqModel.SendEmailNotification || reqModel.IsMobile)
                                    fingerPrintRequest = fingerPrintRepo.GetFingerPrintRequestWithSigById(dto.FingerPrintRequestId);

                                // At the request's last step this can set status to false, which
                                // keeps the transaction from being committed below.
                                if (reqModel.SendEmailNotification)
                                    CheckSendEmailAfterTrackToUserType(fingerPrintRequest, dto, ref status, ref message);
                            }

                            if (status) //Success
                            {
                                if (reqModel.SendEmailNotification || reqModel.IsMobile)
                                {
                                    // The step number of the next signature row is stored with the
                                    // entry for the mobile payload.
                                    int stepNumber = repo.GetSignatureStepNumber(nextSignId);

                                    // Entries are added only for rows whose transaction is about
                                    // to commit, so notifications describe saved decisions.
                                    fingerPrintSendMailLst.Add(new FingerPrintSendMailThread
                                    {
                                        FingerPrintRequest = fingerPrintRequest,
                                        RequestSignatureModel = dto,
                                        NextUserId = approvalNextUserCode,
                                        NextSignId = nextSignId,
                                        StepNumber = stepNumber,
                                        SignatureLink = GetSignatureLink((int)RequestTypeEnum, fingerPrintRequest.FingerPrintRequestId ?? 0)
                                    });
                                }

                            }
                            if (status)
                                scope.Complete();
                        }
                    }



                    // A row that failed validation, saving or the last-step check marks the batch
                    // as partly failed.
                    if (!status)//Fail
                        isError = true;

                }
                catch (Exception ex)
                {
                    // An exception in one row is logged and counted as a failure. The using
                    // block's disposal rolls that row back, and the loop goes on with the next
                    // row.
                    isError = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Fingerprint Request Signature Error");
                }


            }
            // Only a one-row batch reports failure to the client; larger batches fall through and
            // still send notifications for the rows that succeeded.
            if (isError && lstRequestSignatureModel.Count == 1)
            {
                return Json(new KeyValuePair<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message));
            }


            // The Firebase, audit and mail methods each start a thread and return at once, so the
            // response does not wait for delivery or logging.
            if (reqModel.IsMobile)
            {
                SendFirebaseNotification(fingerPrintSendMailLst);
            }

            StartWorkFlowHub(RequestTypeEnum);
            

            if (AppSettings.AuditingDataEnabled)
                LogDataLstSave(oldSignatures);

            if (reqModel.SendEmailNotification)
                SendMailInThread(fingerPrintSendMailLst);
            

            // Success is still reported when some rows failed; the flag then comes with the
            // partial-error message.
            if (isError)
                return Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));

            return Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));

        }


        #region Private Methods

        /// <summary>
        /// Checks one decision before it is saved, returning false with errorMessage set at the
        /// first rule broken. An empty comment fails for Refused or Accept only when the request
        /// type makes it mandatory, and always fails for InverseApprove. Pending always fails. The
        /// stored signature then fails if its Turn is 1 or 2, each with its own message. It also
        /// fails if it belongs to a user other than the current one.
        /// </summary>
        private bool ValidateSaveSignature(FingerPrintRequestSignatureModel dto, ref string errorMessage)
        {

            if (dto.Approved == (int)Approval.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                var reqTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                if (reqTypeRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }

            }
            else if (dto.Approved == (int)Approval.Accept && string.IsNullOrEmpty(dto.SignatureComment))
            {
                var reqTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                if (reqTypeRepo.CheckSignatureApprovedComentMandatory(RequestTypeInt))
                {
                    errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }

            }
            else if (dto.Approved == (int)Approval.InverseApprove && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if(dto.Approved == (int)Approval.Pending)
            {
                // Pending fails whether or not a comment is given, because the three comment
                // branches above match only Refused, Accept and InverseApprove.
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.ApprovedActionCantBePending;


                return false;
            }


            // The stored row decides turn and owner; the Turn and UserId values in the posted
            // model play no part in this check.
            var orgSignature = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(dto.FingerPrintRequestSignatureId);

            if (orgSignature.Turn == 1)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureActionTaken;
                return false;
            }
            else if (orgSignature.Turn == 2)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            else if (orgSignature.UserId != CurrentUser.UserCode)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }


            return true;
        }


        /// <summary>
        /// Runs only when the signature being saved has the highest step number among the request's
        /// signatures. With signatures at steps 1, 2 and 3, saving step 3 triggers the check and
        /// saving step 2 does not. The request's employee must then have someone for every user
        /// type the track lists for after-track email, unless the track sets
        /// SkippSendEmailAfterTrack. A missing one sets status to false and the message, and the
        /// caller then does not commit.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(FingerPrintRequestModel request, FingerPrintRequestSignatureModel requestSignatureModel, ref bool status, ref string message)
        {
            //Check if Exist Employee or User has SendEmailAfterTrackToUserType

            var lastStepOfRequest = request.FingerPrintRequestSignatures.Select(x => x.StepNumber).Max();
            var curSignatureStep = request.FingerPrintRequestSignatures.FirstOrDefault(x => x.FingerPrintRequestSignatureId == requestSignatureModel.FingerPrintRequestSignatureId).StepNumber;

            if (lastStepOfRequest == curSignatureStep) //This is the last Step
            {
                EmployeeRepository empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                TrackRepository trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
                TrackModel track = trackRepo.GetById(request.TrackCode);
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    // The track stores user types as comma-separated integers, so "3,7" becomes
                    // [3, 7]; a non-numeric item makes int.Parse throw, which the caller's catch
                    // counts as a failed row.
                    var sendEmailAfterTrackUserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var sendEmailAfterTrackUserType in sendEmailAfterTrackUserTypes)
                    {
                        //Check Other User Task
                        if (empRepo.GetEmployeeByUserType(request.EmployeeId, sendEmailAfterTrackUserType) == null && !track.SkippSendEmailAfterTrack)
                        {
                            status = false;
                            message = Models.WorkFlow.Resources.WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;

                        }

                    }
                }
            }

        }


        /// <summary>
        /// Sends one push notification per collected entry on a background thread. A single
        /// FirebaseNotificationCommenModel is built once with the request-wide values. It is then
        /// overwritten field by field for each entry before being passed on, so entries are handled
        /// strictly one after another on the same object.
        /// </summary>
        private void SendFirebaseNotification(List<FingerPrintSendMailThread> fingerPrintSendMailLst)
        {

            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel
            {
                RequestType = RequestTypeInt,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };

            SendEmailDataThread logData = GetSendEmailDataThread();
            new Thread(delegate (object t)
            {
                try
                {

                var notificationCode = 0;

                foreach (FingerPrintSendMailThread dto in fingerPrintSendMailLst)
                {

                    firebaseNotification.NextUserId = dto.NextUserId;
                    firebaseNotification.AddBy = dto.FingerPrintRequest.RecordAddBy;
                    firebaseNotification.EmployeeCode = dto.FingerPrintRequest.EmployeeId;
                    firebaseNotification.RequestDate = dto.FingerPrintRequest.RequestDate;
                    firebaseNotification.TrackCode = dto.FingerPrintRequest.TrackCode;

                    firebaseNotification.NotificationTemplateCode = firebaseNotification.NotificationTemplateCode = notificationCode;

                    // No next user means the request is fully signed and gets the full-signature
                    // template; otherwise the saved decision picks the approved or refused
                    // template.
                    if (dto.NextUserId == 0) //Final Signature
                        notificationCode = firebaseNotification.NotificationTemplateCode = (int)NotificationTypee.DocumentFullSignature;
                    else if (dto.RequestSignatureModel.Approved == (int)Approval.Accept)
                        notificationCode = firebaseNotification.NotificationTemplateCode = (int)NotificationTypee.SignatureApproved;
                    else if (dto.RequestSignatureModel.Approved == (int)Approval.Refused)
                        notificationCode = firebaseNotification.NotificationTemplateCode = (int)NotificationTypee.SignatureRefused;

                    // The payload points at the next signature row. Its status is Pending while a
                    // next signer exists; otherwise it is the decision just saved, so a final
                    // Refused sends Refused.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel
                    {
                        RequestId = dto.RequestSignatureModel.FingerPrintRequestId,//new Request with SignId
                        SignatureId = dto.NextSignId, //new Request with SignId
                        StepNumber = dto.StepNumber,
                        RequestStatus = dto.NextUserId > 0? (byte)Approval.Pending: dto.RequestSignatureModel.Approved, //new Request with SignId
                        RequestType = RequestTypeInt,
                    };

                    firebaseNotification.SignatureLink = dto.SignatureLink;


                    // Template bodies are rendered per entry because the receiver and the template
                    // code change from entry to entry.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(dto.FingerPrintRequest, firebaseNotification);

                    SendFirebaseNotificationSig(firebaseNotification);
                }
                }
                catch (Exception ex)
                {
                    // An exception stops the loop, so entries after the failing one get no push
                    // notification; the error is logged with the connection, branch and user
                    // captured in logData before the thread started.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, " Error Send Firebase Notification Thread ", logData.AppConnectionString, logData.BranchId, logData.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }


        /// <summary>
        /// Loads the mobile template for the current template code and request type, then renders
        /// its English and Arabic bodies with the request fields. The receiver is the next signer's
        /// employee when NextUserId is set, otherwise the request's own employee. The signatory is
        /// the employee linked to the current user code.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(FingerPrintRequestModel fingerPrintRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository empRepo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = empRepo.GetEmpInfoForEmailTemplate(fingerPrintRequest.EmployeeId);
            var TodayUser = empRepo.GetEmployeeByUserType(default, (int)UserTypes.Client, firebaseNotification.CurrentUserCode);
            var empInfo = empRepo.GetEmpMiniInfo(fingerPrintRequest.EmployeeId);

            var templateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var templateModel = templateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);


            // Create Data Object
            EmployeeModel reciverEmp;
            if (firebaseNotification.NextUserId != 0)
                reciverEmp = empRepo.GetEmployeeByUserType(0, (int)UserTypes.Client, firebaseNotification.NextUserId);
            else
                reciverEmp = employee;

            var fields = GetTemplateFields(firebaseNotification.SignatureLink, fingerPrintRequest, TodayUser, reciverEmp, employee);

            // Both language bodies are rendered with the same field set, which carries English and
            // Arabic names side by side.
            templateModel.Body = templateModel.Body.RazorParse(fields);
            templateModel.Arabic_Body = templateModel.Arabic_Body.RazorParse(fields);

            return templateModel;
        }


        /// <summary>
        /// Sends the workflow emails for every collected entry on one background thread, with
        /// repositories opened on the connection and language captured in dataThread. For each
        /// entry, recipients come in this order. After-track user types and the track's external
        /// address are mailed only when the request's department approval is Personnel. Then the
        /// request's employee is mailed, then the next signer. The request's creator is mailed on
        /// refusal or on Personnel acceptance. Last comes an in-app notification to the employee's
        /// user.
        /// </summary>
        private void SendMailInThread(List<FingerPrintSendMailThread> fingerPrintSendMailLst)
        {
            SendEmailDataThread dataThread = GetSendEmailDataThread();


            new Thread(delegate (object t)
            {
                try
                {
                    EmployeeRepository empRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The current user's employee is looked up once for the whole batch and passed
                    // to MailBody as the signatory.
                    var TodayUser = empRepo.GetEmployeeByUserType(default, (int)UserTypes.Client, dataThread.UserCode);
                    TrackRepository trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    LookupRepository commonManager = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);

                    foreach (FingerPrintSendMailThread item in fingerPrintSendMailLst)
                    {

                        FingerPrintRequestModel request = item.FingerPrintRequest;
                        FingerPrintRequestSignatureModel currOrgSig = item.RequestSignatureModel;
                        string signatureLink = item.SignatureLink;

                        //Get For Each Notification
                        EmployeeModel signatoryEmployee = empRepo.GetEmployeeByUserType(0, (int)UserTypes.Client, userId: request.RecordAddBy);

                        // After-track recipients are mailed only once the request's department
                        // approval has reached Personnel.
                        if (request.DepartmentApproval == (byte)DepartmentApprovalTypes.Personnel)
                        {
                            var track = trackRepo.GetById(request.TrackCode);
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                var sendEmailAfterTrackUserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var sendEmailAfterTrackUserType in sendEmailAfterTrackUserTypes)
                                {
                                    var nextSendEmailAfterTrackUserTask = empRepo.GetEmployeeByUserType(request.EmployeeId, sendEmailAfterTrackUserType);
                                    // A user type with no matching employee for this request's
                                    // employee is skipped here without error.
                                    if (nextSendEmailAfterTrackUserTask != null)
                                    {
                                        //Send For Same Employee User Type After Track //Replace Body And Subject
                                        var emailTemplate = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, nextSendEmailAfterTrackUserTask, empRepo, emailTemplateRepo, commonManager, track.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(nextSendEmailAfterTrackUserTask, emailTemplate, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);
                                    }

                                }


                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))//Send External Email
                            {
                                // A bare EmployeeModel carrying only the track's address lets the
                                // external recipient go through the same SendMail path; the
                                // receiver argument is null, so receiver name fields render empty.
                                var empModelForSendEmail = new EmployeeModel();
                                empModelForSendEmail.EMail = track.SendEmailAfterTrack;
                                var emailTemplate = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, null, empRepo, emailTemplateRepo, commonManager);

                                SendMail(empModelForSendEmail, emailTemplate, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);
                            }

                        }

                        //Send For Employee After Track
                        EmployeeModel empInfo = empRepo.GetEmpMiniInfo(request.EmployeeId);
                        // The request's employee is mailed for every entry, whatever the decision.
                        var emailTemplateEmp = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, empInfo, empRepo, emailTemplateRepo, commonManager);
                        SendMail(empInfo, emailTemplateEmp, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);

                        // When a next signer exists, they get the Pending template whatever
                        // decision was just saved.
                        if (item.NextUserId != 0)
                        {
                            var nextSignatoryEmployee = empRepo.GetEmployeeByUserType(0, (int)UserTypes.Client, userId: item.NextUserId);
                            var emailTemplate = MailBody(signatureLink, request, (int)Approval.Pending, TodayUser, nextSignatoryEmployee, empRepo, emailTemplateRepo, commonManager);
                            SendMail(nextSignatoryEmployee, emailTemplate, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);
                        }

                        // The user account linked to the request's employee, if any, is compared
                        // with RecordAddBy below to tell whether the employee created the request.
                        int? nextUserCode = empRepo.GetUserIdByEmployeeCode(request.EmployeeId);


                        //Send For Emp In Refused
                        if (currOrgSig.Approved == (int)Approval.Refused)
                        {
                            //Not Send if is Same User
                            if (!nextUserCode.HasValue || request.RecordAddBy != nextUserCode)
                            {
                                // Skipped when the employee created their own request, since they
                                // already received the employee email above.
                                var refusedEmailTemplate = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, signatoryEmployee, empRepo, emailTemplateRepo, commonManager);
                                SendMail(signatoryEmployee, refusedEmailTemplate, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);
                            }

                        }

                        //Send For Employee In Approve
                        if (request.DepartmentApproval == (byte)DepartmentApprovalTypes.Personnel && currOrgSig.Approved == (int)Approval.Accept)
                        {
                            //Not Send if is Same User
                            if (!nextUserCode.HasValue || request.RecordAddBy != nextUserCode)
                            {
                                // A Personnel-level acceptance also goes to the creator under the
                                // same self-request rule, with the template chosen by the accepted
                                // decision.
                                var refusedEmailTemplate = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, signatoryEmployee, empRepo, emailTemplateRepo, commonManager);
                                SendMail(signatoryEmployee, refusedEmailTemplate, request.TrackCode, request.FingerPrintRequestId ?? 0, dataThread);
                            }

                        }

                        //Send Only Notification For Employee In Personnel and departmentEmployee
                        if (request.DepartmentApproval == (byte)DepartmentApprovalTypes.Personnel || request.DepartmentApproval == (byte)DepartmentApprovalTypes.DepartmentEmployee)
                        {
                            // The in-app notification needs a linked user account, so an employee
                            // with UserId 0 or less gets none.
                            if (empInfo.UserId > 0)
                            {
                                var mailTemplateUser = MailBody(signatureLink, request, currOrgSig.Approved, TodayUser, signatoryEmployee, empRepo, emailTemplateRepo, commonManager);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)request.FingerPrintRequestId.Value, mailTemplateUser, empInfo.UserId, dataThread);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the loop for all remaining entries; it is logged with the
                    // data captured in dataThread.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, " Error Send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }


            })
            { IsBackground = true }.Start();
        }


        /// <summary>
        /// Writes audit records for the saved batch on a background thread. It rereads every
        /// affected request with its signatures and pairs each current signature with the pre-save
        /// copy that has the same id. It adds one more record for the request's DepartmentApproval
        /// when that is no longer NotApproved. Repositories and the id list are created on the
        /// request thread; the reads run inside the thread.
        /// </summary>
        private void LogDataLstSave(List<FingerPrintRequestSignatureModel> oldSignatures)
        {
            LogDataThread logDataThread = GetLogDataThread();

            FingerPrintRequestSignatureRepository repo = new FingerPrintRequestSignatureRepository(ConnectionString, CurrentLanguage);
            FingerPrintRequestRepository requestRepo = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            List<long> fingerPrintRequestIdLst = oldSignatures.Select(x => x.FingerPrintRequestId).Distinct().ToList();

            new Thread(delegate (object t)
            {
                try
                {
                    List<LoggingModel> logginLst = new List<LoggingModel>();

                    //read new values of requests
                    List<FingerPrintRequestModel> newRequests = requestRepo.GetListRequestWithSigByRequestIdz(fingerPrintRequestIdLst);

                    foreach (long fingerPrintRequestId in fingerPrintRequestIdLst)
                    {
                        FingerPrintRequestModel newV = newRequests.FirstOrDefault(p => p.FingerPrintRequestId == fingerPrintRequestId);

                        foreach (FingerPrintRequestSignatureModel newEntity in newV.FingerPrintRequestSignatures)
                        {
                            // Single requires exactly one pre-save copy per current signature;
                            // otherwise it throws, the catch logs the error, and no audit records
                            // are written for the batch.
                            FingerPrintRequestSignatureModel oldEntity = oldSignatures.Single(p => p.FingerPrintRequestSignatureId == newEntity.FingerPrintRequestSignatureId);
                            logginLst.Add(new LoggingModel
                            {
                                Remarks = "Updating FingerPrint request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب البصمة  ",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity,
                            });
                        }


                        // The old DepartmentApproval recorded here is always NotApproved, not a
                        // value read before the save.
                        if (newV.DepartmentApproval != (byte)DepartmentApprovalTypes.NotApproved)
                            logginLst.Add(new LoggingModel
                            {
                                Remarks = "Updating FingerPrint request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب البصمة  ",
                                AuditType = AuditTypes.Update,
                                OldEntity = new FingerPrintRequestModel {FingerPrintRequestId  = fingerPrintRequestId, DepartmentApproval = (byte)DepartmentApprovalTypes.NotApproved },
                                NewEntity = new FingerPrintRequestModel { FingerPrintRequestId = fingerPrintRequestId, DepartmentApproval = newV.DepartmentApproval },
                            });
                    }

                    // LogAsyncThread is called only with a non-empty list.
                    if (logginLst.Count > 0)
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.FingerPrintRequestSignatures, logginLst,
                                logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "log Data Error From Menu:FingerPrintRequestSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }


            })
            { IsBackground = true }.Start();
        }


        /// <summary>
        /// Picks an email template and renders it for one recipient. The byte argument, which
        /// callers fill with an approval value, is matched against EmployeeCodeTypes values to
        /// choose the employee, manager or other template for the request employee's level. A
        /// non-null afterTrackEmailTemplateCode replaces that choice with the template of that id.
        /// The body is rendered with GetTemplateFields, and the subject may get the employee's name
        /// appended.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, FingerPrintRequestModel fingerPrintRequest, byte emptype, EmployeeModel signatoryEmployee,
                                                EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo,
                                                LookupRepository commonRepositry, int? afterTrackEmailTemplateCode = null)
        {

            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(fingerPrintRequest.EmployeeId);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();

            switch (emptype)
            {
                case (int)EmployeeCodeTypes.EmployeeCode:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateNames.FingerPrintRequest_EmployeeApproval, employee.LevelCode ?? 0, null);
                    break;
                case (int)EmployeeCodeTypes.ManagerCode:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateNames.FingerPrintRequest_ManagerApproval, employee.LevelCode ?? 0, null);
                    break;
                case (int)EmployeeCodeTypes.OtherCode:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateNames.FingerPrintRequest_OtherApproval, employee.LevelCode ?? 0, null);
                    break;
            }



            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.Value);
            }

            var fields = GetTemplateFields(signatureLink, fingerPrintRequest, signatoryEmployee, receiverUser, employee);

            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);

            // With an append code set, the subject gets a space and then the Arabic or English
            // employee name. For subject S and EmployeeEnglishName, the result is "S " followed by
            // the English name; any other code appends only the space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                var append = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeArabicName:
                        append = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeEnglishName:
                        append = employee.English_Name;
                        break;

                }

                emailTemplate.Subject = emailTemplate.Subject + " " + append;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Wraps the single recipient in a list and hands subject and body to the shared mail
        /// sender, tagged with this request type, the track and the request id.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long FingerPrintRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> employeeLst = new List<EmployeeModel> { employee };

            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, employeeLst, null, null, emailTemplate.Subject, emailTemplate.Body, FingerPrintRequestId, dataThread);

        }


        /// <summary>
        /// Flattens request and employee data into the fields the Razor templates read. The
        /// request's employee must be non-null. A null signatory or receiver gives empty name
        /// fields rather than an error.
        /// </summary>
        private static FingerPrintRequestFields GetTemplateFields(string signatureLink, FingerPrintRequestModel fingerPrintRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            FingerPrintRequestFields fields = new FingerPrintRequestFields();

            fields.EmployeeName = employee.English_Name;
            fields.EmployeeNameAr = employee.Arabic_Name;
            fields.DepartmentName = employee.DepartmentName;
            fields.DepartmentNameAr = employee.DepartmentNameAr;
            fields.SectionName = employee.SectionName;
            fields.SectionNameAr = employee.SectionNameAr;
            // The request date is written as year-month-day with a fixed pattern, while the time
            // comes preformatted from the request model.
            fields.RequestDate =  fingerPrintRequest.RequestDate.ToString("yyyy-MM-dd");
            fields.RequestTime = fingerPrintRequest.RequestTimeFormatted;
            fields.PositionName = employee.PositionName;
            fields.PositionNameAr = employee.PositionNameAr;
            fields.EmployeeCode= employee.EmployeeCode.ToString();
            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            fields.SignatureLink = signatureLink;
            
            return fields;
        }

        #endregion
    }
}
