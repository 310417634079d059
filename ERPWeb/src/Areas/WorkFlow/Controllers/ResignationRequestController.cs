/*
 * Serves the resignation-request pages of the workflow area: a per-user grid, a create/edit form,
 * saving, deleting and cancelling requests, and read-only views of signatures, details, vacation
 * balance and the report. A save validates the lead time, vacation overlap and repository rules,
 * then writes the request row and its approval signatures inside one TransactionScope.
 * SaveRequestSignatures fills lstMailAddresses and userIdz, which are later used for the email and
 * Firebase push. A cancel stores a new Cancel-type request that points at the original and builds
 * its signatures the same way. Audit logs and push notifications run on background threads after
 * the transaction commits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.ExtensionMethods;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Every action and helper builds its own repositories from the base controller's
    /// ConnectionString and CurrentLanguage. None of them keeps a repository instance between
    /// calls.
    /// </summary>
    public class ResignationRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The same request type is kept in two forms: the enum for APIs typed on RequestType, and
        /// the int for repository and privilege calls that take an int.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ResignationRequest;
        private const int RequestTypeInt = (int)RequestType.ResignationRequest;

        /// <summary>
        /// Main page for all ResignationRequest list
        /// </summary>
        /// <returns></returns>
        [Audit]
        public ActionResult Index()
        {
            // The list page needs only the access privilege. The print settings for this request
            // type are put in ViewBag for the view to use.
            if (!CheckAuthorization((int)WorkFlowPrivileges.AccessResignationRequestPage))
            {
                return View(UnAuthorized);
            }

            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);

            ViewBag.RequestTypeRepoPrint = requestTypeRepo.GetRequestTypeRepoPrint(RequestTypeInt);

            return View();
        }

        /// <summary>
        /// Fetch the grid with JSON result
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public ActionResult ResignationRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever SrchUserId the client bound is replaced with the signed-in user's code
            // before the repository query runs.
            searchModel.SrchUserId = CurrentUser.UserCode;
            var resignationRequestList = new ResignationRequestRepository(ConnectionString, CurrentLanguage).GetAll(searchModel,
                                                    ConvertDataSourceRequestToPagingRequest(request));

            // The paged items and the list's Count are wrapped in the Kendo DataSourceResult shape
            // that the grid reads. AllowGet lets the grid fetch the data with a GET request.
            var data = new DataSourceResult() { Data = resignationRequestList.Items, Total = resignationRequestList.Count };

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Main View to create a new ResignationRequest or to edit an existing one .
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult Save(int? id)
        {
            //Choose ur privilage based on flow .
            var privilege = id.HasValue ? WorkFlowPrivileges.EditResignationRequest
                                      : WorkFlowPrivileges.AddResignationRequest;

            // The GET form checks the Edit privilege when an id is given and the Add privilege
            // when it is not. Both paths share one view, which is returned as a partial view for
            // AJAX calls.
            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            ResignationRequestModel resignationRequest;

            var resignationRequestRepository = new ResignationRequestRepository(ConnectionString, CurrentLanguage);

            // The client-local time is taken once, so every stamp set below (creation,
            // modification, resignation and posting dates and their Hijri forms) uses the same
            // instant.
            var currentTime = GetClientDateTime(DateTime.UtcNow);

            if (id.HasValue)
            {
                // The edit path loads the stored entity and only stamps the modifier. GetDetails
                // is read separately because it carries HaveAnyApproval and CreatedBy, which the
                // lock check needs.
                resignationRequest = resignationRequestRepository.GetById(id.GetValueOrDefault());
                resignationRequest.ModifiedBy = CurrentUser.UserCode;
                resignationRequest.ModificationDate = currentTime;
                resignationRequest.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);

                var resignationRequestModel = resignationRequestRepository.GetDetails(id.GetValueOrDefault());
                // The form is locked when any approver has acted, when the request is not a Normal
                // one (for example a Cancel request), or when someone other than the creator opens
                // it. CantEdit only drives the view; the POST Save repeats the same three checks.
                if (resignationRequestModel.HaveAnyApproval || resignationRequestModel.MainType != (byte)RequestMainType.Normal ||
                    resignationRequestModel.CreatedBy != CurrentUser.UserCode)
                {
                    resignationRequest.CantEdit = true;
                }
            }
            else
            {
                // A new request starts as a Normal request with department, disclaimer-department
                // and HR approvals all Pending. Every date is set to the current client time.
                resignationRequest = new ResignationRequestModel();
                resignationRequest.MainType = (byte)RequestMainType.Normal;
                resignationRequest.DepartmentApproval = (byte)ApprovalStatus.Pending;
                resignationRequest.DisclaimerDepartmentApproval = (byte)ApprovalStatus.Pending;
                resignationRequest.HRApproval = (byte)ApprovalStatus.Pending;
                resignationRequest.CreatedBy = CurrentUser.UserCode;
                resignationRequest.CreationDate = currentTime;
                resignationRequest.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);
                resignationRequest.ResignationDate = currentTime;
                resignationRequest.ResignationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);
                resignationRequest.PostingDate = currentTime;
                resignationRequest.PostingDateHijri = DateUtilities.ConvertDateToHijri(currentTime);
                // A user with no employee code gets EmployeeCode 0. The track lookup below is then
                // skipped, so TrackCode and TrackName stay at their defaults.
                resignationRequest.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                if (CurrentUser.EmployeeCode != null)
                {
                    //Fill Track.
                    var employeeTrackRepo = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    // The track is resolved for the Resignation request type. A null TrackId
                    // becomes TrackCode 0.
                    var employeeTrack = employeeTrackRepo.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(),
                                                                           RequestTypeInt, false);

                    resignationRequest.TrackName = employeeTrack.TrackName;
                    resignationRequest.TrackCode = employeeTrack.TrackId.GetValueOrDefault();
                    
                    // Convert.ToBoolean accepts "True"/"False" in any case and throws a
                    // FormatException on other text. This ViewBag flag is set only on the
                    // new-request path when an employee code exists.
                    ViewBag.AddDisclaimerRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFAddDisclaimerRequestAfterResignationApproval").ConfigValue);
                    if (ViewBag.AddDisclaimerRequest == true)
                    {
                        // When disclaimers follow a resignation, the employee's DisclaimerRequest
                        // track is resolved now and stored on the model as DisclaimerTrackCode.
                        var employeeTrackForDisclaimer = employeeTrackRepo.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(),
                                                                                (int)RequestType.DisclaimerRequest, false);
                        resignationRequest.DisclaimerTrackCode = employeeTrackForDisclaimer.TrackId.GetValueOrDefault();
                    }
                    
                }
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(resignationRequest);
            }

            return View(resignationRequest);
        }

        /// <summary>
        /// To Save (edit or create) Request
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Save(ResignationRequestModel model)
        {
            // The POST checks the Save privilege. An edit must still pass the same lock rule as
            // the form; a new request has its identity and status fields forced by the server, so
            // posted values for them are ignored.
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveResignationRequest))
            {
                return View(UnAuthorized);
            }
            // This lock test matches the GET: any approval, a non-Normal main type, or a different
            // creator rejects the save before anything is written.
            if (model.ResignationRequestCode != null)
            {
                var resignationRequestModel = new ResignationRequestRepository(ConnectionString, CurrentLanguage).GetDetails((int)model.ResignationRequestCode);
                if (resignationRequestModel.HaveAnyApproval || resignationRequestModel.MainType != (byte)RequestMainType.Normal ||
                    resignationRequestModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Result = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            else
            {
                // On create, the employee, creator, Normal type and all three Pending approvals
                // are set from the server side before ModelState is checked.
                model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                model.CreatedBy = CurrentUser.UserCode;
                model.MainType = (byte)RequestMainType.Normal;
                model.DepartmentApproval = (byte)ApprovalStatus.Pending;
                model.DisclaimerDepartmentApproval = (byte)ApprovalStatus.Pending;
                model.HRApproval = (byte)ApprovalStatus.Pending;
            }
            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }

            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestTypeRepo.GetById(RequestTypeInt);
            // Convert.ToInt32 throws on non-numeric config text. For example, with a parameter of
            // 30, DisclaimerDate becomes ResignationDate minus 30 days.
            var disclaimerNumberOfDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDaysNumDisclaimerBeforResignationDate").ConfigValue);
            model.DisclaimerDate = model.ResignationDate.AddDays(-disclaimerNumberOfDays);
            
            // userIdz is filled by SaveRequestSignatures and later becomes the recipient list of
            // the Firebase notification.
            List<int> userIdz = new List<int>();

            //Validate Request Emp.
            if (!CheckAuthorization((int)WorkFlowPrivileges.CanSaveRequestAfterLimitDate))
            {
                // Both values are stripped to midnight, so the difference in TotalDays is a whole
                // number of days.
                var requestDate = model.ResignationDate.Date;
                var now = DateTime.Now.Date;
                var nbrDays = RequestTypeInt;



                // Saudi employees and all others read different config parameters. Apart from
                // that, the two branches follow the same logic.
                if (new EmployeeRepository(ConnectionString, CurrentLanguage).GetNationalityTypeForEmp(model.EmployeeCode) == (int)NationalityType.Saudi)
                {
                    var mustRequestBeforeDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMustRequestBeforeDays").ConfigValue);
                    if (mustRequestBeforeDays > 0)
                    {
                        // When the required lead is positive, the resignation date must be at
                        // least that many days ahead. With a lead of 30, a date 20 days ahead
                        // gives days = 20, and 30 > 20 rejects it; a date exactly 30 days ahead
                        // passes, because 30 > 30 is false. A lead of zero or less falls back to
                        // RequestTypeRepository.RequestDateIsValid.
                        double days = (requestDate - now).TotalDays;
                        if (mustRequestBeforeDays > days)
                        {
                            var errormsg = string.Format(ResignationRequestRes.MsgResignationDateShouldBeBeforDays, mustRequestBeforeDays);
                            return Json(new { Result = false, Message = errormsg });
                        }
                    }
                    else if (!requestTypeRepo.RequestDateIsValid(requestDate, now, nbrDays))
                    {
                        var errormsg = WFCommonRes.MsgRequestDateNotValid;
                        return Json(new { Result = false, Message = errormsg });
                    }
                }
                else
                {
                    var mustRequestBeforeDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMustRequestBeforeDaysforeignUser").ConfigValue);
                    if (mustRequestBeforeDays > 0)
                    {
                        double days = (requestDate - now).TotalDays;
                        if (mustRequestBeforeDays > days)
                        {
                            var errormsg = string.Format(ResignationRequestRes.MsgResignationDateShouldBeBeforDays, mustRequestBeforeDays);
                            return Json(new { Result = false, Message = errormsg });
                        }
                    }
                    else if (!requestTypeRepo.RequestDateIsValid(requestDate, now, nbrDays))
                    {
                        var errormsg = WFCommonRes.MsgRequestDateNotValid;
                        return Json(new { Result = false, Message = errormsg });
                    }
                }
                
            }
            // The resignation date is passed as both the start and the end of the range, so only a
            // vacation request that covers that single day blocks the save.
            if (new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage).CheckEmpHaveVacationRequestInDateForResignation(model.ResignationDate, model.ResignationDate, model.EmployeeCode))
            {
                return Json(new { Result = false, Message = PermissionRequestRes.MsgHaveConflictWithVacation });
            }
            var resignationDLL = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
            
            // The repository returns a ResignationRequestResult code. Any value other than
            // ValidRequest stops the save, with a message chosen by the switch; unrecognised codes
            // fall back to GeneralError.
            var resultValidateRequest = resignationDLL.ValidateResignationRequest(model);
            if (resultValidateRequest != (int)ResignationRequestResult.ValidRequest)
            {
                string errorMessage = resultValidateRequest switch
                {
                    (int)ResignationRequestResult.EmpHaveResignationRequest => ResignationRequestRes.MsgEmployeeHaveResignationRequests,
                    (int)ResignationRequestResult.EmpHaveOtherRequests => ResignationRequestRes.MsgEmployeeHaveOverlappedRequests,
                    _ => ValidationMessageRes.GeneralError
                };
                return Json(new { Result = false, Message = errorMessage });
            }
            var successMessage = string.Empty;
            var lstMailAddresses = new List<EmployeeModel>();

            // Take Log Data.
            var isAdd = model.ResignationRequestCode == null;
            ResignationRequestModel oldEntityForLog = null;
            // The pre-change snapshot for the audit is read outside the transaction, and only for
            // edits when auditing is on. A null snapshot later makes the log record a Create.
            if (!isAdd && AppSettings.AuditingDataEnabled)
            {
                oldEntityForLog = resignationDLL.GetByIdForLogData((int)model.ResignationRequestCode);
            }

            bool result;
            // The request row and its signature rows commit together. If either step returns
            // false, Complete is never called and disposing the scope rolls both back.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                result = SaveResignationRequest(model, ref successMessage);

                if (result)
                {
                    // Signatures are built only after the request row exists, because each
                    // signature row needs the new ResignationRequestCode.
                    result = SaveRequestSignatures(model, isAdd, ref successMessage, ref lstMailAddresses, ref userIdz);
                }

                if (result)
                {
                    scope.Complete();
                }
            }

            if (result)
            {
                successMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;
                if (requestType.SendEmailNotification)
                {
                    // The email goes to the approvers collected in lstMailAddresses. It is sent
                    // only when the request type has SendEmailNotification enabled.
                    var emailBodyTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.SubmitGeneralRequest, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.ResignationRequest, model.TrackCode, lstMailAddresses, null, null,
                                            emailBodyTemplate.Subject, emailBodyTemplate.Body, (int)model.ResignationRequestCode);
                }
                
                if (AppSettings.AuditingDataEnabled)
                {
                    // Auditing runs after the commit, on a background thread, so a slow log write
                    // does not delay the JSON response.
                    LogDataSave((int)model.ResignationRequestCode, oldEntityForLog);
                }

            }

            // The push notification and the workflow hub refresh happen only for new requests.
            // Edits send only the email and the audit log.
            if (result && isAdd)
            {
                if (requestType.IsMobile)
                {
                    // The signature id of the first approval step is looked up so the push payload
                    // can point directly at it. The payload's StepNumber is fixed at 1.
                    var signatureId = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage)
                                            .GetSignatureIdForNotificationFirstSign((int)model.ResignationRequestCode);

                    var firebaseInfoModel = new FirebaseNotificationCommenModel()
                    {
                        UserIdz = userIdz,
                        RequestType = RequestTypeInt,
                        TrackCode = model.TrackCode,
                        MailingList = lstMailAddresses,
                        NotificationTemplateCode = (int)MobileNotificationTemplateCodes.FirstSignResignationRequest,
                        SignatureLink = GetSignatureLink(RequestTypeInt, (int)model.ResignationRequestCode),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel
                        {
                            RequestId = (int)model.ResignationRequestCode,
                            SignatureId = signatureId,
                            RequestType = RequestTypeInt,
                            StepNumber = 1
                        }
                    };

                    SendFirebaseNotification(model, firebaseInfoModel);
                }
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { Result = result, Message = successMessage });
        }

        #region Log Data

        /// <summary>
        /// The request, user code and both connection strings are copied into locals while the
        /// request is still active. The background thread then uses those copies instead of reading
        /// controller state.
        /// </summary>
        private void LogDataSave(int resignationRequestCode, ResignationRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(delegate ()
            {
                // The saved row is reloaded inside the thread so NewEntity reflects what was
                // committed. When oldEntity is null, the log is treated as an insert and recorded
                // as AuditTypes.Create.
                var newEntity =
                    new ResignationRequestRepository(connectionString, CurrentLanguage)
                        .GetByIdForLogData(resignationRequestCode);

                var logModel = new LoggingModel();
                logModel.OldEntity = oldEntity;
                logModel.NewEntity = newEntity;
                logModel.Remarks = oldEntity == null
                                       ? $"Inserting Resignation request for Employee {newEntity.EmployeeCode}"
                                       : $"Updating Resignation request for Employee {newEntity.EmployeeCode}";
                // RemarksAr is the Arabic-language remark stored next to the English Remarks,
                // chosen by the same null test.
                logModel.RemarksAr = oldEntity == null
                                       ? $"إضافة طلب استقالة للموظف {newEntity.EmployeeCode}"
                                       : $"تعديل طلب استقالة للموظف {newEntity.EmployeeCode}";
                logModel.AuditType = oldEntity == null ? AuditTypes.Create : AuditTypes.Update;

                var logs = new List<LoggingModel> { logModel };

                LogAsync(request, userCode, SystemMenus.ResignationRequest, logs, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            // IsBackground means this thread does not keep the process alive if the application
            // shuts down while it is still running.
            thread.Start();
        }

        #endregion

        /// <summary>
        /// Add new Request & HR approval steps
        /// </summary>
        /// <param name="model"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private bool SaveResignationRequest(ResignationRequestModel model, ref string errorMessage)
        {
            // Edits or inserts the row, then checks OperationResult. Any exception is logged and
            // turned into false with GeneralError, so the caller's TransactionScope is not
            // completed.
            try
            {
                using var dataCtrl = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
                if (model.ResignationRequestCode != null)
                {
                    dataCtrl.Edit(model);
                }
                else
                {
                    // Add returns the new key, which is written back to the model. The attachment
                    // path, the signatures and the notifications that follow all depend on it.
                    model.ResignationRequestCode = dataCtrl.Add(model);
                }
                if (dataCtrl.OperationResult <= 0)
                {
                    errorMessage = ValidationMessageRes.SaveFailed;
                    return false;
                }

                if (dataCtrl.OperationResult > 0)
                {
                    // The attachment is copied only after a successful row write, because its
                    // folder name is built from the request code.
                    SaveAttachment(model);
                }

                return true;
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Resignation Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }
        /// <summary>
        /// Files are stored under the workflow module, in a folder named by the request type padded
        /// to three digits and a subfolder named by the request code padded to seven digits. For
        /// example, code 42 gives "0000042". A missing code becomes 0.
        /// </summary>
        private bool SaveAttachment(ResignationRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.AttachementFilePath))
            {
                string fileName;

                string relativeFilePath = GetWorkFlowPathAttachment(model.AttachementFilePath, model.ResignationRequestCode ?? 0, RequestType.ResignationRequest,
                                                                    out fileName);

                return SaveRequestFile(CommonHelper.WorkFlowModuel, ((int)RequestType.ResignationRequest).ToString("000"),
                                       model.ResignationRequestCode.GetValueOrDefault().ToString("0000000"), model.AttachementFilePath, fileName, relativeFilePath, false);
            }
            // This line is reached only when AttachementFilePath is null or empty, so it returns
            // true: there is nothing to save.
            return string.IsNullOrEmpty(model.AttachementFilePath);
        }
        /// <summary>
        /// Used only to name the inactive user in error messages. It assumes SecurityUserRepository
        /// finds the id.
        /// </summary>
        private string GetUserName(int userId)
        {
            return new SecurityUserRepository(ConnectionString, CurrentLanguage).GetById(userId).UserName;
        }

        /// <summary>
        /// Add Resignation Request Signatures based on created track
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isAdd"></param>
        /// <param name="errorMessage"></param>
        /// <param name="lstMailAddresses"></param>
        /// <param name="userIdz"></param>
        /// <returns></returns>
        private bool SaveRequestSignatures(ResignationRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses,
            ref List<int> userIdz)
        {
            // Turns the track's steps into signature rows and collects the approvers to notify.
            // Returns false with a message when a required approver cannot be resolved or is
            // inactive. Exceptions are logged and also return false.
            try
            {
                // When this config value is true, signature rows are also built on edit; otherwise
                // they are built only for a new request.
                var deleteSignatureAndAddInRequestModified =
                            Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

                var trackDataModel = new TrackRepository(ConnectionString, CurrentLanguage);
                var trackModel = trackDataModel.GetById(model.TrackCode);

                var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employeeDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);

                var resignationRequestSignatureList = new List<ResignationRequestSignatureModel>();

                var countSkippedSteps = 0;

                // Ordered track: the lowest step must resolve to an active user or an active
                // delegate, and it gets Turn 0. Later steps get Turn 2 and may be skipped when
                // marked Skippable. Only the first step's approver is added to the mail list.
                if (trackModel.IsOrdered)
                {
                    // First() throws if the track has no detail rows. The exception is caught
                    // below and reported as GeneralError.
                    var trackDetail = trackModel.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    //first step
                    //Get Current Employee
                    var employeeModel = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, trackDetail.UserTypeId,
                                                                           trackDetail.UserId);

                    if (employeeModel == null || employeeModel.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }
                    // A delegation active on the request's creation date replaces the step's
                    // approver in both the mail list and the signature row. A delegate with UserId
                    // 0 or Active 0 fails the save.
                    var employeeDegDeleg = employeeDelegationRepo.GetDelegatorId(model.CreationDate, employeeModel.EmployeeCode,
                                                                                 RequestType.ResignationRequest, model.EmployeeCode);

                    if (employeeDegDeleg != null && employeeDegDeleg.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound,
                            trackDetail.UserTypeName);
                        return false;
                    }
                    if (employeeDegDeleg != null
                        && employeeDegDeleg.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive,
                                                     GetUserName(employeeDegDeleg.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    if (employeeModel.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive,
                                                    GetUserName(employeeModel.UserId), trackDetail.UserTypeName);
                        return false;
                    }
                    lstMailAddresses.Add(employeeDegDeleg ?? employeeModel);

                    // The first approver is added to the mail list even on an edit that builds no
                    // signature rows, so edit emails still reach that approver.
                    if (isAdd || deleteSignatureAndAddInRequestModified)
                    {
                        var userId = employeeDegDeleg?.UserId ?? employeeModel.UserId;

                        resignationRequestSignatureList.Add(new ResignationRequestSignatureModel
                        {
                            UserCode = userId,
                            StepNumber = trackDetail.StepNumber,
                            Turn = 0,
                            Approved = (int)ApprovalStatus.Pending,
                            ResignationRequestCode = (int)model.ResignationRequestCode,
                            UserTypeCode = trackDetail.UserTypeId
                        });

                        // Later steps do not go through the delegation lookup. A missing or
                        // inactive user fails the save unless the step is Skippable, in which case
                        // the step is counted and passed over.
                        foreach (var otherTrackDetail in trackModel.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            var otherUser = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, otherTrackDetail.UserTypeId,
                                                                               otherTrackDetail.UserId);

                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (otherTrackDetail.Skippable)
                                {
                                    countSkippedSteps++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, otherTrackDetail.UserTypeName);
                                return false;
                            }

                            if (otherUser.Active == 0)
                            {
                                if (otherTrackDetail.Skippable)
                                {
                                    countSkippedSteps++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), otherTrackDetail.UserTypeName);
                                return false;
                            }

                            // With IgnoreDuplicateUser set, a user who already holds an earlier
                            // step is not added again. For example, if steps 1 and 3 both resolve
                            // to user 15, only step 1 gets a row.
                            if (trackModel.IgnoreDuplicateUser &&
                                resignationRequestSignatureList.Any(x => x.UserCode == otherUser.UserId))
                            {
                                continue;
                            }

                            resignationRequestSignatureList.Add(new ResignationRequestSignatureModel
                            {
                                UserCode = otherUser.UserId,
                                StepNumber = otherTrackDetail.StepNumber,
                                Approved = (int)ApprovalStatus.Pending,
                                Turn = 2,
                                ResignationRequestCode = (int)model.ResignationRequestCode,
                                UserTypeCode = otherTrackDetail.UserTypeId
                            });
                        }
                    }
                }
                else
                {
                    // Unordered track: every step is added with Turn 0. Each resolved approver, or
                    // their delegate, is added to the mail list. Unresolvable steps are skipped
                    // only when Skippable.
                    foreach (var trackDetail in trackModel.WF_TrackDetail)
                    {
                        //Get Current Employee
                        var employeeModel = employeeRepo.GetEmployeeByUserType(model.EmployeeCode, trackDetail.UserTypeId,
                                                                        trackDetail.UserId);
                        if (employeeModel == null || employeeModel.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                countSkippedSteps++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }
                        //Get Current Employee
                        var employeeDegDeleg =
                                employeeDelegationRepo.GetDelegatorId(model.CreationDate, employeeModel.EmployeeCode,
                                                                      RequestType.ResignationRequest, model.EmployeeCode);
                        // A delegation record with UserId 0 counts as an unresolved approver and
                        // follows the same skip-or-fail rule as a missing user.
                        if (employeeDegDeleg != null && employeeDegDeleg.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                countSkippedSteps++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound,
                                trackDetail.UserTypeName);
                            return false;
                        }
                        lstMailAddresses.Add(employeeDegDeleg ?? employeeModel);

                        if (isAdd || deleteSignatureAndAddInRequestModified)
                        {
                            var userId = employeeDegDeleg?.UserId ?? employeeModel.UserId;

                            resignationRequestSignatureList.Add(new ResignationRequestSignatureModel
                            {
                                UserCode = userId,
                                StepNumber = trackDetail.StepNumber,
                                Approved = (int)ApprovalStatus.Pending,
                                Turn = 0,
                                ResignationRequestCode = (int)model.ResignationRequestCode,
                                UserTypeCode = trackDetail.UserTypeId
                            });
                        }
                    }
                }

                // Rows are written in one AddRange call. When the list is empty, for example on an
                // edit without a rebuild, the method returns true without touching the signature
                // table.
                if (resignationRequestSignatureList.Any())
                {
                    var resignationRequestSignatureRepository = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    resignationRequestSignatureRepository.AddRange(resignationRequestSignatureList);

                    // userIdz is taken from the rows just built, using WhereIf with the ordered
                    // flag and a StepNumber == 1 predicate, and then de-duplicated.
                    userIdz = resignationRequestSignatureList.WhereIf(trackModel.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();

                    return resignationRequestSignatureRepository.OperationResult > 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Request Signatures Error");
                if (isAdd)
                {
                    // On a failed insert, the attachment folder written by SaveAttachment is
                    // removed, because file writes are not part of the database TransactionScope.
                    DeleteAttachment(model.ResignationRequestCode);
                }
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Builds the email from the template matching the code and the employee's level (a null
        /// LevelCode becomes 0). The Razor body is filled from GetTemplateFieldsForRequest. The
        /// acting user is looked up with employee code 0 when they have none.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(ResignationRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            string signatureLink = GetSignatureLink(RequestTypeInt, (int)model.ResignationRequestCode);

            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepo.GetEmpInfoForEmailTemplate(model.EmployeeCode);

            var currentEmployee = employeeRepo.GetEmployeeName((CurrentUser.EmployeeCode != null)
                                                               ? (int)CurrentUser.EmployeeCode
                                                               : 0); // emp who action
            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailBodyTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            var bodyTemplateFields = GetTemplateFieldsForRequest(signatureLink, model, lstMailAddresses, currentEmployee, employee);

            emailBodyTemplate.Body = emailBodyTemplate.Body.RazorParse(bodyTemplateFields);

            if (emailBodyTemplate.SubjectAppendCode.HasValue)
            {
                var subjectAppendTemplate = string.Empty;
                // Only the two name codes append text. Any other SubjectAppendCode value still
                // adds a trailing space to the subject, because the appended string stays empty.
                switch ((SubjectAppendItems)emailBodyTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameArabic:
                        subjectAppendTemplate = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEnglish:
                        subjectAppendTemplate = employee.English_Name;
                        break;
                }
                emailBodyTemplate.Subject += " " + subjectAppendTemplate;
            }

            return emailBodyTemplate;
        }

        /// <summary>
        /// Deleting needs the Delete privilege. It is refused when any approval exists or when the
        /// caller did not create the request; the main type is not checked, so a creator can also
        /// delete a Cancel request.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.DeleteResignationRequest))
            {
                return View(UnAuthorized);
            }
            bool result = false;
            string message;
            try
            {
                var dataCtrl = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
                
                var requestModel = dataCtrl.GetDetails(id);
                if (requestModel.HaveAnyApproval || requestModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Result = false, Message = WFCommonRes.MsgCantDeleteRequestHaveAction});
                }
                // Take Log Data.
                ResignationRequestModel oldEntityForLog = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntityForLog = dataCtrl.GetByIdForLogData(id);
                }

                // The row delete and the attachment folder removal happen inside the scope. The
                // scope is completed only when the repository reports affected rows.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    dataCtrl.Delete(id);

                    if (dataCtrl.OperationResult > 0)
                    {
                        DeleteAttachment(id);
                        result = true;
                    }

                    if (result)
                    {
                        scope.Complete();
                    }
                }

                // The message reflects only the database result. An exception anywhere in the try
                // block replaces it with GeneralError.
                message = result
                              ? ValidationMessageRes.DeleteSuccess
                              : ValidationMessageRes.DeleteFailed;

                if (result)
                {
                    // Sending Log.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldEntityForLog was read before the delete, because the row no longer
                        // exists once the transaction commits.
                        LogDataDelete(oldEntityForLog);
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Resignation Request Error");
            }

            if (result)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { Result = result, Message = message });
        }
        /// <summary>
        /// Rebuilds the same folder layout SaveAttachment uses (the three-digit type, then the
        /// seven-digit code) under the branch's workflow folder, and deletes it recursively if it
        /// exists. A null code maps to "0000000".
        /// </summary>
        private void DeleteAttachment(int? requestCode)
        {
            var attachmentType = (int)RequestType.ResignationRequest;
            var path = Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}{attachmentType:000}/");
            var requestFilePath = Path.Combine(path, requestCode.GetValueOrDefault().ToString("0000000"));
            if (Directory.Exists(requestFilePath))
            {
                Directory.Delete(requestFilePath, true);
            }
        }

        #region Log Data

        /// <summary>
        /// Logs the deletion. When the deleted request was a Cancel request (CancelRequestNumber
        /// set), a second entry records the referenced request going from Closed true to Closed
        /// false.
        /// </summary>
        private void LogDataDelete(ResignationRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(delegate ()
            {
                var remarks = $"Removing Resignation request for Employee {oldEntity.EmployeeCode}";
                var remarksAr = $"حذف طلب استقالة للموظف {oldEntity.EmployeeCode}";

                var logs = new List<LoggingModel>
                {
                    new LoggingModel
                    {
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Delete
                    }
                };
                // اذا كان الطلب هو اعتراض وملغي طلب سابق .
                if (oldEntity.CancelRequestNumber != null)
                {
                    logs.Add(new LoggingModel
                    {
                        OldEntity = new ResignationRequestModel
                        {
                            ResignationRequestCode = oldEntity.CancelRequestNumber,
                            Closed = true
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new ResignationRequestModel
                        {
                            ResignationRequestCode = oldEntity.CancelRequestNumber,
                            Closed = false
                        }
                    });
                }
                LogAsync(request, userCode, SystemMenus.ResignationRequest, logs, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        #region Cancel Resignation Request

        /// <summary>
        /// Cancelling does not change the original row. It saves a new Cancel-type request whose
        /// CancelRequestNumber is the original id, builds its signatures as a new request, then
        /// sends the cancel email and the optional push notification.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CancelResignationRequest))
            {
                return View(UnAuthorized);
            }

            bool result;
            string message = string.Empty;
            var currentTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var repository = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
                var oldEntityModel = repository.GetById(id);

                // model is the same object as oldEntityModel, so the original's fields (track,
                // employee, dates) carry over. ResignationRequestCode is nulled so the repository
                // treats the row as new; approvals reset to Pending and the attachment is dropped.
                var model = oldEntityModel;
                model.ResignationRequestCode = null;
                model.MainType = (byte)RequestMainType.Cancel;
                model.Closed = false;
                model.CancelRequestNumber = id;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = currentTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);
                model.DepartmentApproval = (byte)ApprovalStatus.Pending;
                model.HRApproval = (byte)ApprovalStatus.Pending;
                model.DisclaimerDepartmentApproval = (byte)ApprovalStatus.Pending;
                model.AttachementFilePath = null;
                var userIdz = new List<int>();
                var lstMailAddresses = new List<EmployeeModel>();
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // CancelResignationRequest returns the new request's key.
                    // SaveRequestSignatures is then called with isAdd true, so signature rows are
                    // always built, whatever the edit-rebuild config says.
                    model.ResignationRequestCode = repository.CancelResignationRequest(model);
                    if (repository.OperationResult > 0)
                    {
                        result = SaveRequestSignatures(model, true, ref message, ref lstMailAddresses, ref userIdz);
                    }
                    else
                    {
                        result = false;
                        message = ResignationRequestRes.CancelResignationFailed;
                    }
                    if (result)
                    {
                        scope.Complete();
                    }
                }

                if (result)
                {
                    // Unlike Save, the cancel email is sent without checking the request type's
                    // SendEmailNotification flag.
                    var emailBodyTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.CancelResignationRequest,
                                                                   lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.ResignationRequest, model.TrackCode,
                                                    lstMailAddresses, null, null, emailBodyTemplate.Subject, emailBodyTemplate.Body, (int)model.ResignationRequestCode);

                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    // Send Mobile Notification
                    RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
                    if (requestType.IsMobile)
                    {
                        var signatureId = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage)
                                            .GetSignatureIdForNotificationFirstSign((int)model.ResignationRequestCode);

                        var firebaseInfoModel = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = model.TrackCode,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = (int)MobileNotificationTemplateCodes.CancelResignationRequest,
                            SignatureLink = GetSignatureLink(RequestTypeInt, (int)model.ResignationRequestCode),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel
                            {
                                RequestId = (int)model.ResignationRequestCode,
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };

                        SendFirebaseNotification(model, firebaseInfoModel);
                    }
                    // Take Log Data.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The original id is passed first and the new cancel request's code
                        // second. LogDataCancel reloads the new row by the second argument.
                        LogDataCancel(id, (int)model.ResignationRequestCode);
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Resignation Request Error");
            }

            if (result)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { Result = result, Message = message });
        }

        #region Log Data
        private void LogDataCancel(int resignationRequestCode, int resignationRequestCodeCancelled)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // Two entries are written: the original request moving from Closed false to Closed
            // true, and a Create entry for the newly stored cancel request.
            var thread = new Thread(delegate ()
            {
                var cancelledEntity =
                    new ResignationRequestRepository(connectionString, CurrentLanguage)
                        .GetByIdForLogData(resignationRequestCodeCancelled);

                var remarks = $"Cancelling Resignation request for Employee {cancelledEntity.EmployeeCode}";
                var remarksAr = $"إلغاء طلب استقالة للموظف {cancelledEntity.EmployeeCode}";
                var logs = new List<LoggingModel>
                {
                    new LoggingModel
                    {
                        OldEntity=new ResignationRequestModel
                        {
                            ResignationRequestCode = resignationRequestCode,
                            Closed = false
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new ResignationRequestModel
                        {
                            ResignationRequestCode = resignationRequestCode,
                            Closed = true
                        }
                    },
                    new LoggingModel { Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Create, NewEntity = cancelledEntity }
                };

                LogAsync(request, userCode, SystemMenus.ResignationRequest, logs, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        #endregion

        /// <summary>
        /// Display Signature Action  .
        /// </summary>
        /// <returns></returns>
        public ActionResult ResignationRequestSignatures(int id)
        {
            // Access is granted when either of the two privilege checks passes. The same rule
            // guards the disclaimer signatures and details actions.
            if (!CheckAuthorization((int)WorkFlowPrivileges.AccessResignationRequestPage) && !CheckAuthorization(3108))
            {
                return View(UnAuthorized);
            }
            var resignationRequestSignatures = new ResignationRequestSignatureRepository(ConnectionString, CurrentLanguage)
                .GetResignationRequestSignatures(id);


            if (Request.IsAjaxRequest())
            {
                return PartialView(resignationRequestSignatures);
            }

            return View(resignationRequestSignatures);
        }

        public ActionResult DisclaimerRequestSignatures(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.AccessResignationRequestPage) && !CheckAuthorization(3108))
            {
                return View(UnAuthorized);
            }
            var resignationRequestSignatures = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage)
                .GetDisclaimerRequestSignatures(id);

            // Returns a partial view for AJAX calls, so the signatures list can load inside the
            // page.
            return Request.IsAjaxRequest() ? PartialView(resignationRequestSignatures) : View(resignationRequestSignatures);
        }

        /// <summary>
        /// Show Details About Request.
        /// </summary>
        /// <returns></returns>
        public ActionResult Details(int id)
        {
            // Details loads the request and the employee's information. Disclaimer signature files
            // are listed only for users with the disclaimer page privilege; other users get an
            // empty list, so the view never receives null.
            if (!CheckAuthorization((int)WorkFlowPrivileges.AccessResignationRequestPage) && !CheckAuthorization(3108))
            {
                return View(UnAuthorized);
            }
            var resignationRequestModel = new ResignationRequestRepository(ConnectionString, CurrentLanguage).GetDetails(id);
            var employeeDataModel = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ViewBag.EmployeeModel = employeeDataModel.GetEmployeeInfo(resignationRequestModel.EmployeeCode, null);

            var disclaimerRequestSignatureRepository = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);
            if (CommonHelper.CheckAuthorization((int)WorkFlowPrivileges.AccessDisclaimerRequestPage))
            {
                ViewBag.DisclaimerSignFils = disclaimerRequestSignatureRepository.GetSignaturesFile(id);

            }
            else
            {
                ViewBag.DisclaimerSignFils = new List<RequestSignaturesFileModel>();
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(resignationRequestModel);
            }

            return View(resignationRequestModel);
        }

        public JsonResult GetEmployeeVacationBalance(int employeeCode, DateTime requestDate, string requestDateHijri)
        {
            // The repository's result is returned to the client as a JSON array of doubles.
            double[] vacation = new VacationDueRepository(ConnectionString, CurrentLanguage).GetEmployeeVacationBalanceForResignation(employeeCode, requestDate, requestDateHijri);
            return Json(vacation, JsonRequestBehavior.AllowGet);
        }

        #region Report
        /// <summary>
        /// The report page only receives the id and status through ViewBag and renders the shared
        /// "Report" view.
        /// </summary>
        public ActionResult ReportResignationRequestDetails(long id, int status)
        {
            ViewBag.ResignationRequestId = id;
            ViewBag.Status = status;
            return Request.IsAjaxRequest() ? PartialView("Report") : View("Report");
        }
        #endregion

        #region Firebase

        /// <summary>
        /// Connection string, language and acting employee code are copied onto the notification
        /// model before the thread starts, so the thread reads no controller state. Failures inside
        /// the thread are caught and logged with GetSendEmailDataThread's connection, branch and
        /// user, and never reach the request.
        /// </summary>
        private void SendFirebaseNotification(ResignationRequestModel resignationRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            var dataThread = GetSendEmailDataThread();
            var thread = new Thread(delegate ()
            {
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationTemplateFieldForRequest(resignationRequest, firebaseNotification);
                    // This calls the base controller's single-argument overload, which sends the
                    // prepared notification.
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception ex)
                {
                    BLL.Base.LogInterface.WriteLogThread(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            thread.Start();

        }

        /// <summary>
        /// Fetches the template by notification code and request type. Both Body and Arabic_Body
        /// are rendered with the same field set. A null acting employee code becomes 0 for the name
        /// lookup.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationTemplateFieldForRequest(ResignationRequestModel resignationRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var employeeRepo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = employeeRepo.GetEmpInfoForEmailTemplate(resignationRequest.EmployeeCode);

            var notificationRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var notificationTemplate = notificationRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            var currentEmployee = employeeRepo.GetEmployeeName((int)(firebaseNotification.CurrentEmployeeCode != null
                                                                           ? firebaseNotification.CurrentEmployeeCode
                                                                           : 0)); // emp who action

            var bodyTemplateFields = GetTemplateFieldsForRequest(firebaseNotification.SignatureLink, resignationRequest,
                                                                 firebaseNotification.MailingList, currentEmployee, employee);

            notificationTemplate.Body = notificationTemplate.Body.RazorParse(bodyTemplateFields);
            notificationTemplate.Arabic_Body = notificationTemplate.Arabic_Body.RazorParse(bodyTemplateFields);

            return notificationTemplate;
        }

        private ResignationRequestFields GetTemplateFieldsForRequest(string signatureLink, ResignationRequestModel resignationRequest, List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {
            string receiverUserNameAr;
            string receiverUserNameEn;

            // Receiver names depend on the recipient count: more than one uses the fixed "All"
            // text and its Arabic counterpart, exactly one uses that person's names, and an empty
            // list gives empty strings.
            if (lstReceiverUser.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstReceiverUser.Count == 1)
            {
                receiverUserNameAr = lstReceiverUser[0].Arabic_Name;
                receiverUserNameEn = lstReceiverUser[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }
            // ResignationDate is formatted as yyyy-MM-dd. Signatory names fall back to empty
            // strings when the acting employee could not be found.
            var bodyFields = new ResignationRequestFields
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
                SignatoryName = currentEmployee?.English_Name ?? "",
                SignatoryNameAr = currentEmployee?.Arabic_Name ?? "",
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink
            };

            return bodyFields;
        }

        #endregion
    }
}
