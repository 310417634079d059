/*
 * Handles the workflow request that compensates an employee for working on a rest day. It lists,
 * shows, creates, edits, deletes and cancels these requests, and it delegates to repositories for
 * data, approval tracks and configuration parameters. A save or cancel writes the request row and
 * then its approver signature rows inside one TransactionScope. Only after that commits does it
 * send email, Firebase mobile notifications and a workflow hub refresh. When auditing is enabled,
 * it also writes audit records on background threads. Only the creator may change or remove a
 * request, and only while it has no approvals, so the GET form, the validation endpoint, the POST
 * save and the delete each re-check that rule.
 */
using BLL.Base;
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
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CompensationRequestForADayOfRestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for this controller; every track lookup, date-window check, signature
        /// link and notification here uses it.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CompensationRequestForADayOfRest;
        /// <summary>
        /// Integer form of the request type, which the repositories and notification models take as
        /// an int.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        #region Index
        [Audit]
        public ActionResult Index()
        {
            // The listing page requires the day-of-rest index privilege; without it the shared
            // unauthorized view is rendered instead.
            if (!CheckAuthorization((int)WorkFlowPrivileges.CompensationRequestDayOfRestIndex))
            {
                return View(UnAuthorized);
            }

            // Allowance types are placed in the ViewBag so the index view can offer them, for
            // example as a filter or dropdown.
            ViewBag.AllowanceType = CommonHelper.GetAllowanceType();

            return View();
        }
        #endregion

        #region Read
        /// <summary>
        /// Kendo grid data source: it turns the grid's paging and sorting request into the
        /// repository's paging request and returns the page with its total count.
        /// </summary>
        public ActionResult CompensationRequestForADayOfRest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {

            // The user filter is overwritten with the signed-in user's code, whatever the client
            // posted, so the grid is always scoped to that user.
            searchModel.SrchUserId = CurrentUser.UserCode;
            var items = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage)
                                                   .GetAll(searchModel,
                                                   ConvertDataSourceRequestToPagingRequest(request));
            // Total is the repository's Count rather than the page length, so Kendo can compute
            // the page count.
            var result = new DataSourceResult()
            {
                Data = items.Items,
                Total = items.Count
            };
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Details
        /// <summary>
        /// The same action serves an AJAX popup as a partial view and a direct navigation as a full
        /// page.
        /// </summary>
        public ActionResult Details(long id)
        {
            var item = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage)
                                                   .GetDetailsById(id);
            if (Request.IsAjaxRequest())
            {
                return PartialView(item);
            }
            return View(item);
        }
        #endregion
        #region Compensation Request Signatures
        /// <summary>
        /// Lists the approver signature rows of one request, as a partial view for AJAX calls or as
        /// a full view otherwise.
        /// </summary>
        public ActionResult CompensationRequestForADayOfRestSignatures(long id)
        {
            var items = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage)
                                                   .GetAllByCompensationRequest(id);
            if (Request.IsAjaxRequest())
            {
                return PartialView(items);
            }
            return View(items);
        }
        /// <summary>
        /// Unlike the action above, this one always returns the named partial and loads signatures
        /// through the repository's final-signature query.
        /// </summary>
        public ActionResult CompensationRequestFinalForADayOfRestSignatures(long id)
        {
            var items = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage)
                                                   .GetAllByCompensationRequestFinal(id);
            return PartialView("CompensationRequestFinalForADayOfRestSignatures", items);
        }
        #endregion

        #region Save

        /// <summary>
        /// Builds the form model for the add/edit page: a null id means add and requires the add
        /// privilege, otherwise the edit privilege is checked.
        /// </summary>
        public ActionResult Save(long? id)
        {
            WorkFlowPrivileges privileges = (id == null) ?
                WorkFlowPrivileges.CompensationRequestForADayOfRestAdd : WorkFlowPrivileges.CompensationRequestForADayOfRestEdit;

            if (!CheckAuthorization((int)privileges))
            {
                return View(UnAuthorized);
            }

            // The client-local time, not server UTC, provides the default request and record dates
            // and their Hijri forms.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            CompensationRequestForADayOfRestModel model;
            CompensationRequestForADayOfRestRepository repo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                model = repo.GetById((long)id);
                var oldModel = repo.GetDetailsById((long)id);
                // The edit lock: a request becomes read-only once any approval exists, once it is
                // not a normal request (MainType 0; Cancel creates MainType 1), or when another
                // user created it. Here it only sets CantEdit for the view, while the POST actions
                // reject the save.
                if (oldModel.HaveAnyApproval || oldModel.MainType != 0 || oldModel.RecordAddBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }

            }
            else
            {
                // A new request starts as a normal request (MainType 0) with both department and
                // HR approvals at 0, and the current user as its creator.
                model = new CompensationRequestForADayOfRestModel();
                model.RequestDate = currentDateTime.Date;
                model.MainType = 0;
                model.RequestDateHijri = Helper.DateUtilities.ConvertDateToHijri(currentDateTime, 0);
                model.DepartmentApproval = 0;
                model.HRApproval = 0;
                model.RecordAddBy = CurrentUser.UserCode;
                model.RecordAddDate = currentDateTime;
                model.AddDateHijri = Helper.DateUtilities.ConvertDateToHijri(currentDateTime, 0);
                // A user with no linked employee gets employee code 0, and the track and cost
                // center lookups below are skipped.
                model.EmployeeCode = CurrentUser.EmployeeCode ?? 0;
                if (CurrentUser.EmployeeCode != null)
                {
                    // Pre-fills the approval track that applies to this employee for this request
                    // type; a missing track id becomes 0.
                    var employeeTrack = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false);
                    model.TrackName = employeeTrack.TrackName;
                    model.TrackCode = employeeTrack.TrackId ?? 0;
                    var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    model.CostCenter = empRepo.GetEmployeeCostCenter((int)CurrentUser.EmployeeCode);

                }
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Pre-save validation called before the actual Save POST. It returns {result, message}
        /// JSON and stops at the first failing check: edit lock, model state, overlap with the
        /// employee's other requests, request date window, then eligibility.
        /// </summary>
        [HttpPost]
        public ActionResult ValidateCompensationRequestForADayOfRest(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CompensationRequestForADayOfRestSave))
            {
                return View(UnAuthorized);
            }

            // Only an existing request (id present) is subject to the edit lock; a new one skips
            // straight to model validation.
            if (compensationRequestForADayOfRest.CompensationRequestForADayOfRestId != null)
            {
                var oldModel = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage).GetDetailsById((long)compensationRequestForADayOfRest.CompensationRequestForADayOfRestId);
                if (oldModel.HaveAnyApproval || oldModel.MainType != 0 || oldModel.RecordAddBy != CurrentUser.UserCode)
                {
                    return Json(new { result = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            if (!ModelState.IsValid)
            {
                return Json(new { result = false, message = GetModelError() });
            }
            using (var compensationRequestForADayOfRestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage))
            {
                // The employee's existing requests are loaded once and passed to the duplicate
                // check, which reports whether this request overlaps any of them.
                var empCompensationRequestForADayOfRestHistory = compensationRequestForADayOfRestRepo
                    .GetEmployeeCompensationRequestForADayOfRest(compensationRequestForADayOfRest.EmployeeCode);
                if (compensationRequestForADayOfRestRepo.CheckDuplicateCompensationRequestForADayOfRest(compensationRequestForADayOfRest, empCompensationRequestForADayOfRestHistory))
                {
                    return Json(new { result = false, message = CompensationRequestForADayOfRestRes.MsgEmployeeHaveOverlappedRequests });
                }
            }

            // Users with the change-transaction-date privilege bypass the allowed request-date
            // window entirely.
            if (!CheckAuthorization((int)CommonPrivileges.ChangeTransactionDate))
            {
                var requestDate = compensationRequestForADayOfRest.RequestDate.Date;
                // The window check compares against the server's local date, while the Save GET
                // defaults come from the client-local time.
                var currentDate = DateTime.Now.Date;
                var requestTypeId = RequestTypeInt;

                var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                var requestDateIsValid = requestTypeRepo.RequestDateIsValid(requestDate, currentDate, requestTypeId);
                if (!requestDateIsValid)
                {
                    string msg = WFCommonRes.MsgRequestDateNotValid;
                    return Json(new { result = false, message = msg });
                }
            }

            // Both values come from system configuration parameters. The first switches the
            // eligibility checks below on or off; the second is the period start day that the
            // attendance lookup needs.
            bool checkEligibilityBeforeCompensationRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterCodes.WFCheckEligibilityBeforeCompensationRequest).ConfigValue);
            int periodStartDate = Convert.ToInt32(CommonHelper.GetConfigParameter(SystemParameterCodes.WFStartPeriodTransaction).ConfigValue);
            if (checkEligibilityBeforeCompensationRequest)
            {
                // DependOn 0 needs real attendance on the request date: both the actual time in
                // and the actual time out must be present. DependOn 1 needs a mission/permission
                // request on that date. Any other DependOn value passes without an eligibility
                // check.
                if (compensationRequestForADayOfRest.DependOn == 0)
                {
                    EmployeeWorkMinuteDto record = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeeWorkMinutes(compensationRequestForADayOfRest.EmployeeCode, compensationRequestForADayOfRest.RequestDate, periodStartDate);
                    if (string.IsNullOrEmpty(record.AcTimeIn) || string.IsNullOrEmpty(record.AcTimeOut))
                    {
                        return Json(new { result = false, message = CompensationRequestForADayOfRestRes.MsgEmpDontHaveAttendanceInThisDay });
                    }
                }
                else if (compensationRequestForADayOfRest.DependOn == 1)
                {
                    MissionPermissionRequestModel request = new PermissionRequestRepository(ConnectionString, CurrentLanguage)
                        .checkIfEmpHaveMissionPermissionsRequest(compensationRequestForADayOfRest.EmployeeCode,
                        compensationRequestForADayOfRest.RequestDate);
                    if (request == null)
                    {
                        return Json(new { result = false, message = CompensationRequestForADayOfRestRes.MsgEmpDontHaveMissionPermissionRequest });
                    }


                }
            }
            // Success here only clears the request for submission; nothing has been saved yet.
            return Json(new { result = true });
        }

        /// <summary>
        /// Persists a new or edited request with its signatures, then notifies approvers. It
        /// re-applies the authorization and edit-lock checks because this endpoint can be called
        /// without the validation step.
        /// </summary>
        [HttpPost]
        public ActionResult Save(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest)
        {


            if (!CheckAuthorization((int)WorkFlowPrivileges.CompensationRequestForADayOfRestSave))
            {
                return View(UnAuthorized);
            }

            if (compensationRequestForADayOfRest.CompensationRequestForADayOfRestId != null)
            {
                var existingModel = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage).GetDetailsById((long)compensationRequestForADayOfRest.CompensationRequestForADayOfRestId);
                if (existingModel.HaveAnyApproval || existingModel.MainType != 0 || existingModel.RecordAddBy != CurrentUser.UserCode)
                {
                    return Json(new { result = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            // userIdz and lstMailAddresses are filled by SaveRequestSignatures through ref
            // parameters and then drive the mobile notification and email recipients.
            List<int> userIdz = new List<int>();
            var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            var requestType = requestTypeRepo.GetById(RequestTypeInt);
            bool result;
            string message = string.Empty;
            var lstMailAddresses = new List<EmployeeModel>();

            // Add versus edit is decided only by whether the posted model carries an id.
            bool isAdd = !compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.HasValue;
            CompensationRequestForADayOfRestModel oldCompensationRequestForADayOfRest = null;
            // The pre-edit snapshot is taken before saving, so the audit log can record old versus
            // new values.
            if (!isAdd && AppSettings.AuditingDataEnabled)
            {
                oldCompensationRequestForADayOfRest = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage).GetByIdForLogData(compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault());
            }
            // Every add or edit resets the status to in-progress.
            compensationRequestForADayOfRest.RequesStatus = (byte)RequestStatus.InProgress;

            // The configured period start day decides which payroll period the request falls into.
            int startPeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter(SystemParameterCodes.WFStartPeriodTransaction).ConfigValue);

            DateTime date = compensationRequestForADayOfRest.RequestDate;
            compensationRequestForADayOfRest.Period = (byte)date.Month;
            compensationRequestForADayOfRest.PYear = (short)date.Year;
            // When the day is after the start day, the request belongs to the following period.
            // For example, with a start day of 25, a request on day 28 of December gets Period 1
            // and the next year as PYear through AddMonths(1). A start day of 1 keeps the calendar
            // month, and day 25 itself stays in the current month because the test is strictly
            // greater.
            if (date.Day > startPeriodTransaction && startPeriodTransaction != 1)
            {
                compensationRequestForADayOfRest.PYear = (short)date.AddMonths(1).Year;
                compensationRequestForADayOfRest.Period = (byte)date.AddMonths(1).Month;
            }

            // The allowance type chosen on the form decides whether the request date must be a day
            // off for the employee.
            var vacationTypeCode = new CompensationAllowanceTypeRepository(ConnectionString, CurrentLanguage)
                 .GetById(compensationRequestForADayOfRest.CompensationAllowanceTypeCode).VacationType;

            // Only vacation type 1 requires the day-off check; other types skip it.
            if (vacationTypeCode == 1)
            {
                // A configuration value picks how a day off is confirmed: 60 checks attendance, 61
                // checks the time schedule and 63 accepts any date. Any other value leaves
                // checkIfDayOff false, so every such request is rejected.
                var checkDayOffDependOn = Convert.ToInt32(CommonHelper.GetConfigParameter(SystemParameterCodes.WFCheckDayOffDependOn).ConfigValue);
                var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                bool checkIfDayOff = false;
                if (checkDayOffDependOn == 60)
                {
                    checkIfDayOff = empRepo.CheckDayOffAttendance(compensationRequestForADayOfRest.EmployeeCode, compensationRequestForADayOfRest.RequestDate, startPeriodTransaction);
                }
                else if (checkDayOffDependOn == 61)
                {
                    checkIfDayOff = empRepo.CheckDayOffByTimeSchedule(compensationRequestForADayOfRest.EmployeeCode, compensationRequestForADayOfRest.RequestDate);

                }
                else if (checkDayOffDependOn == 63)
                {
                    checkIfDayOff = true;
                }

                if (!checkIfDayOff)
                {
                    return Json(new { result = false, message = CompensationRequestForADayOfRestRes.MsgCompensationRequestDateNotDayOff });
                }
            }


            // The request row and its signature rows commit together. If the signatures fail,
            // Complete is never called and the request insert or edit rolls back with them.
            using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
            {
                // On add, this call writes the new id back onto the model, and
                // SaveRequestSignatures relies on that id to link each signature.
                result = SaveCompensationRequestForADayOfRest(compensationRequestForADayOfRest, ref message);
                if (result)
                {
                    result = SaveRequestSignatures(compensationRequestForADayOfRest, isAdd, ref message, ref lstMailAddresses, ref userIdz);
                }
                if (result)
                {
                    transactionScope.Complete();
                }
            }
            // Notifications and audit logging run only after the transaction has committed, and
            // they are not part of it.
            if (result)
            {
                // Email is sent only if the request type is configured for email notification.
                if (requestType.SendEmailNotification)
                {
                    var emailModel = GetEmailTemplateForRequest(compensationRequestForADayOfRest, EmailTemplateCodes.CompensationRequestForADayOfRest, lstMailAddresses);
                    SendMailWithEmbeddedImagesAsync(RequestType.CompensationRequestForADayOfRest, compensationRequestForADayOfRest.TrackCode, lstMailAddresses, null, null, emailModel.Subject, emailModel.Body, compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault());
                }
                // The success message is set whenever the save succeeded, even when no email was
                // sent.
                message = ValidationMessageRes.SaveSuccessWithSendingEmail;
                if (AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(), oldCompensationRequestForADayOfRest);
                }
            }

            // The first-signer mobile notification and the workflow hub refresh happen only for
            // new requests; an edit does not notify again.
            if (result && isAdd)
            {
                if (requestType.IsMobile)
                {
                    // The first signature row's id goes into the push payload together with
                    // StepNumber 1, so the app can open the first approver's pending signature.
                    var signatureId = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage).GetSignatureIdForNotificationFirstSign(compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault());
                    var firebaseNotificationModel = new FirebaseNotificationCommenModel
                    {
                        UserIdz = userIdz,
                        RequestType = RequestTypeInt,
                        TrackCode = compensationRequestForADayOfRest.TrackCode,
                        MailingList = lstMailAddresses,
                        NotificationTemplateCode = (int)MobileNotificationTemplateCodes.CompensationRequestToRespond,
                        SignatureLink = GetSignatureLink(RequestTypeInt, compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault()),
                        FirebaseRequestDataModel = new FirebaseRequestDataModel()
                        {
                            RequestId = compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                            SignatureId = signatureId,
                            RequestType = RequestTypeInt,
                            StepNumber = 1
                        }
                    };
                    SendFirebaseNotification(compensationRequestForADayOfRest, firebaseNotificationModel);
                }

                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
            }



            return Json(new { result = result, message = message });
        }

        /// <summary>
        /// Writes the insert or update audit record on a background thread; a null oldEntity means
        /// the save was an insert.
        /// </summary>
        private void LogDataSave(long compensationRequestForADayOfRestId, CompensationRequestForADayOfRestModel oldEntity)
        {

            // Request, user code and connection strings are read into locals on the request
            // thread, and the thread closure uses those locals.
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread((t) =>
            {
                // The new state is re-read by id inside the thread, so the log compares the
                // pre-save snapshot with what the database now holds.
                var newEntity = new CompensationRequestForADayOfRestRepository(connectionString, CurrentLanguage).GetByIdForLogData(compensationRequestForADayOfRestId);
                var loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? $"Inserting Compensation Request For A Day Of Rest for Employee {newEntity.EmployeeCode}" : $"Updating Compensation Request For A Day Of Rest for Employee {newEntity.EmployeeCode}",
                    RemarksAr = oldEntity == null ? $"إضافة طلب تعويض عن يوم راحه للموظف {newEntity.EmployeeCode}" : $"تعديل طلب تعويض عن يوم راحه {newEntity.EmployeeCode}",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                });
                LogAsync(request, userCode, SystemMenus.CompensationRequestForADayOfRestGeneration, loggingModels,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Writes an insert audit record attributed to the user account linked to the request's
        /// employee, not to the signed-in user, and stamped with the request's own add date.
        /// </summary>
        private void LogDataSaveGeneration(long compensationRequestForADayOfRestId)
        {

            HttpRequestBase request = HttpContext.Request;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread((t) =>
            {
                var requestRepo = new CompensationRequestForADayOfRestRepository(connectionString, CurrentLanguage);
                var userRepo = new SecurityUserRepository(connectionString, CurrentLanguage);
                var newEntity = requestRepo.GetById(compensationRequestForADayOfRestId);
                // The user code may be null; GetValueOrDefault then passes 0 to LogAsync.
                var userCode = userRepo.GetUserCodeByEmployeeCode(newEntity.EmployeeCode);

                var loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {
                    NewEntity = newEntity,
                    Remarks = $"Inserting Compensation Request For A Day Of Rest for Employee {newEntity.EmployeeCode}",
                    RemarksAr = $"إضافة طلب تعويض عن يوم راحه للموظف {newEntity.EmployeeCode}",
                    AuditType = AuditTypes.Insert
                });

                LogAsync(request, userCode.GetValueOrDefault(), SystemMenus.CompensationRequestForADayOfRestGeneration, loggingModels,
                    connectionString, loggingConnectionString, newEntity.RecordAddDate);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Adds or edits the request row depending on whether it has an id. It returns false with a
        /// message when the repository reports no affected rows or throws, and the caller then
        /// leaves the transaction uncompleted.
        /// </summary>
        private bool SaveCompensationRequestForADayOfRest(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest, ref string errorMessage)
        {
            try
            {
                using (var compensationRequestForADayOfRestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage))
                {

                    if (compensationRequestForADayOfRest.CompensationRequestForADayOfRestId != null)
                    {
                        compensationRequestForADayOfRestRepo.Edit(compensationRequestForADayOfRest);

                    }
                    else
                    {
                        // Add returns the new id, which is written back onto the model for the
                        // signatures and notifications that follow.
                        compensationRequestForADayOfRest.CompensationRequestForADayOfRestId = compensationRequestForADayOfRestRepo.Add(compensationRequestForADayOfRest);
                    }
                    // OperationResult is read after either branch, so both Add and Edit must set
                    // it; zero or a negative value counts as failure.
                    if (compensationRequestForADayOfRestRepo.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The exception goes to the error log, and the user sees only the general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Compensation Request For A Day Of Rest Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Resolves a user id to its user name for the inactive-user error messages.
        /// </summary>
        private string GetUserName(int userId)
        {
            SecurityUserRepository securityUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            SecurityUserModel managerUser = securityUserRepo.GetById(userId);
            string userName = managerUser.UserName;
            return userName;
        }

        /// <summary>
        /// Resolves the approvers of the request's track, fills the mail list and first-signer user
        /// ids, and inserts one signature row per approver. Ordered and unordered tracks follow
        /// different rules. Any unresolved non-skippable step aborts with a message naming that
        /// step's user type.
        /// </summary>
        private bool SaveRequestSignatures(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // On an edit, signatures are rebuilt only if this configuration flag is set.
                // Otherwise no rows are built, and the method returns true after only collecting
                // mail addresses.
                bool deleteSignatureAndAddInRequestModified = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterCodes.WFDeleteSignatureAndAddInRequestModified).ConfigValue);

                var trackRepo = new TrackRepository(ConnectionString, CurrentLanguage);
                var track = trackRepo.GetById(compensationRequestForADayOfRest.TrackCode);
                var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var empDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                var requestSignatures = new List<CompensationRequestForADayOfRestSignatureModel>();
                // Counts the skippable steps dropped so far. Later steps shift their StepNumber
                // down by this count, so the stored steps stay consecutive.
                int skippedUsersCount = 0;
                // An ordered track approves one step at a time, so only the lowest step's approver
                // is checked for delegation and mailed now.
                if (track.IsOrdered)
                {
                    // First throws if the track has no detail rows; the catch below then reports a
                    // general error.
                    var trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();
                    var employeeInTrack = empRepo.GetEmployeeByUserType(compensationRequestForADayOfRest.EmployeeCode, trackDetail.UserTypeId
                        , trackDetail.UserId, string.Empty, string.Empty);
                    // The first step can never be skipped; a missing approver or a user id of 0
                    // fails the save.
                    if (employeeInTrack == null || employeeInTrack.UserId == 0)
                    {
                        errorMessage = (string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName));
                        return false;
                    }

                    // Looks up whether the first approver has delegated this request type, for
                    // this requesting employee, as of the record add date.
                    var delegator = empDelegationRepo.GetDelegatorId(compensationRequestForADayOfRest.RecordAddDate,
                            employeeInTrack.EmployeeCode, (RequestType)RequestTypeInt, compensationRequestForADayOfRest.EmployeeCode);

                    // A delegation with no user account fails the save just like a missing
                    // approver.
                    if (delegator != null && delegator.UserId == 0)
                    {
                        errorMessage = (string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName));
                        return false;
                    }

                    if (delegator != null)
                    {
                        if (delegator.Active == (int)CommonCodes.No)
                        {
                            errorMessage = (string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegator.UserId), trackDetail.UserTypeName));
                            return false;
                        }
                    }
                    if (employeeInTrack.Active == (int)CommonCodes.No)
                    {
                        errorMessage = (string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employeeInTrack.UserId), trackDetail.UserTypeName));
                        return false;
                    }

                    // Only the person who must act first (the delegate if there is one) is mailed
                    // on an ordered track.
                    lstMailAddresses.Add(delegator != null ? delegator : employeeInTrack);
                    if (isAdd || deleteSignatureAndAddInRequestModified)
                    {
                        // The first signature row goes to the delegate when there is one, keeps
                        // the track's own step number and is marked as the Initial turn.
                        var userId = delegator != null ? delegator.UserId : employeeInTrack.UserId;
                        requestSignatures.Add(new CompensationRequestForADayOfRestSignatureModel
                        {
                            UserId = userId,
                            StepNumber = trackDetail.StepNumber,
                            Turn = (int)ApproveTurns.Initial,
                            Approved = (byte)RowApproveStatus.LeaveWithoutApprove,
                            CompensationRequestForADayOfRestId = compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                            UserTypeCode = trackDetail.UserTypeId
                        });

                        // Later steps are queued as Repetitive-turn rows; these approvers get no
                        // delegation lookup and are not added to the mail list.
                        foreach (var track_Detail in track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            var employee = empRepo.GetEmployeeByUserType(compensationRequestForADayOfRest.EmployeeCode, track_Detail.UserTypeId
                        , track_Detail.UserId, string.Empty, string.Empty);
                            // A missing approver on a skippable step is dropped and counted. For
                            // example, with steps 1 to 4 and step 2 skipped, steps 3 and 4 are
                            // stored as 2 and 3.
                            if (employee == null || employee.UserId == 0)
                            {
                                if (track_Detail.Skippable)
                                {
                                    skippedUsersCount++;
                                    continue;
                                }
                                else
                                {
                                    errorMessage = (string.Format(ValidationMessageRes.EmployeeInTrackNotFound, track_Detail.UserTypeName));
                                    return false;
                                }
                            }

                            // An inactive approver fails the save unless the step is skippable, in
                            // which case it is dropped and counted like a missing one.
                            if (employee.Active == (int)CommonCodes.No)
                            {
                                if (!track_Detail.Skippable)
                                {
                                    errorMessage = (string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), track_Detail.UserTypeName));
                                    return false;
                                }
                                skippedUsersCount++;
                                continue;

                            }
                            if (employee != null)
                            {
                                requestSignatures.Add(new CompensationRequestForADayOfRestSignatureModel
                                {
                                    UserId = employee.UserId,
                                    StepNumber = track_Detail.StepNumber - skippedUsersCount,
                                    Approved = (byte)RowApproveStatus.LeaveWithoutApprove,
                                    Turn = (int)ApproveTurns.Repetitive,
                                    CompensationRequestForADayOfRestId = compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                                    UserTypeCode = track_Detail.UserTypeId
                                });
                            }
                        }
                    }
                }
                else
                {
                    // In an unordered track every step's approver is resolved, mailed and given an
                    // Initial-turn row at once, in the order the track details are stored.
                    foreach (var trackDetail in track.WF_TrackDetail)
                    {
                        var employeeInTrack = empRepo.GetEmployeeByUserType(compensationRequestForADayOfRest.EmployeeCode, trackDetail.UserTypeId
                        , trackDetail.UserId, string.Empty, string.Empty);
                        if (employeeInTrack == null || employeeInTrack.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippedUsersCount++;
                                continue;
                            }
                            else
                            {
                                errorMessage = (string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName));
                                return false;
                            }
                        }
                        if (employeeInTrack != null)
                        {
                            var delegator = empDelegationRepo.GetDelegatorId(compensationRequestForADayOfRest.RecordAddDate,
                            employeeInTrack.EmployeeCode, (RequestType)RequestTypeInt, compensationRequestForADayOfRest.EmployeeCode);

                            // A delegation without a user account skips the step when it is
                            // skippable and fails otherwise.
                            if (delegator != null && delegator.UserId == 0)
                            {
                                if (trackDetail.Skippable)
                                {
                                    skippedUsersCount++;
                                    continue;
                                }
                                else
                                {
                                    errorMessage = (string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName));
                                    return false;
                                }
                            }

                            // A valid delegate replaces the approver for both the mail list and
                            // the signature row.
                            if (delegator != null && delegator.UserId > 0)
                            {
                                employeeInTrack = delegator;
                            }
                            lstMailAddresses.Add(employeeInTrack);
                            if (isAdd || deleteSignatureAndAddInRequestModified)
                            {
                                var userId = delegator != null ? delegator.UserId : employeeInTrack.UserId;
                                requestSignatures.Add(new CompensationRequestForADayOfRestSignatureModel
                                {
                                    UserId = userId,
                                    StepNumber = trackDetail.StepNumber - skippedUsersCount,
                                    Approved = (byte)RowApproveStatus.LeaveWithoutApprove,
                                    Turn = (int)ApproveTurns.Initial,
                                    CompensationRequestForADayOfRestId = compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                                    UserTypeCode = trackDetail.UserTypeId
                                });
                            }

                        }
                    }
                }
                // The rows are inserted in one AddRange, and success depends on the repository's
                // OperationResult being positive.
                if (requestSignatures.Any())
                {
                    var compensationRequestForADayOfRestSignatureRepo = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage);
                    compensationRequestForADayOfRestSignatureRepo.AddRange(requestSignatures);
                    // userIdz are the users who get the first push notification. On an ordered
                    // track only rows with StepNumber 1 are kept; otherwise every approver's user
                    // id is kept, with duplicates removed.
                    userIdz = requestSignatures.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserId).Distinct().ToList();
                    return compensationRequestForADayOfRestSignatureRepo.OperationResult > 0;

                }
                else
                {
                    // An empty row list counts as success. This covers an edit without the rebuild
                    // flag, or a track whose steps were all skipped.
                    return true;
                }

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Compensation Request For A Day Of Rest Error");
                errorMessage = (ValidationMessageRes.GeneralError);
                return false;

            }
        }



        /// <summary>
        /// Builds the email for a request: it picks the template by code and by the requesting
        /// employee's level, renders the body with Razor over the shared template fields, and can
        /// append the employee's name to the subject.
        /// </summary>
        private global::Models.Common.EmailTemplateModel GetEmailTemplateForRequest(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest,
            EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {

            // The signed-in user is used as the signatory name; with no linked employee, code 0 is
            // looked up.
            var currentEmployee = CurrentUser.EmployeeCode.GetValueOrDefault();
            var signatureLink = GetSignatureLink(RequestTypeInt, compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault());
            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepo.GetEmpInfoForEmailTemplate(compensationRequestForADayOfRest.EmployeeCode);
            var currentEmp = employeeRepo.GetEmployeeName(currentEmployee);
            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A null employee level is passed as 0 when choosing the template variant.
            var emailTemplateModel = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, (byte?)employee.LevelCode.GetValueOrDefault(), null);
            var bodyModel = GetTemplateFields(signatureLink, compensationRequestForADayOfRest,
                lstMailAddresses, currentEmp, employee);

            emailTemplateModel.Body = emailTemplateModel.Body.RazorParse(bodyModel);

            // SubjectAppendCode selects the Arabic or English employee name. Any other code
            // appends an empty string, which still adds a trailing space to the subject.
            if (emailTemplateModel.SubjectAppendCode != null)
            {
                var subjectAppendTest = string.Empty;
                switch ((SubjectAppendItems)emailTemplateModel.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameArabic:
                        subjectAppendTest = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEnglish:
                        subjectAppendTest = employee.English_Name;
                        break;
                }
                emailTemplateModel.Subject = emailTemplateModel.Subject + " " + subjectAppendTest;
            }
            return emailTemplateModel;
        }


        #endregion

        #region Delete
        /// <summary>
        /// Deletes a request, allowed only for its creator and only while it has no approvals.
        /// Unlike edit, a cancel request (MainType 1) can also be deleted under this rule.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CompensationRequestForADayOfRestDelete))
            {
                return View(UnAuthorized);
            }

            try
            {
                var repo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);

                var model = repo.GetDetailsById(id);
                if (model.HaveAnyApproval || model.RecordAddBy != CurrentUser.UserCode)
                {
                    return Json(new { result = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });

                }

                CompensationRequestForADayOfRestModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The snapshot must be read before Delete, because afterwards the row no
                    // longer exists to be logged.
                    oldEntity = repo.GetByIdForLogData(id);
                }

                repo.Delete(id);

                bool result;
                string message;
                // A positive OperationResult from the repository means the row was removed.
                if (repo.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (result && AppSettings.AuditingDataEnabled)
                {
                    //  save log
                    LogDataDelete(oldEntity);
                }

                if (result)
                {
                    // On success the workflow hub is refreshed so open request lists can update.
                    StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
                }

                return Json(new { result = result, message = message });
            }
            catch (Exception ex)
            {
                // Any exception, including one from the lookup or the delete itself, is logged and
                // reported as a general error.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Compensation Request For A Day Of Rest Error");

                return Json(new { result = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Logs a deletion on a background thread, and adds a second entry when the deleted row was
        /// a cancel request.
        /// </summary>
        private void LogDataDelete(CompensationRequestForADayOfRestModel oldEntity)
        {
            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread((t) =>
            {
                string logRemarks = $"Removing Compensation Request For A Day Of Rest for Employee {oldEntity.EmployeeCode}";
                string logRemarksAr = $"حذف طلب تعويض عن يوم راحه {oldEntity.EmployeeCode}";
                var loggingModels = new List<LoggingModel>
                {
                    new LoggingModel
                    {
                        OldEntity = oldEntity,
                        Remarks = logRemarks,
                        RemarksAr = logRemarksAr,
                        AuditType = AuditTypes.Delete
                    }
                };
                // A deleted cancel request also logs its original request going from Closed true
                // to Closed false, the reverse of what LogDataCancel records.
                if (oldEntity.CancelRequestNumber != null)
                {
                    loggingModels.Add(new LoggingModel
                    {
                        OldEntity = new CompensationRequestForADayOfRestModel
                        {
                            CompensationRequestForADayOfRestId = oldEntity.CancelRequestNumber,
                            Closed = true
                        },
                        Remarks = logRemarks,
                        RemarksAr = logRemarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new CompensationRequestForADayOfRestModel
                        {
                            CompensationRequestForADayOfRestId = oldEntity.CancelRequestNumber,
                            Closed = false
                        }
                    });
                }

                LogAsync(request, userCode, SystemMenus.CompensationRequestForADayOfRestGeneration, loggingModels,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        #endregion

        #region Cancel

        /// <summary>
        /// Cancelling does not change the original row directly. It inserts a new request with
        /// MainType 1 that points back to the original through CancelRequestNumber, and routes it
        /// through the approval track again.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(long id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CompensationRequestForADayOfRestCancel))
            {
                return View(UnAuthorized);
            }

            List<int> userIdz = new List<int>();
            bool result;
            string message = string.Empty;
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                CompensationRequestForADayOfRestRepository repo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);

                // item refers to the same object as oldItem, so the fields below change that
                // loaded instance into the cancel request.
                var oldItem = repo.GetById(id);
                var item = oldItem;
                // Clearing the id makes the repository insert a new row, and CancelRequestNumber
                // links that row to the original.
                item.CompensationRequestForADayOfRestId = null;
                item.MainType = 1;
                item.Closed = false;
                item.CancelRequestNumber = id;
                item.RecordAddDate = currentDateTime;
                item.AddDateHijri = Helper.DateUtilities.ConvertDateToHijri(currentDateTime, 0);
                item.RecordAddBy = CurrentUser.UserCode;
                item.DepartmentApproval = 0;
                item.HRApproval = 0;
                var lstMailAddresses = new List<EmployeeModel>();
                using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // CancelCompensation returns the new request's id, which the signature rows
                    // and notifications below use.
                    item.CompensationRequestForADayOfRestId = repo.CancelCompensation(item);
                    if (repo.OperationResult > 0)
                    {
                        // Signatures are always built for a cancel (isAdd true), whatever the
                        // rebuild flag says, because the cancel request is a new row.
                        result = SaveRequestSignatures(item, true, ref message, ref lstMailAddresses, ref userIdz);
                    }
                    else
                    {
                        result = false;
                        message = CompensationRequestForADayOfRestRes.CancelCompensationRequestFailed;
                    }
                    if (result)
                    {
                        transactionScope.Complete();
                    }
                }

                if (result)
                {
                    // The mobile notification depends on the request type's IsMobile setting and
                    // uses the canceled-request template.
                    var requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                    var requestType = requestTypeRepo.GetById(RequestTypeInt);
                    if (requestType.IsMobile)
                    {
                        var signatureId = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, CurrentLanguage).GetSignatureIdForNotificationFirstSign(item.CompensationRequestForADayOfRestId.GetValueOrDefault());
                        var firebaseNotificationModel = new FirebaseNotificationCommenModel
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = item.TrackCode,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = (int)MobileNotificationTemplateCodes.CompensationRequestCanceled,
                            SignatureLink = GetSignatureLink(RequestTypeInt, item.CompensationRequestForADayOfRestId.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = item.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };
                        SendFirebaseNotification(item, firebaseNotificationModel);
                    }

                        // Unlike Save, the cancel email is sent whenever the cancel commits,
                        // without checking SendEmailNotification, and it uses the second email
                        // template code.
                        var emailModel = GetEmailTemplateForRequest(item, EmailTemplateCodes.CompensationRequestForADayOfRest2, lstMailAddresses);
                        SendMailWithEmbeddedImagesAsync(RequestType.CompensationRequestForADayOfRest, item.TrackCode, lstMailAddresses, null, null, emailModel.Subject, emailModel.Body, item.CompensationRequestForADayOfRestId.GetValueOrDefault());

                        message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                        if (AppSettings.AuditingDataEnabled)
                        {
                            // The audit entry receives the original id and the new cancel
                            // request's id.
                            LogDataCancel(id, item.CompensationRequestForADayOfRestId.GetValueOrDefault());
                        }
                }

                if (result)
                {
                    StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
                }

                return Json(new { result = result, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Compensation Request For A Day Of Rest Error");

                return Json(new { result = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Logs a cancel on a background thread as two entries: the original request moving from
        /// Closed false to true, and the insertion of the new cancel request read back from the
        /// database.
        /// </summary>
        private void LogDataCancel(long compensationRequestForADayOfRestId, long compensationRequestForADayOfRestIdCancelled)
        {

            HttpRequestBase request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread((t) =>
            {

                CompensationRequestForADayOfRestModel oldEntityCancelRequest = new CompensationRequestForADayOfRestRepository(connectionString, CurrentLanguage).GetByIdForLogData(compensationRequestForADayOfRestIdCancelled);
                string logRemarks = $"Cancelling Compensation Request For A Day Of Rest for Employee {oldEntityCancelRequest.EmployeeCode}";
                string logRemarksAr = $"إلغاء طلب تعويض عن يوم راحه {oldEntityCancelRequest.EmployeeCode}";
                var loggingModels = new List<LoggingModel>
                {
                    new LoggingModel
                    {
                        OldEntity = new CompensationRequestForADayOfRestModel
                        {
                            CompensationRequestForADayOfRestId = compensationRequestForADayOfRestId,
                            Closed = false
                        },
                        Remarks = logRemarks,
                        RemarksAr = logRemarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new CompensationRequestForADayOfRestModel
                        {
                            CompensationRequestForADayOfRestId = compensationRequestForADayOfRestId,
                            Closed = true
                        }
                    },
                    new LoggingModel
                    {
                        Remarks = logRemarks,
                        RemarksAr = logRemarksAr,
                        AuditType = AuditTypes.Insert,
                        NewEntity = oldEntityCancelRequest
                    }
                };
                LogAsync(request, userCode, SystemMenus.CompensationRequestForADayOfRestGeneration, loggingModels,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
        #endregion

        /// <summary>
        /// Returns a compensation allowance type as JSON for the form, including the VacationType
        /// that decides the day-off check on save.
        /// </summary>
        public JsonResult GetCompensationType(int id)
        {
            var model = new CompensationAllowanceTypeRepository(ConnectionString, CurrentLanguage).GetById(id);
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the factor type data of an allowance type as JSON.
        /// </summary>
        public JsonResult GetFactorTypes(int id)
        {
            var model = new CompensationAllowanceTypeRepository(ConnectionString, CurrentLanguage).GetFactorTypeById(id);
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Supplies the form's employee-dependent fields in one call: the track for the given
        /// request type, the position, the overload-budget flag and the cost center.
        /// </summary>
        public JsonResult GetEmployeeInfo(int employeeId, int requestTypeId)
        {
            var emp = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var costCenter = emp.GetEmployeeCostCenter(employeeId);
            var employeeTrack = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            var employeeData = emp.GetById(employeeId);
            var employeeTrackData = employeeTrack.GetEmployeeTrack(employeeId, requestTypeId, false);
            return Json(new { trackName = employeeTrackData.TrackName, trackCode = employeeTrackData.TrackId, position = employeeData.PositionName, isOverLoadBudget = employeeTrackData.IsOverloadBudget, costCenter = costCenter }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult CompensationRequestReport(int id)
        {
            // The report view receives a SQL-style where clause on the request id, built from the
            // integer parameter.
            ViewBag.Filter = string.Format(@"where [WF_CompensationRequestForADayOfRest].CompensationRequestForADayOfRestId={0}", id);
            return Request.IsAjaxRequest() ? PartialView("ReportForRowByFilter") : View("ReportForRowByFilter");
        }


        #region Firebase
        /// <summary>
        /// Copies the connection string, language and current employee onto the model before
        /// starting the thread, so the template lookup inside the thread reads only that model. The
        /// thread then renders the template and sends it through the single-argument overload.
        /// </summary>
        private void SendFirebaseNotification(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            new System.Threading.Thread((t) =>
            {
                firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(compensationRequestForADayOfRest, firebaseNotification);
                SendFirebaseNotification(firebaseNotification);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Loads the mobile template for this notification type and request type, then renders both
        /// the English and the Arabic body with the same fields used for email.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(CompensationRequestForADayOfRestModel compensationRequestForADayOfRest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var employeeRepo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var employee = employeeRepo.GetEmpInfoForEmailTemplate(compensationRequestForADayOfRest.EmployeeCode);
            var notificationTemplateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            var notificationTemplate = notificationTemplateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var currentEmp = employeeRepo.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());

            var bodyModel = GetTemplateFields(firebaseNotification.SignatureLink, compensationRequestForADayOfRest, firebaseNotification.MailingList, currentEmp, employee);
            notificationTemplate.Body = notificationTemplate.Body.RazorParse(bodyModel);
            notificationTemplate.Arabic_Body = notificationTemplate.Arabic_Body.RazorParse(bodyModel);
            return notificationTemplate;
        }
        /// <summary>
        /// Builds the placeholder values shared by email and mobile templates, taking names from
        /// the requesting employee, the signatory and the recipient list.
        /// </summary>
        private CompensationRequestDayFields GetTemplateFields(string signatureLink, CompensationRequestForADayOfRestModel compensationRequestForADayOfRest,
        List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {

            string receiverUserNameAr;
            string receiverUserNameEn;

            // More than one recipient is addressed collectively as "All" (or the Arabic
            // equivalent), a single recipient by name, and an empty list with empty strings.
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

            // The request date is formatted as yyyy-MM-dd. A null signatory gives empty signatory
            // names, while employee is used without a null check.
            var bodyFields = new CompensationRequestDayFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = compensationRequestForADayOfRest.RequestDate.ToString("yyyy-MM-dd"),
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink
            };
            return bodyFields;
        }
        #endregion
    }
}
