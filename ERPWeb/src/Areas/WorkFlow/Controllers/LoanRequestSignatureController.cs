/*
 * Serves the loan-request signature screens of the workflow: a grid and card listing of the
 * signatures that belong to the current user, a form for one signature, and a POST that saves a
 * batch of approve, refuse or inverse actions. The POST checks each row, writes it in its own
 * transaction, and collects the saved rows as LoanSendMailThread items. After the loop, that list
 * drives Firebase pushes, the workflow hub, audit logging and e-mail. The Firebase, audit and
 * e-mail work runs on background threads, using data captured from the request before each thread
 * starts. Grid paging depends on TempData holding the list loaded by the first page, by a search
 * or by the card view.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using BLL.WorkFlow.Enums;
using ERPWeb.Helper;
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
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using RequestType = Models.Base.RequestType;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for signing loan requests. It reads signatures through
    /// LoanRequestSignatureRepository, reads the parent requests through LoanRequestRepository, and
    /// fans the results out to mail, push and audit threads.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class LoanRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// fill request 
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.LoanRequest;
        /// <summary>
        /// Numeric request-type key passed only to the refused-comment check in
        /// ValidateSaveSignature; every other request-type lookup casts RequestTypeEnum instead.
        /// </summary>
        private const int RequestTypeInt = 9;
        #region Permissions 
        /// <summary>
        /// Index
        /// </summary>
        /// <returns></returns>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            #region AUthorize
            // The listing page has its own permission code, separate from the ones checked by the
            // two Save actions, so each action has to be granted on its own.
            var resultAuth = CheckAuthorization(3130);
            if (!resultAuth)
            {
                return View (UnAuthorized);
            }
            #endregion 
            // The request type's two comment-mandatory flags are passed to the view so the client
            // can require a comment before it posts a refusal or an approval.
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestTypeModel = requestTypeRepo.GetById((int)RequestTypeEnum);
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            // RequestId reaches the view only when the caller supplies one; otherwise
            // ViewBag.RequestId stays unset.
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }
        #endregion
        /// <summary>
        ///  Read
        /// </summary>
        /// <returns></returns>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <param name="searchModel"></param>
        public ActionResult LoanRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {

            // The repository is queried only for the first page or an explicit search, and the
            // result is cached in TempData. Later pages reuse that cached list, so the paging
            // stays stable and the database is not hit again.
            if (request.Page == 1 || isSearch == true)
             {
                searchModel.SrchUserId = CurrentUser.UserCode;
                LoanRequestSignatureRepository repository = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["LoanRequestSignatures"] = repository.GetLoanRequestByUser(searchModel);
             }

            // Peek reads the cached list without marking it for removal, so it survives until the
            // next page request. If nothing was cached under this key, the cast gives null.
            var loanRequestSignatures = TempData.Peek("LoanRequestSignatures") as List<LoanRequestModel>;

            // Kendo applies the grid's paging, sorting and filtering in memory over the full
            // cached list.
            var result = loanRequestSignatures.ToDataSourceResult(request);
           
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #region Card
        /// <summary>
        /// Loads the same per-user signature list as the grid and turns each row into a dictionary
        /// of display values for the card partial view.
        /// </summary>
        public ActionResult LoadDataInCard(RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            LoanRequestSignatureRepository repository = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The list is also written to TempData, so a grid read that follows a card load can
            // page from it without running the query again.
            TempData["LoanRequestSignatures"] = repository.GetLoanRequestByUser(searchModel);
            List<LoanRequestModel> lst = repository.GetLoanRequestByUser(searchModel);
            CardIndexModel model = new CardIndexModel();
            List<Dictionary<string, string>> dicList = new List<Dictionary<string, string>>();

            lst.ToList().ForEach(p =>
            {
                Dictionary<string, string> rowValues = new Dictionary<string, string>();
                // "Code", "EmpCode", "EmpName" and "RequestId" are fixed keys, while the other
                // keys are localized labels. Code holds the signature id and RequestId holds the
                // parent loan request id.
                rowValues.Add("Code", p.LoanRequestSignatureId.ToString());
                rowValues.Add("EmpCode", p.EmployeeId.ToString());
                rowValues.Add("EmpName", p.EmployeeName);
                rowValues.Add(LoanRequestRes.LoanDateLabel, p.RequestDate.ToString("yyyy-MM-dd"));
                rowValues.Add(LoanRequestRes.LoanTypeLabel, p.LoanType);
                rowValues.Add(LoanRequestRes.LoanAmountLabel, p.LoanAmount.ToString());
                rowValues.Add(LoanRequestRes.NumberOfInstallmentLabel, p.NumberOfInstallments.ToString());
                rowValues.Add(LoanRequestRes.RequestDateLabel, p.RecordAddDate.ToString("yyyy-MM-dd"));
                rowValues.Add(LoanRequestRes.TrackApprovalLabel, p.DepartmentApprovalName);
                // A MainType of 0 marks an ordinary request; any other value is shown as a
                // canceled request.
                rowValues.Add(WFCommonRes.Type, p.MainType == 0 ? WFCommonRes.Request : WFCommonRes.CanceledRequest);
                rowValues.Add("RequestId", p.LoanRequestId.ToString());
                dicList.Add(rowValues);
            });
            // These are layout and button settings for the shared _CardSignatureIndexWF partial,
            // with cards sized 4 grid columns wide.
            model.BootstrabColumnCardSize = 4;
            model.IsShowDeleteButton = true;
            model.IsShowEditButton = true;
            model.DataDictionary = dicList;

            return PartialView("_CardSignatureIndexWF", model);
        }
        #endregion 
        #region Save
        #region Permissions 
        /// <summary>
        /// there is no add permissions since it is a child form of loan request

        /// <summary>
        /// Save Model
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            #region Authorize
            var resultAuth = CheckAuthorization(3131);
            if (!resultAuth)
            {
                return View (UnAuthorized);
            }
            #endregion 
            // The decrypted strings must be numeric; Convert.ToInt32 throws on any other content.
            int id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));
            LoanRequestRepository requestRepository = new LoanRequestRepository(ConnectionString, CurrentLanguage);
            LoanRequestModel loanRequest = requestRepository.GetById(requestId);
            // When the request has split details, each split's DiscountValue is recomputed as its
            // LoanPercentage share of the loan amount, with a null amount counted as zero.
            if (loanRequest.LoanRequestSplitDetail != null && loanRequest.LoanRequestSplitDetail.Count > 0)
            {
                loanRequest.LoanRequestSplitDetail.ForEach(p =>
                {
                    p.DiscountValue = ((p.LoanPercentage / 100) * loanRequest.LoanAmount.GetValueOrDefault());
                });
            }

            EmployeeRepository empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = empRepo.GetEmployeeInfo(loanRequest.EmployeeId);
            var employeeModel =employeeInfo;
            // The employee's photo is loaded asynchronously and attached to the same EmployeeModel
            // instance that goes into ViewBag.EmployeeModel.
            employeeModel.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            SecurityUserRepository repoUser = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            // The user who created the request is shown on the form alongside the employee the
            // loan is for.
            ViewBag.RecordAddByModel = repoUser.GetById(loanRequest.RecordAddBy);

            LoanRequestSignatureRepository repo = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
            LoanRequestSignatureModel model;
            model = repo.GetById(id);

            // By default the total salary is hidden. It is revealed only when the employee is in
            // the current user's UserEmployeesFullOption set, and it is then computed for the
            // request's loan type.
            ViewBag.TotalSalary = 0;
            ViewBag.ShowTotalSalary = false;
            if (CurrentUser.UserEmployeesFullOption.Contains(loanRequest.EmployeeId))
            {
                ViewBag.ShowTotalSalary = true;
                ViewBag.TotalSalary = requestRepository.GetTotalSalaryForEmployee(loanRequest.EmployeeId, loanRequest.LoanTypeCode.GetValueOrDefault());

            }

            // The track is loaded with the English language, because only its IsOrdered flag is
            // used here.
            TrackRepository trackRepo = new TrackRepository(ConnectionString, Languages.English);
            TrackModel track = trackRepo.GetById(loanRequest.TrackCode);
            ViewBag.TrackIsOrdered = track.IsOrdered;
            ViewBag.LoanRequest = loanRequest;
            RequestTypeModel requestTypeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            ViewBag.CalculationNumbers = CommonHelper.GetCalculationNumber();
            ViewBag.Months = CommonHelper.GetMonths();
            ViewBag.Years = CommonHelper.GetNextYears();
            // The view gets a new model holding only the ids, the stored step number and the
            // request dates. The signing fields start empty, so the user fills them in.
            return View(new LoanRequestSignatureModel
            {
                LoanRequestSignatureId = id,
                LoanRequestId = requestId,
                StepNumber = model.StepNumber,
                RecordAddDate = loanRequest.RecordAddDate,
                RequestDateHijri = loanRequest.RequestDateHijri
            });

        }

        /// <summary>
        /// Save Model
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<LoanRequestSignatureModel>))]
        public ActionResult Save(List<LoanRequestSignatureModel> lstRequestSignatureModel)
        {
            #region Authorize
            // Saving has its own permission code, different from the one that opens the form.
            var resultAuth = CheckAuthorization(3132);
            if (!resultAuth)
            {
                return View (UnAuthorized);
            }
            #endregion 
            var oldSignatures = new List<LoanRequestSignatureModel>();
            LoanRequestModel loanRequest = new LoanRequestModel();
            // These flags are shared by every row. message keeps the last validation or
            // after-track message written by any row, and someSaveFailed becomes true if any row
            // fails.
            bool someSaveFailed = false;
            string message = string.Empty;
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel userEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: CurrentUser.UserCode);
            RequestTypeRepository rtRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            List<LoanSendMailThread> loanSendMailLst = new List<LoanSendMailThread>();
            RequestTypeModel requestType = rtRepo.GetById((int)RequestTypeEnum);

            LoanRequestRepository requestRepo = new LoanRequestRepository(ConnectionString, CurrentLanguage);
            LoanRequestSignatureRepository repository = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
            TrackRepository trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);

            // A single row still marked Undetermined rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved==(byte)ApprovalStatus.Undetermined))
            {
                return Json(new
                    { Success = false, Message = ValidationMessageRes.SelectAnotherOption });
            }

            if (AppSettings.AuditingDataEnabled)
            {
                // When auditing is on, the stored signatures of the affected requests are captured
                // before any save, so LogDataLstSave can later compare old and new values.
                oldSignatures.AddRange(repository.GetAllByIdz(lstRequestSignatureModel.Select(x => x.LoanRequestId).ToList()));
            }

            // Loop and save all requests together
            foreach (var dtoSignature in lstRequestSignatureModel)
            {
                try
                {
                    if (dtoSignature.Approved != (byte)ApprovalStatus.Undetermined)
                    {
                        int nextUserId = 0;
                        bool saveCurrentSuccess = false;
                        long nextSignId = 0;
                        // saveCurrentSuccess starts as the validation result. A row that fails
                        // validation skips the transaction and is counted as a failure below.
                        saveCurrentSuccess = ValidateSaveSignature(dtoSignature, ref message);

                        if (saveCurrentSuccess)
                        {
                            // Signature date, time and Hijri date all come from one client-local
                            // timestamp, so the three fields agree.
                            var currentDate = GetClientDateTime(DateTime.UtcNow);
                            dtoSignature.SignatureDate = currentDate;
                            dtoSignature.SignatureTime = currentDate.ToString("HH:mm:ss");
                            dtoSignature.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
                            // Setting Turn to 1 marks the signature as acted on.
                            // ValidateSaveSignature then rejects any later attempt to sign it
                            // again.
                            dtoSignature.Turn = 1;
                            dtoSignature.UserId = CurrentUser.UserCode;

                            // The signature write and any after-track check share one transaction.
                            // If Complete is not reached, because the check clears
                            // saveCurrentSuccess or an exception is thrown, disposing the scope
                            // rolls the signature back.
                            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                            {
                                // SaveSignature returns the user who must sign next, and outputs
                                // that user's signature id. A next user of 0 is what the
                                // notification code treats as no further signer.
                                nextUserId = repository.SaveSignature(dtoSignature, out nextSignId);
                                // The request is read back after the save, so the signature list
                                // and DepartmentApproval seen by the check and the notifications
                                // include this row's change.
                                loanRequest = requestRepo.GetLoanRequestWithSigById(dtoSignature.LoanRequestId);


                                // The request is reloaded for every row, and that is what gets
                                // queued for notifications.
                                if (repository.OperationResult > (int)OperationResult.NoRowAffected)
                                {
                                    // saveCurrentSuccess already holds true from validation here;
                                    // within this block only CheckSendEmailAfterTrackToUserType
                                    // can change it to false.
                                    saveCurrentSuccess = true;
                                    if (requestType.SendEmailNotification)
                                    {
                                        CheckSendEmailAfterTrackToUserType(loanRequest, ref message, empRepository, trackRepo, dtoSignature, ref saveCurrentSuccess);

                                    }

                                }
                                if (saveCurrentSuccess)
                                {
                                    // The step number of the next signature is carried along so
                                    // the Firebase payload can point the next signer at the right
                                    // step.
                                    int nextSignStepNumber = repository.GetSignatureStepNumber(nextSignId);

                                    // Only rows that reach this point are queued, so every
                                    // notification and e-mail after the loop covers successfully
                                    // saved rows only.
                                    loanSendMailLst.Add(new LoanSendMailThread()
                                    {
                                        LoanRequest = loanRequest,
                                        RequestSignatureModel = dtoSignature,
                                        NextUserId = nextUserId,
                                        NextSignId = nextSignId,
                                        StepNumber = nextSignStepNumber,
                                        SignatureLink = GetSignatureLink((int)RequestTypeEnum, loanRequest.LoanRequestId.GetValueOrDefault()),
                                    });
                                    ts.Complete();
                                }

                            }
                        }
                        // A failed row marks the batch, but the loop goes on to the next row.
                        if (!saveCurrentSuccess)
                        {
                            someSaveFailed = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception affects only the current row. It is logged and the loop
                    // continues, and the open transaction, if any, is rolled back when it is
                    // disposed.
                    someSaveFailed = true;
                    LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Loan Request Signature Error");
                }
            }

            // Only a one-row batch reports failure to the client, using the captured message or a
            // generic save-failed text. Larger batches return Success = true even if some rows, or
            // all of them, failed.
            if (someSaveFailed && lstRequestSignatureModel.Count == 1)
            {
                return Json(new { Success = false, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }

            // The post-save work runs in this order: a mobile push when the request type is
            // flagged as mobile, a hub notification, an audit of the pre-save snapshot, then
            // e-mail. The push, audit and e-mail steps each start a background thread.
            if (requestType.IsMobile)
            {
                SendFirebaseNotification(loanSendMailLst);
            }

            StartWorkFlowHub(RequestTypeEnum);

            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures);
            }
            if (requestType.SendEmailNotification)
            {
                SendMailInThread(loanSendMailLst);
            }

            if (someSaveFailed)
            {
                // Partial failure in a batch of more than one row is still reported as success,
                // with a message that says some rows had errors.
                return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }

            return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }

        /// <summary>
        /// Checks one posted signature against the comment rules first, then against the stored
        /// signature's state. It returns false with a localized message at the first rule that
        /// fails.
        /// </summary>
        private bool ValidateSaveSignature(LoanRequestSignatureModel dto, ref string errorMessage)
        {
            // A refusal without a comment is blocked only when the request type is set to make
            // refusal comments mandatory. An inverse without a comment is always blocked.
            if (dto.Approved == (byte)ApprovalStatus.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                RequestTypeRepository rtRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                if (rtRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)ApprovalStatus.Inversed && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (byte)ApprovalStatus.Undetermined)
            {

                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            LoanRequestSignatureRepository rsRepo = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored row decides whose turn it is. Turn 1 means the action is already taken,
            // Turn 2 means the signature is not yet due, and any other turn must belong to the
            // current user.
            var sign = rsRepo.GetById(dto.LoanRequestSignatureId);


            if (sign.Turn == 1)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;

            }
            else if (sign.Turn == 2)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;

            }
            else if (sign.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }


            return true;
        }

        /// <summary>
        /// If track is last step and track has sendemail to usertypes we validate that these user types for this employee exist
        /// userType has higher priority than email template EmailUserTypeAfterTrackTemplateCode
        /// </summary>
        /// <param name="request"></param>
        /// <param name="empRepository"></param>
        /// <param name="trackRepo"></param>
        /// <param name="message"></param>
        /// <param name="requestSignatureModel"></param>
        /// <param name="status"></param>
        private static void CheckSendEmailAfterTrackToUserType(LoanRequestModel request, ref string message, EmployeeRepository empRepository, TrackRepository trackRepo, LoanRequestSignatureModel requestSignatureModel, ref bool status)
        {
            // Runs only when the row being signed is the highest step on the request. For steps 1,
            // 2 and 3, signing step 3 triggers the check, while signing step 2 returns without
            // checking anything.
            TrackModel track = trackRepo.GetById(request.TrackCode);
            // Max throws if the reloaded request has no signatures, and FirstOrDefault followed by
            // StepNumber throws if the signed row is missing. The caller's catch turns either case
            // into a failed row.
            int maxStep = request.LoanRequestSignatures.Select(x => x.StepNumber).Max();

            int currentStep = request.LoanRequestSignatures.FirstOrDefault(x => x.LoanRequestSignatureId == requestSignatureModel.LoanRequestSignatureId).StepNumber;

            if (maxStep == currentStep)
            {
                if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    // SendEmailAfterTrackToUserTypes is a comma-separated list of user-type ids,
                    // so "4,7" becomes [4, 7]. A non-numeric entry makes int.Parse throw, which
                    // the caller's catch records as a failed row.
                    List<int> userTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (int userType in userTypes)
                    {
                        EmployeeModel userModel = empRepository.GetEmployeeByUserType(userType: userType, employeeCode: request.EmployeeId);
                        // Each user type must resolve to an employee linked to the request's
                        // employee, unless the track is set to skip that requirement. A missing
                        // match sets status to false and keeps checking, so one miss is enough to
                        // fail the row.
                        if (userModel == null && !track.SkippSendEmailAfterTrack)
                        {
                            status = false;
                            message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends every e-mail and in-app notification for the saved rows on one background thread,
        /// one row after another, using only the connection and user data captured before the
        /// thread starts.
        /// </summary>
        private void SendMailInThread(List<LoanSendMailThread> loanSendMailLst)
        {

            // The connection string, language, user and branch are captured on the request thread
            // first; the background thread reads them only from dataThread.
            var dataThread = GetSendEmailDataThread();


            var backGroundThread = new Thread(t =>
            {
                try
                {
                    EmployeeRepository empRepository = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);

                    EmployeeModel currentUserEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: dataThread.UserCode);
                    TrackRepository trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    LookupRepository commonRepositry = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // save db  then send mail
                    foreach (var loanSendMailThread in loanSendMailLst)
                    {
                        // Send mail to current track user
                        LoanRequestModel loanRequest = loanSendMailThread.LoanRequest;
                        var requestSignatureModel = loanSendMailThread.RequestSignatureModel;
                        var signatureLink = loanSendMailThread.SignatureLink;
                        EmployeeModel requestEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: loanRequest.RecordAddBy);
                        EmployeeModel subjectEmployee;
                        EmailTemplateModel email;
                        int? recordAddUserId;
                        TrackModel track;
                        EmployeeModel afterTrackEmployee;
                        // For requests whose department approval is Ordered, after-track
                        // recipients are mailed on every signed row. These are the employees of
                        // each listed user type, using the track's own template code, and also the
                        // fixed SendEmailAfterTrack address.
                        if (loanRequest.DepartmentApproval == (byte)DepartmentApprovalType.Ordered)
                        {
                            track = trackRepo.GetById(loanRequest.TrackCode);

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                List<int> userTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (int userType in userTypes)
                                {
                                    afterTrackEmployee = empRepository.GetEmployeeByUserType(userType: userType, employeeCode: loanRequest.EmployeeId);
                                    if (afterTrackEmployee != null)
                                    {
                                        var email2 = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, afterTrackEmployee, empRepository, emailTemplateRepo, commonRepositry, track.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(afterTrackEmployee, email2, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                // A bare EmployeeModel carrying only the address lets the
                                // after-track mailbox go through the same SendMail path as real
                                // employees.
                                EmployeeModel trackEmployee = new EmployeeModel { EMail = track.SendEmailAfterTrack };
                                var email2 = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, null, empRepository, emailTemplateRepo, commonRepositry);
                                SendMail(trackEmployee, email2, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);
                            }

                        }
                        subjectEmployee = empRepository.GetEmpMiniInfo(loanRequest.EmployeeId);

                        // The employee the loan is for is mailed on every row, with the template
                        // chosen by the action just taken.
                        email = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, subjectEmployee, empRepository, emailTemplateRepo, commonRepositry);
                        SendMail(subjectEmployee, email, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);

                        // When another signer follows, that user gets the pending (Undetermined)
                        // template, asking for their own signature.
                        if (loanSendMailThread.NextUserId != 0)
                        {
                            EmployeeModel nextEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: loanSendMailThread.NextUserId);
                            var nextEmail = MailBody(signatureLink, loanRequest, (byte)ApprovalStatus.Undetermined, currentUserEmployee, nextEmployee, empRepository, emailTemplateRepo, commonRepositry);
                            SendMail(nextEmployee, nextEmail, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);
                        }

                        // This is the user account of the request's employee. The requester who
                        // created the record gets the extra mails below only when that requester
                        // is a different user from this one.
                        recordAddUserId = empRepository.GetUserIdByEmployeeCode(loanRequest.EmployeeId);

                        // send mail to record adder
                        if (requestSignatureModel.Approved == (byte)ApprovalStatus.Refused
                            && !(recordAddUserId.HasValue && loanRequest.RecordAddBy == recordAddUserId))
                        {
                            var email2 = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, requestEmployee, empRepository, emailTemplateRepo, commonRepositry);
                            SendMail(requestEmployee, email2, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);
                        }


                        // send mail to record adder if notification is ordered & approved
                        if (loanRequest.DepartmentApproval == (byte)DepartmentApprovalType.Ordered
                            && requestSignatureModel.Approved == (byte)ApprovalStatus.Approved)
                        {
                            if (!(recordAddUserId.HasValue && loanRequest.RecordAddBy == recordAddUserId))
                            {
                                var email2 = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, requestEmployee, empRepository, emailTemplateRepo, commonRepositry);
                                SendMail(requestEmployee, email2, loanRequest.TrackCode, loanRequest.LoanRequestId.GetValueOrDefault(), dataThread);
                            }
                        }
                        // send mail to request employee
                        //  added here for any case for Ordered user ,Not Ordered , without track
                        if (loanRequest.DepartmentApproval == (byte)DepartmentApprovalType.Ordered 
                            || loanRequest.DepartmentApproval == (byte)DepartmentApprovalType.NotOrdered)
                        {
                            // The in-app workflow notification needs a linked user account; an
                            // employee with UserId 0 or less gets e-mail only.
                            if (subjectEmployee.UserId > 0)
                            {
                                var email2 = MailBody(signatureLink, loanRequest, requestSignatureModel.Approved, currentUserEmployee, requestEmployee, empRepository, emailTemplateRepo, commonRepositry);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)loanRequest.LoanRequestId.Value, email2, subjectEmployee.UserId, dataThread);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    BLL.Base.LogInterface.WriteLogThread(ex.ToString(), LogCategory.Error, "Error Send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
        
            })
            { IsBackground = true };

            backGroundThread.Start();
        }

        /// <summary>
        /// Writes audit entries that compare the pre-save snapshot with the signatures as they are
        /// after the save. The repositories are created on the request thread, and the comparison
        /// and logging run on a background thread.
        /// </summary>
        private void LogDataLstSave(List<LoanRequestSignatureModel> oldSignatures)
        {

            var logDataThread = GetLogDataThread();
            LoanRequestRepository repoRequest = new LoanRequestRepository(ConnectionString, CurrentLanguage);
            LoanRequestSignatureRepository repo = new LoanRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // Distinct collapses the snapshot to one id per request, since a request with several
            // signatures appears several times.
            var LoanRequestIdLst = oldSignatures.Select(x => x.LoanRequestId).Distinct().ToList();

            new Thread(delegate (object t)
            {
                try
                {
                    var loggingLst = new List<LoggingModel>();

                    var requests = repoRequest.GetRequestWithSignByRequestIdz(LoanRequestIdLst);

                    foreach (var loanRequestId in LoanRequestIdLst)
                    {
                        var reconsiderRequest = requests.FirstOrDefault(p => p.LoanRequestId == loanRequestId);
                        foreach (var newEntity in reconsiderRequest.LoanRequestSignatures)
                        {
                            // Single needs exactly one snapshot row per reloaded signature.
                            // Otherwise it throws, the catch logs the error, and no audit entries
                            // are written for the batch.
                            var oldEntity = oldSignatures.Single(p => p.LoanRequestSignatureId == newEntity.LoanRequestSignatureId);

                            loggingLst.Add(new LoggingModel()
                            {
                                Remarks = " Updating Loan request Signatures ",
                                RemarksAr = "تعديل اعتمادات طلب السلفة ",
                                AuditType = AuditTypes.UpdateLoanRequestSignatures,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });

                        };
                        // Once a request has left Pending, an extra entry records the
                        // DepartmentApproval change. Its old value is always written as Pending,
                        // whatever the value was before this save.
                        if (reconsiderRequest.DepartmentApproval != (byte)DepartmentApprovalType.Pending)
                        {
                            loggingLst.Add(new LoggingModel()
                            {
                                Remarks = " Updating Loan request Signatures ",
                                RemarksAr = "تعديل اعتمادات طلب السلفة ",
                                AuditType = AuditTypes.UpdateLoanRequestSignatures,
                                OldEntity = new LoanRequestModel { LoanRequestId = loanRequestId, DepartmentApproval = (byte)DepartmentApprovalType.Pending },
                                NewEntity = new LoanRequestModel { LoanRequestId = loanRequestId, DepartmentApproval = reconsiderRequest.DepartmentApproval },
                            });


                        }
                    }

                    // LogAsyncThread is called only when there is at least one entry to write.
                    if (loggingLst.Count > 0)
                    {
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.UpdateLoanRequestSignatures, loggingLst, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                    }

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogCategory.Error, "Log Data Error Form Menu :LoanRequestSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();


        }

        /// <summary>
        /// Wraps one recipient in a list and sends the template's subject and body for this request
        /// type, track and request.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long LoanRequestId, SendEmailDataThread dataThread = null)
        {


            var model = new List<EmployeeModel> { employee };

            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, model, null, null, emailTemplate.Subject,
                emailTemplate.Body, LoanRequestId,dataThread);
        }
        /// <summary>
        /// Chooses a template by approval status and the employee's level, lets an after-track
        /// template code override that choice, then fills the body and subject.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, LoanRequestModel LoanRequest, byte emptype,
                EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, LookupRepository commonRepositry, int? afterTrackEmailTemplateCode = null)
        {
            var employee = empRepository.GetEmpInfoForEmailTemplate(LoanRequest.EmployeeId);
            var model = new EmailTemplateModel();


            // Undetermined, Approved and Refused each map to a fixed template code. Any other
            // status, such as Inversed, leaves the empty model unless an after-track code is
            // given.
            switch (emptype)
            {
                case (int)ApprovalStatus.Undetermined:
                    model = emailTemplateRepo.GetEmailTemplate(55, employee.LevelCode.GetValueOrDefault());
                    break;
                case (int)ApprovalStatus.Approved:
                    model = emailTemplateRepo.GetEmailTemplate(56, employee.LevelCode.GetValueOrDefault());
                    break;
                case (int)ApprovalStatus.Refused:
                    model = emailTemplateRepo.GetEmailTemplate(57, employee.LevelCode.GetValueOrDefault());
                    break;
            }

            // An after-track code is looked up by id and replaces any template chosen by status,
            // so level-specific selection is skipped for after-track mail.
            if (afterTrackEmailTemplateCode.HasValue)
            {
                model = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            var templateFields = GetTemplateFields(signatureLink, LoanRequest, signatoryEmployee, receiverUser, employee);


            // RazorParse fills the body placeholders from the LoanRequestFields built just above.
            model.Body = model.Body.RazorParse(templateFields);
            // SubjectAppendCode optionally adds the employee's Arabic or English name after a
            // space. Any other code appends an empty string, which still leaves a trailing space.
            if (model.SubjectAppendCode != null)
            {
                string subjectAppend = string.Empty;
                switch ((SubjectAppendItems)model.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.NameArabic:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.NameEnglish:
                        subjectAppend = employee.English_Name;
                        break;
                }
                model.Subject = model.Subject + " " + subjectAppend;
            }

            return model;
        }

        /// <summary>
        /// Projects request and employee data into the placeholder object shared by e-mail and
        /// mobile templates.
        /// </summary>
        private static LoanRequestFields GetTemplateFields(string signatureLink, LoanRequestModel loanRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            return new LoanRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = loanRequest.RequestDate.ToString("yyyy-MM-dd"),
                SignatoryName = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = (receiverUser == null) ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = (receiverUser == null) ? string.Empty : receiverUser.Arabic_Name,
                Amount = loanRequest.LoanAmount != null ? loanRequest.LoanAmount.GetValueOrDefault().ToString() : null,
                NumberOfInstallment = loanRequest.NumberOfInstallments.ToString(),
                Notes = loanRequest.RequestReason,
                SignatureLink = signatureLink
            };
        }

        /// <summary>
        /// Sends one Firebase push per saved row on a background thread. The same notification
        /// object is reused and overwritten on each pass, so every field set inside the loop must
        /// be set again for every row.
        /// </summary>
        private void SendFirebaseNotification(List<LoanSendMailThread> loanSendMailThread)
        {
            // The connection, language, request type and current user are fixed for the batch and
            // set once, before the thread starts.
            var firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = (byte)RequestTypeEnum;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;

            var dataThread = GetSendEmailDataThread();
            new Thread(t =>
            {
                try
                {
                int notificationTemplateCode = 0;
                foreach (var loanSendMail in loanSendMailThread)
                {
                    // The next user id chooses who receives the push.
                    // GetNotificationFieldForRequest falls back to the requesting employee when
                    // the next user id is 0.
                    firebaseNotification.NextUserId = loanSendMail.NextUserId;

                    firebaseNotification.AddBy = loanSendMail.LoanRequest.RecordAddBy;
                    firebaseNotification.EmployeeCode = loanSendMail.LoanRequest.EmployeeId;
                    firebaseNotification.RequestDate = loanSendMail.LoanRequest.RequestDate;
                    firebaseNotification.TrackCode = loanSendMail.LoanRequest.TrackCode;
                    // The template code is first set to the previous iteration's value (0 for the
                    // first row); a row that matches no branch below is sent
                    // with that stale code.
                    firebaseNotification.NotificationTemplateCode = (byte)(firebaseNotification.NotificationTemplateCode = notificationTemplateCode);
                    // No next signer means the track is finished, so the requester gets the
                    // "request approved" template, unless the final action was a refusal.
                    if (loanSendMail.NextUserId == 0 && loanSendMail.RequestSignatureModel.Approved != (byte)ApprovalStatus.Refused)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (byte)(NotificationWorkflowTemplateType.RequestApproved);
                    }
                    else if (loanSendMail.RequestSignatureModel.Approved == (byte)ApprovalStatus.Approved
                        || loanSendMail.RequestSignatureModel.Approved == (byte)ApprovalStatus.Inversed)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (byte)(NotificationWorkflowTemplateType.ApproveRequest);
                    }
                    else if (loanSendMail.RequestSignatureModel.Approved == (byte)ApprovalStatus.Refused)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (byte)(NotificationWorkflowTemplateType.RefuseRequest);
                    }

                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel
                    {
                        RequestId = loanSendMail.LoanRequest.LoanRequestId.GetValueOrDefault(),
                        SignatureId = loanSendMail.NextSignId,
                        StepNumber = loanSendMail.StepNumber,
                        RequestStatus = loanSendMail.NextUserId > 0 ? (byte)ApprovalStatus.Undetermined : loanSendMail.RequestSignatureModel.Approved,
                        RequestType = (byte)RequestTypeEnum
                    };
                    // The template text must be built after NotificationTemplateCode is set for
                    // this row, because the template lookup uses that code.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(loanSendMail.LoanRequest, firebaseNotification);
                    SendFirebaseNotificationSig(firebaseNotification);

                }


                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogCategory.Error, "Error Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }
        /// <summary>
        /// Loads the mobile template for the current notification code and request type, then fills
        /// its English and Arabic bodies from the same fields used for e-mail.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(LoanRequestModel loanRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository empRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel requestEmployee = empRepository.GetEmpInfoForEmailTemplate(loanRequest.EmployeeId);
            EmployeeModel currentUserEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: firebaseNotification.CurrentUserCode);
            EmployeeModel subjectEmployee = empRepository.GetEmpMiniInfo(loanRequest.EmployeeId);
            MobileNotificationTemplateRepository mobileNotificationemplateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileNotificationemplate = mobileNotificationemplateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            EmployeeModel nextEmployee;
            // The receiver name in the template is the next signer when there is one, and
            // otherwise the employee the request is for.
            if (firebaseNotification.NextUserId != 0 )
            {
                nextEmployee = empRepository.GetEmployeeByUserType(userType: (int)EmployeeUserType.HRUser, userId: firebaseNotification.NextUserId);
            }
            else
            {
                nextEmployee = requestEmployee;
            }

            var templateFields = GetTemplateFields(firebaseNotification.SignatureLink, loanRequest, currentUserEmployee, nextEmployee, requestEmployee);

            mobileNotificationemplate.Body = mobileNotificationemplate.Body.RazorParse(templateFields);
            mobileNotificationemplate.Arabic_Body = mobileNotificationemplate.Arabic_Body.RazorParse(templateFields);
            return mobileNotificationemplate;
        }

        #endregion
        #endregion
    }
}
