/*
 * Drives the signing step for promotion requests. Signers list the requests waiting for them, open
 * one to approve, refuse or invert it, and post one or more signatures in a single call. Each
 * posted signature is checked and saved in its own transaction, and every successful save is
 * collected into a list. After the loop, that list feeds a Firebase push, a workflow hub refresh,
 * an audit of before-and-after signatures and the outgoing emails. The push, audit and email work
 * each runs on its own background thread, so the HTTP response does not wait for it.
 */
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using System.Threading;
using System.Threading.Tasks;
using ERPWeb.Helper;
using BLL.Personal;
using Models.Base;
using Models.Personal;
using Models.Dashboard;
using Models.WorkFlow;
using Models.BasicData;
using BLL.WorkFlow;
using Models.Common;
using BLL.Common;
using BLL.Base;
using PositionModel = Models.Personal.PositionModel;
using MobileNotificationTemplateENItems = Models.Common.MobileNotificationTemplateCodes;
using MenuSettingdUserTypeENItems = Models.WorkFlow.UserTypes;
using EmailTemplateENItems = Models.Base.EmailTemplateCodes;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for the promotion signature screen. It relies on the workflow base controller for
    /// authorization, connection string, language, current user and the notification and logging
    /// helpers.
    /// </summary>
    public class PromotionRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.Promotion;
        /// <summary>
        /// Numeric request type used as the id when loading request-type settings and building
        /// signature links. At the hub call it is cast to the RequestType enum.
        /// </summary>
        private const int RequestTypeInt = 10;

        // GET: WorkFlow/PromotionRequestSignature
        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Viewing the list requires permission 3141; saving from the form and from the post
            // are checked against their own permission codes.
            if (!CheckAuthorization(3141)) return View(UnAuthorized);

            // The request-type settings decide whether a comment is mandatory on refuse and on
            // approve, and the view receives both flags.
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestTypeModel = requestTypeRepo.GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            // A request id from the query string lets the view open that request directly.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }

        /// <summary>
        /// Kendo grid read action that returns the current user's pending promotion signatures,
        /// paged and filtered by the DataSourceRequest.
        /// </summary>
        public ActionResult PromotionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The list is queried only for the first page or an explicit search, and it is then
            // stored in TempData. Later pages reuse that stored list, so paging does not hit the
            // database again.
            if (request.Page == 1 || (isSearch != null && (bool)isSearch))
            {
                // The user filter is always overwritten with the signed-in user, so a client
                // cannot ask for another signer's queue.
                searchModel.SrchUserId = CurrentUser.UserCode;
                PromotionRequestSignatureRepository PromotionRequestSignaturesRepo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["PromotionRequestSignatures"] = PromotionRequestSignaturesRepo.GetPromotionRequestsByUser(searchModel);
            }
            // Peek reads the list without marking it for removal, so it stays available for the
            // next paging request. If nothing is stored, the cast yields null.
            var PromotionRequestSignaturesLst = TempData.Peek("PromotionRequestSignatures") as List<PromotionRequestModel>;
            return Json(PromotionRequestSignaturesLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the signing form for one signature of one request, filled with the request, the
        /// employee's details and image, and the salary range of the position.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization(3142)) return View(UnAuthorized);

            // Both ids arrive encrypted in the URL and are decrypted before conversion.
            // Convert.ToInt32 throws if the decrypted text is not a number.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            PromotionRequestSignatureRepository PromotionRequestSignatureRepo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored signature is read only for its step number. The form model gets just the
            // ids and the step, so approval, comment and date start empty.
            PromotionRequestSignatureModel _model = PromotionRequestSignatureRepo.GetById(id);
            PromotionRequestSignatureModel model = new PromotionRequestSignatureModel()
            {
                PromotionRequestSignatureCode = id,
                PromotionRequestCode = requestId,
                StepNumber = _model.StepNumber
            };


            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            PromotionRequestRepository requestRepo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            PromotionRequestModel requestModel = requestRepo.GetDetails(requestId);
            // The request details lack position and hiring data, so these are copied in from the
            // employee details, both Gregorian and Hijri hiring dates.
            var empModel = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDetails(requestModel.EmployeeCode);
            requestModel.PositionName = empModel.PositionName;
            requestModel.HiringDate = empModel.HiringDate;
            requestModel.HiringDateHijri = empModel.HiringDateHijri;
            EmployeeModel employeeInfo = employeeRepo.GetEmployeeInfo(requestModel.EmployeeCode);
            var employee = employeeInfo;
            var image = await GetEmployeeImage(employeeInfo.EmployeeCode);
            employee.UserImage = image;
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = requestModel;
            PositionRepository positionRepository = new PositionRepository(ConnectionString, CurrentLanguage);
            // The employee's current position supplies the minimum and maximum salary shown next
            // to the promotion figures.
            PositionModel position = positionRepository.GetById(empModel.PositionCode);
            ViewBag.MinimumSalary = position.MinimumSalary;
            ViewBag.MaximumSalary = position.MaximumSalary;
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestTypeModel = requestTypeRepo.GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            // Ajax callers get a partial view for a popup; direct navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Decides whether one posted signature may be saved, and puts the reason for a refusal in
        /// errorMessage. Approved codes are 0 pending, 1 approve, 2 refuse and 3 inversion. First
        /// come the comment rules, then the stored signature's Turn, then its owner. Example:
        /// Approved 3 with an empty comment fails at once with the inversion-required message;
        /// Approved 2 with a comment skips the comment checks and goes on to the Turn checks.
        /// </summary>
        private bool validateSaveSignature(PromotionRequestSignatureModel dto, ref string errorMessage)
        {
            // A missing refusal comment is an error only when the request type makes the refusal
            // comment mandatory; otherwise it passes.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                if (requestTypeRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == 1 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                if (requestTypeRepo.CheckSignatureApprovedComentMandatory(RequestTypeInt))
                {
                    errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            //Inversion Required
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == 0)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            // The Turn and owner checks read the stored row, not the posted one. The posted model
            // already has Turn set to 1 by the caller, and must not be checked here.
            PromotionRequestSignatureRepository repo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
            PromotionRequestSignatureModel signature = repo.GetById(dto.PromotionRequestSignatureCode);

            // Turn 1 means this signature was already acted on; the check blocks a double sign.
            if (signature.Turn == 1)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureActionTaken;
                return false;
            }

            // Turn 2 means an earlier step in the track has not signed yet.
            if (signature.Turn == 2)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }

            // Only the user the signature is assigned to may sign it.
            if (signature.UserCode != CurrentUser.UserCode)
            {
                errorMessage = Models.WorkFlow.Resources.WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bulk sign endpoint. JsonFilter turns the JSON body into the list parameter. Each row is
        /// handled on its own, so one failing row does not stop the others.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<PromotionRequestSignatureModel>))]
        public ActionResult Save(List<PromotionRequestSignatureModel> lstRequestSignatureModel)
        {
            // Bulk signing has its own permission code, separate from the view and form
            // permissions.
            if (!CheckAuthorization(3183)) return View(UnAuthorized);
            int result = 0;
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            TrackRepository trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestTypeModel = requestTypeRepo.GetById(RequestTypeInt);

            PromotionRequestRepository requestRepo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            PromotionRequestSignatureRepository signatureRepo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var oldSignatures = new List<PromotionRequestSignatureModel>();
            var promotionSendMailLst = new List<PromotionSendMailThread>();

            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // 15 is passed as the user-type argument here and again in the mail thread, where the
            // user code is looked up the same way.
            var currentEmployee = employeeRepo.GetEmployeeByUserType(0, 15, CurrentUser.UserCode);

            // When auditing is on, the current signatures are captured before any row is saved, so
            // the audit thread can compare them with the state after saving.
            if (AppSettings.AuditingDataEnabled)
                oldSignatures.AddRange(signatureRepo.GetAllByIdz(
                    lstRequestSignatureModel.Select(x => x.PromotionRequestCode).ToList()));


            // hasError records that at least one row failed. errorMessage is shared across the
            // loop and keeps the last reason set.
            bool hasError = false;
            string errorMessage = string.Empty;
            PromotionRequestModel promotionRequest = null;
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {

                    // Rows still marked pending (0) are skipped without being saved or counted as
                    // errors.
                    if (model.Approved != 0)
                    {
                        // The signing stamp uses the client's local time, converted from UTC. One
                        // instant is used for the date, the time text and the Hijri date, so the
                        // three agree.
                        DateTime datetime = GetClientDateTime(DateTime.UtcNow);
                        model.SignatureDate = datetime;
                        model.SignatureTime = datetime.ToString("HH:mm:ss");
                        model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(datetime);
                        model.UserCode = CurrentUser.UserCode;
                        // Turn 1 marks this signature as acted on once it is saved.
                        model.Turn = 1;


                        int nextUserId = 0;
                        bool isValidSave = false;
                        int nextSignatureId = 0;
                        isValidSave = validateSaveSignature(model, ref errorMessage);
                        if (isValidSave)
                        {
                            // Saving the signature, checking the end of the track and queuing the
                            // notification happen in one ambient transaction. If Complete is not
                            // reached, disposing the scope rolls the signature save back.
                            using (TransactionScope tran = new TransactionScope(TransactionScopeOption.Required))
                            {
                                // SaveSignature returns the user id of the next signer (0 when
                                // none is returned) and gives the next signature id through the
                                // out parameter. The repository's OperationResult reports whether
                                // the save took effect.
                                nextUserId = signatureRepo.SaveSignature(model, out nextSignatureId);
                                result = signatureRepo.OperationResult;
                                if (result > 0)
                                {
                                    isValidSave = true;

                                    promotionRequest = requestRepo.GetPromotionRequestWithSigById(model.PromotionRequestCode);
                                    // The request is reloaded with all of its signatures. If this
                                    // signature holds the highest step number, it is the last step
                                    // of the track.
                                    var maxStepNumber = promotionRequest.PromotionRequestSignatures.Max(x => x.StepNumber);
                                    var stepNumber = promotionRequest.PromotionRequestSignatures.FirstOrDefault(x => x.PromotionRequestSignatureCode == model.PromotionRequestSignatureCode).StepNumber;
                                    // On the last step, and only when email notification is
                                    // enabled, every user type in the track's comma-separated list
                                    // must resolve to an employee for the requester. Example:
                                    // "3,7" parses to 3 and 7, and if type 7 finds no employee the
                                    // row fails unless the track allows skipping. A non-numeric
                                    // entry makes int.Parse throw, and the catch below marks the
                                    // row failed.
                                    if (maxStepNumber == stepNumber && requestTypeModel.SendEmailNotification)
                                    {
                                        var track = trackRepo.GetById(promotionRequest.TrackCode);
                                        if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                                        {
                                            var UserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                            foreach (var UserType in UserTypes)
                                            {
                                                if (employeeRepo.GetEmployeeByUserType(promotionRequest.EmployeeCode, UserType) == null)
                                                {
                                                    if (!track.SkippSendEmailAfterTrack)
                                                    {
                                                        errorMessage = Models.WorkFlow.Resources.WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                                        isValidSave = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    isValidSave = false;
                                }

                                // Only a fully valid row is queued for notification and committed.
                                // The queued item carries the next signer, the next signature and
                                // its step number, and the link to the signature screen.
                                if (isValidSave)
                                {
                                    var nextStepNumber = signatureRepo.GetSignatureStepNumber(nextSignatureId);
                                    promotionSendMailLst.Add(new PromotionSendMailThread
                                    {
                                        PromotionRequest = promotionRequest,
                                        RequestSignatureModel = model,
                                        NextUserId = nextUserId,
                                        NextSignId = nextSignatureId,
                                        StepNumber = nextStepNumber,
                                        SignatureLink = GetSignatureLink(RequestTypeInt, promotionRequest.PromotionRequestCode.GetValueOrDefault())
                                    });

                                    tran.Complete();
                                }
                            }
                        }
                        // A row can fail validation, fail to save, or fail the last-step user-type
                        // check; each sets hasError without stopping the loop.
                        if (!isValidSave)
                        {

                            hasError = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    hasError = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Save Promotion Request Signature Error");
                }
            }


            // A single-row post that failed gets a failure response at once, with no
            // notifications. A multi-row post goes on to notify the rows that succeeded.
            if (hasError && lstRequestSignatureModel.Count == 1) return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });

            // Push notifications go out only when the request type is enabled for mobile. Only
            // rows that saved successfully are in the list.
            if (requestTypeModel.IsMobile)
            {
                SendFirebaseNotification(promotionSendMailLst);
            }

            // Notifies the workflow hub for this request type.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            // The audit compares the snapshot taken before the loop with the state after saving,
            // so it must run after all rows are handled.
            if (AppSettings.AuditingDataEnabled)
                LogDataLstSave(oldSignatures);

            if (requestTypeModel.SendEmailNotification)
            {
                SendMailInThread(promotionSendMailLst);
            }

            // A partial failure in a multi-row post still reports success, but with a message
            // saying some rows had errors.
            if (hasError)
                return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        /// <summary>
        /// Sends one Firebase push per saved signature on a background thread. The request is not
        /// delayed, and a failure there is logged but never reaches the client.
        /// </summary>
        private void SendFirebaseNotification(List<PromotionSendMailThread> promotionSendMailLst)
        {
            // One notification model is built on the request thread from controller state, then
            // mutated and reused for every item inside the thread. Each item's fields are
            // overwritten before sending.
            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
            {
                RequestType = RequestTypeInt,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };

            // Thread-safe settings are captured before the thread starts, so the catch block can
            // log with the app connection, branch and user.
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            var newMailThread = new Thread(t =>
            {
                try
                {
                int notificationTemplateCode = 0; ;
                foreach (PromotionSendMailThread promotionSendMailThread in promotionSendMailLst)
                {

                    firebaseNotification.NextUserId = promotionSendMailThread.NextUserId;
                    firebaseNotification.AddBy = promotionSendMailThread.PromotionRequest.CreatedBy;
                    firebaseNotification.EmployeeCode = promotionSendMailThread.PromotionRequest.EmployeeCode;
                    firebaseNotification.RequestDate = promotionSendMailThread.PromotionRequest.CreationDate;
                    firebaseNotification.TrackCode = promotionSendMailThread.PromotionRequest.TrackCode;
                    // The template code is reset for each item, so a value from the previous item
                    // cannot carry over.
                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 0;
                    // With no next signer, the request counts as finished and gets the completed
                    // template; otherwise approve or reject decides it. Other codes such as
                    // inversion (3) leave the code at 0 and the item is skipped.
                    if (promotionSendMailThread.NextUserId == 0)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)MobileNotificationTemplateENItems.PromotionCompleteApproved;
                    }
                    else if (promotionSendMailThread.RequestSignatureModel.Approved == 1)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)MobileNotificationTemplateENItems.PromotionApprove;
                    }
                    else if (promotionSendMailThread.RequestSignatureModel.Approved == 2)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)MobileNotificationTemplateENItems.PromotionReject;
                    }

                    if (notificationTemplateCode == 0)
                        continue;

                    // While further signers remain, the status is Pending; on the final step it
                    // becomes the signer's Approved value.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = promotionSendMailThread.PromotionRequest.PromotionRequestCode.GetValueOrDefault(),
                        SignatureId = promotionSendMailThread.NextSignId,
                        StepNumber = promotionSendMailThread.StepNumber,
                        RequestStatus = promotionSendMailThread.NextUserId > 0 ? (byte)RequestStatus.Pending : promotionSendMailThread.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };

                    firebaseNotification.SignatureLink = promotionSendMailThread.SignatureLink;

                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(promotionSendMailThread.PromotionRequest, firebaseNotification);

                    SendFirebaseNotificationSig(firebaseNotification);
                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Application, "Error send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            newMailThread.Start();
        }

        /// <summary>
        /// Builds the push template text for one request. The receiver is the next signer if there
        /// is one, otherwise the requesting employee. The current user is the signatory.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PromotionRequestModel promotionRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var empRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            var employeeModel = empRepository.GetEmpInfoForEmailTemplate(promotionRequest.EmployeeCode);
            EmployeeModel employeeUser = empRepository.GetEmployeeByUserType(0, (int)MenuSettingdUserTypeENItems.Employee, firebaseNotification.CurrentUserCode);
            EmployeeModel createdEmployee = empRepository.GetEmpMiniInfo(promotionRequest.EmployeeCode);

            MobileNotificationTemplateRepository mobileNotificationTemplateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            // The template is chosen by the notification code set on the shared model, together
            // with the request type.
            MobileNotificationTemplateModel mobileNotificationTemplateModel = mobileNotificationTemplateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel recieverUser;
            if (firebaseNotification.NextUserId != 0)
            {
                recieverUser = empRepository.GetEmployeeByUserType(0, (int)MenuSettingdUserTypeENItems.Employee, firebaseNotification.NextUserId);
            }
            else
            {
                recieverUser = employeeModel;
            }


            PromotionRequestFields promotionRequestFildes = GetTemplateFields(firebaseNotification.SignatureLink, promotionRequest,
                employeeUser, recieverUser,
                employeeModel
                );

            // Both language bodies are Razor templates filled from the same field set.
            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(promotionRequestFildes);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(promotionRequestFildes);
            return mobileNotificationTemplateModel;
        }

        /// <summary>
        /// Collects the values that the email and push templates use. A null signatory or receiver
        /// yields empty names rather than an exception, but the employee must not be null.
        /// </summary>
        private static PromotionRequestFields GetTemplateFields(string signatureLink, PromotionRequestModel promotionRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            var PromotionRequestFields = new PromotionRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,

                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,

                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,

                PromotionDate = promotionRequest.EffectDate.ToString("yyyy-MM-dd")
            };

            PromotionRequestFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            PromotionRequestFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;

            PromotionRequestFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            PromotionRequestFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;

            PromotionRequestFields.SignatureLink = signatureLink;

            return PromotionRequestFields;
        }



        /// <summary>
        /// Sends all email and in-app notifications for the saved signatures on a background
        /// thread. Repositories and the current employee are created inside the thread from
        /// connection values captured on the request thread.
        /// </summary>
        private void SendMailInThread(List<PromotionSendMailThread> promotionSendMailLst)
        {
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            var newMailThread = new Thread(t =>
            {
                try
                {
                    EmployeeRepository EmployeeRepositoryRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var currentEmployee = EmployeeRepositoryRepo.GetEmployeeByUserType(0, 15, dataThread.UserCode);
                    TrackRepository trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);

                    foreach (PromotionSendMailThread promotionSendMailThread in promotionSendMailLst)
                    {

                        var requestModel = promotionSendMailThread.PromotionRequest;
                        var signatureModel = promotionSendMailThread.RequestSignatureModel;
                        var signatureLink = promotionSendMailThread.SignatureLink;

                        // The creator is looked up by the request's CreatedBy user code, so the
                        // creator can be mailed when the request is refused or approved.
                        var creationEmployee = EmployeeRepositoryRepo.GetEmployeeByUserType(0, (int)MenuSettingdUserTypeENItems.Employee, requestModel.CreatedBy);


                        // When the request's DepartmentApproval is 1, the track's after-track
                        // recipients are mailed. Employees resolved from the track's user types
                        // use the track's own after-track template. The track's fixed address uses
                        // the default template chosen by the Approved value.
                        if (requestModel.DepartmentApproval == 1)
                        {
                            var track = trackRepo.GetById(requestModel.TrackCode);
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                var UserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var UserType in UserTypes)
                                {
                                    var wfNotificationEmployee = EmployeeRepositoryRepo.GetEmployeeByUserType(requestModel.EmployeeCode, UserType);

                                    if (wfNotificationEmployee != null)
                                    {
                                        var AfterTrackMailBody = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                                            wfNotificationEmployee, EmployeeRepositoryRepo, emailTemplateRepo, track.EmailUserTypeAfterTrackTemplateCode);

                                        SendMail(wfNotificationEmployee, AfterTrackMailBody, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                // The fixed address is wrapped in a bare employee model with only
                                // EMail set, since SendMail expects an employee.
                                EmployeeModel wfNotificationEmployee = new EmployeeModel();
                                var AfterTrackMailBody = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                                    null, EmployeeRepositoryRepo, emailTemplateRepo);
                                wfNotificationEmployee.EMail = track.SendEmailAfterTrack;

                                SendMail(wfNotificationEmployee, AfterTrackMailBody, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                            }
                        }

                        // The requesting employee is always mailed with the template that matches
                        // the signer's action.
                        var empMiniInfo = EmployeeRepositoryRepo.GetEmpMiniInfo(requestModel.EmployeeCode);
                        EmailTemplateModel emailTemplateModel = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                            empMiniInfo, EmployeeRepositoryRepo, emailTemplateRepo);

                        SendMail(empMiniInfo, emailTemplateModel, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                        // If another signer follows, that user is mailed with the emptype 0
                        // template, which is the notice-to-creator template in MailBody.
                        if (promotionSendMailThread.NextUserId != 0)
                        {
                            var nextUserCode = EmployeeRepositoryRepo.GetEmployeeByUserType(0, 15, promotionSendMailThread.NextUserId);
                            var nextTrackEmailBody = MailBody(signatureLink, requestModel, 0, currentEmployee,
                                nextUserCode, EmployeeRepositoryRepo, emailTemplateRepo);
                            SendMail(nextUserCode, nextTrackEmailBody, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                        }

                        var requestEmpUserId = EmployeeRepositoryRepo.GetUserIdByEmployeeCode(requestModel.EmployeeCode);
                        // On refusal, the creator is also mailed, unless the creator's user is the
                        // requesting employee's own user. That employee was already mailed above,
                        // so this avoids a duplicate.
                        if (signatureModel.Approved == 2)
                        {
                            bool isValidUser = true;
                            if (requestEmpUserId.HasValue && requestModel.CreatedBy == requestEmpUserId) isValidUser = false;

                            if (isValidUser)
                            {
                                EmailTemplateModel _emailTemplateModel = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                               creationEmployee, EmployeeRepositoryRepo, emailTemplateRepo);
                                SendMail(creationEmployee, _emailTemplateModel, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                            }
                        }
                        // The same creator mail with the same duplicate guard is sent when the
                        // request's DepartmentApproval is 1 and this signature approved it.
                        if (requestModel.DepartmentApproval == 1 && signatureModel.Approved == 1)
                        {
                            bool isValidUser = true;
                            if (requestEmpUserId.HasValue && requestModel.CreatedBy == requestEmpUserId) isValidUser = false;

                            if (isValidUser)
                            {
                                EmailTemplateModel _emailTemplateModel = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                                   creationEmployee, EmployeeRepositoryRepo, emailTemplateRepo);
                                SendMail(creationEmployee, _emailTemplateModel, requestModel.TrackCode, requestModel.PromotionRequestCode.GetValueOrDefault(), dataThread);
                            }
                        }

                        // For a DepartmentApproval of 1 or 2, the requesting employee also gets an
                        // in-app workflow notification, but only if the employee has a user
                        // account (UserId above 0).
                        if (requestModel.DepartmentApproval == 1 || requestModel.DepartmentApproval == 2)
                        {
                            if (empMiniInfo.UserId > 0)
                            {

                                EmailTemplateModel _emailTemplateModel = MailBody(signatureLink, requestModel, signatureModel.Approved, currentEmployee,
                               creationEmployee, EmployeeRepositoryRepo, emailTemplateRepo);
                                DateTime dateTime = GetClientDateTime(DateTime.UtcNow);
                                SendWorkFlowNotificationToUser(dateTime, requestModel.PromotionRequestCode.Value, _emailTemplateModel, empMiniInfo.UserId, dataThread);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Application, "Error send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            newMailThread.Start();
        }

        /// <summary>
        /// Writes audit entries that pair each signature's state before the save with its state
        /// after it, one batch per request, on a background thread. Repositories are created on the
        /// request thread and used inside the thread.
        /// </summary>
        private void LogDataLstSave(List<PromotionRequestSignatureModel> oldSignatures)
        {
            LogDataThread logDataThread = GetLogDataThread();
            var requestRepo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            var signatureRepo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);


            // The snapshot may hold several signatures per request, so the request codes are
            // deduplicated to reload each request once.
            var promtionRequestIdLst = oldSignatures.Select(x => x.PromotionRequestCode).Distinct().ToList();

            var newMailThread = new Thread(t =>
            {

                try
                {
                    foreach (int promtionRequestId in promtionRequestIdLst)
                    {
                        var promtionRequest = requestRepo.GetPromotionRequestWithSigById(promtionRequestId);
                        var newSignatures = promtionRequest.PromotionRequestSignatures;
                        var auditingList = new List<LoggingModel>();
                        foreach (PromotionRequestSignatureModel newEntity in newSignatures)
                        {
                            // Single throws unless exactly one snapshot row has the same signature
                            // code. The catch below would log it, and the remaining requests would
                            // then not be audited.
                            var oldEntity = oldSignatures.Single(p => p.PromotionRequestSignatureCode == newEntity.PromotionRequestSignatureCode);

                            auditingList.Add(new LoggingModel
                            {
                                Remarks = "Updating Promotion request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الترقية",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        // A non-zero DepartmentApproval is logged as a change from 0, so the
                        // request's final decision appears in the audit beside the signature
                        // changes.
                        if (promtionRequest.DepartmentApproval != 0)
                        {
                            auditingList.Add(new LoggingModel
                            {
                                Remarks = "Updating Promotion request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الترقية",
                                AuditType = AuditTypes.Update,
                                OldEntity = new PromotionRequestModel { PromotionRequestCode = promtionRequestId, DepartmentApproval = 0 },
                                NewEntity = new PromotionRequestModel { PromotionRequestCode = promtionRequestId, DepartmentApproval = promtionRequest.DepartmentApproval }
                            });
                        }

                        if (auditingList.Count > 0)
                        {
                            LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.PromotionRequestSignature, auditingList,
                                logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                        }
                    }

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Application, "Log Data Error From Menu :PromotionRequestSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true };
            newMailThread.Start();
        }

        /// <summary>
        /// Picks and fills the email template for a promotion notice. The Approved value chooses
        /// the template: 0 for the creator/next-signer notice, 1 for approval, 2 for refusal, each
        /// at the employee's level (0 when no level is set). An after-track template code, when
        /// given, replaces that choice. Any other Approved value with no after-track code leaves
        /// the empty model created here.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, PromotionRequestModel promotionRequest, byte emptype, EmployeeModel signatoryEmployee,
            EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var employee = empRepository.GetEmpInfoForEmailTemplate(promotionRequest.EmployeeCode);
            var emailTemplateModel = new EmailTemplateModel();
            switch (emptype)
            {
                //For CreatedBy
                case 0:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateENItems.PromotionNotificationToCreator, employee.LevelCode.GetValueOrDefault());
                    break;
                //Approve Mail
                case 1:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateENItems.PromotionNotificationToApprivedEmployee, employee.LevelCode.GetValueOrDefault());
                    break;
                //Refuse Mail
                case 2:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateENItems.PromotionNotificationToRejectedEmployee, employee.LevelCode.GetValueOrDefault());
                    break;
            }

            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplateModel = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            var PromotionRequestFields = GetTemplateFields(signatureLink, promotionRequest, signatoryEmployee, receiverUser,
                employee);

            // Only the body is Razor-parsed; the subject is used as stored, apart from the
            // optional name appended below.
            emailTemplateModel.Body = emailTemplateModel.Body.RazorParse(PromotionRequestFields);

            // The template can ask for the employee's Arabic or English name to be appended to the
            // subject after a space. An unknown append code still adds the space, but no name.
            if (emailTemplateModel.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplateModel.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.ArabicName:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EnglishName:
                        subjectAppend = employee.English_Name;
                        break;
                    default:
                        break;
                }
                emailTemplateModel.Subject += " " + subjectAppend;
            }
            return emailTemplateModel;
        }

        /// <summary>
        /// Sends one template to one employee through the shared async mail helper, tagged with the
        /// promotion request type, the track and the request id. The helper takes a list of
        /// recipients, so the single employee is wrapped in one. Null is passed for the two
        /// arguments between the recipients and the subject.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long promotionRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> emails = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImagesAsync(Models.Base.RequestType.Promotion, trackId, emails, null, null, emailTemplate.Subject,
                emailTemplate.Body, promotionRequestId, dataThread);
        }
    }
}
