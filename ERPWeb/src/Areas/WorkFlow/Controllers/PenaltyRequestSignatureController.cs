/*
 * Drives the signing step of the penalty-request workflow. The signer lists their penalty
 * requests, opens one to see its discount, employee and monthly penalty counts, and then posts one
 * or more approve, refuse or inverse decisions. The batch Save checks each decision and writes its
 * discount, penalty code and signature inside a transaction of its own. It adds a notification
 * item for every row that commits. After the loop, that shared list feeds a Firebase push thread
 * and an email thread, while an audit thread compares snapshots taken before the loop with the
 * stored state.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Firebase;
using DALTATO.Integration.SuccessFactor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using LookupRepository = BLL.WorkFlow.LookupRepository;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Each action checks menu permissions through CheckAuthorization. The Approve permission also
    /// unlocks discount writing in Save and the monthly-limit figures on the signing form.
    /// </summary>
    public class PenaltyRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum form goes to the mail helper; the int form goes to repositories and
        /// notification models that take a numeric request type.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.PenaltyRequest;
        const int RequestTypeInt = (int)RequestType.PenaltyRequest;

        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Only the open-menu permission is needed to see the list; posting a decision needs
            // AddNew, which both Save actions check.
            if (!CheckAuthorization((int)SystemMenus.PenalityRequestSignature_OpenMenu))
            {
                return View(UnAuthorized);
            }
            // Per-request-type settings decide whether refusing or approving needs a comment. The
            // view reads them from ViewBag so the client can show the same rule that
            // validateSaveSignature enforces on the server.
            var requestTypeObj = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestTypeObj.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeObj.SignatureApprovedCommentMandatory;
            // A request id is passed on only when given, so the view can open that request
            // directly; when it is null, ViewBag.RequestId stays unset.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }

        /// <summary>
        /// Data source for the Kendo grid. The full list is loaded only on page 1 or on an explicit
        /// search and is kept in TempData. Later page, sort or filter calls reuse that list, and
        /// ToDataSourceResult slices it in memory.
        /// </summary>
        public ActionResult PenaltyRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                // The search is always set to the signed-in user's code, whatever the client sent
                // in SrchUserId.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repo = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["PenaltyRequestSignatures"] = repo.GetPenaltyRequestsByUser(searchModel);
            }
            // Peek reads the entry without marking it for removal, so the cached list is still
            // there for the next page request.
            var dataList = TempData.Peek("PenaltyRequestSignatures") as List<PenaltyRequestModel>;
            var result = dataList.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the signing form for one signature (id) of one penalty request (requestId). It
        /// returns a partial view for Ajax calls and a full view otherwise.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> Save(int id, int requestId)
        {
            if (!CheckAuthorization((int)SystemMenus.PenalityRequestSignature_AddNew))
            {
                return View(UnAuthorized);
            }
            string message = string.Empty;
            double discountValue = 0;

            var repo = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var sig = repo.GetById(id);

            var penaltyRequestRepo = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            var penaltyRequest = penaltyRequestRepo.GetDetails(requestId);
            // Recomputes the discount from the stored day and value discounts, the penalty code
            // and the repeat count. CheckDiscount fills message and discountValue by ref, and both
            // are copied onto the request so the form shows the computed amount and any warning.
            penaltyRequestRepo.CheckDiscount(penaltyRequest.DiscountByDay, penaltyRequest.DiscountByValue, penaltyRequest.PenaltyCode, penaltyRequest.PenaltyRepeat, ref message, ref discountValue);
            penaltyRequest.AmountValue = discountValue;
            penaltyRequest.MessageCheckDiscount = message;

            ViewBag.PenaltyRequest = penaltyRequest;

            // The employee is resolved from the request rather than from the signature, so the
            // form shows the penalised employee.
            int employeeCode = penaltyRequestRepo.GetByEmployeeCodeByRequest(requestId);

            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = employeeRepo.GetEmployeeInfo(employeeCode);
            EmployeeModel employee = employeeInfo;
            ViewBag.EmployeeModel = employeeInfo;
            // The image lookup is awaited, which is why this action is async.
            employee.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            // Only approvers get the monthly cap from the WFMaximumPenaltiesPerMonth config and
            // the employee's penalty day count for the month. Other signers get zeros, so the view
            // has both values either way.
            if (CheckAuthorization((int)SystemMenus.PenalityRequestSignature_Approve))
            {
              ConfigParameterModel config = CommonHelper.GetConfigParameter("WFMaximumPenaltiesPerMonth");
              ViewBag.MaximumPenaltiesPerMonth = Convert.ToInt32(config.ConfigValue);
            ViewBag.DaysCountPerMonth = penaltyRequestRepo.GetPenalitesDaysCountPerMonth(employeeCode, requestId);
            }
            else
            {
                ViewBag.MaximumPenaltiesPerMonth = 0;
                ViewBag.DaysCountPerMonth = 0;
            }

            var requestTypeObj = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = requestTypeObj.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeObj.SignatureRefusedComentMandatory;


            // Only identifiers and the step number go into the model. The decision, comment and
            // discount come back from the client through the POST Save.
            PenaltyRequestSignatureModel reqSig = new PenaltyRequestSignatureModel()
            {
                PenaltyRequestSignatureCode = id,
                PenaltyRequestCode = requestId,
                StepNumber = sig.StepNumber
            };

            // The same model serves both the Ajax popup and the standalone page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(reqSig);
            }
            return View(reqSig);
        }

        /// <summary>
        /// Checks one posted decision against the comment rules and then against the stored
        /// signature's state. It returns false with errorMessage set at the first rule broken. When
        /// Save runs a batch, each failing row overwrites the message.
        /// </summary>
        private bool validateSaveSignature(PenaltyRequestSignatureModel dto, ref string errorMessage)
        {
            // A refusal with no comment is rejected only when the request type marks refusal
            // comments as mandatory. A refusal that has a comment skips this whole chain and goes
            // on to the state checks below.
            if (dto.Approved == (byte)WorkFlowStatus.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)WorkFlowStatus.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // The same rule applies to approvals, driven by the approved-comment setting.
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)WorkFlowStatus.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // An inverse decision always needs a comment; no setting turns this off.
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (byte)WorkFlowStatus.Pending)
            {
                // Any Pending value reaches this branch whatever its comment, because every
                // earlier branch tests a different status. Pending is never accepted as a
                // decision.
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            var repoSig = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored row is reloaded so that turn and owner are checked against the database,
            // not against the posted values.
            PenaltyRequestSignatureModel sig = repoSig.GetById(dto.PenaltyRequestSignatureCode);
            // Turn 1 means this signature already has a decision, and Turn 2 means it is not yet
            // this signature's turn. Only another Turn value with a matching user passes; for
            // example, Turn 0 with UserCode equal to the current user returns true.
            if (sig.Turn == 1)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            else if (sig.Turn == 2)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            else if (sig.UserCode != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies a batch of decisions, sent as JSON and turned into the list by JsonFilter. Each
        /// row is handled on its own: a failed row is skipped or logged and the loop goes on, so
        /// the other rows can still commit.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<PenaltyRequestSignatureModel>))]
        public ActionResult Save(List<PenaltyRequestSignatureModel> lstRequestSignatureModel, bool fromSaveIndex)
        {
            if (!CheckAuthorization((int)SystemMenus.PenalityRequestSignature_AddNew)) return View(UnAuthorized);
            bool hasException = false;
            string errorMessage = string.Empty;
            // One client-local timestamp is shared by every row in the batch.
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            var repo = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            var repoSig = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var requestTypeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);

            // One Pending value anywhere rejects the whole batch before anything is written.
            if (lstRequestSignatureModel.Any(p => p.Approved == ((byte)WorkFlowStatus.Pending)))
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            PenaltyRequestModel model = null;
            // Holds committed rows only; the push thread and the email thread both read it after
            // the loop.
            List<PenaltySendMailThread> penaltySendMailLst = new List<PenaltySendMailThread>();
            var requestObj = requestTypeRepository.GetById(RequestTypeInt);
            var oldRequestEntityLst = new List<PenaltyRequestModel>();
            var oldSignatures = new List<PenaltyRequestSignatureModel>();
            bool status = false;
            #region Get Old Entity
            // Snapshots are read before any row is saved, so the audit thread can compare them
            // with the stored state afterwards. Both lookups are keyed by request code.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(repoSig.GetAllByIdz(lstRequestSignatureModel.Select(x => x.PenaltyRequestCode).ToList()));
                oldRequestEntityLst.AddRange(repo.GetByIdz(lstRequestSignatureModel.Select(x => x.PenaltyRequestCode).ToList()));
            } 
            #endregion
            foreach (var dto in lstRequestSignatureModel)
            {
                try
                {
                    // Validation resets status for this row. On failure the row is skipped without
                    // opening a transaction.
                    status = validateSaveSignature(dto, ref errorMessage);
                    if (!status)
                    {
                        hasException = true;
                        continue;
                    }
                    // Stamps the signature with the date, the time as HH:mm:ss, the Hijri date and
                    // the signer. It also sets Turn to 1, the value validateSaveSignature treats
                    // as already acted on.
                    dto.SignatureDate = currentDate;
                    dto.SignatureTime = currentDate.ToString("HH:mm:ss");
                    dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                    dto.UserCode = CurrentUser.UserCode;
                    dto.Turn = 1;
                    int nextSignatureUser = 0;
                    int nextSignId = 0;
                    // Each row gets its own transaction. Disposing the scope without Complete
                    // rolls back that row's discount, penalty-code and signature writes.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // Approvers write discount data together with their decision.
                        bool adjustDiscount = CheckAuthorization((int)SystemMenus.PenalityRequestSignature_Approve);
                        if (adjustDiscount)
                        {
                            // When fromSaveIndex is true, the repeat and discount values are
                            // copied from the stored request onto the dto and then written back.
                            // Otherwise the posted values are written.
                            if (fromSaveIndex)
                            {
                                var penaltyRequestModel = repo.GetDetails(dto.PenaltyRequestCode);
                                dto.PenaltyRepeat = penaltyRequestModel.PenaltyRepeat;
                                dto.DiscountByDay = penaltyRequestModel.DiscountByDay;
                                dto.DiscountByValue = penaltyRequestModel.DiscountByValue;
                            }
                            // OperationResult above 0 means the discount update touched rows.
                            repo.UpdatePenaltyRequestDiscountInfo(dto);
                            if (repo.OperationResult > 0)
                            {
                                status = true;
                            }
                        }
                        // Users with the after-approve permission may change the penalty code, but
                        // only from the single-request form, not from the list.
                        if (CheckAuthorization((int)SystemMenus.PenaltyRequest_AfterApprove) && !fromSaveIndex)
                        {
                            repo.UpdatePenaltyCode(dto);
                        }
                        if (!adjustDiscount || status)
                        {
                            // SaveSignature returns the next signer's user code, with 0 read later
                            // as no further signer, and the next signature id through nextSignId.
                            // An OperationResult above 0 marks success.
                            nextSignatureUser = repoSig.SaveSignature(dto, out nextSignId);
                            if (repoSig.OperationResult > 0)
                            {
                                status = true;
                            }
                            else
                            {
                                status = false;
                            }
                        }
                        // At the final step, a configured after-track recipient type with no
                        // employee can clear status here. That stops Complete, so the row rolls
                        // back.
                        if (status && requestObj.SendEmailNotification)
                        {
                            model = repo.GetById(dto.PenaltyRequestCode);
                            CheckSendEmailAfterTrackToUserType(ref errorMessage, employeeRepository, trackRepo, model, dto, ref status);
                        }
                        if (status)
                        {
                            if (requestObj.SendEmailNotification || requestObj.IsMobile)
                            {
                                // Reloaded after the signature is saved, so the notification
                                // threads see the request's new approval state.
                                model = repo.GetById(dto.PenaltyRequestCode);

                                // The step number of the next signature is sent in the push
                                // payload.
                                int stepNumber = repoSig.GetSignatureStepNumber(nextSignId);

                                PenaltySendMailThread penaltySendMail = new PenaltySendMailThread();
                                penaltySendMail.penaltyRequest = model;
                                penaltySendMail.RequestSignatureModel = dto;
                                penaltySendMail.NextUserId = nextSignatureUser;
                                penaltySendMail.NextSignId = nextSignId;
                                penaltySendMail.StepNumber = stepNumber;
                                // The signature link is stored per item and placed into both push
                                // and email templates.
                                penaltySendMail.SignatureLink = GetSignatureLink(RequestTypeInt, model.PenaltyRequestCode.GetValueOrDefault());
                                penaltySendMailLst.Add(penaltySendMail);
                            }
                            // Complete is reached only when status is true; the commit happens
                            // when the using block disposes the scope.
                            scope.Complete();
                        }
                    }
                    if (!status)
                    {
                        hasException = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one raised inside the scope, marks the row as
                    // failed. The using block has already disposed the scope without Complete, so
                    // that row's writes roll back.
                    hasException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Penalty Request Signature Error", false);
                }
            }
            // A batch of one row that failed gets a plain failure, with no notifications, hub call
            // or audit. With several rows the rest still runs, and the reply is true with a
            // partial-success message even if every row failed.
            if (hasException && lstRequestSignatureModel.Count == 1)
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.SaveFailed));
            }
            // Pushes, audit and emails all run after the loop and use only the rows collected in
            // penaltySendMailLst.
            if (requestObj.IsMobile)
            {
                SendFirebaseNotification(penaltySendMailLst);
            }
            StartWorkFlowHub((RequestType)(int)RequestType.PenaltyRequest);
            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures, oldRequestEntityLst);
            }
            
            if (requestObj.SendEmailNotification)
            {
                SendMailInThread(penaltySendMailLst);
            }
            if (hasException)
            {
                return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }
            return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

        /// <summary>
        /// Does its work only at the final step, when this signature's step equals the highest step
        /// on the request. Each user type listed on the track must then map to an employee for the
        /// request's employee; if one does not, and the track does not allow skipping, status is
        /// set to false with a message. Earlier steps leave status unchanged.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(ref string message, EmployeeRepository empRepository, TrackRepository trackRepo, PenaltyRequestModel request, PenaltyRequestSignatureModel model, ref bool status)
        {
            // Works on the request reloaded after this signature was saved, inside the same
            // transaction.
            int maxStepNumber = request.PenaltyRequestSignatures.Max(x => x.StepNumber);
            int currentStepNumber = request.PenaltyRequestSignatures.FirstOrDefault(x => x.PenaltyRequestSignatureCode == model.PenaltyRequestSignatureCode).StepNumber;
            if (maxStepNumber == currentStepNumber)
            {
                var trackObj = trackRepo.GetById(request.TrackCode);
                if (!string.IsNullOrEmpty(trackObj.SendEmailAfterTrackToUserTypes))
                {
                    var employeeObj = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, CurrentUser.UserCode);
                    // The track keeps user types as a comma-separated list, so "3,5" becomes [3,
                    // 5]. A non-numeric item makes int.Parse throw, and the caller's catch turns
                    // that into a failed row.
                    List<int> userTypes = trackObj.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var userType in userTypes)
                    {
                        // Status is only ever cleared here, never set back to true, so one missing
                        // type is enough to block the save.
                        if (empRepository.GetEmployeeByUserType(request.EmployeeCode, userType) == null)
                        {
                            if (!trackObj.SkippSendEmailAfterTrack)
                            {
                                status = false;
                                message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends push notifications on a background thread. One FirebaseNotificationCommenModel is
        /// filled with request-wide values now, then overwritten field by field for each item
        /// inside the thread, so items are sent one after another.
        /// </summary>
        private void SendFirebaseNotification(List<PenaltySendMailThread> penaltySendMailLst)
        {
            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;

            // Logging context is captured on the request thread because the background thread logs
            // its errors with it.
            var sendMailThread = this.GetSendEmailDataThread();
            var requestSendMailThread = new Thread(new ParameterizedThreadStart((object t) =>
            {
                try
                {
                int notificationTemplateCode = 0;
                foreach (var p in penaltySendMailLst)
                {
                    firebaseNotification.NextUserId = p.NextUserId;
                    firebaseNotification.AddBy = p.penaltyRequest.CreatedBy;
                    firebaseNotification.EmployeeCode = p.penaltyRequest.EmployeeCode;
                    firebaseNotification.RequestDate = p.penaltyRequest.CreationDate;
                    firebaseNotification.TrackCode = p.penaltyRequest.TrackCode;
                    // The template code starts at 0 for each item. It is then replaced below when the
                    // item matches one of the three cases, otherwise the item sends no notice.
                    firebaseNotification.NotificationTemplateCode = notificationTemplateCode = 0;
                    #region Set Notification Type

                    // A next user of 0 means no signer follows, so the last-signature template is
                    // used whatever the decision. Otherwise the decision picks the approved or
                    // refused template, and any other value, such as Inverse, leaves the code at
                    // 0.
                    if (p.NextUserId == 0)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)NotificationType.PenaltyRequestSignatureLast;
                    }
                    else if (p.RequestSignatureModel.Approved == (int)WorkFlowStatus.Approved)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)NotificationType.PenaltyRequestSignatureApproved;
                    }
                    else if (p.RequestSignatureModel.Approved == (int)WorkFlowStatus.Refused)
                    {
                        notificationTemplateCode = firebaseNotification.NotificationTemplateCode = (int)NotificationType.PenaltyRequestSignatureRefused;
                    }
                    #endregion
                    if (notificationTemplateCode == 0)
                        continue;
                    // RequestStatus is Pending while another signer follows; after the last step
                    // it carries the signer's own decision.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = (long)p.penaltyRequest.PenaltyRequestCode.GetValueOrDefault(),
                        SignatureId = p.NextSignId,
                        StepNumber = p.StepNumber,
                        RequestStatus = p.NextUserId > 0 ? (byte)WorkFlowActions.Pending : p.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };
                    firebaseNotification.SignatureLink = p.SignatureLink;
                    // Renders this item's template text. It relies on the shared model already
                    // holding this item's NextUserId and template code.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(p.penaltyRequest, firebaseNotification);

                    SendFirebaseNotificationSig(firebaseNotification);

                }
                }
                catch (Exception ex)
                {
                    // A single try wraps the whole loop, so a failure on one item stops pushes for
                    // every later item; the error is logged with the captured context.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error  Send Firebase Notification Thread ", sendMailThread.AppConnectionString, sendMailThread.BranchId, sendMailThread.UserCode);
                }
            }))
            {
                // A background thread does not keep the process alive, so unsent work can be cut
                // off at shutdown.
                IsBackground = true
            };

            requestSendMailThread.Start();
        }
        /// <summary>
        /// Loads the mobile template for the chosen notification type and fills both language
        /// bodies. It runs on the push thread, so it uses the connection and language stored on the
        /// notification model.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PenaltyRequestModel penaltyRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(penaltyRequest.EmployeeCode);
            // The signatory is the user whose code was stored on the model when the batch was
            // posted.
            var employeeObj = employeeRepository.GetEmployeeByUserType(0, (int)UserType.Employee, firebaseNotification.CurrentUserCode);
            var empMiniInfo = employeeRepository.GetEmpMiniInfo(penaltyRequest.EmployeeCode);
            var templateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var template = templateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            EmployeeModel nextToEmployeeModel;
            // The receiver is the next signer; after the last step it falls back to the penalised
            // employee.
            if (firebaseNotification.NextUserId != 0)
            {
                nextToEmployeeModel = employeeRepository.GetEmployeeByUserType(0, (int)UserType.Employee, firebaseNotification.NextUserId);
            }
            else
            {
                nextToEmployeeModel = employee;
            }
            var templateFields = GetTemplateFields(firebaseNotification.SignatureLink, penaltyRequest, employeeObj, nextToEmployeeModel, employee);
            // RazorParse fills the placeholders from templateFields in both the English and the
            // Arabic body.
            template.Body = template.Body.RazorParse(templateFields);
            template.Arabic_Body = template.Arabic_Body.RazorParse(templateFields);
            return (template);
        }
        /// <summary>
        /// Maps request and employee data onto the placeholder object that push and email templates
        /// share. Employee details always come from the penalised employee passed in. A null
        /// signatory or receiver gives empty names instead of an exception, and the penalty date is
        /// written as yyyy-MM-dd.
        /// </summary>
        private static PenaltyRequestFields GetTemplateFields(string signatureLink, PenaltyRequestModel penaltyRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            PenaltyRequestFields templateFields = new PenaltyRequestFields();
            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            templateFields.PenaltyDate = penaltyRequest.PenaltyDate.ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            templateFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            templateFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            templateFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            templateFields.SignatureLink = signatureLink;
            return templateFields;
        }

        /// <summary>
        /// Sends every workflow email for the committed rows on a background thread. Repositories
        /// are built from the captured connection string and language.
        /// </summary>
        private void SendMailInThread(List<PenaltySendMailThread> penaltySendMailLst)
        {
            var sendMailThread = this.GetSendEmailDataThread();
            var thread = new Thread(new ParameterizedThreadStart((object t) =>
            {
                try
                {
                    var employeeRepository = new EmployeeRepository(sendMailThread.ConnectionString, sendMailThread.CurrentLanguage);
                    var emailTemplateRepo = new EmailTemplateRepository(sendMailThread.ConnectionString, sendMailThread.CurrentLanguage);
                    // The signatory shown in every email is the signed-in user.
                    var employeeObj = employeeRepository.GetEmployeeByUserType(0, (int)UserType.Employee, sendMailThread.UserCode);
                    var trackRepo = new TrackRepository(sendMailThread.ConnectionString, sendMailThread.CurrentLanguage);
                    var commonPenaltyRepo = new LookupRepository(sendMailThread.ConnectionString, sendMailThread.CurrentLanguage);

                    foreach (PenaltySendMailThread penaltySendMailObj in penaltySendMailLst)
                    {
                        PenaltyRequestModel penaltyRequest = penaltySendMailObj.penaltyRequest;
                        PenaltyRequestSignatureModel reqSignature = penaltySendMailObj.RequestSignatureModel;
                        string signatureLink = penaltySendMailObj.SignatureLink;
                        // The creator is looked up once per item and used by both creator branches
                        // below.
                        var createdByEmployeeModel = employeeRepository.GetEmployeeByUserType(0, (int)UserType.Employee, penaltyRequest.CreatedBy);

                        #region Sending Email After Track is Closed 
                        // When the request's department approval is Completed, the track's
                        // after-track recipients are mailed first. Each listed user type that maps
                        // to an employee gets the track's after-track template, and types with no
                        // employee are skipped.
                        if (penaltyRequest.DepartmentApproval == (byte)WorkFlowActions.Completed)
                        {
                            var trackObj = trackRepo.GetById(penaltyRequest.TrackCode);
                            if (!string.IsNullOrEmpty(trackObj.SendEmailAfterTrackToUserTypes))
                            {
                                List<int> userTypes = trackObj.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var userType in userTypes)
                                {
                                    var empOtherUserType = employeeRepository.GetEmployeeByUserType(penaltyRequest.EmployeeCode, userType);
                                    if (empOtherUserType != null)
                                    {
                                        var templateInfo = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, empOtherUserType, employeeRepository, emailTemplateRepo, commonPenaltyRepo, trackObj.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(empOtherUserType, templateInfo, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(trackObj.SendEmailAfterTrack))
                            {
                                // A fixed address stored on the track gets the status template
                                // with no receiver name; a bare EmployeeModel carries only that
                                // address.
                                var templateInfo = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, null, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                                EmployeeModel empOtherUserType = new EmployeeModel();
                                empOtherUserType.EMail = trackObj.SendEmailAfterTrack;
                                SendMail(empOtherUserType, templateInfo, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                            }
                        }
                        #endregion
                        // The penalised employee always gets the status email for this decision.
                        EmployeeModel empModel = employeeRepository.GetEmpMiniInfo(penaltyRequest.EmployeeCode);

                        #region Sending Email to Request Creator           
                        EmailTemplateModel emailTemplate = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, empModel, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                        SendMail(empModel, emailTemplate, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                        #endregion

                        #region Sending Email To Next Signatory 
                        // The next signer gets the Pending template, whatever this row's decision
                        // was.
                        if (penaltySendMailObj.NextUserId != 0)
                        {
                            EmployeeModel nextToEmployeeModel = employeeRepository.GetEmployeeByUserType(0, (int)UserType.Employee, penaltySendMailObj.NextUserId);
                            emailTemplate = MailBody(signatureLink, penaltyRequest, (byte)WorkFlowStatus.Pending, employeeObj, nextToEmployeeModel, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                            SendMail(nextToEmployeeModel, emailTemplate, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                        }
                        #endregion

                        #region Sending Email To Request Creator After Refused
                        // A refusal also goes to the creator unless the creator is the employee's
                        // own user. An employee with no user counts as a different user, so the
                        // creator is mailed.
                        int? requestCreatorUserId = employeeRepository.GetUserIdByEmployeeCode(penaltyRequest.EmployeeCode);
                        if (reqSignature.Approved == (byte)WorkFlowStatus.Refused && (!requestCreatorUserId.HasValue || penaltyRequest.CreatedBy != requestCreatorUserId.Value))
                        {
                            emailTemplate = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, createdByEmployeeModel, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                            SendMail(createdByEmployeeModel, emailTemplate, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                        }
                        #endregion

                        #region Sending Email To Request Creator After Approval 
                        // An approval mails the creator only once the whole track is Completed,
                        // under the same creator check.
                        if (penaltyRequest.DepartmentApproval == (byte)WorkFlowActions.Completed && reqSignature.Approved == (byte)WorkFlowStatus.Approved)
                        {
                            if (!requestCreatorUserId.HasValue || penaltyRequest.CreatedBy != requestCreatorUserId.Value)
                            {
                                emailTemplate = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, createdByEmployeeModel, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                                SendMail(createdByEmployeeModel, emailTemplate, penaltyRequest.TrackCode, penaltyRequest.PenaltyRequestCode.GetValueOrDefault(), sendMailThread);
                            }
                        }
                        #endregion

                        // Once the request is closed, the employee's user also gets an in-app
                        // workflow notification, but only when that user exists.
                        if ((penaltyRequest.DepartmentApproval == (byte)WorkFlowActions.Completed || penaltyRequest.DepartmentApproval == (byte)WorkFlowStatus.Refused))
                        {
                            if (empModel.UserId > 0)
                            {
                                emailTemplate = MailBody(signatureLink, penaltyRequest, reqSignature.Approved, employeeObj, createdByEmployeeModel, employeeRepository, emailTemplateRepo, commonPenaltyRepo);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), penaltyRequest.PenaltyRequestCode.Value, emailTemplate, (int)empModel.UserId, sendMailThread);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error  Send Mail Thread ", sendMailThread.AppConnectionString, sendMailThread.BranchId, sendMailThread.UserCode);
                }
            }))
            {
                IsBackground = true
            };

            thread.Start();
        }

        /// <summary>
        /// Writes audit entries on a background thread after the batch. Old requests and signatures
        /// come from the snapshots taken before the loop; the new state is read from the database
        /// here.
        /// </summary>
        private void LogDataLstSave(List<PenaltyRequestSignatureModel> oldSignatures, List<PenaltyRequestModel> oldRequestEntityLst)
        {
            var logDataThread = GetLogDataThread();
            var repoRequest = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            var repoRequestSig = new PenaltyRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // Distinct drops repeated request codes when several signatures share one request.
            var PenaltyRequestIdLst = oldSignatures.Select(x => x.PenaltyRequestCode).Distinct().ToList();
            var thread = new Thread(new ParameterizedThreadStart((object t) =>
            {
                try
                {
                    List<LoggingModel> logDataLst = new List<LoggingModel>();
                    foreach (PenaltyRequestModel oldEntity in oldRequestEntityLst)
                    {
                        // One entry per old request pairs its snapshot with the row as stored now.
                        PenaltyRequestModel newEntity = repoRequest.GetById(oldEntity.PenaltyRequestCode.GetValueOrDefault());
                        logDataLst.Add(new LoggingModel
                        {
                            Remarks = " Updating Penalty request Signatures ",
                            RemarksAr = "تعديل اعتمادات طلب الجزاء ",
                            AuditType = Models.Base.AuditTypes.Update,
                            OldEntity = oldEntity,
                            NewEntity = newEntity
                        });
                    }
                    foreach (var PenaltyRequestId in PenaltyRequestIdLst)
                    {
                        PenaltyRequestModel newRqstObj = repoRequest.GetById(PenaltyRequestId);
                        foreach (var newEntity in newRqstObj.PenaltyRequestSignatures)
                        {
                            // Each current signature must match exactly one snapshot with the same
                            // code. Otherwise Single throws, the catch logs the error, and none of
                            // the batch's entries are written.
                            var oldEntity = oldSignatures.Single(p => p.PenaltyRequestSignatureCode == newEntity.PenaltyRequestSignatureCode);
                            logDataLst.Add(new LoggingModel
                            {
                                Remarks = " Updating Penalty request Signatures ",
                                RemarksAr = "تعديل اعتمادات طلب الجزاء ",
                                AuditType = Models.Base.AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }
                        // When the request has left Pending, an extra entry records the approval
                        // change from Pending to the new value. It is built from two minimal
                        // models rather than from the snapshot.
                        if (newRqstObj.DepartmentApproval != (int)WorkFlowActions.Pending)
                        {
                            logDataLst.Add(new LoggingModel
                            {
                                Remarks = " Updating Penalty request Signatures ",
                                RemarksAr = "تعديل اعتمادات طلب الجزاء ",
                                AuditType = Models.Base.AuditTypes.Update,
                                OldEntity = new PenaltyRequestModel { PenaltyRequestCode = PenaltyRequestId, DepartmentApproval = (byte)WorkFlowActions.Pending },
                                NewEntity = new PenaltyRequestModel { PenaltyRequestCode = PenaltyRequestId, DepartmentApproval = newRqstObj.DepartmentApproval }
                            });
                        }
                    }
                    // Nothing is written when no entries were built.
                    if (logDataLst.Count > 0)
                    {
                        LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.PenaltyRequestSignature, logDataLst, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Log Data Thread Error From Menu :PenaltyRequestSignature  ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            }))
            {
                IsBackground = true
            };

            thread.Start();
        }

        /// <summary>
        /// Sends one rendered template to a single employee, tagged with this request type, track
        /// and request id, and passes on the captured thread data.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long PenaltyRequestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> Emp = new List<EmployeeModel> { employee };
            this.SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, Emp, null, null, emailTemplate.Subject, emailTemplate.Body, PenaltyRequestId, dataThread);
        }

        /// <summary>
        /// Picks the email template for a decision and renders it for one receiver. emptype selects
        /// the pending, approved or refused template for the employee's level; any other value
        /// keeps an empty new template. A given afterTrackEmailTemplateCode replaces that choice.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, PenaltyRequestModel penaltyRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, LookupRepository commonRepositry, int? afterTrackEmailTemplateCode = null)
        {
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(penaltyRequest.EmployeeCode);

            EmailTemplateModel emailTemplate = new EmailTemplateModel();
            switch (emptype)
            {
                case (byte)WorkFlowStatus.Pending:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateEnum.PenaltyPending, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)WorkFlowStatus.Approved:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateEnum.PenaltyApproved, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)WorkFlowStatus.Refused:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateEnum.PenaltyRefused, employee.LevelCode.GetValueOrDefault());
                    break;
            }
            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplate = emailTemplateRepo.GetById((int)afterTrackEmailTemplateCode);
            }
            PenaltyRequestFields dynamicFields = GetTemplateFields(signatureLink, penaltyRequest, signatoryEmployee, receiverUser, employee);
            emailTemplate.Body = emailTemplate.Body.RazorParse(dynamicFields);
            // A subject append code adds the employee's Arabic or English name after a space; any
            // other code adds only the space. For example, subject S with ArabicName becomes S, a
            // space, then the Arabic name.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string append = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.ArabicName:
                        append = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EnglishName:
                        append = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + append;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Lets the form recompute a discount while the signer edits it, and returns status,
        /// message and computed value as a tuple.
        /// </summary>
        [HttpPost]
        public ActionResult CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue, byte? PenaltyCode, int? PenaltyRepeatType)
        {
            var repo = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            double discountValue = 0;
            bool status = false;
            string message = string.Empty;
            status = repo.CheckDiscount(DiscountByDay, DiscountByValue, PenaltyCode, PenaltyRepeatType, ref message, ref discountValue);
            return Json(new Tuple<bool, string, double>(status, message, discountValue));
        }

        /// <summary>
        /// First works out the repeat type for this employee, penalty and date, then checks the
        /// discount with it. So a change of date or code can change both the repeat type and the
        /// amount returned.
        /// </summary>
        [HttpPost]
        public ActionResult GetPenaltyRepeat(int PenaltyRequestCode, DateTime PenaltyDate, short PenaltyCode, int EmployeeCode, decimal? DiscountByDay, decimal? DiscountByValue)
        {
            bool status = false;
            string message = string.Empty;
            double discountValue = 0;
            var repo = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
            int PenaltyRepeatType = repo.GetPenaltyRepeat(PenaltyRequestCode, PenaltyDate, PenaltyCode, EmployeeCode);
            status = repo.CheckDiscount(DiscountByDay, DiscountByValue, PenaltyCode, PenaltyRepeatType, ref message, ref discountValue);
            return Json(new Tuple<bool, string, int, double>(status, message, PenaltyRepeatType, discountValue));
        }

        /// <summary>
        /// The browser may reuse the penalties list for 60 seconds before asking again.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPenalitiesRequest()
        {
            var list = new PenaltiesListRepository(ConnectionString, CurrentLanguage).GetPenalitiesRequest();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
