/*
 * Serves the screens where a signer works on overtime requests waiting for their signature:
 * listing them, opening one for signing, and saving one or more signature actions. The POST Save
 * checks each row, then writes it in its own transaction, together with any final-approval
 * signatures. Each row whose transaction completes is added to a list of OverTimeSendMailThread
 * items. After the loop, that list drives background threads that send mobile push notices, email
 * or WhatsApp messages and audit records, so these side effects follow only committed rows.
 * Message bodies come from stored templates filled by RazorParse with fields built in
 * GetTemplateFields.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using Resources = Models.WorkFlow.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for the overtime signature screens; connection string, language, current user,
    /// authorization and the notification helpers come from WorkFlowBaseController.
    /// </summary>
    public class OverTimeRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Ties this controller to the overtime request type; it is used for request-type settings
        /// lookups, mobile templates and mail sending.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.OverTimeRequest;
        /// <summary>
        /// Integer form of RequestTypeEnum, for repository methods and notification models that
        /// take the type as an int.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;
        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Each action checks its own permission code before doing any work; without that
            // permission the shared UnAuthorized view is returned.
            if (!CheckAuthorization(3060))
            {
                return View(UnAuthorized);
            }
            // The request-type row supplies the two flags that tell the view whether a comment is
            // required when refusing or approving.
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestTypeRepo.GetById(RequestTypeInt);

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            // Convert.ToBoolean throws a FormatException unless the stored config value parses as
            // a boolean, such as "True" or "False". The result selects which overtime effect
            // options the view shows.
            var workingByAllowanceType = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(workingByAllowanceType);
            // A requestId from a link is passed on to the view only when present, so the view can
            // open that request directly.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        /// <summary>
        /// Grid data source for the list of signatures waiting for the current user.
        /// </summary>
        public ActionResult OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The list is read from the database only on page 1 or on an explicit search. Other
            // pages reuse the list kept in TempData and page it in memory with ToDataSourceResult.
            if (request.Page == 1 || isSearch.GetValueOrDefault())
            {
                // Overrides any user id sent by the client, so the query always runs for the
                // logged-in user's code.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["OverTimeRequestSignatures"] = repository.GetOverTimeRequestByUser(searchModel);
            }
            // Peek reads the entry without marking it for removal, so the same cached list serves
            // the following grid pages.
            var result = TempData.Peek("OverTimeRequestSignatures") as List<OverTimeRequestModel>;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        // Create Page
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // The page takes encrypted ids from the URL; DecryptUrl returns their plain text,
            // which Convert.ToInt32 and Convert.ToInt64 then parse.
            if (!CheckAuthorization(3061))
            {
                return View(UnAuthorized);
            }
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));

            var overtimeRequestRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var overtimeRequest = overtimeRequestRepo.GetById(requestId);

            // The cost center name is looked up only when the request has a cost center code;
            // otherwise CostCenterName is left as the repository returned it.
            if (!string.IsNullOrEmpty(overtimeRequest.CostCenter))
            {
                var repository = new LookupRepository(ConnectionString, CurrentLanguage);
                var costCenterName = repository.GetCostCenterName(overtimeRequest.CostCenter);
                overtimeRequest.CostCenterName = costCenterName;
            }
            var signatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var sig = signatureRepository.GetById(id);
            // This track repository is built with Arabic rather than CurrentLanguage; only the
            // track's IsOrdered flag is read from it.
            var trackRepo = new TrackRepository(ConnectionString, Models.Base.Languages.Arabic);

            var trackModel = trackRepo.GetById(overtimeRequest.TrackCode);
            overtimeRequest.TrackIsOrdered = trackModel.IsOrdered;
            // Counts the request's detail rows that belong to this request id, and the view shows
            // it as the number of days.
            ViewBag.DaysCount = overtimeRequest.OverTimeRequestDetails.Count(p => p.OverTimeRequestId == requestId);
            ViewBag.RequestModel = overtimeRequest;

            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeInfo = employeeRepo.GetEmployeeInfo(overtimeRequest.EmployeeId);
            // The employee photo is loaded asynchronously by code before the employee model goes
            // to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestTypeRepo.GetById(RequestTypeInt);

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // The model carries the signature id, the request id and the signature's step number,
            // and the view posts them back to the POST Save.
            return View(new OverTimeRequestSignatureModel()
            {
                OverTimeRequestSignatureId = id,
                OverTimeRequestId = requestId,
                RequestFileName = overtimeRequest.FileName,
                EmployeeCode = overtimeRequest.EmployeeId,
                StepNumber = sig.StepNumber

            });
        }
        /// <summary>
        /// Returns false and sets errorMessage when a row may not be saved. It first checks comment
        /// rules by action code, then reloads the stored signature to make sure it is still waiting
        /// and belongs to the current user.
        /// </summary>
        private bool validateSaveSignature(OverTimeRequestSignatureModel dto, ref string errorMessage)
        {
            // ارجاع
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // For action 2 with no comment, whether the comment is required comes from the
                // request-type setting. If it is not required, the row goes on to the turn checks.
                var requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                var isCommentMandatory = requestTypeRepository.CheckSignatureRefusedComentMandatory(RequestTypeInt);
                if (isCommentMandatory)
                {
                    errorMessage = Resources.WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }

            else if (dto.Approved == 1 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // The same rule for action 1, read from the approved-comment setting.
                var requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                var isCommentMandatory = requestTypeRepository.CheckSignatureApprovedComentMandatory(RequestTypeInt);
                if (isCommentMandatory)
                {
                    errorMessage = Resources.WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // Action 3 always needs a comment; this check reads no setting.
                errorMessage = Resources.WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == 0)
            {
                // Action 0 is rejected here because a signature cannot be saved as still pending.
                errorMessage = Resources.WFCommonRes.ApprovedActionCantBePending;
                return false;
            }
            var repo = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored row, not the posted one, decides the turn and owner, so a form that is
            // out of date cannot sign again.
            var oldSignature = repo.GetById((int)dto.OverTimeRequestSignatureId);
            // Turn AfterTrack means this signature was already acted on.
            if (oldSignature.Turn == (int)SignatureTurn.AfterTrack)
            {
                errorMessage = Resources.WFCommonRes.SignatureActionTaken;
                return false;
            }
            // Turn NotTrack means the workflow has not reached this signature yet.
            if (oldSignature.Turn == (int)SignatureTurn.NotTrack)
            {
                errorMessage = Resources.WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            // The signature must be assigned to the logged-in user; a posted signature id for
            // someone else's step fails here.
            if (oldSignature.UserId != CurrentUser.UserCode)
            {
                errorMessage = Resources.WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves a batch of signature actions posted as JSON. JsonFilter builds the list parameter
        /// from the request body. Each row is checked and saved on its own, and failures are
        /// counted rather than stopping the batch.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<OverTimeRequestSignatureModel>))]
        public ActionResult Save(List<OverTimeRequestSignatureModel> lstRequestSignatureModel)
        {
            if (!CheckAuthorization(3062))
            {
                return View(UnAuthorized);
            }

            // The repositories are created once and shared by every row in the loop.
            var empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var repository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var overTimeRequestRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);

            var isError = false;
            var errorMessage = string.Empty;
            // One client-local timestamp is taken for the whole batch, so every row saved in this
            // call gets the same date, time and Hijri date.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            var userModel = empRepository.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, CurrentUser.UserCode);
            // When this config flag is true, a request that reaches department approval also needs
            // final-approval signatures, created in the same transaction.
            var overtimeRequestRequired = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOverTimeFinalRequired").ConfigValue);
            // Both request types are loaded once. They give the IDs used to build the normal and
            // the final signature links, and the IsMobile, email and WhatsApp switches checked
            // after the loop.
            var overtimeRequestType = requestTypeRepo.GetById((int)RequestType.OverTimeRequest);
            var overTimeFinalRequestType = requestTypeRepo.GetById((int)RequestType.OverTimeFinalRequest);

            var oldSignatures = new List<OverTimeRequestSignatureModel>();
            var overTimeSendMailLst = new List<OverTimeSendMailThread>();
            // With auditing on, the current signature rows are read before any save so
            // LogDataLstSave can later compare them with the new state.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(repository.GetAllByIdz(lstRequestSignatureModel.Select(x => x.OverTimeRequestId).ToList()));
            }

            // not approved
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    status = false,
                    message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption
                });

            }
            // Rows are processed one at a time, each in its own try and transaction, so a failure
            // in one row does not undo rows already committed.
            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // A failed check sets isError and leaves its message in errorMessage, and the
                    // loop moves on. errorMessage is shared by all rows, so a later failure
                    // replaces an earlier message.
                    if (!validateSaveSignature(requestSignatureModel, ref errorMessage))
                    {
                        isError = true;
                        continue;
                    }
                    requestSignatureModel.SignatureDate = currentDateTime;
                    requestSignatureModel.SignatureTime = currentDateTime.ToString("HH:mm:ss");
                    requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime, 0);
                    // Marking the turn as AfterTrack and stamping the current user records that
                    // this step has now been acted on.
                    requestSignatureModel.Turn = (int)SignatureTurn.AfterTrack;
                    requestSignatureModel.UserId = CurrentUser.UserCode;
                    var nextUserId = 0;
                    var status = false;
                    long nextSignId = 0;
                    int stepNumber = 0;
                    var overTimeRequest = new OverTimeRequestModel();

                    var employeeMailingFinalList = new List<EmployeeModel>();
                    var userIdzForFinal = new List<int>();
                    // Everything written for this row, meaning the signature, any final signatures
                    // and the after-track checks, commits only if scope.Complete runs. Leaving the
                    // using block without it rolls the row back.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // SaveSignature returns the next signer's user id, with 0 meaning none,
                        // and passes out the next signature id and the step number. The mail and
                        // push threads use all three later.
                        nextUserId = repository.SaveSignature(requestSignatureModel, out nextSignId, out stepNumber);

                        // OperationResult above zero is the only sign that the signature was
                        // written; otherwise status stays false and the row is counted as failed.
                        if (repository.OperationResult > 0)
                        {
                            // The request is reloaded after the save so DepartmentApproval and the
                            // signature list reflect this signature.
                            overTimeRequest = overTimeRequestRepo.GetById(requestSignatureModel.OverTimeRequestId);
                            status = true;

                            // A missing final-approval track code is treated as 0.
                            var finalApproveTrackCode = overTimeRequest.FinalApprovalTrackCode ?? 0;
                            // If final approval is required and the request has just reached
                            // department approval, the request must have a final-approval track;
                            // otherwise the row fails and rolls back.
                            if (overtimeRequestRequired && overTimeRequest.DepartmentApproval == 1 && finalApproveTrackCode == 0)
                            {
                                status = false;
                                errorMessage = Resources.OverTimeRequestRes.MsgOverTimeRequestFinalApprovalTrack;
                            }

                            if (status && overtimeRequestRequired && overTimeRequest.DepartmentApproval == 1)
                            {

                                // Creates the final-approval signatures and fills the mailing list
                                // and user ids of the first final signers. Its result replaces
                                // status, so a failure here rolls back the whole row.
                                status = repository.SaveOverTimeFinalSignatures(overTimeRequest, true, ref errorMessage, ref employeeMailingFinalList,ref userIdzForFinal);
                            }
                             // Runs after the final-approval step and can only turn status from
                             // true to false, never back to true.
                             CheckSendEmailAfterTrackToUserType(empRepository, trackRepo, ref errorMessage, overtimeRequestRequired, requestSignatureModel, ref status, overTimeRequest);
                        }
                        // Only a successful row is queued for notifications and committed; a row
                        // with status false is disposed without Complete and so rolls back.
                        if (status)
                        {
                            // Packs everything the background senders need, because they run after
                            // this request has finished and cannot read the loop's variables.
                            var overTimeThread = new OverTimeSendMailThread()
                            {
                                OverTimeRequest = overTimeRequest,
                                RequestSignatureModel = requestSignatureModel,
                                NextUserId = nextUserId,
                                NextSignId = nextSignId,
                                StepNumber = stepNumber,
                                EmployeeMailingFinalList = employeeMailingFinalList,
                                OverTimeFinalRequired = overtimeRequestRequired,
                                UserIdzForFinal= userIdzForFinal,
                                SignatureLink = GetSignatureLink((int)overtimeRequestType.RequestTypeId.GetValueOrDefault(), overTimeRequest.OverTimeRequestId.GetValueOrDefault()),
                                SignatureLinkFinal = GetSignatureLink((int)overTimeFinalRequestType.RequestTypeId.GetValueOrDefault(), overTimeRequest.OverTimeRequestId.GetValueOrDefault())
                            };
                            overTimeSendMailLst.Add(overTimeThread);
                            scope.Complete();
                        }
                    }
                    if (!status)
                    {
                        isError = true;
                    }
                }
                catch (Exception ex)
                {
                    isError = true;
                    // An exception in one row is logged and counted as an error; the loop goes on
                    // to the next row.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save OverTime Request Signature Error");
                }
            }
            // A single-row post that failed returns status false with that row's message, or a
            // generic save-failed text if none was set. Nothing is sent in that case.
            if (isError && lstRequestSignatureModel.Count == 1)
            {
                return Json(new
                {
                    status = false,
                    message = string.IsNullOrEmpty(errorMessage) ? Models.Base.Resources.ValidationMessageRes.SaveFailed : errorMessage
                });
            }
            else
            {
                // In every other case, including a batch where some or all of two or more rows
                // failed, notifications run for the queued successful rows only and status is
                // true. Only the message shows whether some rows failed.
                if (overtimeRequestType.IsMobile)
                    SendFirebaseNotification(overTimeSendMailLst);
                StartWorkFlowHub(RequestType.OverTimeRequest);
                if (AppSettings.AuditingDataEnabled)
                {
                    LogDataLstSave(oldSignatures);
                }
                if (overtimeRequestType.SendEmailNotification)
                {
                    // Email goes out only when the request type enables it. WhatsApp is added only
                    // when the service is available and the type enables async WhatsApp messages.
                    SendMailInThread(overTimeSendMailLst, overtimeRequestType.SendEmailNotification, HasWhatsAppService && overtimeRequestType.AsyncWhatsAppMessage);
                }

                if (isError)
                {
                    return Json(new
                    {
                        status = true,
                        message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                    });
                }
                else
                {
                    return Json(new
                    {
                        status = true,
                        message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail
                    });
                }
            }
        }

        /// <summary>
        /// Blocks a final-step signature when the track says to email after the track to certain
        /// user types but the employee has no one assigned to one of those types.
        /// SkippSendEmailAfterTrack turns this check off.
        /// </summary>
        private static void CheckSendEmailAfterTrackToUserType(EmployeeRepository empRepository, TrackRepository trackRepo, ref string message, bool overTimeFinalRequired, OverTimeRequestSignatureModel requestSignatureModel, ref bool status, OverTimeRequestModel overTimeRequest)
        {
            // Max throws on an empty signature list and FirstOrDefault(...).StepNumber throws if
            // the row is missing. The caller's per-row try catches either one and records the row
            // as failed.
            var maxStepNumber = overTimeRequest.OvertimeRequestSignatures.Select(x => x.StepNumber).Max();
            var currentStepNumber = overTimeRequest.OvertimeRequestSignatures.FirstOrDefault(x => x.OverTimeRequestSignatureId == requestSignatureModel.OverTimeRequestSignatureId).StepNumber;

            var trackInfo = trackRepo.GetById(overTimeRequest.TrackCode);
            // The check applies only at the last step of a department-approved request with no
            // final approval required, and only when the track lists user types.
            if (currentStepNumber == maxStepNumber && overTimeRequest.DepartmentApproval == 1 && !overTimeFinalRequired && !string.IsNullOrEmpty(trackInfo.SendEmailAfterTrackToUserTypes))
            {
                // The setting is a comma-separated list of user-type codes. For example "2,5"
                // gives [2, 5]; a part that is not an integer makes int.Parse throw.
                var sendEmailAfterTrackToUsersTypes = trackInfo.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                foreach (var sendToUserType in sendEmailAfterTrackToUsersTypes)
                {
                    var assignedEmployeeToUserType = empRepository.GetEmployeeByUserType(overTimeRequest.EmployeeId, sendToUserType);
                    if (assignedEmployeeToUserType == null && !trackInfo.SkippSendEmailAfterTrack)
                    {
                        // The loop does not stop at the first missing assignee. status is only
                        // ever set to false here, so any one missing assignee fails the row.
                        status = false;
                        message = Resources.WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                    }
                }
            }
        }
        /// <summary>
        /// Sends every email, WhatsApp and in-app notice for the committed rows on one background
        /// thread. The request can return while the thread runs; because the thread is a background
        /// thread, process shutdown does not wait for it.
        /// </summary>
        private void SendMailInThread(List<OverTimeSendMailThread> overTimeSendMailLst, bool isSendEmailNotification, bool isSendWhatsAppMessage)
        {
            // Connection, language, user and branch are captured into dataThread before the thread
            // starts; inside the thread, the repositories are built from this snapshot.
            var dataThread = GetSendEmailDataThread();
            new System.Threading.Thread(t =>
            {
                try
                {
                    // These repositories are created inside the thread and used by it alone.
                    var empRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var currentEmployee = empRepo.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, dataThread.UserCode);
                    var trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // An exception in any row ends the whole loop, so the rows after it get no
                    // messages. The error is logged by the catch below.
                    foreach (OverTimeSendMailThread overTimeEmail in overTimeSendMailLst)
                    {
                        var overTimeRequest = overTimeEmail.OverTimeRequest;
                        var requestSignatureModel = overTimeEmail.RequestSignatureModel;
                        var signatureLink = overTimeEmail.SignatureLink;
                        var finalSignatureLink = overTimeEmail.SignatureLinkFinal;
                        var addByEmployee = empRepo.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, overTimeRequest.RecordAddBy);
                        // The after-track messages go out only when the request is
                        // department-approved and no final approval is required, the same
                        // condition the save-time check uses.
                        if (overTimeRequest.DepartmentApproval == (byte)YesNo.Yes && overTimeEmail.OverTimeFinalRequired == false)
                        {
                            var trackInfo = trackRepo.GetById(overTimeRequest.TrackCode);
                            if (!string.IsNullOrEmpty(trackInfo.SendEmailAfterTrackToUserTypes))
                            {
                                var sendEmailAfterTrackToUsersTypes = trackInfo.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var sendToUserType in sendEmailAfterTrackToUsersTypes)
                                {
                                    var assignedEmployeeToUserType = empRepo.GetEmployeeByUserType(overTimeRequest.EmployeeId, sendToUserType);
                                    if (assignedEmployeeToUserType != null)
                                    {
                                        // Each assigned employee gets the mail built from the
                                        // track's own after-track template, which MailBody uses in
                                        // place of the action template. A user type with no
                                        // assignee is skipped here.
                                        var emailBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, assignedEmployeeToUserType, empRepo, emailTemplateRepo, trackInfo.EmailUserTypeAfterTrackTemplateCode);
                                        SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { assignedEmployeeToUserType }, null, null, emailBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }
                            // SendEmailAfterTrack holds a literal address. A blank EmployeeModel
                            // with only EMail set carries it, and the template is filled with no
                            // receiver name.
                            if (!string.IsNullOrEmpty(trackInfo.SendEmailAfterTrack))
                            {
                                var anyEmail = new EmployeeModel();

                                var anyEmailTemplateBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, null, empRepo, emailTemplateRepo);
                                anyEmail.EMail = trackInfo.SendEmailAfterTrack;
                                SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { anyEmail }, null, null, anyEmailTemplateBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);
                            }
                        }
                        // Despite its name, signatoryEmployee holds the requesting employee's
                        // short info. That employee is always told of the action taken.
                        var signatoryEmployee = empRepo.GetEmpMiniInfo(overTimeRequest.EmployeeId);
                        var mailBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, signatoryEmployee, empRepo, emailTemplateRepo);
                        SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { signatoryEmployee }, null, null, mailBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);

                        // Send request to Next User
                        if (overTimeEmail.NextUserId != 0)
                        {
                            var nextEmployee = empRepo.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, overTimeEmail.NextUserId);
                            var mailBodyForNextUser = MailBody(signatureLink, overTimeRequest, 0, currentEmployee, nextEmployee, empRepo, emailTemplateRepo);
                            SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { nextEmployee }, null, null, mailBodyForNextUser, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);
                        }

                        // The user id linked to the employee's code. Comparing it with RecordAddBy
                        // tells whether the employee entered the request themselves.
                        var userId = empRepo.GetUserIdByEmployeeCode(overTimeRequest.EmployeeId);
                        /// Refused?
                        if (requestSignatureModel.Approved == (byte)SignatureActions.Refused)
                        {
                            // When the request was entered by someone other than the employee, or
                            // the employee has no user, the person who added it is also told of
                            // the refusal.
                            if (userId == null || overTimeRequest.RecordAddBy != userId)
                            {
                                var executionMailBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, addByEmployee, empRepo, emailTemplateRepo);
                                SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { addByEmployee }, null, null, executionMailBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);
                            }
                        }

                        // The adder is also told when the department has approved and this action
                        // equals YesNo.Yes, under the same rule about who added the request.
                        if (overTimeRequest.DepartmentApproval == (byte)YesNo.Yes && requestSignatureModel.Approved == (byte)YesNo.Yes)
                        {

                            if (userId == null || overTimeRequest.RecordAddBy != userId)
                            {
                                var executionMailBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, addByEmployee, empRepo, emailTemplateRepo);
                                SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeRequest, overTimeRequest.TrackCode, new List<EmployeeModel>() { addByEmployee }, null, null, executionMailBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);

                            }
                        }

                        // Employee's Own Request
                        if(overTimeRequest.DepartmentApproval == (byte)YesNo.Yes || overTimeRequest.DepartmentApproval == (byte)YesNo.No)
                        {
                            // An in-app workflow notice goes to the employee only when they have a
                            // user account, meaning a UserId above 0.
                            if (signatoryEmployee.UserId > 0)
                            {
                                var executionMailBody = MailBody(signatureLink, overTimeRequest, requestSignatureModel.Approved, currentEmployee, addByEmployee, empRepo, emailTemplateRepo);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)overTimeRequest.OverTimeRequestId, executionMailBody, signatoryEmployee.UserId, dataThread);
                            }
                        }

                        // Only rows that created final-approval signatures have a mailing list.
                        // Those signers get one combined message under the final request type,
                        // built with the final link and the final-approval track.
                        if (overTimeEmail.EmployeeMailingFinalList.Any())
                        {
                            var finalEmailBody = GetEmailTemplateForRequest(finalSignatureLink, overTimeEmail.OverTimeRequest, EmailTemplateCodes.OverTimeRequestFinalRequest, overTimeEmail.EmployeeMailingFinalList, empRepo,emailTemplateRepo, dataThread.CurrEmployeeCode);
                            SendSignatureNotification(isSendEmailNotification, isSendWhatsAppMessage, RequestType.OverTimeFinalRequest, overTimeRequest.FinalApprovalTrackCode.GetValueOrDefault(), overTimeEmail.EmployeeMailingFinalList, null, null, finalEmailBody, overTimeRequest.OverTimeRequestId.GetValueOrDefault(), dataThread);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.System, "Error in send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                IsBackground = true
            }.Start();
        }
        /// <summary>
        /// Builds the message for the first final-approval signers. The receiver name is filled
        /// with a collective word when there are several recipients, otherwise with the single
        /// recipient's name.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(string finalSignatureLink, OverTimeRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int currEmployeeCode)
        {
            var employee = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeId);
            var currentEmployee = empRepository.GetEmployeeName(currEmployeeCode);
            var repository = emailTemplateRepo;
            // The template is picked by code and by the requesting employee's level, so employees
            // at different levels can get different wording.
            var emailTemplate = repository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            string toReceiverUserNameAr;
            string toReceiverUserNameEn;

            // Indexing [0] requires a list with at least one entry; the only caller checks Any()
            // first.
            if (lstMailAddresses.Count > 1)
            {
                toReceiverUserNameAr = "جميعاً";
                toReceiverUserNameEn = "All";
            }
            else
            {
                toReceiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                toReceiverUserNameEn = lstMailAddresses[0].English_Name;
            }

            var fields = new OverTimeRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                SignatoryName = currentEmployee.English_Name,
                SignatoryNameAr = currentEmployee.Arabic_Name,
                ReceiverUserNameAr = toReceiverUserNameAr,
                ReceiverUserNameEn = toReceiverUserNameEn,
                SignatureLink = finalSignatureLink

            };

            // RazorParse replaces the placeholders in the template body with the values from
            // fields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);

            // A subject append code adds the requesting employee's Arabic or English name after a
            // space. For example, subject "Overtime" with UserNameEn and employee "Sam Lee"
            // becomes "Overtime Sam Lee". Any other code adds only the space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var append = string.Empty;

                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.UserNameAr:
                        append = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.UserNameEn:
                        append = employee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + append;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Writes audit entries on a background thread by comparing the signatures read before the
        /// save with the state read again after it.
        /// </summary>
        private void LogDataLstSave(List<OverTimeRequestSignatureModel> oldSignatures)
        {
            var logDataThread = GetLogDataThread();
            var requestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var repository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var finalRepository = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);
            // Distinct keeps one entry per request, so a request with several posted rows is read
            // and logged once.
            var OverTimeRequestIdLst = oldSignatures.Select(x => x.OverTimeRequestId).Distinct().ToList();
            new System.Threading.Thread(t =>
            {
                try
                {
                    List<LoggingModel> newEntityLst = new List<LoggingModel>();

                    // Current requests with their signatures and the final signatures are loaded
                    // in two batch queries, one per repository, not once per request.
                    List<OverTimeRequestModel> newRequestModel = repository.GetRequestWithSigByRequestIdz(OverTimeRequestIdLst);
                    List<OverTimeRequestFinalSignatureModel> newFinalRequestModel = finalRepository.GetAllByRequestIdz(OverTimeRequestIdLst);
                    foreach (var overtimeRequestId in OverTimeRequestIdLst)
                    {
                        var requestModel = newRequestModel.FirstOrDefault(p => p.OverTimeRequestId == overtimeRequestId);
                        var finalSignatures = newFinalRequestModel.Where(p => p.OverTimeRequestId == overtimeRequestId).ToList();

                        foreach (var newEntity in requestModel.OvertimeRequestSignatures)
                        {
                            // Single pairs each current signature with its pre-save snapshot. It
                            // throws if no snapshot, or more than one, has that id, and the catch
                            // then logs the error and drops the whole audit batch.
                            var oldEntity = oldSignatures.Single(p => p.OverTimeRequestSignatureId == newEntity.OverTimeRequestSignatureId);
                            newEntityLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Overtime request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الوقت الإضافي",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }
                        // A department approval other than None is logged as a change from None,
                        // since the pre-save snapshot did not record it.
                        if (requestModel.DepartmentApproval != (byte)YesNo.None)
                        {
                            newEntityLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Overtime request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الوقت الإضافي",
                                AuditType = AuditTypes.Update,
                                OldEntity = new OverTimeRequestModel { OverTimeRequestId = overtimeRequestId, DepartmentApproval = (byte)YesNo.None },
                                NewEntity = new OverTimeRequestModel { OverTimeRequestId = overtimeRequestId, DepartmentApproval = requestModel.DepartmentApproval }
                            });
                        }
                        // Final signatures are new rows, so they are logged with no old entity.
                        foreach (OverTimeRequestFinalSignatureModel finalSignature in finalSignatures)
                        {
                            newEntityLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Overtime request Final Signatures",
                                RemarksAr = "  تعديل اعتمادات طلب الوقت الإضافي النهائى",
                                AuditType = AuditTypes.FinalApproval,
                                OldEntity = null,
                                NewEntity = finalSignature
                            });
                        }

                    }
                    // LogAsyncThread is called only when at least one entry was built.
                    if (newEntityLst.Count > 0)
                    {
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.OverTimeRequestSignature, newEntityLst, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);

                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.System, "Log Data Error from Menu :OvertimeRequestSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();

        }
        /// <summary>
        /// Wraps one employee in a list and sends a subject and body through the base
        /// embedded-image mail sender, tagged with this controller's request type and the given
        /// track and request id.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long overTimeRequestId, SendEmailDataThread dataThread = null)
        {
            var empLst = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, empLst, null, null, emailTemplate.Subject, emailTemplate.Body, overTimeRequestId, dataThread);
        }
        /// <summary>
        /// Chooses the template by action code: 0 for a new request waiting to be signed, Approved
        /// or Refused for the outcome. When an after-track template code is given, that template
        /// replaces the choice.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, OverTimeRequestModel overTimeRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var empInfoModel = empRepository.GetEmpInfoForEmailTemplate(overTimeRequest.EmployeeId);
            var mailTemplate = new EmailTemplateModel();

            // An action code other than these three leaves mailTemplate as a new, empty
            // EmailTemplateModel unless an after-track code is passed.
            switch (emptype)
            {
                case 0:
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.OverTimeRequest, empInfoModel.LevelCode.GetValueOrDefault());
                    break;
                case (byte)SignatureActions.Approved:
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.OverTimeRequestApproved, empInfoModel.LevelCode.GetValueOrDefault());
                    break;
                case (byte)SignatureActions.Refused:
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.OverTimeRequestRefused, empInfoModel.LevelCode.GetValueOrDefault());
                    break;
            }

            if (afterTrackEmailTemplateCode != null)
            {
                mailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            var fields = GetTemplateFields(signatureLink, overTimeRequest, signatoryEmployee, receiverUser, empInfoModel);

            mailTemplate.Body = mailTemplate.Body.RazorParse(fields);
            // The message template is the plain-text version for message channels. It is filled
            // like the body and then stripped of HTML tags.
            if (!string.IsNullOrEmpty(mailTemplate.MessageTemplate))
            {
                mailTemplate.MessageTemplate = mailTemplate.MessageTemplate.RazorParse(fields);
                mailTemplate.MessageTemplate = mailTemplate.MessageTemplate.HTMLStripper();
            }

            // Same subject rule as GetEmailTemplateForRequest: a name from the requesting employee
            // is appended after a space.
            if (mailTemplate.SubjectAppendCode != null)
            {
                var append = string.Empty;

                switch ((SubjectAppendItems)mailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.UserNameAr:
                        append = empInfoModel.Arabic_Name;
                        break;
                    case SubjectAppendItems.UserNameEn:
                        append = empInfoModel.English_Name;
                        break;
                }

                mailTemplate.Subject = mailTemplate.Subject + " " + append;
            }
            return mailTemplate;
        }

        /// <summary>
        /// Maps request and employee data onto template placeholders. A null signatory or receiver
        /// gives empty names, but employee must not be null.
        /// </summary>
        private static OverTimeRequestFields GetTemplateFields(string signatureLink, OverTimeRequestModel overTimeRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            var fields = new OverTimeRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = overTimeRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                TotalMinutes = overTimeRequest.MinutesCount.ToString(),
                TotalHours = overTimeRequest.TotalHours.ToString(),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };
            return fields;
        }
        /// <summary>
        /// Sends mobile push notices for the committed rows on a background thread. It covers the
        /// signer-level notice and, when final approval was created, a notice to the first final
        /// signers.
        /// </summary>
        private void SendFirebaseNotification(List<OverTimeSendMailThread> overTimeSendMailLst)
        {
            // One model for the signer notices and one for the final notices are built before the
            // thread and reused for every row. Each row overwrites their fields before sending.
            var firebaseNotification = new FirebaseNotificationCommenModel
            {
                RequestType = RequestTypeInt,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };
            var firebaseNotificationForFinal = new FirebaseNotificationCommenModel
            {
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };
            var dataThread = GetSendEmailDataThread();
            new System.Threading.Thread(t =>
            {
                try
                {
                // The template code starts at 0 for each row. A row with a next signer and an
                // action other than 1 or 2 has no template, and its notice is not sent.
                var notificationTemplateCode = 0;
                foreach (var overTimeEmail in overTimeSendMailLst)
                {
                    firebaseNotification.NextUserId = overTimeEmail.NextUserId;
                    firebaseNotification.AddBy = overTimeEmail.OverTimeRequest.RecordAddBy;
                    firebaseNotification.EmployeeCode = overTimeEmail.OverTimeRequest.EmployeeId;
                    firebaseNotification.RequestDate = overTimeEmail.OverTimeRequest.RequestDate;
                    firebaseNotification.TrackCode = overTimeEmail.OverTimeRequest.TrackCode;
                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 0;
                    // The template code is picked in order: no next signer first, then action 1,
                    // then action 2.
                    if (overTimeEmail.NextUserId == 0)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = 5;
                    }
                    else if (overTimeEmail.RequestSignatureModel.Approved == 1)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = 6;
                    }
                    else if (overTimeEmail.RequestSignatureModel.Approved == 2)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = 7;
                    }

                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = overTimeEmail.OverTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                        SignatureId = overTimeEmail.NextSignId,
                        StepNumber = overTimeEmail.StepNumber,
                        RequestStatus = overTimeEmail.NextUserId > 0 ? (byte)0 : overTimeEmail.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };
                    firebaseNotification.SignatureLink = overTimeEmail.SignatureLink;
                    if (notificationTemplateCode != 0)
                    {
                        firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(overTimeEmail.OverTimeRequest, firebaseNotification);
                        SendFirebaseNotificationSig(firebaseNotification);
                    }
                    // Final-approval notices follow the same condition the save used to create
                    // final signatures: final approval required and the request
                    // department-approved.
                    if(overTimeEmail.OverTimeFinalRequired && overTimeEmail.OverTimeRequest.DepartmentApproval == 1)
                    {
                        // The id of the first final signature goes in the payload, with step
                        // number 1.
                        var firstStepSignId = new OverTimeRequestFinalSignatureRepository(firebaseNotificationForFinal.ConnectionString, firebaseNotificationForFinal.CurrentLanguage).GetFinalSignatureIdForNotificationFirstSign(overTimeEmail.OverTimeRequest.OverTimeRequestId.GetValueOrDefault());

                        firebaseNotificationForFinal.UserIdz = overTimeEmail.UserIdzForFinal;
                        firebaseNotificationForFinal.RequestType = (int)RequestType.OverTimeFinalRequest;
                        firebaseNotificationForFinal.TrackCode = overTimeEmail.OverTimeRequest.FinalApprovalTrackCode.GetValueOrDefault();
                        firebaseNotificationForFinal.MailingList = overTimeEmail.EmployeeMailingFinalList;
                        firebaseNotificationForFinal.NotificationTemplateCode = 73;
                        firebaseNotificationForFinal.SignatureLink = overTimeEmail.SignatureLinkFinal;
                        firebaseNotificationForFinal.MobileNotificationTemplateModel = GetNotificationFieldForRequest(overTimeEmail.OverTimeRequest, firebaseNotificationForFinal);
                        firebaseNotificationForFinal.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                        {
                            RequestId = overTimeEmail.OverTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                            SignatureId = firstStepSignId,
                            StepNumber = 1,
                            RequestType = (int)RequestType.OverTimeFinalRequest,
                        };
                        // Calls the base controller's sender with the final-approval model.
                        base.SendFirebaseNotification(firebaseNotificationForFinal);
                    }



                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.System, "Error in send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }
        /// <summary>
        /// Fills the mobile template for the notification's code and request type. The receiver is
        /// the next signer when there is one, otherwise the requesting employee.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(OverTimeRequestModel overTimeRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var empInfoModel = employeeRepository.GetEmpInfoForEmailTemplate(overTimeRequest.EmployeeId);
            var currentEmployee = employeeRepository.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, firebaseNotification.CurrentUserCode);
            var employee = employeeRepository.GetEmpMiniInfo(overTimeRequest.EmployeeId);
            var mobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var mobileNotificationTemplate = mobileNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel signatoryEmployee;
            if (firebaseNotification.NextUserId != 0)
            {
                signatoryEmployee = employeeRepository.GetEmployeeByUserType(0, (int)EmployeeRepository.UserType.Employee, firebaseNotification.NextUserId);
            }
            else
            {
                signatoryEmployee = empInfoModel;
            }

            // The current user is passed as the signatory and the chosen receiver as the receiver,
            // so names in the notice follow that mapping.
            var fields = GetTemplateFields(firebaseNotification.SignatureLink, overTimeRequest, currentEmployee, signatoryEmployee, empInfoModel);
            mobileNotificationTemplate.Body = mobileNotificationTemplate.Body.RazorParse(fields);
            // The English and Arabic bodies are filled separately from the same field values.
            mobileNotificationTemplate.Arabic_Body = mobileNotificationTemplate.Arabic_Body.RazorParse(fields);
            return mobileNotificationTemplate;
        }



    }
}
