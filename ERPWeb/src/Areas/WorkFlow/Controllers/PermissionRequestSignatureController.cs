/*
 * Serves the approval screen for permission requests. An authorized user lists the requests
 * waiting on their signature, opens one with its attendance, shift and monthly-count context, and
 * posts approve, refuse or other decisions for one or many rows. Each posted row is checked
 * against the stored signature, then saved in its own transaction together with an optional
 * mission place update and, on the last step, a check of the track's after-track recipients. Rows
 * that commit are collected into one list, which drives the e-mail or WhatsApp messages, the
 * mobile push notifications and the audit entries; these run on background threads that log their
 * own errors.
 */
using ERPWeb.Helper;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Configuration;
using System.Web.Mvc;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using Resources = Models.WorkFlow.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PermissionRequestSignatureController : WorkFlowBaseController
    {
        #region Constants

        /// <summary>
        /// The request type this controller works on, kept both as the enum and as its integer
        /// value.
        /// </summary>
        private const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.PermissionRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        #endregion

        #region Action

        [Audit]
        public ActionResult Index(int? requestId)
        {
                        
            //check code มี คือ 3040

            if (this.CheckAuthorization(3040))
            {
                // Reads the permission request type's settings so the view knows whether a refusal
                // or an approval must carry a comment; the posted Save checks the same rules again
                // in ValidateSaveSignature.
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(this.ConnectionString, this.CurrentLanguage);

                RequestTypeModel requestType = requestTypeRepository.GetById((int)Models.Base.RequestType.PermissionRequest);
                
                ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
                ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

                // The request id reaches the view only when the caller supplies one; otherwise
                // ViewBag.RequestId is left unset.
                if (requestId.HasValue)
                {
                    ViewBag.RequestId = requestId;
                }
                return View();
            }
            return View(UnAuthorized);
        }

        /// <summary>
        /// Grid data source backed by a cached list. The repository is queried only for the first
        /// page or when isSearch is true, and the result is kept in TempData. Later paging, sorting
        /// and filtering requests are applied in memory to that stored list.
        /// </summary>
        public ActionResult PermissionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch.GetValueOrDefault())
            {
                // The user filter is overwritten with the signed-in user's code, so any user id
                // the client posts is ignored.
                searchModel.SrchUserId = CurrentUser.UserCode;
                PermissionRequestSignatureRepository repo = new PermissionRequestSignatureRepository(this.ConnectionString, this.CurrentLanguage);
                TempData["PermissionRequestSignatures"] = repo.GetPermissionRequestByUser(searchModel);
            }

            // Peek reads the entry without marking it for removal, so the same list is still there
            // for the next page request.
            var list = TempData.Peek("PermissionRequestSignatures") as List<PermissionRequestModel>;

            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the signing form for one signature row. Both ids arrive encrypted in the URL and
        /// are decrypted and converted before use, and Convert throws if a decrypted value is not
        /// numeric. The view gets the request details, attendance, track ordering, employee profile
        /// and image, shift type, monthly permission count and comment rules through ViewBag.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (this.CheckAuthorization(3041))
            {
                int Id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));

                long requestId = Convert.ToInt64(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));
                PermissionRequestSignatureRepository repository = new PermissionRequestSignatureRepository(this.ConnectionString, this.CurrentLanguage);

                EmployeeRepository employeeRepository = new EmployeeRepository(this.ConnectionString, this.CurrentLanguage);
                PermissionRequestRepository permissionRequestRepository = new PermissionRequestRepository(this.ConnectionString, this.CurrentLanguage);
                TrackRepository trackRepository = new TrackRepository(this.ConnectionString);
                EmployeeRepository empRepositry = new EmployeeRepository(ConnectionString, this.CurrentLanguage);
                RequestTypeRepository requestTypeRepository = new RequestTypeRepository(this.ConnectionString, this.CurrentLanguage);

                PermissionRequestSignatureModel sig = repository.GetById(Convert.ToInt64(Id));

                PermissionRequestModel permissionRequest = permissionRequestRepository.GetById(requestId);

                ViewBag.permissionRequestDetails = permissionRequestRepository.GetDetailsById(requestId);

                ViewBag.TimeAttendance = repository.GetEmployeeAttendance(permissionRequest.EmployeeId, permissionRequest.PermissionsDate, permissionRequest.PermissionRequestId.GetValueOrDefault());

                // The configured mission permission code decides whether the view also shows the
                // mission's year and period. ConfigValue must parse as an integer or Convert
                // throws.
                int missionPermissionCode = Convert.ToInt32(CommonHelper.GetConfigParameter("WFPermissionMissionNo").ConfigValue);

                ViewBag.TimePermissionCode = permissionRequest.TimePermissionCode;

                if (permissionRequest.TimePermissionCode == missionPermissionCode)
                {
                    ViewBag.TimePermissionCode = permissionRequest.TimePermissionCode;
                    ViewBag.PYear = permissionRequest.PYear;
                    // Period is matched against the month lookup codes and replaced by that
                    // month's display name; if no code matches, the result is null.
                    ViewBag.Period = CommonHelper.GetMonths().Where(p => p.LookupCode == permissionRequest.Period).Select(p => p.LookupName).FirstOrDefault();
                }

                TrackModel track = trackRepository.GetById(permissionRequest.TrackCode);
                ViewBag.TrackIsOrdered = track.IsOrdered;

                EmployeeModel employeeInfo = employeeRepository.GetEmployeeInfo(permissionRequest.EmployeeId);
                // The image is fetched asynchronously by employee code and attached to the profile
                // model before the model goes to the view.
                employeeInfo.UserImage = await this.GetEmployeeImage(employeeInfo.EmployeeCode);
                ViewBag.EmployeeModel = employeeInfo;

                // The same start-period setting is passed to both the shift-type query and the
                // per-month count query, so both receive one value.
                ConfigParameterModel param = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");

                ViewBag.ShiftType = empRepositry.GetEmployeeShiftType(permissionRequest.EmployeeId, permissionRequest.PermissionsDate, Convert.ToInt32(param.ConfigValue));

                ViewBag.PermissionCountPerMonth = repository.GetPermissionCountPerMonth(permissionRequest.EmployeeId, Convert.ToInt32(param.ConfigValue), permissionRequest.PermissionsDate);


                RequestTypeModel requestTypes = requestTypeRepository.GetById((int)Models.Base.RequestType.PermissionRequest);

                ViewBag.SignatureRefusedComentMandatory = requestTypes.SignatureRefusedComentMandatory;
                ViewBag.SignatureApprovedCommentMandatory = requestTypes.SignatureApprovedCommentMandatory;

                // Only the ids and the step number go into the model. The decision and comment are
                // filled in on the form and posted back to the list overload of Save.
                return View(new PermissionRequestSignatureModel
                {
                    PermissionRequestSignatureId = Id,
                    PermissionRequestId = requestId,
                    StepNumber = sig.StepNumber
                });
            }
            return View(UnAuthorized);
        }

        /// <summary>
        /// Checks one posted decision in a fixed order: the comment rule for the chosen decision,
        /// then the stored signature's turn, then its owner. The first failure sets errorMessage
        /// and returns false. A refusal or an approval needs a comment only when the request type's
        /// flag, read fresh from the database, says so; an inverse decision always needs one. For
        /// example, a refusal with an empty comment and the refused flag set fails at once, before
        /// the stored row is read.
        /// </summary>
        private bool ValidateSaveSignature(PermissionRequestSignatureModel dto, ref string errorMessage)
        {

            if (dto.Approved == (byte)ApprovedSignature.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(this.ConnectionString, this.CurrentLanguage).CheckSignatureRefusedComentMandatory((int)Models.Base.RequestType.PermissionRequest))
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)ApprovedSignature.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(this.ConnectionString, this.CurrentLanguage).CheckSignatureApprovedComentMandatory((int)Models.Base.RequestType.PermissionRequest))
                {
                    errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)ApprovedSignature.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (byte)ApprovedSignature.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }
            // Turn and user come from the stored row rather than the posted one. A row that was
            // signed in the meantime, or that belongs to another signer, is therefore rejected
            // even when the client sends stale data. A null Turn is treated as zero.
            PermissionRequestSignatureModel model = new PermissionRequestSignatureRepository(this.ConnectionString, this.CurrentLanguage).GetById(dto.PermissionRequestSignatureId);
            if (model.Turn.GetValueOrDefault() == (int)Turn.Signature)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            };
            if (model.Turn.GetValueOrDefault() == (int)Turn.PendingSignature)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            };
            if (model.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;

        }

        /// <summary>
        /// Saves a batch of decisions posted as JSON. Each row is handled on its own: a failing row
        /// is skipped and flagged while the other rows still commit and are notified. A one-row
        /// batch reports its own error. A larger batch always reports success, with a different
        /// message when some rows failed.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<PermissionRequestSignatureModel>))]
        public ActionResult Save(List<PermissionRequestSignatureModel> lstRequestSignatureModel)
        {
            //check code มี คือ 3042
            if (this.CheckAuthorization(3042))
            {
                RequestTypeRepository requestTypes = new RequestTypeRepository(this.ConnectionString, this.CurrentLanguage);
                TrackRepository trackRepository = new TrackRepository(this.ConnectionString, this.CurrentLanguage);
                RequestTypeModel requestType = requestTypes.GetById((int)RequestType.PermissionRequest);
                PermissionRequestRepository permissionRequestRepository = new PermissionRequestRepository(this.ConnectionString, this.CurrentLanguage);

                List<PermissionRequestSignatureModel> oldEntitiesList = new List<PermissionRequestSignatureModel>();
                bool isSendError = false;
                string message = string.Empty;

                //Date & Time WithHour Offset
                DateTime signatureDate = GetClientDateTime(DateTime.UtcNow);

                PermissionRequestSignatureRepository permissionRequestSignatureRepository = new PermissionRequestSignatureRepository(this.ConnectionString, this.CurrentLanguage);
                EmployeeRepository employeeRepository = new EmployeeRepository(this.ConnectionString, this.CurrentLanguage);

                var currentUser = employeeRepository.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, CurrentUser.UserCode);

                // The old signatures are captured before any save so that LogDataLstSave can pair
                // them with the saved state. With auditing off, the list stays empty and no audit
                // entries are produced.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntitiesList.AddRange(permissionRequestSignatureRepository.GetAllByIdz(lstRequestSignatureModel.Select(x => x.PermissionRequestId).Distinct().ToList()));
                }

                // Send Mail Array | Thread
                List<PermissionSendMailThread> permissionSendMailLst = new List<PermissionSendMailThread>();

                // Any row with an Approved value of zero rejects the whole batch before any row is
                // validated or saved.
                if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                    return Json(new { isSuccess = false, message = ValidationMessageRes.SelectAnotherOption });

                foreach (PermissionRequestSignatureModel signature in lstRequestSignatureModel)
                {
                    try
                    {
                        // Rows still marked pending are passed over and are not counted as errors.
                        if (signature.Approved != (byte)ApprovedSignature.Pending)
                        {
                            int nextUserId = 0;
                            bool status = false;
                            long signId = 0;


                            // message is shared by all rows, so it holds the last error set by any
                            // row. It is returned only when the batch has a single row.
                            status = this.ValidateSaveSignature(signature, ref message);
                            if (status)
                            {
                                // The signing fields are set on the posted model itself, and that
                                // same object later carries the decision into the notification
                                // list. The one signatureDate taken before the loop is used for
                                // every row, so a batch shares one date and time; the time is
                                // written in 24-hour form and the Hijri date is derived from it.
                                signature.SignatureDate = signatureDate;
                                signature.SignatureTime = signatureDate.ToString("HH:mm:ss");
                                signature.SignatureDateHijri = DateUtilities.ConvertDateToHijri((DateTime)signature.SignatureDate);
                                signature.Turn = (int)Turn.Signature;
                                signature.UserId = CurrentUser.UserCode;

                                PermissionRequestModel permissionRequestInfo = new PermissionRequestModel();

                                // Each row gets its own transaction. The signature, the mission
                                // place and the after-track check commit together only when
                                // Complete is reached. Any failure or exception leaves the scope
                                // uncompleted, and disposing the scope then rolls the row back.
                                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                                {
                                    // SaveSignature returns the next signer's user id, or zero
                                    // when there is none. It also outputs the saved id into
                                    // signId, which is then used for the step number and for
                                    // NextSignId.
                                    nextUserId = permissionRequestSignatureRepository.SaveSignature(signature, out signId);

                                    if (CommonHelper.CheckAuthorization(15466)) //Site And Work Place For Mission
                                    {
                                        if (signature.MissionPlaceCode.HasValue)
                                        {
                                            permissionRequestSignatureRepository.UdatetRequestMissionPlace(signature.PermissionRequestId, signature.MissionPlaceCode.GetValueOrDefault());
                                        }
                                    }

                                    // Success is taken again from the repository's
                                    // OperationResult, which replaces the validation result.
                                    status = permissionRequestSignatureRepository.OperationResult > 0;
                                    if (status)
                                    {
                                        permissionRequestInfo = permissionRequestRepository.GetById(signature.PermissionRequestId);

                                        if (requestType.SendEmailNotification)
                                        {
                                            // This check can set status to false. Complete is then
                                            // never reached, so an otherwise successful signature
                                            // is undone.
                                            CheckSendEmailAfterTrackToUserType(trackRepository, requestType, ref message, employeeRepository, signature, ref status, permissionRequestInfo);
                                        }
                                    }

                                    if (status)
                                    {
                                        int stepnumber = permissionRequestSignatureRepository.GetSignatureStepNumber(signId);

                                        // Only committed rows are queued. After the loop, this
                                        // list feeds the push, mail and WhatsApp senders.
                                        permissionSendMailLst.Add(new PermissionSendMailThread()
                                        {
                                            NextUserId = nextUserId,
                                            PermissionRequest = permissionRequestInfo,
                                            RequestSignatureModel = signature,
                                            NextSignId = (int)signId,
                                            StepNumber = stepnumber,
                                            SignatureLink = this.GetSignatureLink((int)RequestType.PermissionRequest, permissionRequestInfo.PermissionRequestId.GetValueOrDefault()),
                                        });
                                        scope.Complete();
                                    }
                                }
                            }
                            // A validation failure and a rolled-back save both mark the batch as
                            // partly failed.
                            if (!status) isSendError = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception in one row is logged and marks the batch as partly failed,
                        // and the loop goes on to the next row.
                        isSendError = true;
                        BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Permission Request Signature Error");
                    }
                }

                if (isSendError && lstRequestSignatureModel.Count == 1)
                    return Json(new { isSuccess = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

                // Firebase Notification
                if (requestType.IsMobile) SendFirebaseNotification(permissionSendMailLst);

                // The hub call, the audit log and the messages run once all rows are done, whether
                // or not some rows failed.
                StartWorkFlowHub((int)Models.Base.RequestType.PermissionRequest);
                LogDataLstSave(oldEntitiesList);
                // WhatsApp is requested only when the service is available and the request type
                // enables asynchronous WhatsApp messages.
                SendMailInThread(permissionSendMailLst, requestType.SendEmailNotification, this.HasWhatsAppService && requestType.AsyncWhatsAppMessage);

                if (!isSendError)
                    return Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
                else
                    return Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            else
            {
                return View(UnAuthorized);
            }
        }

        #endregion Action

        #region Private Methods

        /// <summary>
        /// Acts only when the signature being saved has the request's highest step number. For
        /// example, with steps 1, 2 and 3, signing step 3 loads the track and splits its comma list
        /// of user types, say "4,7", into 4 and 7. If either type has no employee record for the
        /// requester and the track does not allow skipping, status becomes false and message
        /// explains why. A non-numeric list entry makes int.Parse throw, and Save treats that as a
        /// failed row.
        /// </summary>
        private static void CheckSendEmailAfterTrackToUserType(TrackRepository trackRepo, RequestTypeModel requestTypes, ref string message, EmployeeRepository empRepository, PermissionRequestSignatureModel requestSignatureModel, ref bool status, PermissionRequestModel request)
        {
            int maxStepNumber = request.PermissionRequestSignatures.Select(x => x.StepNumber).Max();
            int stepNumber = request.PermissionRequestSignatures.FirstOrDefault(x => x.PermissionRequestSignatureId == requestSignatureModel.PermissionRequestSignatureId).StepNumber;
            if ((maxStepNumber == stepNumber) && requestTypes.SendEmailNotification)
            {
                TrackModel trackModel = trackRepo.GetById(request.TrackCode);

                if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                {
                    var sendMailList = trackModel.SendEmailAfterTrackToUserTypes.Split(new char[] { ',' }).Select(int.Parse).ToList();

                    foreach (var type in sendMailList)
                    {
                        var userRecord = empRepository.GetEmployeeByUserType(request.EmployeeId, type);
                        if (userRecord == null && !trackModel.SkippSendEmailAfterTrack)
                        {
                            status = false;
                            message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the follow-up messages for each committed row on a background thread. The
        /// repositories are built from dataThread's connection settings and user code, which are
        /// gathered on the request thread before the thread starts. Because IsBackground is true,
        /// the thread does not keep the process alive. An exception stops the loop for all
        /// remaining rows and is logged through WriteLogThread.
        /// </summary>
        private void SendMailInThread(List<PermissionSendMailThread> permissionSendMailLst, bool isSendEmailNotification, bool isSendWhatsAppMessage)
        {
            SendEmailDataThread dataThread = this.GetSendEmailDataThread();

            Thread t = new Thread(delegate (object data)
            {
                try
                {
                    EmployeeRepository employeeRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var currentUser = employeeRepo.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, dataThread.UserCode);

                    TrackRepository trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    LookupRepository commonRepositry = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);

                    foreach (PermissionSendMailThread p in permissionSendMailLst)
                    {
                        PermissionRequestModel permissionRequest = p.PermissionRequest;
                        PermissionRequestSignatureModel _requestSignatureModel = p.RequestSignatureModel;
                        string signatureLink = p.SignatureLink;

                        // The account that created the request, looked up by AddBy; it receives
                        // the creator notifications below.
                        EmployeeModel requestEmployeemodel = employeeRepo.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, permissionRequest.AddBy);

                        // When DepartmentApproval is 1, the track's after-track recipients are
                        // notified. Each listed user type that has a matching employee gets the
                        // track's own template. The fixed SendEmailAfterTrack address gets an
                        // e-mail only, because WhatsApp is forced off for it.
                        if (permissionRequest.DepartmentApproval == 1)
                        {

                            TrackModel trackModel = trackRepo.GetById(permissionRequest.TrackCode);

                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                            {
                                var sendMailList = trackModel.SendEmailAfterTrackToUserTypes.Split(new char[] { ',' }).Select(int.Parse).ToList();

                                foreach (var type in sendMailList)
                                {
                                    EmployeeModel userRecord = employeeRepo.GetEmployeeByUserType(permissionRequest.EmployeeId, type);

                                    if (userRecord != null)
                                    {
                                        var mailtTemplate = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, userRecord, employeeRepo, emailTemplateRepo, commonRepositry, trackModel.EmailUserTypeAfterTrackTemplateCode);
                                        SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.PermissionRequest, permissionRequest.TrackCode, new List<EmployeeModel>() { userRecord }, null, null, mailtTemplate, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrack))
                            {
                                var mailtTemplateUsers = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, null, employeeRepo, emailTemplateRepo, commonRepositry);
                                EmployeeModel emp = new EmployeeModel();
                                emp.EMail = trackModel.SendEmailAfterTrack;
                                SendSignatureNotification(isSendEmailNotification, false, RequestType.PermissionRequest, permissionRequest.TrackCode, new List<EmployeeModel>() { emp }, null, null, mailtTemplateUsers, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);
                            }
                        }

                        // The employee the permission is for is notified of every saved decision.
                        EmployeeModel employeeModel = employeeRepo.GetEmpMiniInfo(permissionRequest.EmployeeId);

                        EmailTemplateModel employeeTemplate = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, employeeModel, employeeRepo, emailTemplateRepo, commonRepositry);
                        SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.PermissionRequest, permissionRequest.TrackCode,
                                                                                                     new List<EmployeeModel>() { employeeModel },
                                                                                                     null, null, employeeTemplate, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);

                        // When a next signer exists, that signer gets the pending-template
                        // message.
                        if (p.NextUserId != 0)
                        {
                            EmployeeModel employeeModelNext = employeeRepo.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, p.NextUserId);
                            EmailTemplateModel employeeTemplateNext = MailBody(signatureLink, permissionRequest, (byte)ApprovedSignature.Pending, currentUser, employeeModelNext, employeeRepo, emailTemplateRepo, commonRepositry);
                            SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.PermissionRequest, permissionRequest.TrackCode, new List<EmployeeModel>() { employeeModelNext },
                                                                                                                                                                                     null, null, employeeTemplateNext, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);
                        }

                        // The employee's own user id is compared with AddBy so that the creator
                        // gets no second copy when the creator is that employee. A creator who is
                        // someone else hears of every refusal, but of an approval only when
                        // DepartmentApproval is 1.
                        int? userId = employeeRepo.GetUserIdByEmployeeCode(permissionRequest.EmployeeId);
                        if (_requestSignatureModel.Approved == (byte)ApprovedSignature.Refused)
                        {
                            if (!(userId.HasValue && permissionRequest.AddBy == userId.GetValueOrDefault()))
                            {
                                EmailTemplateModel requestOwnerTemplate = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, requestEmployeemodel, employeeRepo, emailTemplateRepo, commonRepositry);
                                SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.PermissionRequest, permissionRequest.TrackCode, new List<EmployeeModel>() { requestEmployeemodel },
                                                                                                                                                                                             null, null, requestOwnerTemplate, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);
                            }
                        }
                        if (permissionRequest.DepartmentApproval == 1 && _requestSignatureModel.Approved == (byte)ApprovedSignature.Approved)
                        {
                            //ignore if the request created by the same employee
                            if (!(userId.HasValue && permissionRequest.AddBy == userId.GetValueOrDefault()))
                            {
                                EmailTemplateModel requestOwnerTemplate = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, requestEmployeemodel, employeeRepo, emailTemplateRepo, commonRepositry);
                                SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.PermissionRequest, permissionRequest.TrackCode, new List<EmployeeModel>() { requestEmployeemodel },
                                                                                                                                                                                             null, null, requestOwnerTemplate, permissionRequest.PermissionRequestId.GetValueOrDefault(), dataThread);
                            }
                        }

                        // An in-app workflow notification goes to the employee's user account when
                        // DepartmentApproval equals the approved or refused value and the employee
                        // has a user id. It uses the creator-based template.
                        if (permissionRequest.DepartmentApproval == (byte)ApprovedSignature.Approved || permissionRequest.DepartmentApproval == (byte)ApprovedSignature.Refused)
                        {
                            if (employeeModel.UserId > 0)
                            {
                                EmailTemplateModel employeeApprovalStatusTemplate = MailBody(signatureLink, permissionRequest, _requestSignatureModel.Approved, currentUser, requestEmployeemodel, employeeRepo, emailTemplateRepo, commonRepositry);
                                SendWorkFlowNotificationToUser(this.GetClientDateTime(DateTime.UtcNow), (int)permissionRequest.PermissionRequestId, employeeApprovalStatusTemplate, employeeModel.UserId, dataThread);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    BLL.Base.LogInterface.WriteLogThread(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Error Send Mail In Thread", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };

            t.Start();
        }

        /// <summary>
        /// Writes audit entries that compare the captured old signatures with the saved state. On a
        /// background thread it reloads each touched request with its signatures, pairs every
        /// current signature with the captured row of the same id, and records one update entry per
        /// pair. A nonzero DepartmentApproval is also logged, as a change from 0.
        /// </summary>
        private void LogDataLstSave(List<PermissionRequestSignatureModel> oldSignatures)
        {
            PermissionRequestRepository repository_ = new PermissionRequestRepository(this.ConnectionString, this.CurrentLanguage);
            PermissionRequestSignatureRepository repository = new PermissionRequestSignatureRepository(this.ConnectionString, this.CurrentLanguage);

            // The request ids come from the captured list, so when that list is empty nothing is
            // reloaded or logged.
            List<long> permissionRequestIdLst = oldSignatures.Select(x => x.PermissionRequestId).Distinct().ToList();

            LogDataThread logDataThread = this.GetLogDataThread();

            Thread t = new Thread(delegate (object data)
            {
                try
                {
                    List<LoggingModel> logLst = new List<LoggingModel>();
                    List<PermissionRequestModel> _lstAll = repository.GetListRequestWithSigByRequestIdz(permissionRequestIdLst);

                    foreach (var permissionRequestId in permissionRequestIdLst)
                    {
                        PermissionRequestModel old = _lstAll.FirstOrDefault(p => p.PermissionRequestId == permissionRequestId);

                        foreach (var newEntity in old.PermissionRequestSignatures)
                        {
                            PermissionRequestSignatureModel oldEntity = oldSignatures.Single(p => p.PermissionRequestSignatureId == newEntity.PermissionRequestSignatureId);

                            logLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Permission request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الأذن ",
                                AuditType = Models.Base.AuditTypes.SpecUpdate,
                                OldEntity = oldEntity,
                                NewEntity = newEntity,
                            });
                        }

                        if (old.DepartmentApproval != 0)
                        {
                            logLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Permission request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الأذن ",
                                AuditType = Models.Base.AuditTypes.SpecUpdate,
                                OldEntity = new PermissionRequestModel
                                {
                                    PermissionRequestId = permissionRequestId,
                                    DepartmentApproval = 0
                                },
                                NewEntity = new PermissionRequestModel
                                {
                                    PermissionRequestId = permissionRequestId,
                                    DepartmentApproval = old.DepartmentApproval
                                }
                            });
                        }

                    }
                    // LogAsyncThread is called only when at least one entry was built.
                    if (logLst.Count > 0)
                    {
                        this.LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, Models.Base.SystemMenus.PermissionRequestSignature, logLst,
                            logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                    }
                }
                catch (Exception ex)
                {
                    BLL.Base.LogInterface.WriteLogThread(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, Resources.ManagementErrorsResources.LoggingMsg, logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true };

            t.Start();
        }

        /// <summary>
        /// Wraps a single recipient in a list for the shared mail sender, using the template's
        /// subject and body.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long permissionRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> employees = new List<EmployeeModel>() { employee };
            this.SendMailWithEmbeddedImagesAsync(RequestType.PermissionRequest, trackId, employees, null, null,
                emailTemplate.Subject, emailTemplate.Body, permissionRequestId, dataThread);
        }

        /// <summary>
        /// Wraps a single recipient in a list for WhatsApp, which sends the template's
        /// MessageTemplate instead of its body.
        /// </summary>
        private void SendWhatsApp(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long permissionRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> employees = new List<EmployeeModel>() { employee };
            this.SendWhatsAppMessage(RequestType.PermissionRequest, trackId, employees,
                emailTemplate.MessageTemplate, permissionRequestId, dataThread);
        }

        /// <summary>
        /// Builds the message for one recipient. A fixed template for each decision (approved,
        /// refused or pending) is chosen for the employee's level; any other decision keeps the
        /// blank model created first. A supplied after-track template code replaces that choice
        /// entirely. The body, and the message template when present, are rendered with the same
        /// field model, and the subject may get one field appended.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, PermissionRequestModel permissionRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository,
            EmailTemplateRepository emailTemplateRepo, LookupRepository commonRepositry, int? afterTrackEmailTemplateCode = null)
        {
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(permissionRequest.EmployeeId);
            // First throws if no permission type has the request's code.
            TimePermissionsTypeModel permissionType = commonRepositry.GetPermissionTypes(false).First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);

            EmailTemplateModel emailTemplateModel = new EmailTemplateModel();

            switch (emptype)
            {
                case (byte)ApprovedSignature.Approved:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate(22, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)ApprovedSignature.Refused:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate(23, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)ApprovedSignature.Pending:
                    emailTemplateModel = emailTemplateRepo.GetEmailTemplate(21, employee.LevelCode.GetValueOrDefault());
                    break;
            }

            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplateModel = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            //  Email Fields 
            PermissionRequestFields model = GetTemplateFields(signatureLink, permissionRequest, signatoryEmployee, receiverUser, employee, permissionType);

            //  Email 
            emailTemplateModel.Body = emailTemplateModel.Body.RazorParse(model);

            if (!String.IsNullOrEmpty(emailTemplateModel.MessageTemplate))
            {
                emailTemplateModel.MessageTemplate = emailTemplateModel.MessageTemplate.RazorParse(model);
                // The rendered message template goes through HTMLStripper; SendWhatsApp sends this
                // field.
                emailTemplateModel.MessageTemplate = emailTemplateModel.MessageTemplate.HTMLStripper();
            }

            // SubjectAppendCode picks one value to add after a space. For example, the employee
            // English name option turns a subject S into S, a space and that name. A code that
            // matches no case appends an empty string after the space.
            if (emailTemplateModel.SubjectAppendCode.HasValue)
            {
                string subjectFlag = string.Empty;
                switch ((SubjectAppendItems)emailTemplateModel.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeArabicName:
                        subjectFlag = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeEnglishName:
                        subjectFlag = employee.English_Name;
                        break;

                    case SubjectAppendItems.RequestTypeArabicName:
                        subjectFlag = model.PermissionTypeNameAr;
                        break;

                    case SubjectAppendItems.RequestTypeEnglishName:
                        subjectFlag = model.PermissionTypeName;
                        break;
                }

                emailTemplateModel.Subject = emailTemplateModel.Subject + " " + subjectFlag;
            }

            return emailTemplateModel;
        }

        /// <summary>
        /// Copies employee, request and permission type data into the string fields that the
        /// templates render. RequestDate and PermissionDate are written year-month-day, while
        /// PermissionDateEn is day-month-year. A null signatory or receiver yields empty names, so
        /// the same builder also serves messages with no named receiver, such as the fixed
        /// after-track address.
        /// </summary>
        private static PermissionRequestFields GetTemplateFields(string signatureLink, PermissionRequestModel permissionRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee, TimePermissionsTypeModel permissionType)
        {
            return new PermissionRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,

                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,

                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,

                PermissionTypeName = permissionType.Name,
                PermissionTypeNameAr = permissionType.Arabic_Name,

                RequestDate = permissionRequest.AddDate.ToString("yyyy-MM-dd"),
                PermissionDate = permissionRequest.PermissionsDate.ToString("yyyy-MM-dd"),
                PermissionDateEn = permissionRequest.PermissionsDate.ToString("dd-MM-yyyy"),
                FromTime = permissionRequest.TimeFromFormatted,
                ToTime = permissionRequest.TimeToFormatted,
                TotalMinutes = permissionRequest.TotalMinutes.ToString(),

                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,

                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = signatoryEmployee == null ? String.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? String.Empty : signatoryEmployee.Arabic_Name,

                ReceiverUserNameAr = receiverUser == null ? String.Empty : receiverUser.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? String.Empty : receiverUser.English_Name,

                SignatureLink = signatureLink,
            };
        }

        /// <summary>
        /// Sends one push per committed row on a background thread. A single notification object is
        /// reused, and its fields are overwritten for each row before that row is sent. The type
        /// follows the row: no next signer means the request is complete; otherwise an approval
        /// announces the next step and a refusal a rejection. Any other decision keeps the type set
        /// for the previous row, or 0 for the first row.
        /// </summary>
        private void SendFirebaseNotification(List<PermissionSendMailThread> fingerPrintSendMailLst)
        {
            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = (int)RequestType.PermissionRequest;
            firebaseNotification.ConnectionString = this.ConnectionString;
            firebaseNotification.CurrentLanguage = this.CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            SendEmailDataThread dataThread = this.GetSendEmailDataThread();
            Thread t = new Thread(delegate (object t1)
          {
            try
            {
              int notificationType = 0;

              foreach (PermissionSendMailThread p in fingerPrintSendMailLst)
              {
                  firebaseNotification.NextUserId = p.NextUserId;
                  firebaseNotification.AddBy = p.PermissionRequest.AddBy;
                  firebaseNotification.EmployeeCode = p.PermissionRequest.EmployeeId;
                  firebaseNotification.RequestDate = p.PermissionRequest.PermissionsDate;
                  firebaseNotification.TrackCode = p.PermissionRequest.TrackCode;
                  firebaseNotification.NotificationTemplateCode = notificationType;

                  if (p.NextUserId == 0)
                  {
                      notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationType.RequestGlobalComplete;
                  }
                  else if (p.RequestSignatureModel.Approved == (byte)ApprovedSignature.Approved)
                  {
                      notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationType.RequestNextStep;
                  }
                  else if (p.RequestSignatureModel.Approved == (byte)ApprovedSignature.Refused)
                  {
                      notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationType.RequestAccessReject;
                  }

                  // RequestStatus is 0 while another signer remains, and becomes the saved
                  // decision once the chain ends.
                  firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                  {
                      RequestId = p.RequestSignatureModel.PermissionRequestId,
                      SignatureId = p.NextSignId,
                      StepNumber = p.StepNumber,
                      RequestStatus = p.NextUserId > 0 ? (byte)0 : p.RequestSignatureModel.Approved,
                      RequestType = (int)Models.Base.RequestType.PermissionRequest
                  };

                  firebaseNotification.SignatureLink = p.SignatureLink;

                  // The template is rendered just before the send, so it uses this row's fields
                  // and notification type.
                  firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(p.PermissionRequest, firebaseNotification);

                  SendFirebaseNotificationSig(firebaseNotification);
              }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLogThread(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Error Send Firebase Notification In Thread", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
            }
          })
            { IsBackground = true };

            t.Start();

        }

        /// <summary>
        /// Loads the push template for the notification type and request type, then renders its
        /// English and Arabic bodies with the same fields used for e-mail. The signatory is the
        /// user who signed. The receiver is the next signer when there is one, otherwise the
        /// employee the request is for.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PermissionRequestModel permissionRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository employeeRepo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            // Employee
            EmployeeModel employee = employeeRepo.GetEmpInfoForEmailTemplate(permissionRequest.EmployeeId);

            // Current user
            EmployeeModel signatoryEmployee = employeeRepo.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, firebaseNotification.CurrentUserCode);

            // Return Template 
            MobileNotificationTemplateModel mobileNotificationTemplateModel = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage).GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel empModel = employeeRepo.GetEmpMiniInfo(permissionRequest.EmployeeId);

            LookupRepository commonRepositry = new LookupRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            // As in MailBody, First throws when no permission type matches the request's code.
            TimePermissionsTypeModel permissionType = commonRepositry.GetPermissionTypes(false).First(a => a.TimePermissionCode == permissionRequest.TimePermissionCode);

            // Receive
            EmployeeModel receiverUser;
            if (firebaseNotification.NextUserId != 0)
            {
                receiverUser = employeeRepo.GetEmployeeByUserType((int)Models.WorkFlow.UserTypes.MyProfile, (int)SearchCriteriaEnum.UserId, firebaseNotification.NextUserId);
            }
            else
            {
                receiverUser = employee;
            }

            // Email Fields 
            PermissionRequestFields model = GetTemplateFields(firebaseNotification.SignatureLink, permissionRequest, signatoryEmployee, receiverUser, employee, permissionType);

            //  Email 
            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(model);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(model);

            return mobileNotificationTemplateModel;
        }

        #endregion
    }
}
