/*
 * Handles the signing step of compensation-for-a-day-of-rest requests: a signer lists signatures,
 * opens one, and posts one or more approve or reject decisions. The POST Save checks each row,
 * saves it in its own TransactionScope, may create final-approval signatures, and queues one
 * CompensationRequestForADayOfRestSendMailThread item per committed row. After the loop, that
 * queue feeds background threads that send Firebase notices and emails. Another thread writes
 * audit entries by comparing signatures read before the save with those read after it. Email and
 * notice bodies come from stored templates rendered by RazorParse over a
 * CompensationRequestDayFields object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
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

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CompensationDayOfRestRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type as an enum, passed to SendMailWithEmbeddedImagesAsync in SendMail;
        /// RequestTypeInt below is the same value as an int, for repository lookups and
        /// notification models.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.CompensationForADayOfRest;
        const int RequestTypeInt = (int)RequestType.CompensationForADayOfRest;

        /// <summary>
        /// Index needs the page permission code built as page value times ten plus 2. The other
        /// actions use the same page value with 3 for the GET Save and 4 for the POST Save.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {

            if (!CheckAuthorization(((int)SystemPages.CompensationRequestForADayOfRestSignature * 10) + 2))
            {
                return View(UnAuthorized);
            }
            // The request type row is read only for its two comment-mandatory flags, which the
            // view uses before posting. ValidateSaveSignature checks the same rules again on the
            // server.
            var requestRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestRepo.GetById(RequestTypeInt);

            // The spelling "Coment" matches the property name on the request type model and must
            // stay as it is.
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.AllowanceType = CommonHelper.GetAllowanceType();

            // A requestId is passed on only when the caller supplied one, so the view can tell a
            // direct link to one request from a plain open of the list.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        /// <summary>
        /// Grid read for the signer's list. The full list is fetched once and kept in TempData, and
        /// Kendo pages, sorts and filters it in memory.
        /// </summary>
        public ActionResult CompensationRequestForADayOfRest_Read([DataSourceRequest] DataSourceRequest request
            , RequestSearch searchModel, bool? isSearch)
        {
            // The repository is queried only for the first page or an explicit search. For other
            // pages the list cached by an earlier call is reused, so changing pages never reloads
            // data.
            if (request.Page == 1 || isSearch == true)
            {
                // The search's user id is always replaced by the current user's code, whatever the
                // client sent, so the query runs for the logged-in user only.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["CompensationRequestForADayOfRestSignatures"] = repo.GetCompensationRequestForADayOfRestByUser(searchModel);
            }
            // Peek reads the cached list without marking it for removal, so it stays available for
            // the next page request.
            var lst = TempData.Peek("CompensationRequestForADayOfRestSignatures") as List<CompensationRequestForADayOfRestModel>;
            return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the signing form for one signature. Both ids arrive encrypted in the URL; after
        /// decryption, a string that is not a number makes Convert throw a FormatException.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization(((int)SystemPages.CompensationRequestForADayOfRestSignature * 10) + 3))
            {
                return View(UnAuthorized);
            }
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var repo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
            // The request supplies the employee code and track code used below, so it must be
            // loaded before the employee and track lookups.
            var requestModel = repo.GetCompensationRequestForADayOfRestById(requestId);

            var sigRepo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
            var sig = sigRepo.GetById(id);

            ViewBag.requestModel = requestModel;

            var empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeInfo = empRepository.GetEmployeeInfo(requestModel.EmployeeCode);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            // The track is read with the English language setting, not the current one. Only its
            // IsOrdered flag is used here.
            var trackRepo = new TrackRepository(ConnectionString, Languages.English);
            var track = trackRepo.GetById(requestModel.TrackCode);
            ViewBag.TrackIsOrdered = track.IsOrdered;

            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // The returned model carries only the two ids and the step number. The signer's
            // decision and comment are filled in by the view and posted back to the POST Save.
            return View(new CompensationRequestForADayOfRestSignatureModel
            {
                CompensationRequestForADayOfRestSignatureId = id,
                CompensationRequestForADayOfRestId = requestId,
                StepNumber = sig.StepNumber
            });

        }

        #region Email
        /// <summary>
        /// Builds the alert sent to the final-approval signers when a request moves to its final
        /// track. The caller passes the final signature link and the list of final recipients, and
        /// calls this only when that list has at least one entry.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(string signatureLinkFinal, CompensationRequestForADayOfRestModel model, EmailTemplateCodes emailTemplateCodes,
                                                         List<EmployeeModel> lstMailAddresses, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo,int currEmployeeCode)
        {

            // Employee details come from the request's employee, and the signatory name comes from
            // currEmployeeCode. The template is chosen by code and by the employee's level, which
            // becomes 0 when it is null.
            var empInfo = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode);
            var currentEmpInfo = empRepository.GetEmployeeName(currEmployeeCode);
            var emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, empInfo.LevelCode.GetValueOrDefault());

            string receiverUserNameAr;
            string receiverUserNameEn;
            // With two or more recipients, the receiver name is the collective word in Arabic and
            // "All" in English. With exactly one, that employee's own names are used. The list is
            // never empty here because the caller checks Any() first.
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

            var templateRequestFields = new CompensationRequestDayFields
            {
                EmployeeName = empInfo.English_Name,
                EmployeeNameAr = empInfo.Arabic_Name,
                DepartmentName = empInfo.DepartmentName,
                DepartmentNameAr = empInfo.DepartmentNameAr,
                SectionName = empInfo.SectionName,
                SectionNameAr = empInfo.SectionNameAr,
                RequestDate = model.RequestDate.ToString("yyyy-MM-dd"),
                SignatoryName = currentEmpInfo.English_Name,
                SignatoryNameAr = currentEmpInfo.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLinkFinal
            };

            // The stored body is a Razor template. Each placeholder is filled from the fields
            // object, so the field names must match what the template expects.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateRequestFields);

            // When the template asks for it, the employee's name is added to the subject after a
            // space. For example, subject "Alert" with EmployeeNameEn and employee "A B" becomes
            // "Alert A B". Any other code adds an empty string, so the subject only gains a
            // trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var subjectAppendText = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr: subjectAppendText = empInfo.Arabic_Name; break;
                    case SubjectAppendItems.EmployeeNameEn: subjectAppendText = empInfo.English_Name; break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppendText;
            }

            return emailTemplate;

        }
        #endregion

        /// <summary>
        /// Takes a batch of signature decisions as JSON. Each row is checked and saved on its own,
        /// so one bad row does not undo rows that already committed.
        /// </summary>
        [HttpPost, JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<CompensationRequestForADayOfRestSignatureModel>))]
        public ActionResult Save(List<CompensationRequestForADayOfRestSignatureModel> lstRequestSignatureModel)
        {
            if (!CheckAuthorization(((int)SystemPages.CompensationRequestForADayOfRestSignature * 10) + 4))
            {
                return View(UnAuthorized);
            }
            // Items for committed rows only. This list is the only input to the Firebase, email
            // and audit steps that run after the loop.
            var compensationForADayofRestSendMailLst = new List<CompensationRequestForADayOfRestSendMailThread>();
            var hasErrorInList = false;
            var message = string.Empty;

            var repo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
            var oldSignatures = new List<CompensationRequestForADayOfRestSignatureModel>();

            var empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestTypeRepo.GetById(RequestTypeInt);
            var trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
            // Holds the request reloaded by the last row that saved, and is read when that row's
            // mail item is built.
            CompensationRequestForADayOfRestModel compensationforadayOfRestRequest = null;
            // userIdz and employeeMailingFinalList are created once for the whole batch and passed
            // by ref to the final-signature save. Every queued item points to whatever lists that
            // save last left in these two variables.
            List<int> userIdz = new List<int>();
            List<EmployeeModel> employeeMailingFinalList = new List<EmployeeModel>();
            // With auditing on, the old state is read before any save runs. It is looked up by the
            // request ids of the posted rows and later paired with the new signatures by signature
            // id.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(repo.GetAllByIdz(lstRequestSignatureModel.Select(x => x.CompensationRequestForADayOfRestId).ToList()));
            }
            // A Pending decision anywhere in the batch rejects the whole batch before any row is
            // saved. ValidateSaveSignature repeats the check for each row.
            if (lstRequestSignatureModel.Any(p => p.Approved == (byte)RequestApproval.Pending))
            {
                return Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var requestModel in lstRequestSignatureModel)
            {
                try
                {
                    // Stays 0 unless SaveSignature returns a next signer. The email and Firebase
                    // steps use 0 to mean that no further signer was assigned.
                    var nextUserId = 0;

                    // On failure, message holds the reason. It is shared by all rows, so the last
                    // failing row's message is the one returned.
                    var validate = ValidateSaveSignature(requestModel, ref message);

                    if (validate)
                    {
                        // The signature is stamped with the client's local time, as a date, an
                        // "HH:mm:ss" time string and a Hijri date. Turn 1 and the current user's
                        // code are set before saving.
                        var dt = GetClientDateTime(DateTime.UtcNow);
                        requestModel.SignatureDate = dt;
                        requestModel.SignatureTime = dt.ToString("HH:mm:ss");
                        requestModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dt);
                        requestModel.Turn = 1;
                        requestModel.UserId = CurrentUser.UserCode;
                        long nextSignId = 0;
                        // Every write for this row, including the final-approval signatures,
                        // happens in one TransactionScope. If validate is false when the using
                        // block ends, Complete is never called and the row's writes roll back.
                        using (var trans = new TransactionScope())
                        {
                            // Returns the next signer's user id, and through nextSignId the id of
                            // that signer's new signature row. OperationResult then shows whether
                            // anything was saved.
                            nextUserId = repo.SaveSignature(requestModel, out nextSignId);

                            if (repo.OperationResult > 0)
                            {
                                validate = true;
                                // The request is reloaded with all its signatures, so the checks
                                // below see this row's decision and the DepartmentApproval it
                                // produced.
                                compensationforadayOfRestRequest = repo.GetRequestWithSigById(requestModel.CompensationRequestForADayOfRestId);

                                if (requestType.SendEmailNotification)
                                {
                                    // Runs only when email notification is on for this request
                                    // type. It can set validate to false when a required
                                    // after-track recipient is missing, which then prevents the
                                    // commit.
                                    CheckSendEmailAfterTrackToUserType(ref message, empRepository, trackRepo, compensationforadayOfRestRequest, requestModel, ref validate);
                                }
                                // Final-approval signatures are created only when the request has
                                // DepartmentApproval 1 and a final track code above zero. The
                                // repository's result replaces validate and fills the shared
                                // mailing list and user-id list.
                                if (compensationforadayOfRestRequest.DepartmentApproval == 1 && compensationforadayOfRestRequest.FinalApprovalTrackCode != null &&
                                    compensationforadayOfRestRequest.FinalApprovalTrackCode > 0)
                                {

                                    validate = repo.SaveCompensationRequestFinalSignatures(compensationforadayOfRestRequest, true,
                                    ref message, ref employeeMailingFinalList, ref userIdz);
                                }
                            }
                            if (validate)
                            {
                                // The step number of the next signature is stored with the queued
                                // item for the mobile notice.
                                var stepNumber = repo.GetSignatureStepNumber(nextSignId);
                                var item = new CompensationRequestForADayOfRestSendMailThread
                                {
                                    CompensationRequestForADayOfRest = compensationforadayOfRestRequest,
                                    RequestSignatureModel = requestModel,
                                    NextUserId = nextUserId,
                                    NextSignId = nextSignId,
                                    StepNumber = stepNumber,
                                    SignatureLink = GetSignatureLink((int)RequestType.CompensationForADayOfRest, (double)compensationforadayOfRestRequest.CompensationRequestForADayOfRestId.GetValueOrDefault()),
                                    CompensationforADayofRestFinalRequired = validate,
                                    UserIdzForFinal = userIdz,
                                    EmployeeMailingFinalList = employeeMailingFinalList,
                                    SignatureLinkFinal = GetSignatureLink((int)RequestType.CompensationForADayOfRestFinal, (double)compensationforadayOfRestRequest.CompensationRequestForADayOfRestId.GetValueOrDefault())
                                };
                                compensationForADayofRestSendMailLst.Add(item);
                                // Complete is called only after the item is queued, so each queued
                                // item belongs to a committed row.
                                trans.Complete();
                            }
                        }

                    }

                    if (!validate) hasErrorInList = true;
                }
                catch (Exception ex)
                {
                    hasErrorInList = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Compensation Request For A Day Of Rest Signature Error");
                }
            }

            // A failure reaches the caller as a failure only when exactly one row was posted. With
            // more rows, even if all fail, the method goes on and returns status true with the
            // partial-success message.
            if (hasErrorInList && lstRequestSignatureModel.Count == 1)
                return Json(new { status = false, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            // Each notification step runs on its own background thread, so the response returns
            // before any notice or email is sent.
            if (requestType.IsMobile)
            {
                SendFirebaseNotification(compensationForADayofRestSendMailLst);
            }
            // StartWorkFlowHub is given this controller's request type.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures);
            }
            if (requestType.SendEmailNotification)
            {
                SendMailInThread(compensationForADayofRestSendMailLst);
            }
            if (hasErrorInList) return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }

        /// <summary>
        /// Returns true when the row may be saved. On false, errorMessage holds the reason. Checks
        /// on the decision and comment run first; the stored signature is read only when those
        /// pass.
        /// </summary>
        private bool ValidateSaveSignature(CompensationRequestForADayOfRestSignatureModel dto, ref string errorMessage)
        {
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            #region Validation for signature comment required
            // A rejection needs a comment only when the request type requires it. An inverted
            // decision needs a comment always.
            if (dto.Approved == (byte)RequestApproval.Rejected
                                && string.IsNullOrEmpty(dto.SignatureComment)
                                && requestTypeRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                return false;
            }

            if (dto.Approved == (byte)RequestApproval.Approved
                && string.IsNullOrEmpty(dto.SignatureComment)
                && requestTypeRepo.CheckSignatureApprovedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                return false;
            }

            if (dto.Approved == (byte)RequestApproval.Inverted && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }

            // Pending is never an accepted decision. Save rejects it for the whole batch first, so
            // this check matters only for other callers.
            if (dto.Approved == (byte)RequestApproval.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            #endregion

            var repo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored signature decides whether the user may act. Its turn must be neither
            // Taken nor AnotherUserTurn, and it must belong to the current user.
            var currentSignature = repo.GetById(dto.CompensationRequestForADayOfRestSignatureId);

            if (currentSignature.Turn == (byte?)RequestPermitSignatureTurn.Taken)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            if (currentSignature.Turn == (byte?)RequestPermitSignatureTurn.AnotherUserTurn)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            if (currentSignature.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks after-track recipients before the row commits. It acts only when this signature
        /// is on the highest step of the request and the request has no final track (code 0 or
        /// null). Otherwise status is left unchanged.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(ref string message, EmployeeRepository empRepository, TrackRepository trackRepo, CompensationRequestForADayOfRestModel request, CompensationRequestForADayOfRestSignatureModel requestSignatureModel, ref bool status)
        {
            // The step of the row being saved is compared with the highest step among all the
            // request's signatures. Equal values mean this is the last step in the department
            // track.
            var maxStepNumber = request.CompensationRequestForADayOfRestSignatures.Max(x => x.StepNumber);
            var stepNumber = request.CompensationRequestForADayOfRestSignatures
                                    .FirstOrDefault(x => x.CompensationRequestForADayOfRestSignatureId == requestSignatureModel.CompensationRequestForADayOfRestSignatureId).StepNumber;
            if (maxStepNumber == stepNumber && request.FinalApprovalTrackCode.GetValueOrDefault() == 0)
            {
                var track = trackRepo.GetById(request.TrackCode);
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    empRepository.GetEmployeeByUserType(0, 15, CurrentUser.UserCode);//from user

                    // The track stores user types as a comma list, so "3,5" becomes 3 and 5. An
                    // empty entry, such as from a trailing comma, makes int.Parse throw, and
                    // Save's catch then records the row as failed.
                    var SendEmailAfterTrackToUserTypesArray = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var item in SendEmailAfterTrackToUserTypesArray)
                    {
                        // Each user type is looked up for the requesting employee. A missing one
                        // blocks the signature unless the track's SkippSendEmailAfterTrack flag is
                        // set. The loop does not stop early, so every type is checked.
                        var userType = empRepository.GetEmployeeByUserType(request.EmployeeCode, item);
                        //Related Empolyee
                        if (userType == null && !track.SkippSendEmailAfterTrack)
                        {
                            message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                            status = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends all emails for the committed rows on a background thread. Connection, language and
        /// user data are copied into dataThread before the thread starts. The whole loop is inside
        /// one try, so an exception on one item stops the emails for the items after it.
        /// </summary>
        private void SendMailInThread(List<CompensationRequestForADayOfRestSendMailThread> CompensationRequestForADayOfRestSendMailLst)
        {
            var dataThread = GetSendEmailDataThread();

            var thread = new Thread(delegate (object t)
            {
                try
                {
                    var empRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The current signer's record is read once and used as the signatory on every
                    // email in the batch.
                    var currentUserModel = empRepo.GetEmployeeByUserType(0, 15, dataThread.UserCode);
                    var trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    foreach (var item in CompensationRequestForADayOfRestSendMailLst)
                    {
                        var requestModel = item.CompensationRequestForADayOfRest;
                        var requestSignatureModel = item.RequestSignatureModel;
                        // The creator's user id is turned into an employee code here and back into
                        // a user id further down. The two are compared before the creator gets a
                        // second copy of a reject or approve email.
                        var recordAddByEmpCode = empRepo.GetEmployeeCodeByUserId(requestModel.RecordAddBy);
                        var signatureLink = item.SignatureLink;
                        var signatureLinkFinal = item.SignatureLinkFinal;
                        // After-track emails go out only for requests with DepartmentApproval 1.
                        // Each after-track user type gets the track's own template code, and the
                        // track's fixed address gets the template for the signer's decision.
                        if (requestModel.DepartmentApproval == 1)
                        {
                            //Get Track
                            TrackModel track = trackRepo.GetById(requestModel.TrackCode);
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                var SendEmailAfterTrackToUserTypesArray = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                                //Mail To Related Employee with
                                foreach (var trackUserType in SendEmailAfterTrackToUserTypesArray)
                                {
                                    // After-track user types are looked up for the requesting
                                    // employee. Types with no match are skipped here,
                                    // while Save already decided whether a missing one blocks the
                                    // signature.
                                    var userType = empRepo.GetEmployeeByUserType(requestModel.EmployeeCode, trackUserType);
                                    //Related Empolyee

                                    if (userType != null)
                                    {
                                        var mailTemplateForTrack = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, userType, empRepo, emailTemplateRepo, track.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(userType, mailTemplateForTrack, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                // The fixed address has no employee record, so a blank
                                // EmployeeModel carries only the address. MailBody gets a null
                                // receiver, and the receiver names render as empty strings.
                                var userT = new EmployeeModel();
                                var mailTemplateAfterTrack = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, null, empRepo, emailTemplateRepo);
                                userT.EMail = track.SendEmailAfterTrack;
                                SendMail(userT, mailTemplateAfterTrack, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                            }
                        }

                        // The creator of the request always gets an email with the template for
                        // the signer's decision.
                        var fromUser = empRepo.GetEmployeeByUserType(0, 15, requestModel.RecordAddBy);
                        var toUser = empRepo.GetEmployeeByUserType(0, 15, requestModel.RecordAddBy);
                        var model = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, toUser, empRepo, emailTemplateRepo);
                        SendMail(toUser, model, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                        // When a next signer exists, that signer gets an email built with approval
                        // byte 0 and the same signature link.
                        if (item.NextUserId != 0)
                        {
                            var toUserN = empRepo.GetEmployeeByUserType(0, 15, item.NextUserId);
                            var modelN = MailBody(signatureLink, requestModel, 0, currentUserModel, toUserN, empRepo, emailTemplateRepo);
                            SendMail(toUserN, modelN, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                        }

                        var recordAddByUserId = empRepo.GetUserIdByEmployeeCode(recordAddByEmpCode);
                        // For a rejection, fromUser gets another email only when the round trip
                        // through the employee code does not return the creator's user id, or when
                        // there is no user id at all.
                        if (requestSignatureModel.Approved == (byte)RequestApproval.Rejected)
                        {
                            if (!recordAddByUserId.HasValue || requestModel.RecordAddBy != recordAddByUserId)
                            {
                                var modelR = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, fromUser, empRepo, emailTemplateRepo);
                                SendMail(fromUser, modelR, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                            }
                        }

                        // The same creator check applies to an approval on a request that has
                        // DepartmentApproval 1.
                        if (requestModel.DepartmentApproval == 1 &&
                            requestSignatureModel.Approved == (byte)RequestApproval.Approved)
                        {
                            if (!recordAddByUserId.HasValue || requestModel.RecordAddBy != recordAddByUserId)
                            {
                                var modelF = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, fromUser, empRepo, emailTemplateRepo);
                                SendMail(fromUser, modelF, requestModel.TrackCode, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                            }
                        }
                        // Final-approval signers are alerted together in one email with the final
                        // signature link and the final track code. This list is filled only when
                        // Save created final signatures.
                        if (item.EmployeeMailingFinalList.Any())
                        {
                            var emailTemplateModel = GetEmailTemplateForRequest(signatureLinkFinal, requestModel, EmailTemplateCodes.FinalCompensationADayOfRestSignOrderedAlert, item.EmployeeMailingFinalList, empRepo, emailTemplateRepo, dataThread.CurrEmployeeCode);

                            SendMailWithEmbeddedImagesAsync(RequestType.CompensationForADayOfRestFinal, requestModel.FinalApprovalTrackCode.GetValueOrDefault(), item.EmployeeMailingFinalList, null, null
                                      , emailTemplateModel.Subject, emailTemplateModel.Body, requestModel.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                        }

                        // For DepartmentApproval 1 or 2, the creator also gets an in-app workflow
                        // notification, sent only when their user id is positive.
                        if (requestModel.DepartmentApproval == 1 ||
                            requestModel.DepartmentApproval == 2)
                        {
                            if (toUser.UserId > 0)
                            {
                                var modelN = MailBody(signatureLink, requestModel, requestSignatureModel.Approved, currentUserModel, fromUser, empRepo, emailTemplateRepo);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)requestModel.CompensationRequestForADayOfRestId, modelN, toUser.UserId, dataThread);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                // Being a background thread, it does not keep the process alive once the request
                // has finished.
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Writes audit entries for the batch on a background thread. The request ids come from the
        /// signatures read before the save, with duplicates removed, and the new state is read
        /// inside the thread after the commits.
        /// </summary>
        private void LogDataLstSave(List<CompensationRequestForADayOfRestSignatureModel> oldSignatures)
        {
            var logDataThread = GetLogDataThread();
            var requestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
            var finalRepository = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
            var CompensationRequestForADayofRestIdLst = oldSignatures.Select(x => x.CompensationRequestForADayOfRestId).Distinct().ToList();
            var thread = new Thread(delegate (object t)
            {
                try
                {
                    // New requests with their signatures, and any final signatures, are loaded for
                    // all the ids at once and then matched per request in memory.
                    var newMainigSigModelLst = requestRepo.GetRequestWithSignByRequestIdz(CompensationRequestForADayofRestIdLst);
                    var finalSignatures = finalRepository.GetAllFinalByRequestIdz(CompensationRequestForADayofRestIdLst);

                    var logDataLst = new List<LoggingModel>();

                    foreach (var CompensationRequestForADayOfRestId in CompensationRequestForADayofRestIdLst)
                    {
                        var mainReqModel = newMainigSigModelLst.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == CompensationRequestForADayOfRestId);
                        var reqModelSignatures = mainReqModel.CompensationRequestForADayOfRestSignatures;
                        var reqFinalModelSignatures = finalSignatures.Where(p => p.CompensationRequestForADayOfRestId == CompensationRequestForADayOfRestId).ToList();
                        foreach (var newEntity in reqModelSignatures)
                        {
                            // Single pairs each new signature with exactly one old one by
                            // signature id. A new signature with no old match, such as one created
                            // by this save, makes Single throw, and the catch logs the error.
                            var oldEntity = oldSignatures.Single(p => p.CompensationRequestForADayOfRestSignatureId == newEntity.CompensationRequestForADayOfRestSignatureId);

                            logDataLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Compensation Request For ADay Of Rest Id Signatures",
                                RemarksAr = "تعديل اعتمادات طلب نعويض عن يوم راحه ",
                                AuditType = AuditTypes.Edit,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        // A non-zero DepartmentApproval is logged as a change from the default
                        // value to the new one, since the old request state is not read.
                        if (mainReqModel.DepartmentApproval != 0)
                        {
                            logDataLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Compensation Request For ADay Of Rest Id Signatures",
                                RemarksAr = "تعديل اعتمادات طلب نعويض عن يوم راحه ",
                                AuditType = AuditTypes.Edit,
                                OldEntity = new CompensationRequestForADayOfRestModel()
                                {
                                    CompensationRequestForADayOfRestId = CompensationRequestForADayOfRestId,
                                    DepartmentApproval = (byte)DepartmentApproval_SaveType.defaultValue
                                },
                                NewEntity = new CompensationRequestForADayOfRestModel()
                                {
                                    CompensationRequestForADayOfRestId = CompensationRequestForADayOfRestId,
                                    DepartmentApproval = mainReqModel.DepartmentApproval
                                }
                            });
                        }
                        // Final signatures have no earlier state here, so they are logged with a
                        // null old entity.
                        foreach (var finalSigItem in reqFinalModelSignatures)
                        {
                            logDataLst.Add(new LoggingModel
                            {
                                Remarks = "Updating CompensationRequestForADayOfRest Final Signatures",
                                RemarksAr = "  تعديل اعتمادات طلب تعويض الراحة النهائى",
                                AuditType = AuditTypes.Edit,
                                OldEntity = null,
                                NewEntity = finalSigItem
                            });

                        }
                    }
                    // Entries are written in one call and only when there is at least one.
                    if (logDataLst.Count > 0)
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.CompensationRequestForADayOfRestSignature, logDataLst, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Log Data Error From Menu:CompensationRequestForADayOfRestSignature", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }

            })
            { IsBackground = true };
            thread.Start();
        }
        /// <summary>
        /// Builds one email from a decision byte. Approved, rejected and pending each pick their
        /// own template, using the creator's level, and a non-null afterTrackEmailTemplateCode
        /// replaces that choice with the template it names.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, CompensationRequestForADayOfRestModel requestModel, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            // The creator of the request fills the employee fields of the template and is the name
            // added to the subject. The signatory and receiver come from the parameters.
            var recordByEmp = empRepository.GetEmployeeByUserType(0, 15, requestModel.RecordAddBy);
            var templateModel = new EmailTemplateModel();
            switch (emptype)
            {
                case (byte)RequestApproval.Pending: templateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CompensationRequestForADayOfRestSignatureRequired, recordByEmp.LevelCode.GetValueOrDefault()); break;
                case (byte)RequestApproval.Approved: templateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CompensationRequestForADayOfRestSignatureApproved, recordByEmp.LevelCode.GetValueOrDefault()); break;
                case (byte)RequestApproval.Rejected: templateModel = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.CompensationRequestForADayOfRestSignatureRefused, recordByEmp.LevelCode.GetValueOrDefault()); break;
            }
            if (afterTrackEmailTemplateCode != null)
            {
                templateModel = emailTemplateRepo.GetById((int)afterTrackEmailTemplateCode);
            }
            // A null signatory or receiver is allowed, because GetTemplateFields turns missing
            // names into empty strings.
            var templateFields = GetTemplateFields(signatureLink, requestModel, signatoryEmployee, receiverUser, recordByEmp);


            templateModel.Body = templateModel.Body.RazorParse(templateFields);

            // Adds the creator's name to the subject in the same way as
            // GetEmailTemplateForRequest.
            if (templateModel.SubjectAppendCode != null)
            {
                var subjectAppendText = string.Empty;
                switch ((SubjectAppendItems)templateModel.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr: subjectAppendText = recordByEmp.Arabic_Name; break;
                    case SubjectAppendItems.EmployeeNameEn: subjectAppendText = recordByEmp.English_Name; break;
                }
                templateModel.Subject = templateModel.Subject + " " + subjectAppendText;
            }

            return templateModel;
        }

        /// <summary>
        /// Sends one template to one recipient by wrapping it in a one-item list for the shared
        /// sender, under this controller's request type.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long compensationRequestForADayofRestId, SendEmailDataThread dataThread = null)
        {
            var emailRecordsLst = new List<EmployeeModel> { employee };

            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, emailRecordsLst, null, null
                , emailTemplate.Subject, emailTemplate.Body, compensationRequestForADayofRestId, dataThread);
        }

        /// <summary>
        /// This will called only when Alow for Notification on Request
        /// </summary>
        private void SendFirebaseNotification(List<CompensationRequestForADayOfRestSendMailThread> compensationForADayofRestSendMailLst)
        {
            // Sends a mobile notice for each committed row on a background thread. The two models
            // below are created once and changed for each row inside the loop, so each row must
            // reassign every per-row field before sending.
            var firebaseNotification = new FirebaseNotificationCommenModel
            {
                RequestType = RequestTypeInt,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };

            // The request type set here is replaced with the final-approval type for each row
            // before the final notice is sent.
            var firebaseNotificationFinal = new FirebaseNotificationCommenModel
            {
                RequestType = 22,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode
            };

            var dataThread = GetSendEmailDataThread();
            var thread = new Thread(delegate (object t)
            {
                try
                {
                // notificationTemplateCode starts at 0 for each row and each notice. A row with a next user
                // that has neither Approved nor Rejected has no template, and that notice is not sent.
                int notificationTemplateCode = 0;
                foreach (var model in compensationForADayofRestSendMailLst)
                {
                    // Next user, creator, employee, request date and track are copied onto the
                    // shared model for this row.
                    firebaseNotification.NextUserId = model.NextUserId;
                    firebaseNotification.AddBy = model.CompensationRequestForADayOfRest.RecordAddBy;
                    firebaseNotification.EmployeeCode = model.CompensationRequestForADayOfRest.EmployeeCode;
                    firebaseNotification.RequestDate = model.CompensationRequestForADayOfRest.RecordAddDate;
                    firebaseNotification.TrackCode = model.CompensationRequestForADayOfRest.TrackCode;

                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 0;
                    // With no next signer, a fixed template code is used. Otherwise the code
                    // depends on whether the signer approved or rejected.
                    switch (model.NextUserId)
                    {
                        case 0:
                            firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 77;
                            break;
                        default:
                            switch (model.RequestSignatureModel.Approved)
                            {
                                case (byte)RequestApproval.Approved:
                                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 78;
                                    break;
                                case (byte)RequestApproval.Rejected:
                                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 79;
                                    break;
                            }
                            break;
                    }

                    // RequestStatus is Pending while another signer has the turn. Otherwise it is
                    // the signer's own decision.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = model.CompensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                        SignatureId = model.NextSignId,
                        StepNumber = model.StepNumber,
                        RequestStatus = model.NextUserId > 0 ? (byte)RequestApproval.Pending :
                        model.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };

                    firebaseNotification.SignatureLink = model.SignatureLink;
                    if (notificationTemplateCode != 0)
                    {
                        firebaseNotification.MobileNotificationTemplateModel =
                            GetNotificationFieldForRequest(model.CompensationRequestForADayOfRest, firebaseNotification);

                        SendFirebaseNotificationSig(firebaseNotification);
                    }

                    // The final notice is sent only for rows flagged as needing final approval
                    // whose request has DepartmentApproval 1. It points to the first final
                    // signature, on step 1.
                    if (model.CompensationforADayofRestFinalRequired &&
                        model.CompensationRequestForADayOfRest.DepartmentApproval == 1)
                    {
                        var firstSignatureIdForFirebaseFinalNotification =
                            new CompensationRequestFinalDayRestSignatureRepository(firebaseNotificationFinal.ConnectionString, firebaseNotificationFinal.CurrentLanguage)
                            .GetFinalSignatureIdForNotificationFirstSign(model
                            .CompensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault());

                        // The final model's next user id is this row's department-track next user.
                        firebaseNotificationFinal.NextUserId = model.NextUserId;
                        firebaseNotificationFinal.RequestType = (int)RequestType.CompensationForADayOfRestFinal;
                        firebaseNotificationFinal.TrackCode = model.CompensationRequestForADayOfRest.FinalApprovalTrackCode.GetValueOrDefault();
                        firebaseNotificationFinal.MailingList = model.EmployeeMailingFinalList;
                        firebaseNotificationFinal.UserIdz = model.UserIdzForFinal;

                        // The template code is reset and chosen again with the same rule as above,
                        // using the final-approval set of codes.
                        firebaseNotificationFinal.NotificationTemplateCode = notificationTemplateCode = 0;
                        switch (model.NextUserId)
                        {
                            case 0:
                                firebaseNotificationFinal.NotificationTemplateCode = notificationTemplateCode = 81;
                                break;
                            default:
                                switch (model.RequestSignatureModel.Approved)
                                {
                                    case (byte)RequestApproval.Approved:
                                        firebaseNotificationFinal.NotificationTemplateCode = notificationTemplateCode = 82;
                                        break;
                                    case (byte)RequestApproval.Rejected:
                                        firebaseNotificationFinal.NotificationTemplateCode = notificationTemplateCode = 83;
                                        break;
                                }
                                break;
                        }

                        firebaseNotificationFinal.SignatureLink = model.SignatureLinkFinal;
                        if (notificationTemplateCode != 0)
                        {
                            firebaseNotificationFinal.MobileNotificationTemplateModel =
                            GetNotificationFieldForRequest(model.CompensationRequestForADayOfRest, firebaseNotificationFinal);
                            firebaseNotificationFinal.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = model.CompensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                                SignatureId = firstSignatureIdForFirebaseFinalNotification,
                                StepNumber = 1,
                                RequestType = (int)RequestType.CompensationForADayOfRestFinal
                            };
                            // This calls the overload that takes a single notification model, not
                            // this method again, since its argument is not a list.
                            SendFirebaseNotification(firebaseNotificationFinal);
                        }
                    }
                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Renders the mobile notice chosen by the model's template code and request type. The
        /// receiver is the next signer when one exists, otherwise the requesting employee. The
        /// signatory is always the current user.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(CompensationRequestForADayOfRestModel compensationforadayOfRestRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var empRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            var requestByEmp = empRepository.GetEmpInfoForEmailTemplate(compensationforadayOfRestRequest.EmployeeCode);

            var currentUser = empRepository.GetEmployeeByUserType(0, 15, firebaseNotification.CurrentUserCode);

            empRepository.GetEmpMiniInfo(compensationforadayOfRestRequest.EmployeeCode);

            var templateRepo =
                new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            var template = templateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            EmployeeModel receiver;

            if (firebaseNotification.NextUserId != 0)
                receiver = empRepository.GetEmployeeByUserType(0, 15, firebaseNotification.NextUserId);
            else
                receiver = requestByEmp;

            var templateRequestFields =
                GetTemplateFields(firebaseNotification.SignatureLink, compensationforadayOfRestRequest, currentUser, receiver, requestByEmp);

            // The English and Arabic bodies are both rendered from the same fields, so the mobile
            // app can show either language.
            template.Body = template.Body.RazorParse(templateRequestFields);
            template.Arabic_Body = template.Arabic_Body.RazorParse(templateRequestFields);

            return template;
        }

        /// <summary>
        /// Maps a request and three people onto template fields. The employee supplies name,
        /// department and section and must not be null. A null signatory or receiver gives empty
        /// names, and the request date is written as yyyy-MM-dd.
        /// </summary>
        private static CompensationRequestDayFields GetTemplateFields(string signatureLink, CompensationRequestForADayOfRestModel compensationforadayOfRestRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            return new CompensationRequestDayFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,

                RequestDate = compensationforadayOfRestRequest.RequestDate.ToString("yyyy-MM-dd"),
                SignatoryName = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = (receiverUser == null) ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = (receiverUser == null) ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };
        }

    }
}
