/*
 * Lets the signed-in user list, open and sign disclaimer-request signature steps, each of which
 * belongs to either a resignation request or a combined vacations request. Index and
 * DisclaimerRequest_Read feed a Kendo grid, and the user's search result is kept in TempData
 * between page requests. The GET Save builds the signing form by loading the underlying request
 * into ViewBag. The POST Save validates each posted signature, writes it inside its own
 * TransactionScope and collects one DisclaimerSendMailThread item per committed row. Those items
 * then drive background threads that push mobile notifications, send template-based emails and
 * write audit logs, while comment-mandatory and notification settings are read for the
 * DisclaimerRequest type.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.Logging;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using WFRes = Models.WorkFlow.Resources.WFCommonRes;
using LookupRepository = BLL.WorkFlow.LookupRepository;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Each action creates its repositories afresh from ConnectionString and CurrentLanguage, so no
    /// repository or loaded data is kept in fields between calls; the only per-user data that spans
    /// requests is the grid list kept in TempData by DisclaimerRequest_Read.
    /// </summary>
    public class DisclaimerRequestSignatureController : WorkFlowBaseController
    {
        
        /// <summary>
        /// Type passed to mail sending. A signature may belong to a resignation or a vacation
        /// request, but mail, links, attachments and settings are all keyed to this
        /// DisclaimerRequest type.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.DisclaimerRequest;
        /// <summary>
        /// Integer form of the same type, used for RequestTypeRepository lookups, the signature
        /// link, attachments and the notification models that take an int.
        /// </summary>
        const int RequestTypeInt = (int)RequestType.DisclaimerRequest;

      
        /// <summary>
        /// Renders the grid page. The view receives the two comment-mandatory flags of the
        /// DisclaimerRequest type and, when given, the request id; a user failing the permission
        /// check gets the UnAuthorized view instead.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {

            // Each action checks its own permission code, so viewing, opening a form and signing
            // are granted separately.
            if (!CheckAuthorization(3289))
                return View(UnAuthorized);



            // Settings are read for the DisclaimerRequest type itself, not for the resignation or
            // vacation type that a signature belongs to.
            RequestTypeModel requestTypeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
           
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;


            // When no id is passed, ViewBag.RequestId stays unset and the page opens without a
            // preselected request.
            if (requestId != null)
                ViewBag.RequestId = requestId;



            return View();
        }


        /// <summary>
        /// Kendo grid data source. The query runs only when the grid asks for page 1 or a search is
        /// submitted; later page, sort or filter requests are answered from the list stored in
        /// TempData, so they reflect the moment of the last search.
        /// </summary>
        public ActionResult DisclaimerRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {

            if (request.Page == 1 || isSearch == true)
            {
                // The searched user is overwritten with the signed-in user, replacing any
                // SrchUserId sent by the client, so the query is run for the current user.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repo = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);
                // Stored so that later page requests can reuse the list without querying the
                // database again.
                TempData["DisclaimerRequestSignatures"] = repo.GetDisclaimerRequestsByUser(searchModel);
            }

            // Peek reads the list without marking it for removal, so it stays available for the
            // next grid request; a plain read would drop it at the end of this request.
            var data = TempData.Peek("DisclaimerRequestSignatures") as List<DisclaimerRequestModel>;
            // Kendo applies the grid's paging, sorting, filtering and grouping to the in-memory
            // list; for example a 45-row list with page size 20 returns rows 21 to 40 for page 2
            // and a Total of 45.
            DataSourceResult result = data.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds the signing form for one signature. All three arguments arrive encrypted from the
        /// URL. The request-type id decides whether the underlying request is loaded as a
        /// resignation or as a combined vacations request, and the view receives the employee, the
        /// request, the step number and the track-ordering flag through ViewBag.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId, string strequestTypeId)
        {
            if (!CheckAuthorization(3290))
                return View(UnAuthorized);


            // Convert.ToInt32 returns 0 for a null string and throws FormatException for text that
            // is not a number; neither case is caught in this action.
            int Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long RequestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            long RequestTypeId = Convert.ToInt64(EncryptionManager.DecryptUrl(strequestTypeId));

            DisclaimerRequestSignatureModel disclaimerRequestSignaturesModel = new DisclaimerRequestSignatureModel();

          
            // Only ResignationRequest takes this branch; every other type id, not just
            // VacationRequest, falls into the combined vacations branch.
            if (RequestTypeId == (int)RequestType.ResignationRequest)
            {
                ResignationRequestRepository resignationRequestRepository = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
                // The long request id is narrowed to int for this repository, while the vacation
                // branch passes it as a long.
                ResignationRequestModel resignationRequestModel = resignationRequestRepository.GetDetails((int)RequestId);

                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeModel employeeInfo = employeeRepository.GetEmployeeInfo(resignationRequestModel.EmployeeCode);
                // The employee photo is fetched asynchronously and attached only in this branch;
                // the vacation branch passes the employee model without an image.
                employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
                ViewBag.EmployeeModel = employeeInfo;
                ViewBag.ResignationRequestModel = resignationRequestModel;

                // The stored signature row supplies the step number shown in the view and, further
                // down, the attachment files already uploaded.
                disclaimerRequestSignaturesModel = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(Id);
                ViewBag.StepNumber = disclaimerRequestSignaturesModel.StepNumber;
                // Whether the track is ordered comes from the underlying request, not from the
                // signature row.
                ViewBag.TrackIsOrdered = resignationRequestModel.TrackIsOrdered;
            }
            else
            {
                CombinedVacationsRequestRepository vacationRequestRepository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                CombinedVacationsRequestModel vacationModel = vacationRequestRepository.GetDetailsById(RequestId);

                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                ViewBag.EmployeeModel = employeeRepository.GetEmployeeInfo(vacationModel.EmployeeId);

                //manually calculate the DaysCount
                vacationModel.DaysCount = (byte)vacationModel.CombinedVacationsRequestDetails.Sum(p => p.DaysCount);
                // By this point DaysCount has been replaced by the sum of the detail rows' day
                // counts, so details of 2 and 3 days show 5.
                ViewBag.VacationsRequestModel = vacationModel;

                disclaimerRequestSignaturesModel = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(Id);
                ViewBag.StepNumber = disclaimerRequestSignaturesModel.StepNumber;
                ViewBag.TrackIsOrdered = vacationModel.TrackIsOrdered;


                LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
                // Vacation types for the vacation display; the three flags are passed to the
                // repository unchanged.
                ViewBag.VacationTypes = lookupRepository.GetVacationTypeSearch(false, true, false);
            }


            // Reloads the DisclaimerRequest settings, as in Index, so the form can show whether a
            // comment is required on refusal or approval.
            RequestTypeModel requestTypeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
     
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            // A new model is returned instead of the loaded row, so the form starts with only the
            // decoded ids and the existing attachments, and with no earlier approval value or
            // comment.
            DisclaimerRequestSignatureModel result = new DisclaimerRequestSignatureModel
            {
                DisclaimerRequestSignatureCode = Id,
                RequestCode = (int)RequestId,
                RequestTypeId = (int)RequestTypeId,
                RequestSignaturesFiles = disclaimerRequestSignaturesModel.RequestSignaturesFiles

            };

            var check = Request.IsAjaxRequest();
            return View(result);
          
        }

        
        /// <summary>
        /// Server-side check of one posted signature before it is saved; it returns false, with
        /// errorMessage set, at the first rule that fails. Status and comment rules run first, so a
        /// row failing the InverseOpinion or Pending rule returns before the stored signature is
        /// read.
        /// </summary>
        bool validateSaveSignature(DisclaimerRequestSignatureModel dto, ref string errorMessage)
        {

            // A refusal without a comment fails only when the DisclaimerRequest settings make the
            // refusal comment mandatory; otherwise the method goes on to the turn and owner
            // checks.
            if (dto.Approved == (byte)Approved.Refused && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (byte)Approved.Approved && string.IsNullOrEmpty(dto.SignatureComment))
            {
                // Same rule for an approval without a comment, driven by the approval-comment
                // setting.
                if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt))
                {
                    errorMessage = WFRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else
            {
                // The else branch is reached when a comment was given or the status is neither
                // Refused nor Approved. For example, Refused with a comment passes through here to
                // the stored-row checks, while InverseOpinion without a comment is rejected
                // whatever the settings say.
                if (dto.Approved == (byte)Approved.InverseOpinion && string.IsNullOrEmpty(dto.SignatureComment))
                {
                    errorMessage = WFRes.SignatureCommentInverseRequired;
                    return false;
                }

                // Pending is rejected whether or not a comment is present.
                if (dto.Approved == (byte)Approved.Pending)
                {
                    errorMessage = WFRes.ApprovedActionCantBePending;
                    return false;
                }
            }



            // The stored row is read by the posted code; its Turn and owner, not the posted
            // values, decide whether this user may act now.
            DisclaimerRequestSignatureModel vacationRequestSignatureModel = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage).GetById(dto.DisclaimerRequestSignatureCode);
            // Rejects a signature that has already been decided, which also stops the same row
            // from being saved twice from two open forms.
            if (vacationRequestSignatureModel.Turn == (int)RequestTurn.SignatureActionTaken)
            {
                errorMessage = WFRes.SignatureActionTaken;
                return false;
            }
            // Rejects a row that is still waiting for an earlier step of the track.
            if (vacationRequestSignatureModel.Turn == (int)RequestTurn.SignaturePendingNotYourTurn)
            {
                errorMessage = WFRes.SignatureNotPendingYourTurn;
                return false;
            }
            // The stored signer must be the signed-in user; the posted UserCode plays no part here
            // and is overwritten before saving.
            if (vacationRequestSignatureModel.UserCode != CurrentUser.UserCode)
            {
                errorMessage = WFRes.SignatureNotPendingInThisUser;
                return false;
            }

            return true;

        }

        /// <summary>
        /// Saves a batch of signatures posted as JSON, which may cover several requests. Each row
        /// is validated, stamped and saved in its own TransactionScope, so one row's failure does
        /// not roll back the others. Committed rows produce mail items that feed the emails after
        /// the loop, and audit snapshots taken before the loop are compared afterwards on
        /// background threads.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<DisclaimerRequestSignatureModel>))]
        public ActionResult Save(List<DisclaimerRequestSignatureModel> lstRequestSignatureModel)
        {

            // The unauthorized response is a view, although this action otherwise returns JSON.
            if (!CheckAuthorization(3292))
                return View(UnAuthorized);


            // Hold the request last loaded by a committed row. Each mail item receives both
            // references, so the one that does not match that row's type may come from an earlier
            // row or be null.
            ResignationRequestModel resignationRequest = null;
            CombinedVacationsRequestModel vacationRequestModel = null;
            // Pre-save copy of the signatures; it is filled only when auditing is enabled and is
            // later compared with the saved rows.
            List<DisclaimerRequestSignatureModel> vacationRequestSignatureListBeforeSave = new List<DisclaimerRequestSignatureModel>();

            // One item per committed row; this list drives the emails and decides between the
            // error and success responses.
            List<DisclaimerSendMailThread> lstDisclaimerSendMail = new List<DisclaimerSendMailThread>();
            // Set by any row that fails validation, saving or the after-track check, or that
            // throws; processing still continues with the next row.
            bool isOperationFailed = false;
            string errorMessage = string.Empty;
            // DisclaimerRequest settings that gate email and mobile notifications for every row.
            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage)
                .GetById(RequestTypeInt);
            DisclaimerRequestSignatureRepository repository = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);
            ResignationRequestRepository resignationRequestRepository = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestRepository vacReq = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            TrackRepository trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            // Reused per row: it first holds the validation result, then is reset and set again
            // from the save and the after-track check, which decide whether the transaction is
            // completed.
            bool IsActionTaken = false;

            //get data before save signature
            if (AppSettings.AuditingDataEnabled)
            {

                // Loaded by the posted rows' request codes before anything is written, so the logs
                // can compare the pre-save state with the saved rows.
                vacationRequestSignatureListBeforeSave.AddRange(repository.GetAllByIdz((
           from x in lstRequestSignatureModel
           select x.RequestCode).ToList()));
            }

            // A single Pending row rejects the whole batch before any row is saved; the snapshot
            // above has been read, but nothing has been written.
            if (lstRequestSignatureModel.Any(p => p.Approved == (byte)Approved.Pending))
            {
                return Json(new Result<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }


            foreach (DisclaimerRequestSignatureModel model in lstRequestSignatureModel)
            {
                // Each row has its own try block, so an exception, for example from a missing
                // signature row or a malformed user-type list, marks the batch as failed and moves
                // on to the next row.
                try
                {
                    // All signatures of the row's request, used to find the last step number and
                    // this row's own step.
                    var allDisclaimerRequestSignatures = repository.GetAll(model.RequestCode);

                    // Highest step of the request. Max throws on an empty list, and that exception
                    // lands in the catch below.
                    var maxStepNumber = allDisclaimerRequestSignatures.Select(x => x.StepNumber).Max();
                    // Found by the posted code. If no signature of this request has that code,
                    // reading StepNumber on the next line throws and the row counts as failed.
                    var requestSignature = allDisclaimerRequestSignatures.FirstOrDefault(x => x.DisclaimerRequestSignatureCode == model.DisclaimerRequestSignatureCode);
                    var stepNumber = requestSignature.StepNumber;

                    if (model.Approved != (byte)Approved.Pending)
                    {
                        // On failure errorMessage keeps this row's message, and the continue below
                        // skips both the save and the attachments for the row.
                        IsActionTaken = validateSaveSignature(model, ref errorMessage);

                        if (!IsActionTaken)
                        {
                            isOperationFailed = true;
                            continue;
                        }

                        #region
                        // One timestamp feeds the Gregorian date, the HH:mm:ss time string and the
                        // Hijri date, so all three agree; it comes from GetClientDateTime applied
                        // to the current UTC time.
                        DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
                        model.SignatureDate = currentDate;
                        model.SignatureTime = currentDate.ToString("HH:mm:ss");
                        model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                        model.UserCode = CurrentUser.UserCode; // assign current logged in user
                        // Marks the row as decided, so any later attempt on it fails the
                        // SignatureActionTaken check in validateSaveSignature.
                        model.Turn = (int)RequestTurn.SignatureActionTaken;
                        // Filled by SaveSignature with the next signer's user id and signature id;
                        // the notification and mail code treats a user id of 0 as having no next
                        // signer.
                        int nextUserId = 0;
                        long nextSignId = 0;
                        // Without Complete, disposing the scope rolls back the save, which is how
                        // a failed after-track check undoes a row that SaveSignature has already
                        // written.
                        using (TransactionScope transactionScope = new TransactionScope())
                        {
                            nextUserId = repository.SaveSignature(model, out nextSignId);
                            // Reset so that a save reporting an OperationResult of 0 or less
                            // counts as a failure even though validation passed.
                            IsActionTaken = false;

                            if (repository.OperationResult > 0)
                            {
                                IsActionTaken = true;
                                // The request is loaded after saving so the mail item sees its
                                // current state; any type other than ResignationRequest is read as
                                // a combined vacations request.
                                if (model.RequestTypeId == (int)RequestType.ResignationRequest)
                                    resignationRequest = resignationRequestRepository.GetById(model.RequestCode);
                                else
                                    vacationRequestModel = vacReq.GetDetailsById(model.RequestCode);

                                // Only the signature at the request's highest step, and only with
                                // email notification enabled, checks the track's after-track
                                // recipients before committing.
                                if (maxStepNumber == stepNumber && requestType.SendEmailNotification)
                                {
                                    int? trackId1;
                                    int employeeCode = 0;
                                    string resignationDate = "";
                                    if (model.RequestTypeId == (int)RequestType.ResignationRequest)
                                    {

                                        trackId1 = resignationRequest.DisclaimerTrackCode;
                                        employeeCode = resignationRequest.EmployeeCode;
                                        resignationDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        trackId1 = vacationRequestModel.DisclaimerTrackCode;
                                        employeeCode = vacationRequestModel.EmployeeId;
                                    }

                                    // A null track code is looked up as 0 through
                                    // GetValueOrDefault.
                                    TrackModel trackModel = trackRepo.GetById(trackId1.GetValueOrDefault());
                                    // An empty list of after-track user types skips the recipient
                                    // check.
                                    if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                                    {
                                        var employeeEmailAfterTrack = employeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, CurrentUser.UserCode);
                                        // The setting is a comma-separated list of user-type
                                        // numbers, for example "3,7" becomes [3, 7]; a part that
                                        // is not an integer makes int.Parse throw, so the row
                                        // fails through the catch and its transaction rolls back.
                                        var userTypes = (from x in trackModel.SendEmailAfterTrackToUserTypes.Split(',')
                                                         select int.Parse(x)).ToList();

                                        foreach (var userType in userTypes)
                                        {
                                            // Looks up the employee's holder of each user type. A
                                            // missing holder blocks the save unless the track
                                            // allows skipping, and the loop still checks the
                                            // remaining types.
                                            var directReportEmpModel = employeeRepository.GetEmployeeByUserType(employeeCode, userType);
                                            if ((directReportEmpModel == null) && (!trackModel.SkippSendEmailAfterTrack))
                                            {
                                                errorMessage = WFRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                                IsActionTaken = false;
                                            }
                                        }
                                    }

                                }

                                // Only when the save succeeded and the after-track check passed is
                                // the mail item built and the transaction completed.
                                if (IsActionTaken)
                                {
                                    // Step number of the next signature, carried on the item as
                                    // the step the request moved to.
                                    var stepNumberMaxNext = repository.GetSignatureStepNumber(nextSignId);
                                    DisclaimerSendMailThread model1 = new DisclaimerSendMailThread();
                                    model1.resignationRequestModel = resignationRequest;
                                    model1.vacationRequestModel = vacationRequestModel;
                                    model1.RequestSignatureModel = model;
                                    model1.NextUserId = nextUserId;
                                    model1.NextSignId = nextSignId;
                                    model1.StepNumber = stepNumberMaxNext;
                                    // Link built from the DisclaimerRequest type and the row's
                                    // request code.
                                    model1.SignatureLink = GetSignatureLink(RequestTypeInt, model.RequestCode);
                                    lstDisclaimerSendMail.Add(model1);
                                    // Completing here, after the item is queued, keeps the mail
                                    // list to rows whose signatures were committed.
                                    transactionScope.Complete();
                                }

                                //send mobile message
                                if (IsActionTaken && requestType.IsMobile)
                                {
                                    // Mobile notices go out per row while the scope is still open.
                                    // Last() is the item just added, because this block runs only
                                    // when IsActionTaken was true above; types other than
                                    // ResignationRequest and VacationRequest get no mobile notice.
                                    if (model.RequestTypeId == (int)RequestType.ResignationRequest)
                                    {
                                        SendFirebaseNotification(new List<DisclaimerSendMailThread> { lstDisclaimerSendMail.Last() });
                                    }
                                    if (model.RequestTypeId == (int)RequestType.VacationRequest)
                                    {
                                        SendFirebaseNotificationVac(new List<DisclaimerSendMailThread> { lstDisclaimerSendMail.Last() });
                                    }
                                }


                            }


                        }
                        #endregion

                        // A row that passed validation but failed to save, or failed the
                        // after-track check, is counted as failed here.
                        if (!IsActionTaken)
                        {
                            isOperationFailed = true;
                        }
                    }

                    // Attachments are saved after the transaction scope is disposed, under the
                    // row's step number and the DisclaimerRequest type. This call is reached even
                    // when the save did not commit, but not for rows that failed validation.
                    SaveWorkflowSignatureAttachments(model.RequestSignaturesFiles, stepNumber, model.RequestCode, (RequestType)RequestTypeInt);

                }
                catch (Exception ex)
                {
                    // The error is logged and the loop carries on. errorMessage is left unchanged,
                    // so the response may show an earlier row's message or the generic save-failed
                    // text.
                    isOperationFailed = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Errors, "Save Disclaimer Request Signature Error");
                }
            }


            // With a single row, or when no row was committed, a failure is returned as an error.
            // With several rows, partial failures still return success with a warning.
            if (isOperationFailed && (lstRequestSignatureModel.Count == 1 || lstDisclaimerSendMail.Count == 0))
            {
                // errorMessage holds the message of the last row that set one; for example, if
                // both of two rows fail validation, the second row's message is returned.
                return Json(new Result<bool, string>(false, string.IsNullOrEmpty(errorMessage) ? ValidationMessageRes.SaveFailed : errorMessage));
            }


            // Reached when no row failed, or when a batch of several rows committed at least one;
            // it is called once with the DisclaimerRequest type.
            StartWorkFlowHub((RequestType)RequestTypeInt);


            //Log
            if (AppSettings.AuditingDataEnabled)
            {

                // Each log method receives the snapshot rows of one request, so it runs once per
                // posted request of its type.
                foreach (var signature in lstRequestSignatureModel.GroupBy(s => new { s.RequestCode, s.RequestTypeId }).Select(g => g.First()))
                {
                    // Resignation and vacation requests are logged by separate methods, and each
                    // receives only the snapshot rows of this request code.
                    if (signature.RequestTypeId == (int)RequestType.ResignationRequest)
                    {
                        LogDataLstSave(vacationRequestSignatureListBeforeSave.Where(x => x.RequestCode == signature.RequestCode).ToList());
                    }
                    if (signature.RequestTypeId == (int)RequestType.VacationRequest)
                    {
                        LogDataLstSaveVacation(vacationRequestSignatureListBeforeSave.Where(x => x.RequestCode == signature.RequestCode).ToList());

                    }
                }
            }
            // All emails go out on one background thread for every committed row, started before
            // the response is returned.
            if (requestType.SendEmailNotification)
            {
                SendMailInThread(lstDisclaimerSendMail);
            }
            // Some rows failed and others committed, so success is reported with a warning that
            // some rows had errors.
            if (isOperationFailed)
            {
                return Json(new Result<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }
            return Json(new Result<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }


        /// <summary>
        /// Sends mobile notices for rows backed by resignation requests on a background thread.
        /// Connection string, language and user are copied into one notification model before the
        /// thread starts, and the thread reuses and overwrites that same model for each item.
        /// </summary>
        private void SendFirebaseNotification(List<DisclaimerSendMailThread> disclaimerSendMailLst)
        {
            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            // Captured on the request thread for the error log written inside the thread.
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            var thread = new Thread(t =>
            {
                try
                {
                int FirebaseNotificationTemplateTypeCode = 0;
                foreach (var m in disclaimerSendMailLst)
                {
                    firebaseNotification.NextUserId = m.NextUserId;
                    firebaseNotification.AddBy = m.resignationRequestModel.CreatedBy;
                    firebaseNotification.EmployeeCode = m.resignationRequestModel.EmployeeCode;
                    firebaseNotification.RequestDate = m.resignationRequestModel.CreationDate;
                    // .Value throws when the request has no disclaimer track code; the catch then
                    // logs the error and the remaining items are skipped.
                    firebaseNotification.TrackCode = m.resignationRequestModel.DisclaimerTrackCode.Value;
                    // The code assigned here is the one chosen for the previous item, or 0 for the
                    // first. It is kept when the item has a next signer and an Approved value
                    // other than 1 or 2, in which case that item gets the previous item's
                    // template.
                    firebaseNotification.NotificationTemplateCode = FirebaseNotificationTemplateTypeCode;
                    if (m.NextUserId == 0) // This is the last return back the record
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestRejected;

                    }
                    else if (m.RequestSignatureModel.Approved == 1)
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestApproved;

                    }
                    else if (m.RequestSignatureModel.Approved == 2)
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestRefused;
                    }

                    // Data for the mobile app. RequestStatus is 0 while a next signer exists and
                    // otherwise carries the row's Approved value; StepNumber is the next
                    // signature's step found during Save.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = m.RequestSignatureModel.RequestCode,
                        SignatureId = m.NextSignId,
                        StepNumber = m.StepNumber,
                        RequestStatus = m.NextUserId > 0 ? (byte)0 : m.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt

                    };

                    // The template code chosen above selects which template is loaded, and the
                    // resignation request supplies its values.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(m.resignationRequestModel, firebaseNotification);


                    // Each item is sent as soon as its model is filled, before the shared model is
                    // overwritten for the next item.
                    SendFirebaseNotificationSig(firebaseNotification);
                }

                }
                catch (Exception ex)
                {
                    // Logged with values captured before the thread started, because the thread
                    // runs outside the request.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, " Error Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            });
            // A background thread does not keep the process alive, so a notice still in progress
            // can be cut off when the application shuts down.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Loads the mobile template for the chosen notification code and the DisclaimerRequest
        /// type, then fills its English and Arabic bodies with the employee, signatory and receiver
        /// names and the resignation date.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(
        ResignationRequestModel resignationRequest,
        FirebaseNotificationCommenModel firebaseNotification
        )
        {
            EmployeeRepository msEmployeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel msEmployeeModel = msEmployeeRepository.GetEmpInfoForEmailTemplate(resignationRequest.EmployeeCode);
            // The signatory is the Direct-type employee record for the user code stored on the
            // notification model, which is the signed-in user.
            EmployeeModel signatoryEmployee = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, firebaseNotification.CurrentUserCode);
            EmployeeModel employeeModel = msEmployeeRepository.GetEmpMiniInfo(resignationRequest.EmployeeCode);


            MobileNotificationTemplateRepository msMobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileNotificationTemplateModel = msMobileNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);



            // The resignation date in yyyy-MM-dd form serves as the disclaimer date.
            var disclaimerDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd");


            EmployeeModel receiverUser;
            // With a next signer the notice names that signer as receiver; when NextUserId is 0 it
            // names the requesting employee.
            if (firebaseNotification.NextUserId != 0)
            {
                receiverUser = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, firebaseNotification.NextUserId);
            }
            else
            {
                receiverUser = msEmployeeModel;
            }

            DisclaimerRequestFields fields = GetTemplateFields(firebaseNotification.SignatureLink, disclaimerDate, signatoryEmployee, receiverUser, msEmployeeModel);

            // Both language bodies are parsed with the same fields object.
            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(fields);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(fields);

            return mobileNotificationTemplateModel;
        }

        /// <summary>
        /// Builds the placeholder values for the mobile templates. The employee must be non-null,
        /// while a null signatory or receiver yields empty name fields instead of an exception.
        /// </summary>
        private static DisclaimerRequestFields GetTemplateFields(string signatureLink, string disclaimerDate, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeModel employee)
        {
            var fields = new DisclaimerRequestFields()
            {

                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                DisclaimerDate = disclaimerDate,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),

                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink

            };
            return fields;
        }

        /// <summary>
        /// Counterpart of SendFirebaseNotification for rows backed by combined vacations requests.
        /// It reads AddBy, EmployeeId, AddDate and DisclaimerTrackCode from the vacation model and
        /// follows the same carried-over template code rule.
        /// </summary>
        private void SendFirebaseNotificationVac(List<DisclaimerSendMailThread> disclaimerSendMailLst)
        {
            FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel();
            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            SendEmailDataThread dataThread = GetSendEmailDataThread();
            var thread = new Thread(t =>
            {
                try
                {
                int FirebaseNotificationTemplateTypeCode = 0;
                foreach (var m in disclaimerSendMailLst)
                {
                    firebaseNotification.NextUserId = m.NextUserId;
                    firebaseNotification.AddBy = m.vacationRequestModel.AddBy;
                    firebaseNotification.EmployeeCode = m.vacationRequestModel.EmployeeId;
                    firebaseNotification.RequestDate = m.vacationRequestModel.AddDate;
                    // .Value throws when the vacation request has no disclaimer track code; the
                    // catch logs it and the remaining items are skipped.
                    firebaseNotification.TrackCode = m.vacationRequestModel.DisclaimerTrackCode.Value;
                    firebaseNotification.NotificationTemplateCode = FirebaseNotificationTemplateTypeCode;

                    if (m.NextUserId == 0) // This is the last return back the record
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestRejected;
                        
                    }
                    else if (m.RequestSignatureModel.Approved == 1)
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestApproved;
                        
                    }
                    else if (m.RequestSignatureModel.Approved == 2)
                    {
                        FirebaseNotificationTemplateTypeCode = firebaseNotification.NotificationTemplateCode = (int)FirebaseNotificationTemplateType.DisclaimerRequestRefused;
                    }


                    // Template filling uses the vacation request, with its FromDate as the
                    // disclaimer date.
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequestVac(m.vacationRequestModel, firebaseNotification);


                    SendFirebaseNotificationSig(firebaseNotification);
                }

                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, " Error Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Same template filling as GetNotificationFieldForRequest, with the employee taken from
        /// EmployeeId.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequestVac(
            CombinedVacationsRequestModel vacationRequest,
            FirebaseNotificationCommenModel firebaseNotification
            )
        {
            EmployeeRepository msEmployeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel msEmployeeModel = msEmployeeRepository.GetEmpInfoForEmailTemplate(vacationRequest.EmployeeId);
            EmployeeModel signatoryEmployee = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, firebaseNotification.CurrentUserCode);
            EmployeeModel employeeModel = msEmployeeRepository.GetEmpMiniInfo(vacationRequest.EmployeeId);


            MobileNotificationTemplateRepository msMobileNotificationTemplateRepository = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileNotificationTemplateModel = msMobileNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);


            // A null FromDate is formatted as DateTime.MinValue in yyyy-MM-dd form.
            var disclaimerDate = vacationRequest.FromDate.GetValueOrDefault().ToString("yyyy-MM-dd");

            EmployeeModel receiverUser;
            // The receiver is the next signer, or the requesting employee when NextUserId is 0.
            if (firebaseNotification.NextUserId != 0)
            {
                receiverUser = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, firebaseNotification.NextUserId);
            }
            else
            {
                receiverUser = msEmployeeModel;
            }

            DisclaimerRequestFields fields = GetTemplateFields(firebaseNotification.SignatureLink, disclaimerDate, signatoryEmployee, receiverUser, msEmployeeModel);

            mobileNotificationTemplateModel.Body = mobileNotificationTemplateModel.Body.RazorParse(fields);
            mobileNotificationTemplateModel.Arabic_Body = mobileNotificationTemplateModel.Arabic_Body.RazorParse(fields);

            return mobileNotificationTemplateModel;
        }


        /// <summary>
        /// Sends all emails for the committed rows on one background thread. For each item it may
        /// mail after-track recipients and a fixed address when department approval is 1, then
        /// always the employee, then the next signer if there is one, and the request creator on
        /// refusal, or on approval with department approval, unless the creator is the employee's
        /// own user.
        /// </summary>
        private void SendMailInThread(List<DisclaimerSendMailThread> disclaimerSendMailLst)
        {
            // Connection, language and user data are captured here because the thread builds its
            // repositories from them.
            SendEmailDataThread dataThread = GetSendEmailDataThread();

            var thread = new Thread(t =>
            {
                EmployeeRepository msEmployeeRepository = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                // The signatory is the signed-in user captured in dataThread, the same for every
                // item.
                EmployeeModel signatoryEmployee = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, dataThread.UserCode);
                TrackRepository trackRepo = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                LookupRepository loukpRepo = new LookupRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                foreach (var m in disclaimerSendMailLst)
                {
                    var employeeCode = 0;
                    int? trackId;
                    string disclaimerDate = "";
                    int requestCreatedBy = 0;
                    // Turns on the after-track mails and the creator mail on approval; only the
                    // value 1 does so.
                    byte? needDepartmentApproval = 0;
                    if (m.RequestSignatureModel.RequestTypeId == (int)RequestType.ResignationRequest)
                    {
                        var resignationRequest = m.resignationRequestModel;
                        employeeCode = resignationRequest.EmployeeCode;
                        trackId = resignationRequest.DisclaimerTrackCode;
                        disclaimerDate = resignationRequest.ResignationDate.ToString("yyyy-MM-dd");
                        requestCreatedBy = resignationRequest.CreatedBy;
                        needDepartmentApproval = resignationRequest.DisclaimerDepartmentApproval;
                    }
                    else
                    {
                        var vacationRequest = m.vacationRequestModel;
                        employeeCode = vacationRequest.EmployeeId;
                        trackId = vacationRequest.DisclaimerTrackCode;
                        requestCreatedBy = vacationRequest.AddBy;
                        needDepartmentApproval = vacationRequest.DisclaimerDepartmentApproval;
                        disclaimerDate = vacationRequest.FromDate.GetValueOrDefault().ToString("yyyy-MM-dd");

                    }
                    if (needDepartmentApproval == 1)
                    {
                        // A null track code is looked up as 0.
                        var trackModel = trackRepo.GetById(trackId.GetValueOrDefault());
                        if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                        {
                            var userTypes = (from x in trackModel.SendEmailAfterTrackToUserTypes.Split(',')
                                             select int.Parse(x)).ToList();
                            foreach (var userType in userTypes)
                            {
                                var directReportEmpModel = msEmployeeRepository.GetEmployeeByUserType(employeeCode, userType);
                                // A missing holder of a user type is skipped here, whereas in Save
                                // it could block the save.
                                if (directReportEmpModel != null)
                                {
                                    // After-track mails use the template code set on the track,
                                    // which replaces the template chosen from the Approved value.
                                    EmailTemplateModel mailBodyResult = MailBody(employeeCode, disclaimerDate, m.RequestSignatureModel.Approved, signatoryEmployee, directReportEmpModel, msEmployeeRepository, emailTemplateRepo, trackModel.EmailUserTypeAfterTrackTemplateCode);
                                    SendMail(directReportEmpModel, mailBodyResult, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                                }
                            }

                        }
                        // SendEmailAfterTrack is an address string placed in an otherwise empty
                        // EmployeeModel, so that mail names no receiver.
                        if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrack))
                        {
                            var emailTemp = new EmployeeModel();
                            var mailBodyResult = MailBody(employeeCode, disclaimerDate, m.RequestSignatureModel.Approved, signatoryEmployee, null, msEmployeeRepository, emailTemplateRepo);
                            emailTemp.EMail = trackModel.SendEmailAfterTrack;

                            SendMail(emailTemp, mailBodyResult, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                        }
                    }

                    var employeeModel = msEmployeeRepository.GetEmpMiniInfo(employeeCode);
                    // The employee's mail picks its template from the row's Approved value through
                    // MailBody.
                    var mailBody = MailBody(employeeCode, disclaimerDate, m.RequestSignatureModel.Approved, signatoryEmployee, employeeModel, msEmployeeRepository, emailTemplateRepo);

                    SendMail(employeeModel, mailBody, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                    // The next signer's mail is built with status 0 in MailBody; NextUserId 0
                    // means there is no next signer.
                    if (m.NextUserId != 0)
                    {
                        var receiverUser = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, m.NextUserId);

                        var mailBodyNext = MailBody(employeeCode, disclaimerDate, (byte)0, signatoryEmployee, receiverUser, msEmployeeRepository, emailTemplateRepo);

                        SendMail(receiverUser, mailBodyNext, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                    }

                    // User account of the requesting employee, used to skip mailing the creator
                    // when the employee created the request. A null account never matches, so the
                    // creator is then mailed.
                    var userIdForEmpCode = msEmployeeRepository.GetUserIdByEmployeeCode(employeeCode);
                    if (m.RequestSignatureModel.Approved == (byte)Approved.Refused)
                    {
                        if (!(userIdForEmpCode != null && requestCreatedBy == userIdForEmpCode))
                        {
                            var receiverUser = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, requestCreatedBy);

                            var mailBodyNext = MailBody(employeeCode, disclaimerDate, m.RequestSignatureModel.Approved, signatoryEmployee, receiverUser, msEmployeeRepository, emailTemplateRepo);

                            SendMail(receiverUser, mailBodyNext, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                        }

                    }
                    // On approval the creator is mailed only when department approval is 1; on
                    // refusal, above, the creator is mailed regardless.
                    if (needDepartmentApproval == 1 && m.RequestSignatureModel.Approved == (byte)Approved.Approved)
                    {
                        if (!(userIdForEmpCode != null && requestCreatedBy == userIdForEmpCode))
                        {
                            var receiverUser = msEmployeeRepository.GetEmployeeByUserType(0, (int)EmployeeUserType.Direct, requestCreatedBy);

                            var mailBodyNext = MailBody(employeeCode, disclaimerDate, m.RequestSignatureModel.Approved, signatoryEmployee, receiverUser, msEmployeeRepository, emailTemplateRepo);

                            SendMail(receiverUser, mailBodyNext, trackId.GetValueOrDefault(), m.RequestSignatureModel.RequestCode, dataThread);
                        }
                    }

                }

            });
            thread.IsBackground = true;
            thread.Start();
        }


        /// <summary>
        /// Writes audit entries for resignation-backed disclaimer signatures on a background
        /// thread. Each signature now stored for a request is paired with its pre-save snapshot by
        /// DisclaimerRequestSignatureCode, a further entry records DisclaimerDepartmentApproval
        /// when it is not 0, and all entries go to one LogAsync call.
        /// </summary>
        private void LogDataLstSave(List<DisclaimerRequestSignatureModel> oldSignatures)
        {
            var disclaimerRequestIdLst = oldSignatures.Select(x => x.RequestCode).Distinct().ToList();
            ResignationRequestRepository requestRepo = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
            ResignationRequestSignatureRepository repository = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            DisclaimerRequestSignatureRepository repoDisclaimer = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // Request, user and connection strings are read on the request thread; the thread uses
            // only these copies and the repositories created here.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread thread = new Thread(t =>
            {
                List<LoggingModel> logs = new List<LoggingModel>();

                foreach (var disclaimerRequestId in disclaimerRequestIdLst)
                {
                    var requestEntity = requestRepo.GetById(disclaimerRequestId);

                    var requestDisclaimerOldEntity = repository.GetAll(disclaimerRequestId);
                    var requestDisclaimerNewEntity = repoDisclaimer.GetAll(disclaimerRequestId);

                    foreach (var newEntity in requestDisclaimerNewEntity)
                    {
                        // Single throws when the snapshot has no row, or several rows, with this
                        // code.
                        var oldEntity = oldSignatures.Single(p => p.DisclaimerRequestSignatureCode == newEntity.DisclaimerRequestSignatureCode);
                        logs.Add(new LoggingModel()
                        {
                            Remarks = "Updating Disclaimer request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب إخلاءالطرف ",
                            AuditType = AuditTypes.Update,
                            OldEntity = oldEntity,
                            NewEntity = newEntity
                        });

                    }
                    // The request-level entry is logged as a change from 0 to the current value;
                    // the earlier stored value is not read.
                    if (requestEntity.DisclaimerDepartmentApproval != 0)
                    {
                        logs.Add(new LoggingModel()
                        {
                            Remarks = "Updating Disclaimer request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب إخلاءالطرف ",
                            AuditType = AuditTypes.Update,
                            OldEntity = new ResignationRequestModel() { ResignationRequestCode = disclaimerRequestId, DisclaimerDepartmentApproval = 0 },
                            NewEntity = new ResignationRequestModel() { ResignationRequestCode = disclaimerRequestId, DisclaimerDepartmentApproval = requestEntity.DisclaimerDepartmentApproval }
                        });
                    }

                }
                // Nothing is sent when no request produced an entry.
                if (logs.Count > 0)
                {
                    LogAsync(request, userCode, SystemMenus.DisclaimerRequest, logs, connectionString, loggingConnectionString);
                }
            });
            thread.IsBackground = true;

            thread.Start();


        }
        /// <summary>
        /// Vacation counterpart of LogDataLstSave. Signature entries are paired the same way; the
        /// request-level entry uses a CombinedVacationsRequestModel whose UnitNumber holds the
        /// request id and whose VacationRequestId comes from the log view of the request.
        /// </summary>
        private void LogDataLstSaveVacation(List<DisclaimerRequestSignatureModel> oldSignatures)
        {
            var disclaimerRequestIdLst = oldSignatures.Select(x => x.RequestCode).Distinct().ToList();
            VacationRequestSignatureRepository repository = new VacationRequestSignatureRepository(ConnectionString, CurrentLanguage);
            CombinedVacationsRequestRepository repositoryVacation = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
            DisclaimerRequestSignatureRepository repoDisclaimer = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);

            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread thread = new Thread(t =>
            {
                List<LoggingModel> logs = new List<LoggingModel>();

                foreach (var disclaimerRequestId in disclaimerRequestIdLst)
                {
                    // GetByIdForLog supplies the department approval value and the vacation
                    // request id.
                    var requestEntity = repositoryVacation.GetByIdForLog(disclaimerRequestId);
                    var disclaimerRequestApproval = repositoryVacation.GetByIdForLog(disclaimerRequestId).DisclaimerDepartmentApproval;

                    var requestDisclaimerNewEntity = repoDisclaimer.GetAll(disclaimerRequestId);

                    foreach (var newEntity in requestDisclaimerNewEntity)
                    {
                        var oldEntity = oldSignatures.Single(p => p.DisclaimerRequestSignatureCode == newEntity.DisclaimerRequestSignatureCode);
                        logs.Add(new LoggingModel()
                        {
                            Remarks = "Updating Disclaimer request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب إخلاءالطرف ",
                            AuditType = AuditTypes.Update,
                            OldEntity = oldEntity,
                            NewEntity = newEntity
                        });

                    }
                    if (requestEntity.DisclaimerDepartmentApproval != 0)
                    {
                        long? vacationRequestId = requestEntity.VacationRequestId;
                        logs.Add(new LoggingModel()
                        {
                            Remarks = "Updating Disclaimer request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب إخلاءالطرف ",
                            AuditType = AuditTypes.Update,
                            OldEntity = new CombinedVacationsRequestModel() { VacationRequestId = vacationRequestId, UnitNumber = disclaimerRequestId, DisclaimerDepartmentApproval = 0 },
                            NewEntity = new CombinedVacationsRequestModel() { VacationRequestId = vacationRequestId, UnitNumber = disclaimerRequestId, DisclaimerDepartmentApproval = requestEntity.DisclaimerDepartmentApproval }
                        });
                    }

                }
                if (logs.Count > 0)
                {
                    LogAsync(request, userCode, SystemMenus.DisclaimerRequest, logs, connectionString, loggingConnectionString);
                }
            });
            thread.IsBackground = true;

            thread.Start();


        }



        /// <summary>
        /// Builds one email from a template for the given employee. The emptype byte, which callers
        /// pass as the signature's Approved value or as 0 for the next signer, is matched against
        /// ResignationSignatoryLevel values to pick a template at the employee's level; a value
        /// that matches none leaves an empty template unless an after-track template code is given.
        /// </summary>
        EmailTemplateModel MailBody(int employeeCode, string disclaimerDate, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {

            // Employee data drives both the template level lookup and the placeholder values.
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(employeeCode);

            EmailTemplateModel mailTemplate = new EmailTemplateModel();

            switch (emptype)
            {
                case (byte)ResignationSignatoryLevel.Direct:
                    // A missing LevelCode is looked up as 0.
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateType.DisclaimerSignatoryDirect, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case (byte)ResignationSignatoryLevel.Supervisor:
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateType.DisclaimerSignatorySupervisor, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case (byte)ResignationSignatoryLevel.NextSupervisor:
                    mailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateType.DisclaimerSignatoryRejected, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                default:
                    break;
            }

            // An after-track template code replaces whatever the switch chose.
            if (afterTrackEmailTemplateCode != null)
            {
                mailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            // Template string fields should match the EmailTemplateFields class instance field names 
            // so that they will be replaced automatically by the parser
            DisclaimerRequestFields fields = new DisclaimerRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                DisclaimerDate = disclaimerDate,
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),

                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
            };
            mailTemplate.Body = mailTemplate.Body.RazorParse(fields);



            // Building subject
            if (mailTemplate.SubjectAppendCode != null)
            {
                // Codes other than the two name items append nothing, so the subject only gains a
                // trailing space; with EmployeeName, a subject S becomes S, a space, and the
                // English name.
                var subjectAppend = string.Empty;

                switch ((SubjectAppendItems)mailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeName:
                        subjectAppend = employee.English_Name;
                        break;
                }
                mailTemplate.Subject = mailTemplate.Subject + " " + subjectAppend;
            }


            return mailTemplate;
        }


        /// <summary>
        /// Wraps the single receiver in a list and passes subject, body, track and request id to
        /// SendMailWithEmbeddedImagesAsync under the DisclaimerRequest type; the call is not
        /// awaited, and dataThread carries the context captured for background threads.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long DisclaimerRequestId, SendEmailDataThread dataThread = null)
        {
            var employeeList = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, employeeList,null,null, emailTemplate.Subject, emailTemplate.Body, DisclaimerRequestId, dataThread);
        }
    }
}
