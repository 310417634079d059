/*
 * Runs the signing step for new-hire workflow requests: it lists the signatures waiting for the
 * current user, shows a form for one signature, and saves a batch of approve, refuse or inverse
 * decisions. Each posted signature is checked by validateSaveSignature and saved in its own
 * transaction, and CheckSendEmailAfterTrackToUserType can roll it back. Rows that succeed are
 * queued and handed to SendMailInThread, which builds each message with MailBody and sends it with
 * SendMail on a background thread. When auditing is on, signatures are read before saving and
 * LogDataLstSave compares them with fresh data on another thread. ShowEmployeeImage and
 * ShowDocumentsTypeFile serve attached files and use IsInsideFolder to keep every read under the
 * request's folder.
 */
#region Imports

using BLL.Base;
using BLL.Logging;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using EmailTemplateRepository = BLL.Common.EmailTemplateRepository;

#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewHireRequestSignatureController : WorkFlowBaseController
    {
        #region Fields
        /// <summary>
        /// The request type this controller serves. RequestTypeInt is its integer form, which is
        /// the key passed to the request type repository and the authorization checks.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.NewHireRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        #endregion

        #region Actions
        /// <summary>
        /// Entry page. It loads the request type's settings for mandatory refuse and approve
        /// comments so the view can enforce them, and passes an optional request id through ViewBag
        /// when one is given.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            if (!CheckAuthorization((int)MenuItems.NewHireRequestSignature))
                return View(UnAuthorized);

            var type = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = type.SignatureApprovedCommentMandatory;

            if (requestId != null)
                ViewBag.RequestId = requestId;

            return View();
        }

        /// <summary>
        /// Grid data source. The user's list is loaded only on page 1 or on an explicit search,
        /// after forcing SrchUserId to the current user so one signer can't list another's queue.
        /// It is kept in TempData, and later pages page the cached list. Peek reads the entry
        /// without marking it for removal, so it survives from one paging request to the next.
        /// </summary>
        public ActionResult NewHireRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repo = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["NewHireRequestSignatures"] = repo.GetNewHireRequestsByUser(searchModel);
            }

            var result = TempData.Peek("NewHireRequestSignatures") as List<NewHireRequestModel>;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Form for a single signature. It copies the step number from the stored signature and
        /// flags whether the request's track is ordered. It also passes the two mandatory comment
        /// settings, and the approved-comment ViewBag key here is spelled differently from the one
        /// in Index. It returns a partial view for AJAX calls and a full view otherwise.
        /// </summary>
        public ActionResult Save(int id, int requestId)
        {
            if (!CheckAuthorization((int)MenuItems.NewHireRequestSignaturePost))
                return View(UnAuthorized);

            var model = new NewHireRequestSignatureModel { NewHireRequestSignatureCode = id, NewHireRequestCode = requestId };
            var request = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetById(requestId);
            var signatures = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(id);
            model.StepNumber = signatures.StepNumber;

            // The track is read with English fixed as the language, since only its IsOrdered flag
            // is used.
            var track = new TrackRepository(ConnectionString, Languages.English).GetById(request.TrackCode);
            ViewBag.TrackIsOrdered = track.IsOrdered;

            var type = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = type.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentmandatory = type.SignatureApprovedCommentMandatory;

            return Request.IsAjaxRequest() ?
                PartialView(model) :
                View(model);
        }

        #region save logic

        /// <summary>
        /// Checks one posted signature in two stages and writes the reason for the first failure to
        /// errorMessage. The first stage checks the chosen status and its comment. An empty comment
        /// is rejected for Refused or Approved only when the request type makes that comment
        /// mandatory, and always rejected for NeedInverse, while Pending is rejected outright. The
        /// second stage loads the stored signature and rejects it if its turn is already Taken or
        /// NotYourTurn, or if it belongs to another user. Because the branches are an else-if
        /// chain, a Refused row with a comment goes straight to the turn checks.
        /// </summary>
        private bool validateSaveSignature(NewHireRequestSignatureModel dto, ref string errorMessage)
        {
            if (dto.Approved == Convert.ToByte(ApprovalStatus.Refused) && String.IsNullOrEmpty(dto.SignatureComment))
            {
                var isTypeMandatory = new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt);
                if (isTypeMandatory)
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == Convert.ToByte(ApprovalStatus.Approved) && String.IsNullOrEmpty(dto.SignatureComment))
            {
                var isTypeMandatory = new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt);
                if (isTypeMandatory)
                {
                    errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == Convert.ToByte(ApprovalStatus.NeedInverse) && String.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == Convert.ToByte(ApprovalStatus.Pending))
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            var signature = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(dto.NewHireRequestSignatureCode);
            if (signature.Turn == Convert.ToByte(ApprovalTurn.Taken))
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            else if (signature.Turn == Convert.ToByte(ApprovalTurn.NotYourTurn))
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            else if (signature.UserCode != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Batch save. The JsonFilter binds the posted JSON array to the list. Each row is
        /// validated and saved independently, so a failure in one row does not stop the others, and
        /// isException records that at least one row failed.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<NewHireRequestSignatureModel>))]
        public ActionResult Save(List<NewHireRequestSignatureModel> lstRequestSignatureModel)
        {
            if (!CheckAuthorization((int)MenuItems.NewHireRequestSignaturePost))
                return View(UnAuthorized);

            var signatureRepo = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var requestRepo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);

            var isException = false;
            var typeRepository = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            // Any Pending row rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == Convert.ToByte(ApprovalStatus.Pending)))
            {
                return Json(new { Success = false, Msg = ValidationMessageRes.SelectAnotherOption });
            }

            var oldSignatures = new List<NewHireRequestSignatureModel>();
            // Old signatures are read before any save, looked up by their request codes, so the
            // audit thread can compare them with the saved values later.
            if (AppSettings.AuditingDataEnabled)
            {
                oldSignatures.AddRange(signatureRepo.GetAllByIdz(lstRequestSignatureModel.Select(x => x.NewHireRequestCode).ToList()));
            }

            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

            var userEmployeeInfo = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, CurrentUser.UserCode);

            var type = typeRepository.GetById(RequestTypeInt);
            NewHireRequestModel request = null;
            var lstEmailInfo = new List<NewHireSendMailThread>();
            bool saveStatus = false;
            var message = string.Empty;

            // Each row gets the current client time as the date, as an HH:mm:ss time string and as
            // a Hijri date. The row is then stamped with the current user and Turn is set to 1
            // before it is validated.
            foreach (var dto in lstRequestSignatureModel)
            {
                try
                {
                    var dateNow = GetClientDateTime(DateTime.UtcNow);
                    dto.SignatureDate = dateNow;
                    dto.SignatureTime = dateNow.ToString("HH:mm:ss");
                    dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dateNow);
                    dto.UserCode = CurrentUser.UserCode;
                    dto.Turn = 1;
                    var NextUserId = 0;

                    // message is overwritten by each failing row and is not returned to the
                    // client. Only the success or failure of the row counts.
                    saveStatus = validateSaveSignature(dto, ref message);
                    if (!saveStatus)
                    {
                        isException = true;
                        continue;
                    }
                    // The save and the after-track recipient check share one transaction. If
                    // saveStatus ends false, ts.Complete is skipped and disposing the scope rolls
                    // the signature back.
                    using (var ts = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // SaveSignature returns the user id of the next signer, and 0 means there
                        // is none. SendMailInThread reads that 0 as no mail to a next user.
                        NextUserId = signatureRepo.SaveSignature(dto);

                        if (signatureRepo.OperationResult > 0)
                        {
                            saveStatus = true;
                            if (type.SendEmailNotification)
                            {
                                // The request is reloaded with all its signatures, because the
                                // check needs every step number and the mail thread needs the
                                // request data. If notifications are off, request stays null, but
                                // lstEmailInfo is then never sent.
                                request = requestRepo.GetNewHireRequestWithSig(dto.NewHireRequestCode);
                                CheckSendEmailAfterTrackToUserType(employeeRepo, request, dto, ref saveStatus, ref message);
                            }
                        }

                        if (saveStatus == true)
                        {
                            lstEmailInfo.Add(new NewHireSendMailThread
                            {
                                NewHireRequest = request,
                                RequestSignatureModel = dto,
                                NextUserId = NextUserId,
                                SignatureLink = GetSignatureLink((int)RequestType.NewHireRequest, dto.NewHireRequestCode)
                            });

                            ts.Complete();
                        }
                    }

                    if (saveStatus == false)
                    {
                        isException = true;
                    }

                }
                catch (Exception ex)
                {
                    isException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save New Hire Signature Error");
                }
            }
            // With a single row any failure is reported as a plain failure. With several rows the
            // call reports success and uses a message that says some rows had errors.
            if (isException && lstRequestSignatureModel.Count == 1)
            {
                return Json(new { Success = false, Msg = ValidationMessageRes.SaveFailed });
            }

            // Start Work Flow Hub
            StartWorkFlowHub(RequestType.NewHireRequest);

            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures);
            }

            if (type.SendEmailNotification)
            {
                SendMailInThread(lstEmailInfo);
            }

            if (isException)
            {
                return Json(new { Success = true, Msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }

            return Json(new { Success = true, Msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        /// <summary>
        /// Runs only when the signature being saved is on the highest step number of the request,
        /// which is the last step of the track. If the track lists user types to notify after it
        /// ends, each comma-separated entry is parsed as an int (for example "2,5" gives 2 and 5).
        /// The request creator's employee record of that user type is then looked up. If one is
        /// missing and the track does not allow skipping, status is set to false so the caller
        /// rolls the signature back.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(EmployeeRepository empRepository, NewHireRequestModel newHireRequest, NewHireRequestSignatureModel model, ref bool status, ref String Message)
        {
            var maxStep = newHireRequest.NewHireRequestSignatures.Select(x => x.StepNumber).Max();
            // The saved signature is expected to be among the request's signatures. FirstOrDefault
            // returning null would throw here.
            var currentStep = newHireRequest.NewHireRequestSignatures.FirstOrDefault(x => x.NewHireRequestSignatureCode == model.NewHireRequestSignatureCode).StepNumber;

            if (maxStep == currentStep)
            {
                var track = new TrackRepository(ConnectionString, CurrentLanguage).GetById(newHireRequest.TrackCode);
                if (!String.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                {
                    var typesToSend = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var type in typesToSend)
                    {
                        var emp = empRepository.GetEmployeeByUserType(empRepository.GetEmployeeCodeByUserId(newHireRequest.CreatedBy), type);
                        if (emp == null && !track.SkippSendEmailAfterTrack)
                        {
                            Message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                            status = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Show New Hire Request Shared
        /// </summary>
        public ActionResult ShowEmployeeImage(int code, String filePath)
        {
            try
            {
                // Files live under the branch's workflow folder, then the request type number
                // padded to three digits, then the request code padded to seven digits (code 42
                // gives 0000042). Images sit in an EmployeeImage subfolder below that.
                var sharedFolder = Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{((int)RequestType.NewHireRequest).ToString("000")}/{code.ToString("0000000")}");
                var imageFolder = Path.Combine(sharedFolder, "EmployeeImage");
                var FilePath = Path.Combine(imageFolder, filePath);
                // filePath comes from the query string, so a name such as ..\x that resolves
                // outside the image folder gets an empty response instead of a file.
                if (!IsInsideFolder(imageFolder, FilePath))
                    return Content(string.Empty);

                // inline asks the browser to show the file instead of downloading it. The content
                // type is taken from the file extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(FilePath), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Employee Image New Hire File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Show New Hire Request Shared
        /// </summary>
        public ActionResult ShowDocumentsTypeFile(string filePath, int code, int documentsTypeCode)
        {
            try
            {
                var sharedFolder = Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{((int)RequestType.NewHireRequest).ToString("000")}");
                var fileUploadFolder = Path.Combine(sharedFolder, code.ToString("0000000") ?? "");
                // Typed documents are stored with their type code as a prefix. For example, type 3
                // and cv.pdf give 3_cv.pdf, while a code of 0 or less keeps the name as given.
                filePath = documentsTypeCode > 0 ? documentsTypeCode + "_" + Path.GetFileNameWithoutExtension(filePath) + Path.GetExtension(filePath) : filePath;
                var FilePath = Path.Combine(fileUploadFolder, filePath);
                if (!IsInsideFolder(fileUploadFolder, FilePath))
                    return Content(string.Empty);

                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(FilePath), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Employee Document New Hire File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, so .. segments are resolved before the
        /// comparison. The root is given exactly one trailing separator, so a base of C:\a\b does
        /// not match C:\a\bc\file. The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            var root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// thread to Send Mail
        /// </summary>
        private void SendMailInThread(List<NewHireSendMailThread> NewHireSendMailLst)
        {
            // Connection string, language and user code are captured in dataThread on the request
            // thread. The background thread reads only that object and the passed list, not the
            // controller's request state.
            var dataThread = GetSendEmailDataThread();
            (new Thread((t) =>
            {
                var employeeRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                var emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                var currentUserInfo = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, dataThread.UserCode);
                var trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);

                // For each saved row, mail can go to several recipients. When DepartmentApproval
                // is 1, it goes to the after-track user types and to the track's fixed address. It
                // always goes to the request creator, and to the next signer when there is one.
                // The creator is mailed again on refusal, or on a final department approval, when
                // the hired employee's user id is missing or differs from the creator.
                foreach (var sendMailInfo in NewHireSendMailLst)
                {
                    var request = sendMailInfo.NewHireRequest;
                    var signature = sendMailInfo.RequestSignatureModel;

                    var SignatureLink = sendMailInfo.SignatureLink;

                    // send mail to users after track if exist with depart approval requirement 
                    if (request.DepartmentApproval == 1)
                    {
                        var track = trackRepo.GetById(request.TrackCode);

                        if (!String.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                        {
                            var typesToSend = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                            foreach (var type in typesToSend)
                            {
                                // Unlike the check in CheckSendEmailAfterTrackToUserType, this
                                // lookup uses the request's EmployeeCode, and a missing employee
                                // is skipped quietly.
                                var emp = employeeRepo.GetEmployeeByUserType(request.EmployeeCode.Value, type);
                                if (emp != null)
                                {
                                    // The track's after-track template code is passed, so MailBody
                                    // uses that template in place of the status template.
                                    var afterTrackMailBody = MailBody(SignatureLink, request, signature.Approved, currentUserInfo, emp, employeeRepo, emailTemplateRepo, track.EmailUserTypeAfterTrackTemplateCode);
                                    SendMail(emp, afterTrackMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);
                                }
                            }
                        }

                        if (!String.IsNullOrEmpty(track.SendEmailAfterTrack))
                        {
                            // The fixed after-track address has no employee record, so a model
                            // holding only the email is built for it.
                            var email1EmpModel = new EmployeeModel { EMail = track.SendEmailAfterTrack };

                            var afterTrackMailBody = MailBody(SignatureLink, request, signature.Approved, currentUserInfo, null, employeeRepo, emailTemplateRepo);
                            SendMail(email1EmpModel, afterTrackMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);
                        }
                    }


                    // send mail to employee creator
                    var empCreatorEmployee = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, request.CreatedBy);

                    var stepMailBody = MailBody(SignatureLink, request, signature.Approved, currentUserInfo, empCreatorEmployee, employeeRepo, emailTemplateRepo);
                    SendMail(empCreatorEmployee, stepMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);

                    // send mail to next step user
                    if (sendMailInfo.NextUserId != 0)
                    {
                        var nextUserInfo = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, sendMailInfo.NextUserId);
                        // The next signer always gets the Pending template, whatever decision this
                        // row recorded.
                        var nextUserMailBody = MailBody(SignatureLink, request, (byte)ApprovalStatus.Pending, currentUserInfo, nextUserInfo, employeeRepo, emailTemplateRepo);

                        SendMail(nextUserInfo, nextUserMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);
                    }

                    // The user id linked to the hired employee's code, used to tell whether that
                    // employee is the request creator.
                    var empEmployeeCode = employeeRepo.GetUserIdByEmployeeCode(request.EmployeeCode.Value);
                    // send mail to employee if refused
                    if (signature.Approved == (byte)ApprovalStatus.Refused)
                    {
                        if (empEmployeeCode == null || request.CreatedBy != empEmployeeCode)
                        {
                            var empInfo = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, request.CreatedBy);
                            var empMailBody = MailBody(SignatureLink, request, signature.Approved, currentUserInfo, empInfo, employeeRepo, emailTemplateRepo);

                            SendMail(empInfo, empMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);
                        }
                    }

                    // send mail to employee reqeust as notification
                    if (request.DepartmentApproval == 1 && signature.Approved == (byte)ApprovalStatus.Approved)
                    {
                        if (empEmployeeCode == null || request.CreatedBy != empEmployeeCode)
                        {
                            var empInfo = employeeRepo.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, request.CreatedBy);
                            var empMailBody = MailBody(SignatureLink, request, signature.Approved, currentUserInfo, empInfo, employeeRepo, emailTemplateRepo);

                            SendMail(empInfo, empMailBody, request.TrackCode, request.NewHireRequestCode.GetValueOrDefault(), dataThread);
                        }
                    }
                }
            }) { IsBackground = true }).Start();
        }

        /// <summary>
        /// Writes audit entries on a background thread after the save. Request, user code and
        /// connection strings are captured first, because the thread must not read them from the
        /// controller. Updated requests are reloaded by id. Each new signature is paired with its
        /// old copy by signature code, and Single needs exactly one match, so a signature missing
        /// from the pre-save read throws inside the thread. A non-zero DepartmentApproval is logged
        /// as a change from 0.
        /// </summary>
        private void LogDataLstSave(List<NewHireRequestSignatureModel> oldSignatures)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var requestRepo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);
            var signatureRepo = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage);

            var NewHireRequestIdLst = oldSignatures.Select(x => x.NewHireRequestCode).Distinct().ToList();
            (new Thread(new ParameterizedThreadStart(t =>
            {
                var logLst = new List<LoggingModel>();
                var UpdatedRequests = requestRepo.GetNewHireRequestByRequestIdz(NewHireRequestIdLst);

                foreach (var newHireRequestId in NewHireRequestIdLst)
                {
                    var UpdatedRequest = UpdatedRequests.FirstOrDefault(p => p.NewHireRequestCode == newHireRequestId);

                    foreach (var newEntity in UpdatedRequest.NewHireRequestSignatures)
                    {
                        var oldEntity = oldSignatures.Single(p => p.NewHireRequestSignatureCode == newEntity.NewHireRequestSignatureCode);

                        logLst.Add(new LoggingModel
                        {
                            Remarks = "Updating New Hire request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب توظيف جديد ",
                            AuditType = AuditTypes.Update,
                            OldEntity = oldEntity,
                            NewEntity = newEntity
                        });
                    }

                    // if the request dept approval changed add log
                    if (UpdatedRequest.DepartmentApproval != 0)
                    {
                        logLst.Add(new LoggingModel
                        {
                            Remarks = "Updating New Hire request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب توظيف جديد ",
                            AuditType = AuditTypes.Update,
                            OldEntity = new NewHireRequestModel { NewHireRequestCode = newHireRequestId, DepartmentApproval = 0 },
                            NewEntity = new NewHireRequestModel { NewHireRequestCode = newHireRequestId, DepartmentApproval = UpdatedRequest.DepartmentApproval }
                        });
                    }
                }

                // Nothing is written when no entries were collected, for example when
                // oldSignatures was empty.
                if (logLst.Count > 0)
                {
                    LogAsync(request, userCode, SystemMenus.NewHireRequest, logLst, connectionString, loggingConnectionString);
                }
            }))
            { IsBackground = true }).Start();

        }

        #endregion

        #region Mails Services

        /// <summary>
        /// Builds the subject and body of one mail. The template follows the status: Pending,
        /// Approved or Refused each map to a settings key, looked up for the requester's level with
        /// a null level read as 0. Any other status keeps an empty template model. A given
        /// afterTrackEmailTemplateCode replaces that choice. The body is rendered with Razor from
        /// the request, signer and receiver names, with null people giving empty names, and the
        /// signature link.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, NewHireRequestModel newHireRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var requestUser = empRepository.GetEmployeeByUserType((int)UserTypes.Employee, (int)EmployeeUserTypes.User, newHireRequest.CreatedBy);

            var emailTemplate = new EmailTemplateModel();
            switch (emptype)
            {
                case (byte)ApprovalStatus.Pending:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)CmSettingsEnum.NewHireRequestEmailTemplate, requestUser.LevelCode ?? 0);
                    break;
                case (byte)ApprovalStatus.Approved:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)CmSettingsEnum.NewHireRequestApprovedEmailTemplate, requestUser.LevelCode ?? 0);
                    break;
                case (byte)ApprovalStatus.Refused:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)CmSettingsEnum.NewHireRequestRefusedEmailTemplate, requestUser.LevelCode ?? 0);
                    break;
            }
            if (afterTrackEmailTemplateCode != null)
                emailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());

            var fields = new NewHireRequestFields
            {
                EmployeeCode = newHireRequest.EmployeeCode.ToString(),
                Name = newHireRequest.Name,
                Arabic_Name = newHireRequest.Arabic_Name,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };

            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            // When the template asks for it, the requester's Arabic or English name is added to
            // the subject after a space. Any other append code adds only the space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var subjectAppendText = string.Empty;

                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Arabic:
                        subjectAppendText = requestUser.Arabic_Name;
                        break;

                    case SubjectAppendItems.English:
                        subjectAppendText = requestUser.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppendText;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Sends to one recipient wrapped in a list and passes null for the two list arguments that
        /// follow it. The request id is passed for the shared sender, with dataThread carrying the
        /// captured request state when called from a background thread.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long newHireRequestId, SendEmailDataThread dataThread = null)
        {
            var toList = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImagesAsync(RequestType.NewHireRequest, trackId, toList, null, null, emailTemplate.Subject, emailTemplate.Body, newHireRequestId, dataThread);
        }

        #endregion

        #endregion
    }
}
