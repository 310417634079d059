/*
 * Handles the signing side of the resignation workflow: a signer lists the requests waiting for
 * them, opens one, and approves, refuses or forwards it, either one at a time or as a batch. Each
 * signature is saved inside a TransactionScope together with any disclaimer signatures the
 * configuration calls for. Follow-up steps start only after that scope commits: mobile push, the
 * workflow hub signal, audit logging and e-mail. Those follow-ups run on background threads and
 * work from the ResignationSendMailThread records built during the save, so they never run inside
 * the transaction. Mail and push text come from stored templates filled through GetTemplateFields
 * and RazorParse.
 */
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using BLL.Personal;
using BLL.WorkFlow;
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
using System.Linq;
using System.Net.Mail;
using System.Transactions;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Web;
using NodaTime;
using LookupRepository = BLL.WorkFlow.LookupRepository;
using NotificationTemplates = Models.Common.MobileNotificationTemplateCodes;
using Calender = DALTATO.Dapper.Constant.DateType;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Signature screens and actions for resignation requests; each action passes its own
    /// permission id to CheckAuthorization, so access is checked per action rather than once for
    /// the controller.
    /// </summary>
    public class ResignationRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Enum and int forms of the same request type. The int form goes to the repositories and
        /// GetSignatureLink; the enum form goes to StartWorkFlowHub and the Firebase payload.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.Resignation;
        const int RequestTypeInt = (int)RequestType.Resignation;

        /// <summary>
        /// Renders the signature list page. The two comment-mandatory flags from the request type
        /// are handed to the view, and validateSaveSignature enforces the same rules again on the
        /// server when a signature is posted.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            if (!CheckAuthorization(3108)) { return View(UnAuthorized); }

            var repoRequestType = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = repoRequestType.GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // When a request id comes in, it is passed to the view; without it ViewBag.RequestId
            // stays unset.
            if (requestId != null)
                ViewBag.RequestId = requestId;

            return View();
        }

        /// <summary>
        /// Kendo grid read action. The repository is queried only on page 1 or when the search form
        /// posts isSearch, and the full list is kept in TempData. Later pages are cut from that
        /// cached list by ToDataSourceResult, so paging does not query the database again and does
        /// not show rows added since the last search.
        /// </summary>
        public ActionResult ResignationRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                // The search is always narrowed to the signed-in user, replacing any SrchUserId
                // the client sent.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["ResignationRequestSignatures"] = repo.GetResignationRequestsByUser(searchModel);
            }

            // Peek reads the entry without marking it for removal, so the list survives to serve
            // the next page request; a plain TempData read would drop it after this request.
            var lst = TempData.Peek("ResignationRequestSignatures") as List<ResignationRequestModel>;
            var result = lst.ToDataSourceResult(request);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the signing form for one pending signature. Both ids arrive encrypted in the URL
        /// and are decrypted with EncryptionManager.DecryptUrl before use. The request id is
        /// narrowed to int because GetDetails and the form model take an int.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization(3109)) { return View(UnAuthorized); }

            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var request = new ResignationRequestRepository(ConnectionString, CurrentLanguage).GetDetails((int)requestId);
            var repo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var sig = repo.GetById(id);

            // The track is read with the Arabic language setting whatever the user's language, and
            // only its IsOrdered flag is passed on to the view.
            var repotTrack = new TrackRepository(ConnectionString, Languages.Arabic);
            var trackModel = repotTrack.GetById(request.TrackCode);
            ViewBag.TrackIsOrdered = trackModel.IsOrdered;
            ViewBag.AttachementFilePath = request.AttachementFilePath;
            ViewBag.ResignationRequestModel = request;

            var repoEmployee = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeInfo = repoEmployee.GetEmployeeInfo(employeeCode: request.EmployeeCode);
            // The employee photo is loaded asynchronously, which is why this action is async.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            // The form model carries only the ids and the step; the action and comment come from
            // the user, and the date, time and user are filled by the POST Save.
            var model = new ResignationRequestSignatureModel
            {
                ResignationRequestSignatureCode = id,
                ResignationRequestCode = (int)requestId,
                StepNumber = sig.StepNumber
            };

            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Ajax callers get the partial view; a direct navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Saves one signature decision and returns a Tuple of success flag and message as JSON.
        /// The steps run in a fixed order: validate the input, capture the old signatures for
        /// auditing, write the signature and any disclaimer signatures in one transaction, then
        /// start notifications, the hub signal, audit logging and mail after the commit. Any
        /// exception inside the try ends in the general error reply.
        /// </summary>
        [HttpPost]
        public ActionResult Save(ResignationRequestSignatureModel requestSignatureModel)
        {
            if (!CheckAuthorization(3110)) { return View(UnAuthorized); }

            // The configuration value is converted with Convert.ToBoolean, so it must be a boolean
            // literal such as true or false; a null value gives false, and any other text throws
            // here, before the try block.
            var AddDisclaimerRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddDisclaimerRequestAfterResignationApproval").ConfigValue);
            try
            {
                // An Approved value of 0 is turned back at once with the SelectAnotherOption
                // message, before any database check.
                if (requestSignatureModel.Approved == 0)
                    return Json(new Tuple<bool, string>(false, ValidationMessageRes.SelectAnotherOption));

                bool validated = false;
                var message = string.Empty;
                // Returns false with message set when a mandatory comment is missing, when the
                // action is Pending, or when the stored signature is not waiting on this user.
                validated = validateSaveSignature(requestSignatureModel, ref message);
                if (!validated)
                    return Json(new Tuple<bool, string>(false, message));

                var repo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
                var oldSignatures = new List<ResignationRequestSignatureModel>();

                // Old rows are read before the save so LogDataLstSave can pair them with the saved
                // rows later; with auditing off the list stays empty.
                if (AppSettings.AuditingDataEnabled)
                    oldSignatures.AddRange(repo.GetAll(requestSignatureModel.ResignationRequestCode));

                // The time is taken in the client's zone through GetClientDateTime and stored
                // three ways: as the date, as a 24-hour HH:mm:ss string (e.g. 14:05:09), and as
                // the Hijri date from DateUtilities.
                DateTime currentTime = GetClientDateTime(DateTime.UtcNow);
                requestSignatureModel.SignatureDate = currentTime;
                requestSignatureModel.SignatureTime = currentTime.ToString("HH:mm:ss");
                requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentTime, Calender.Hijri);
                requestSignatureModel.UserCode = CurrentUser.UserCode;
                // Turn is set to 1, the same value validateSaveSignature treats as an action
                // already taken.
                requestSignatureModel.Turn = 1;

                var repoRequestType = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                var requestType = repoRequestType.GetById(RequestTypeInt);

                var repoTrack = new TrackRepository(ConnectionString, CurrentLanguage);
                var repoEmployee = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var currentEmployee = repoEmployee.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: CurrentUser.UserCode);

                // These are filled inside the transaction and handed to the background senders
                // after it commits; SaveDisclaimerRequestSignatures fills mailingList and
                // userIdzForDisclaimer through ref.
                var lstResignationSendMail = new List<ResignationSendMailThread>();
                var mailingList = new List<EmployeeModel>();
                var userIdzForDisclaimer = new List<int>();
                var nextUserId = 0;

                ResignationRequestModel request = null;
                var nextId = 0;
                // Everything written inside this scope commits only if scope.Complete is reached.
                // A return, a false validated or an exception before that disposes the scope
                // uncompleted, and the signature and the disclaimer rows are rolled back together.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // SaveSignature returns the user id of the next signer and gives the id of the
                    // next signature row through nextId; the code below treats a user id of 0 as
                    // no next signer.
                    nextUserId = repo.SaveSignature(requestSignatureModel, out nextId);

                    // An OperationResult above 0 is the repository's success signal for the write
                    // just made.
                    if (repo.OperationResult > 0)
                    {
                        validated = true;
                        // The request is reloaded after the save, inside the same scope, so that
                        // DepartmentApproval and the step numbers below can be read.
                        request = repo.GetResignationRequestWithSig(requestSignatureModel.ResignationRequestCode);                        

                        // Disclaimer signatures are created only when the configuration switch is
                        // on, the request has a disclaimer track, and the department decision is
                        // Approved. A false result here cancels the whole save, because validated
                        // decides whether scope.Complete is reached.
                        if (AddDisclaimerRequest && request.DisclaimerTrackCode > 0 && request.DepartmentApproval == (byte)Actions.Approved)
                        {
                            validated = repo.SaveDisclaimerRequestSignatures(request,  true, ref message, ref mailingList, ref userIdzForDisclaimer);
                        }
                        var requestorUserId = repoEmployee.GetUserIdByEmployeeCode(request.EmployeeCode);
                        // Compares the highest step on the request with the step of the signature
                        // just saved. Example: with signatures at steps 1, 2 and 3, signing step 3
                        // gives 3 == 3 and the after-track check runs; signing step 2 skips it.
                        var currentStepNumber = request.ResignationRequestSignatures.Select(x => x.StepNumber).Max();
                        var signStepNumber = request.ResignationRequestSignatures.FirstOrDefault(x => x.ResignationRequestSignatureCode == requestSignatureModel.ResignationRequestSignatureCode).StepNumber;
                        if (currentStepNumber == signStepNumber)
                        {
                            if (requestType.SendEmailNotification)
                            {
                                var trackModel = repoTrack.GetById(request.TrackCode);

                                // validation send email after track
                                if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                                {
                                    // The track lists user types as comma-separated integers, so
                                    // "3,5" becomes [3, 5]. A non-numeric entry makes int.Parse
                                    // throw, which rolls back the scope and ends in the general
                                    // error reply.
                                    var userTypeIdz = trackModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                                    foreach (var userTypeId in userTypeIdz)
                                    {
                                        // If the employee has nobody of a listed user type and the
                                        // track does not allow skipping, the signature cannot be
                                        // saved. Returning here leaves the scope uncompleted, so
                                        // the save above is rolled back.
                                        if (repoEmployee.GetEmployeeByUserType(request.EmployeeCode, userTypeId) == null
                                            && !trackModel.SkippSendEmailAfterTrack)
                                        {
                                            return Json(new Tuple<bool, string>(false, WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist));
                                        }
                                    }
                                }


                            }
                        }
                    }

                    if (validated)
                    {
                        // The step number of the next signature, looked up from nextId, travels in
                        // the queued record for the mobile payload.
                        var maxNextStepNumber = repo.GetSignatureStepNumber(nextId);

                        // The single save queues exactly one record; SendFirebaseNotification and
                        // SendMailInThread read the same record type that the batch action fills
                        // with many.
                        lstResignationSendMail.Add(new ResignationSendMailThread
                        {
                            ResignationRequest = request,
                            RequestSignatureModel = requestSignatureModel,
                            NextUserId = nextUserId,
                            NextSignId = nextId,
                            StepNumber = maxNextStepNumber,
                            DisclaimerMailingList = mailingList, 
                            UserIdzForDisclaimer = userIdzForDisclaimer,
                            SignatureLink = GetSignatureLink(RequestTypeInt, request.ResignationRequestCode ?? 0),

                        });
                        // This is the commit point, reached only when validated is still true
                        // after the save and disclaimer steps.
                        scope.Complete();
                    }
                }

                // Follow-ups run only after a commit, in this order. Push, audit logging and mail
                // each start their own background thread, so the reply does not wait for them.
                if (validated)
                {
                    if (requestType.IsMobile)
                    {
                        SendFirebaseNotification(lstResignationSendMail);
                    }

                    StartWorkFlowHub(RequestTypeEnum);

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldSignatures was filled before the save only when this same auditing
                        // flag was on.
                        LogDataLstSave(oldSignatures);
                    }
                    if (requestType.SendEmailNotification)
                    {
                        SendMailInThread(lstResignationSendMail);
                    }
                    message = ValidationMessageRes.SaveSuccessWithSendingEmail;
                }
                else if (string.IsNullOrEmpty(message))
                {
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new Tuple<bool, string>(validated, message));
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace; the user receives only the general
                // error.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Resignation Request Signature Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Streams one attachment of a resignation request inline. The folder is built from the
        /// branch's workflow folder, the request type padded to three digits, and the request code
        /// padded to seven digits; code 42, for example, gives the folder 0000042.
        /// </summary>
        public ActionResult ShowAttachementFile(int code, string filePath)
        {
            if (!CheckAuthorization(3109)) { return View(UnAuthorized); }

            try
            {
                var path = Server.MapPath(String.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, (int)RequestType.Resignation));
                var d = new DirectoryInfo(Path.Combine(path, code.ToString("0000000")));
                var basePath = d.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath resolves any .. segments in filePath, so the StartsWith test
                // compares the real target with the request folder. The base path ends in a
                // separator, so a sibling folder such as 0000042x does not pass.
                string fullPath = Path.GetFullPath(Path.Combine(basePath, filePath));

                // A path that falls outside the request folder gets an empty response instead of a
                // file.
                if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    return Content(string.Empty);

                // The inline disposition lets the browser show the file instead of downloading it;
                // MimeMapping picks the content type from the file extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Attachment File Error", false);
            }

            return Content(string.Empty);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets errorMessage and returns false:
        /// the comment rules for the action come first, then the stored signature's Turn, then its
        /// owner. Refused and Approved need a comment only when the request type requires one,
        /// Forwarded always needs one, and Pending is never accepted.
        /// </summary>
        private bool validateSaveSignature(ResignationRequestSignatureModel dto, ref string errorMessage)
        {
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);

            if (dto.Approved == (byte)Actions.Refused && string.IsNullOrEmpty(dto.SignatureComment)
                && requestTypeRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                return false;
            }

            // The Forwarded and Pending checks are else branches of this if, but each tests a
            // different Approved value, so they act as separate checks.
            if (dto.Approved == (byte)Actions.Approved && string.IsNullOrEmpty(dto.SignatureComment)
                && requestTypeRepo.CheckSignatureApprovedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                return false;
            }
            else if (dto.Approved == (byte)Actions.Forwarded && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (byte)Actions.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }


            var repo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            // The stored row is read here, so Turn and UserCode come from the database and not
            // from the posted model.
            var currentSignature = repo.GetById(dto.ResignationRequestSignatureCode);

            // Turn 1 gets the action-taken message and Turn 2 the not-your-turn message. Any other
            // Turn falls through to the owner test, which requires the signature to be assigned to
            // the current user.
            if (currentSignature.Turn == 1)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            else if (currentSignature.Turn == 2)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }

            else if (currentSignature.UserCode != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Batch signing from the grid; the JsonFilter attribute turns the posted JSON into the
        /// list. Each row is validated and saved in its own TransactionScope, so one failing row
        /// does not undo the rows before it. In this action validated means at least one row was
        /// skipped or failed, anySuccess means at least one row committed, and message keeps only
        /// the last error text.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ResignationRequestSignatureModel>))]
        public ActionResult SaveResignationSignatureLst(List<ResignationRequestSignatureModel> lstRequestSignatureModel)
        {
            if (!CheckAuthorization(3178))
            {
                return View(UnAuthorized);
            }
            var AddDisclaimerRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddDisclaimerRequestAfterResignationApproval").ConfigValue);

            var repoEmployee = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var currentEmployee = repoEmployee.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: CurrentUser.UserCode);
            var repo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var oldSignatures = new List<ResignationRequestSignatureModel>();
            var nextUserId = 0;
            ResignationRequestModel request = null;
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            var validated = false;
            var anySuccess = false;
            var message = string.Empty;

            var lstResignationSendMail = new List<ResignationSendMailThread>();
            var repoTrack = new TrackRepository(ConnectionString, CurrentLanguage);
            // A single list is shared by all rows; every queued record refers to this same list
            // instance.
            var userIdzForDisclaimer = new List<int>();
            // Old signatures for every request in the batch are read in one call before any row is
            // saved, for the audit pairing in LogDataLstSave.
            if (AppSettings.AuditingDataEnabled)
                oldSignatures.AddRange(repo.GetAllByIdz(lstRequestSignatureModel.Select(x => x.ResignationRequestCode).ToList()));

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Rows still set to Pending are skipped and do not count as failures.
                    if (model.Approved == (byte)Actions.Pending)
                        continue;

                    // A row that fails validation counts as a failure and is skipped; its message
                    // replaces any earlier one.
                    if (!validateSaveSignature(model, ref message))
                    {
                        validated = true;
                        continue;
                    }

                    DateTime currentTime = GetClientDateTime(DateTime.UtcNow); ;
                    model.SignatureDate = currentTime;
                    model.SignatureTime = currentTime.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentTime, Calender.Hijri);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;

                    var currentStepNumber = 0;
                    var signStepNumber = 0;
                    var validMail = false;
                    var mailingList = new List<EmployeeModel>();

                    // Per-row transaction; scope.Complete is reached only when validMail ends up
                    // true for this row.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        var nextId = 0;
                        nextUserId = repo.SaveSignature(model, out nextId);

                        if (repo.OperationResult > 0)
                        {
                            request = repo.GetResignationRequestWithSig(model.ResignationRequestCode);
                            var requestorUserId = repoEmployee.GetUserIdByEmployeeCode(request.EmployeeCode);
                            // Without the disclaimer switch, or with a department decision other
                            // than Approved, the row may commit; otherwise its result depends on
                            // creating the disclaimer signatures.
                            if (!AddDisclaimerRequest || request.DepartmentApproval != (byte)Actions.Approved)
                            {
                                validMail = true;
                            }
                            else    
                            {
                                validMail = repo.SaveDisclaimerRequestSignatures(request, true, ref message, ref mailingList, ref userIdzForDisclaimer);
                            }
                        }

                        if (validMail)
                        {
                            currentStepNumber = request.ResignationRequestSignatures.Select(x => x.StepNumber).Max();
                            signStepNumber = request.ResignationRequestSignatures.FirstOrDefault(x => x.ResignationRequestSignatureCode == model.ResignationRequestSignatureCode).StepNumber;

                            // Same last-step test as in Save: the after-track user types are
                            // checked only when the saved signature has the highest step number on
                            // the request.
                            if (currentStepNumber == signStepNumber)
                            {
                                if (requestType.SendEmailNotification)
                                {
                                    var trackModel = repoTrack.GetById(request.TrackCode);
                                    // validation send email after track
                                    if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                                    {
                                        var userTypeIdz = trackModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                                        foreach (var userTypeId in userTypeIdz)
                                        {
                                            // Instead of returning, a missing user type marks this
                                            // row failed and the loop moves on; the row's scope is
                                            // left uncompleted and rolled back.
                                            if (repoEmployee.GetEmployeeByUserType(request.EmployeeCode, userTypeId) == null
                                                && !trackModel.SkippSendEmailAfterTrack)
                                            {
                                                message = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                                validMail = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (validMail)
                        {
                            // Besides the fields used by the single save, this record also carries
                            // DisclaimerSignatureLink, which the disclaimer mail and push read.
                            lstResignationSendMail.Add(new ResignationSendMailThread
                            {
                                ResignationRequest = request,
                                RequestSignatureModel = model,
                                NextUserId = nextUserId,
                                NextSignId = nextId,
                                DisclaimerMailingList = mailingList,
                                UserIdzForDisclaimer = userIdzForDisclaimer,
                                SignatureLink = GetSignatureLink(RequestTypeInt, request.ResignationRequestCode ?? 0),
                                DisclaimerSignatureLink= GetSignatureLink((int)RequestType.Disclaimer, request.ResignationRequestCode ?? 0),
                            });
                            scope.Complete();
                            anySuccess = true;
                        }
                    }

                    // A row that saved nothing or failed the checks counts as a failure.
                    if (!validMail)
                        validated = true;
                }
                catch (Exception ex)
                {
                    // An exception fails only this row; it is logged and the loop moves on to the
                    // next row.
                    validated = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Resignation Request Signature Error", false);
                }
            }

            // The batch is reported as failed, with the last error message, only when some row
            // failed and none succeeded. An empty list, or one holding only Pending rows, sets
            // neither flag and goes on to the success reply with nothing queued.
            if (validated)
            {
                if (!anySuccess)
                {
                    return Json(new Tuple<bool, string>(false, message));
                }
            }

            // The follow-ups run once for the whole batch, with the records of every committed
            // row.
            if (requestType.IsMobile)
            {
                SendFirebaseNotification(lstResignationSendMail);
            }

            StartWorkFlowHub(RequestTypeEnum);

            if (AppSettings.AuditingDataEnabled)
            {
                LogDataLstSave(oldSignatures);
            }
            if (requestType.SendEmailNotification)
            {
                SendMailInThread(lstResignationSendMail);
            }
            
            // Partial success: some rows committed but at least one failed. This is reported with
            // a true flag and a message saying some rows had errors.
            if (validated)
                return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

        /// <summary>
        /// Builds the disclaimer-pending e-mail for a whole recipient list. The template is chosen
        /// by code and by the requestor's level (0 when the level is null). Its body is filled with
        /// the requestor's details, the signer's names and the disclaimer link, and the subject may
        /// get a name appended.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(string disclaimerSignatureLink, ResignationRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses,
            EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int currEmployeeCode)
        {
            var requestorEmployee = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode);
            var from = empRepository.GetEmployeeName(currEmployeeCode);
            var emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, requestorEmployee.LevelCode ?? 0);

            var EmployeeNameAr = "";
            var EmployeeNameEn = "";
            // With more than one recipient, the receiver name becomes a group word in each
            // language so that one mail serves the whole list; with exactly one, that employee's
            // names are used. The list must not be empty, which holds because the only caller
            // checks Any first.
            if (lstMailAddresses.Count > 1)//  if we have more than 1 employee we replace $ReceiverUserName$ by all to send only one mail for all lstmail 
            {
                EmployeeNameAr = "جميعاً";
                EmployeeNameEn = "All";
            }
            else
            {
                EmployeeNameAr = lstMailAddresses[0].Arabic_Name;
                EmployeeNameEn = lstMailAddresses[0].English_Name;
            }

            var data = new ResignationRequestFields
            {
                EmployeeName = requestorEmployee.English_Name,
                EmployeeNameAr = requestorEmployee.Arabic_Name,
                DepartmentName = requestorEmployee.DepartmentName,
                DepartmentNameAr = requestorEmployee.DepartmentNameAr,
                SectionName = requestorEmployee.SectionName,
                SectionNameAr = requestorEmployee.SectionNameAr,
                ResignationDate = model.ResignationDate.ToString("yyyy-MM-dd"),
                PositionName = requestorEmployee.PositionName,
                PositionNameAr = requestorEmployee.PositionNameAr,
                EmployeeCode = requestorEmployee.EmployeeCode.ToString(),
                SignatoryName = from.English_Name,
                SignatoryNameAr = from.Arabic_Name,
                ReceiverUserNameAr = EmployeeNameAr,
                ReceiverUserNameEn = EmployeeNameEn,
                SignatureLink = disclaimerSignatureLink
            };

            // RazorParse fills the body from the properties of the ResignationRequestFields
            // object.
            emailTemplate.Body = emailTemplate.Body.RazorParse(data);

            // SubjectAppendCode picks the requestor's Arabic or English name to add after a space;
            // any other code appends an empty string, so only the space is added.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var appendValue = string.Empty;

                switch (emailTemplate.SubjectAppendCode.Value)
                {
                    case (byte)SubjectAppendItems.EmployeeNameAr:
                        appendValue = requestorEmployee.Arabic_Name;
                        break;

                    case (byte)SubjectAppendItems.EmployeeNameEn:
                        appendValue = requestorEmployee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + appendValue;
            }


            return emailTemplate;

        }

        /// <summary>
        /// Sends every e-mail for the queued records on a background thread, so the HTTP response
        /// does not wait for mail. Request-bound values are copied into dataThread on the calling
        /// thread first, and the repositories inside the thread are built from them. Any exception
        /// stops the remaining mails and is only logged through WriteLogThread.
        /// </summary>
        private void SendMailInThread(List<ResignationSendMailThread> resignationSendMailLst)
        {
            var dataThread = GetSendEmailDataThread();

            new Thread(delegate (object t)
            {
                try
                {
                    var repo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var repoEmailTemplate = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var currentEmployee = repo.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: dataThread.UserCode);
                    var repoTrack = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    var lookup = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // For each record, mails go out in this order: after-track recipients when the
                    // department decision is Approved, the employee who resigned, the next signer,
                    // the creator on a refusal or a final approval when the creator is not the
                    // employee's own user, an in-app notification on a final decision, and last
                    // the disclaimer signers.
                    foreach (var thread in resignationSendMailLst)
                    {
                        ResignationRequestModel request = thread.ResignationRequest;
                        ResignationRequestSignatureModel sigModel = thread.RequestSignatureModel;
                        var signatureLink = thread.SignatureLink;
                        var requestor = repo.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: request.CreatedBy);
                        EmployeeModel receiverEmployee;
                        EmailTemplateModel emailTemplate;

                        // After-track mail is sent only once the department decision is Approved.
                        // Each listed user type gets the track's own after-track template, and a
                        // fixed address on the track gets the template chosen by the action.
                        if (request.DepartmentApproval == (int)Actions.Approved)
                        {
                            var trackModel = repoTrack.GetById(request.TrackCode);
                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                            {
                                var userTypeIdz = trackModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                                foreach (var userTypeId in userTypeIdz)
                                {
                                    receiverEmployee = repo.GetEmployeeByUserType(request.EmployeeCode, userTypeId);
                                    if (receiverEmployee != null)
                                    {
                                        emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, receiverEmployee, repo, repoEmailTemplate, trackModel.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(receiverEmployee, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrack))
                            {
                                // A bare EmployeeModel holding only the address is enough here,
                                // because SendMail only wraps it in a one-item mailing list.
                                var receivereMailViewModel = new EmployeeModel();
                                receivereMailViewModel.EMail = trackModel.SendEmailAfterTrack;

                                // The receiver is null, so GetTemplateFields leaves the receiver
                                // name empty in this mail.
                                emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, null, repo, repoEmailTemplate);
                                SendMail(receivereMailViewModel, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);
                            }

                        }

                        // The employee who resigned is always mailed, with the template for the
                        // action just taken.
                        var currentEmp = repo.GetEmpMiniInfo(request.EmployeeCode);

                        emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, currentEmp, repo, repoEmailTemplate);
                        SendMail(currentEmp, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);

                        // A NextUserId of 0 means there is no next signer; otherwise that user
                        // gets the mail built with emptype 0.
                        if (thread.NextUserId != 0)
                        {
                            receiverEmployee = repo.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: thread.NextUserId);
                            emailTemplate = MailBody(signatureLink, request, 0, currentEmployee, receiverEmployee, repo, repoEmailTemplate);
                            SendMail(receiverEmployee, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);
                        }

                        var requestUserId = repo.GetUserIdByEmployeeCode(request.EmployeeCode);
                        if (sigModel.Approved == (byte)Actions.Refused)
                        {
                            // The creator gets a separate mail only when the request was created
                            // by someone other than the employee's own user, or when the employee
                            // has no user. When the creator is the employee's own user, the mail
                            // to the employee above already covers them.
                            if (requestUserId is null || request.CreatedBy != requestUserId)
                            {
                                emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, requestor, repo, repoEmailTemplate);
                                SendMail(requestor, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);
                            }
                        }

                        if (request.DepartmentApproval == (byte)Actions.Approved && sigModel.Approved == (byte)Actions.Approved)
                        {
                            if (requestUserId is null || request.CreatedBy != requestUserId)
                            {
                                emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, requestor, repo, repoEmailTemplate);
                                SendMail(requestor, emailTemplate, request.TrackCode, request.ResignationRequestCode ?? 0, dataThread);
                            }
                        }

                        // A final department decision, approved or refused, also sends an in-app
                        // workflow notification to the employee's user when one exists (UserId
                        // above 0).
                        if (request.DepartmentApproval == (byte)Actions.Approved || request.DepartmentApproval == (byte)Actions.Refused)
                        {
                            if (currentEmp.UserId > 0)
                            {
                                emailTemplate = MailBody(signatureLink, request, sigModel.Approved, currentEmployee, requestor, repo, repoEmailTemplate);
                                var currentTime = GetClientDateTime(DateTime.UtcNow);
                                SendWorkFlowNotificationToUser(currentTime, request.ResignationRequestCode.Value, emailTemplate, currentEmp.UserId, dataThread);
                            }
                        }

                        // The disclaimer signers collected during the save get one mail for the
                        // whole list, sent under the Disclaimer request type and the disclaimer
                        // track (0 when unset).
                        if (thread.DisclaimerMailingList.Any())
                        {
                            var disclaimerEmailTemplate = GetEmailTemplateForRequest(thread.DisclaimerSignatureLink, request,
                            EmailTemplateCodes.DisclaimerPendingSignature, thread.DisclaimerMailingList, repo, repoEmailTemplate, dataThread.CurrEmployeeCode);

                            const RequestType reqType = RequestType.Disclaimer;
                            SendMailWithEmbeddedImagesAsync(
                               reqType,
                               request.DisclaimerTrackCode ?? 0,
                               thread.DisclaimerMailingList,
                               null,
                               null,
                               disclaimerEmailTemplate.Subject,
                               disclaimerEmailTemplate.Body, request.ResignationRequestCode ?? 0, dataThread);


                        }
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error,
                        " Error Send Mail Thread ", dataThread.AppConnectionString,
                        dataThread.BranchId, dataThread.UserCode);
                }


            }) { IsBackground = true }.Start();

        }

        /// <summary>
        /// Writes audit entries for the saved signatures on a background thread; the repositories
        /// and the distinct request ids are prepared on the calling thread. For each request, every
        /// current signature is paired with its pre-save copy, a department decision other than
        /// Pending is logged as a change from Pending, and every disclaimer signature of the
        /// request is logged as an addition.
        /// </summary>
        private void LogDataLstSave(List<ResignationRequestSignatureModel> oldSignatures)
        {
            var logDataThread = GetLogDataThread();

            var requestRepo = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
            var sigRepo = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var repoDisclaimer = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // Distinct ids ensure a request with several old signatures is reloaded and logged
            // once. Example: old rows for requests 7, 7 and 9 give the ids 7 and 9.
            var resignationRequestIdLst = oldSignatures.Select(x => x.ResignationRequestCode).Distinct().ToList();
            

            new Thread(delegate (object t)
            {
                try
                {
                    foreach (var id in resignationRequestIdLst)
                    {
                        var request = requestRepo.GetResignationRequestWithSigById(id);
                        List<ResignationRequestSignatureModel> newSignatures = request.ResignationRequestSignatures;
                        var disclaimerSignatures = repoDisclaimer.GetAll(id);

                        var logLst = new List<LoggingModel>();

                        foreach (var newEntity in newSignatures)
                        {
                            // Single throws when a current signature has no pre-save copy or has
                            // more than one; the catch below logs that, and the remaining requests
                            // are not logged.
                            var oldEntity = oldSignatures.Single(p => p.ResignationRequestSignatureCode == newEntity.ResignationRequestSignatureCode);

                            logLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Resignation request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الإستقالة    ",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        // The old side is built with Pending rather than read, so the entry
                        // records a move from Pending to the current decision.
                        if (request.DepartmentApproval != (int)Actions.Pending)
                        {
                            logLst.Add(new LoggingModel
                            {
                                Remarks = "Updating Resignation request Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الإستقالة    ",
                                AuditType = AuditTypes.Update,
                                OldEntity = new ResignationRequestModel { ResignationRequestCode = id, DepartmentApproval = (int)Actions.Pending },
                                NewEntity = new ResignationRequestModel {ResignationRequestCode = id, DepartmentApproval = request.DepartmentApproval }
                            });
                        }


                        foreach (var disclaimerSignature in disclaimerSignatures)
                        {
                            logLst.Add(new LoggingModel
                            {
                                Remarks = "Add Disclaimer From Resignation  Signatures",
                                RemarksAr = "إضافة اعتمادات طلب إخلاء طرف من الإستقالة ",
                                AuditType = AuditTypes.Add,
                                OldEntity = null,
                                NewEntity = disclaimerSignature
                            });

                        }


                        // Requests that produced no entries are not sent to the logger.
                        if (logLst.Count > 0)
                            LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode,
                                SystemMenus.ResignationRequestSignature, logLst,
                                logDataThread.ConnectionString, logDataThread.LoggingConnectionString,
                                appConnectionString: logDataThread.AppConnectionString,
                                branchId: logDataThread.BranchId);
                    }

                }

                catch (Exception ex)
                {

                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error,
                    "Log Data Error from Menu : ResignationRequestSignature", logDataThread.AppConnectionString,
                    logDataThread.BranchId, logDataThread.UserCode);

                }

            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Picks and fills the resignation e-mail template. emptype is compared with EmailUserType
        /// members to choose one of three template codes, looked up with the requestor's level (0
        /// when null). Callers pass the signature's Approved value, or 0 for the next-signer mail.
        /// A non-null afterTrackEmailTemplateCode replaces that choice with a template loaded by
        /// id.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, ResignationRequestModel resignationRequest, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser,
            EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var requestorEmployee = empRepository.GetEmpInfoForEmailTemplate(resignationRequest.EmployeeCode);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();

            switch (emptype)
            {
                case (byte)EmailUserType.Resignation:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.ResignationRequestPendingRequestor, requestorEmployee.LevelCode ?? 0);
                    break;

                case (byte)EmailUserType.SignatuePersone:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.ResignationRequestPendingSignatuePersone, requestorEmployee.LevelCode ?? 0);
                    break;
                case (byte)EmailUserType.Employee:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateCodes.ResignationRequestResult, requestorEmployee.LevelCode ?? 0);
                    break;

            }

            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = emailTemplateRepo.GetById((int) afterTrackEmailTemplateCode);
            }

            // Signatory and receiver may be null; GetTemplateFields turns a null into empty names.
            var data = GetTemplateFields(signatureLink, resignationRequest, signatoryEmployee, receiverUser, requestorEmployee);

            emailTemplate.Body = emailTemplate.Body.RazorParse(data);

            // Same subject rule as the disclaimer template: the requestor's name in the chosen
            // language is appended after a space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var appendValue = string.Empty;

                switch (emailTemplate.SubjectAppendCode.Value)
                {
                    case (byte)SubjectAppendItems.EmployeeNameAr:
                        appendValue = requestorEmployee.Arabic_Name;
                        break;

                    case (byte)SubjectAppendItems.EmployeeNameEn:
                        appendValue = requestorEmployee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + appendValue;
            }

            return emailTemplate;
        }

        /// <summary>
        /// Wraps one recipient in a list and sends the mail under the Resignation request type for
        /// the given track; dataThread carries the request-bound values when this is called from a
        /// background thread.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long ResignationRequestId, SendEmailDataThread dataThread = null)
        {
            var mailingList = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImagesAsync(RequestType.Resignation, trackId, mailingList, null, null, emailTemplate.Subject, emailTemplate.Body, ResignationRequestId, dataThread);
        }

        /// <summary>
        /// Sends mobile push notifications for the queued records on a background thread. One
        /// notification object for the resignation and one for the disclaimer are created on the
        /// calling thread with connection, language and user. Both are overwritten for each record
        /// before it is sent.
        /// </summary>
        private void SendFirebaseNotification(List<ResignationSendMailThread> resignationSendMailLst)
        {
            var AddDisclaimerRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddDisclaimerRequestAfterResignationApproval").ConfigValue);

            var firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;

            var firebaseNotificationForDisclaimer = new FirebaseNotificationCommenModel();
            firebaseNotificationForDisclaimer.ConnectionString = ConnectionString;
            firebaseNotificationForDisclaimer.CurrentLanguage = CurrentLanguage;
            firebaseNotificationForDisclaimer.CurrentUserCode = CurrentUser.UserCode;


            var dataThread = GetSendEmailDataThread();
            new Thread(delegate (object t)
            {
                try
                {
                // notificationType persists across records. It is written into the notification
                // first and replaced only when a branch below matches, so a record that matches
                // none keeps the previous record's template (0 for the first record).
                int notificationType = 0;

                foreach (var thread in resignationSendMailLst)
                {
                    //Fill Generic Information-------------------------------------------
                    firebaseNotification.NextUserId = thread.NextUserId;
                    firebaseNotification.AddBy = thread.ResignationRequest.CreatedBy;
                    firebaseNotification.EmployeeCode = thread.ResignationRequest.EmployeeCode;
                    firebaseNotification.RequestDate = thread.ResignationRequest.CreationDate;
                    firebaseNotification.TrackCode = thread.ResignationRequest.TrackCode;
                    firebaseNotification.MailingList = thread.DisclaimerMailingList;

                    firebaseNotification.NotificationTemplateCode = firebaseNotification.NotificationTemplateCode = notificationType;

                    // A NextUserId of 0 is tested first, so it selects the final-approval template
                    // whatever the action was; otherwise the approved or refused template follows
                    // the action.
                    if (thread.NextUserId == 0)
                    {
                        notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationTemplates.ForwardApprovedResignationRequestFinalApproval;
                    }

                    else if (thread.RequestSignatureModel.Approved == (int)Actions.Approved)
                    {
                        notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationTemplates.ForwardApprovedResignationRequestNormalApproval;
                    }
                    else if (thread.RequestSignatureModel.Approved == (int)Actions.Refused)
                    {
                        notificationType = firebaseNotification.NotificationTemplateCode = (int)NotificationTemplates.ForwardApprovedResignationRequestRefused;
                    }

                    // RequestStatus is Pending while a next signer exists (NextUserId above 0),
                    // and otherwise the action just taken.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel
                    {
                        RequestId = thread.ResignationRequest.ResignationRequestCode ?? 0,
                        SignatureId = thread.NextSignId,
                        StepNumber = thread.StepNumber,
                        RequestStatus = thread.NextUserId > 0 ? (byte)Actions.Pending : thread.RequestSignatureModel.Approved,
                        RequestType = (int)RequestTypeEnum,
                    };

                    firebaseNotification.SignatureLink = thread.SignatureLink;

                    // The template has to be filled after NotificationTemplateCode, NextUserId and
                    // SignatureLink are set, because GetNotificationFieldForRequest reads them
                    // from this object.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(thread.ResignationRequest, firebaseNotification);

                    SendFirebaseNotificationSig(firebaseNotification);

                    // When the disclaimer switch is on and the department decision is Approved,
                    // the disclaimer signers get their own push, pointing at the first disclaimer
                    // signature at step 1.
                    if (AddDisclaimerRequest && thread.ResignationRequest.DepartmentApproval == (byte)Actions.Approved)
                    {
                        var nextSignatureDisclaimer = new DisclaimerRequestSignatureRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage)
                            .GetDisclaimerSignatureIdForNotificationFirstSign(thread.ResignationRequest.ResignationRequestCode ?? 0);
                        
                        //Fill Generic Information-------------------------------------------
                        firebaseNotificationForDisclaimer.UserIdz = thread.UserIdzForDisclaimer;
                        firebaseNotificationForDisclaimer.RequestType = 17;
                        firebaseNotificationForDisclaimer.TrackCode = thread.ResignationRequest.DisclaimerTrackCode.GetValueOrDefault();
                        firebaseNotificationForDisclaimer.MailingList = thread.DisclaimerMailingList;

                        firebaseNotificationForDisclaimer.NotificationTemplateCode = (int)NotificationTemplates.NewDisclaimerPendingSignature;
                        firebaseNotificationForDisclaimer.MobileNotificationTemplateModel = GetNotificationFieldForRequest(thread.ResignationRequest, firebaseNotificationForDisclaimer);
                        firebaseNotificationForDisclaimer.SignatureLink = thread.DisclaimerSignatureLink;
                       
                        firebaseNotificationForDisclaimer.FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = thread.ResignationRequest.ResignationRequestCode ?? 0,
                                SignatureId = nextSignatureDisclaimer,
                                StepNumber = 1,
                                RequestType = 22,
                            };

                            base.SendFirebaseNotification(firebaseNotificationForDisclaimer);

                    }

                }

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, " Error Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Fills a push template for one request. The template is found by notification code and
        /// request type. The receiver named in it is the next signer, or the requestor when
        /// NextUserId is 0, and the English and Arabic bodies are parsed with the same fields.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(ResignationRequestModel resignationRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var repo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var requestorEmployee = repo.GetEmpInfoForEmailTemplate(resignationRequest.EmployeeCode);
            var currentEmployee = repo.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: firebaseNotification.CurrentUserCode);

            var receiverEmp = repo.GetEmpMiniInfo(resignationRequest.EmployeeCode);
            var notTemplateModel = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage)
                .GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            EmployeeModel nextEmployee;

            if (firebaseNotification.NextUserId != 0)
            {
                nextEmployee = repo.GetEmployeeByUserType(userType: (byte)UserTypes.Employee, userId: firebaseNotification.NextUserId);
            }
            else
            {
                nextEmployee = requestorEmployee;
            }
            var data = GetTemplateFields(firebaseNotification.SignatureLink, resignationRequest, currentEmployee, nextEmployee, requestorEmployee);

            notTemplateModel.Body = notTemplateModel.Body.RazorParse(data);
            notTemplateModel.Arabic_Body = notTemplateModel.Arabic_Body.RazorParse(data);
            return notTemplateModel;

        }

        /// <summary>
        /// Maps the request and three employees onto the template field object. employee must not
        /// be null, while a null signatory or receiver gives empty names. The resignation date is
        /// written as year-month-day with dashes.
        /// </summary>
        private static ResignationRequestFields GetTemplateFields(string signatureLink, ResignationRequestModel resignationRequest, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            var data = new ResignationRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                ResignationDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd"),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink
            };

            return data;

        }
    }
}
