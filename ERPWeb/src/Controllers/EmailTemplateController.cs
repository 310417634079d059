/*
 * Backs the email-template screens and their JSON endpoints: a Kendo grid listing, the add/edit
 * form and its post, deletion, and several small JSON lookup lists. Each action builds its own
 * EmailTemplateRepository from the controller's ConnectionString and CurrentLanguage, so requests
 * share no data state apart from the injected workflow service that Index uses. Save and Delete
 * check the user's privilege first, call the repository, and read its OperationResult to pick the
 * JSON success flag and message. When data auditing is on, they take before and after snapshots
 * and hand them to a background thread that writes the audit trail. GetDynamicFieldsByType maps a
 * template type to a fields class and turns its Display-annotated properties into label and
 * placeholder pairs.
 */
using BLL.Base;
using BLL.Base.Services.EntityHistory;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using Models.AdminComm;
using Models.Base;
using Models.Base.Services.QueryFuncHelper;
using Models.Common;
using Models.Security;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Controller for the email-template screens, built on BaseController. BaseController supplies
    /// CheckAuthorization, UnAuthorized, ConnectionString, LoggingConnectionString,
    /// CurrentLanguage, CurrentUser, GetModelError and LogAsync, which these actions depend on.
    /// </summary>
    public class EmailTemplateController : BaseController
    {
        /// <summary>
        /// Workflow API client supplied through the constructor. In this controller it is read only
        /// by Index, to load the request types; every other action talks to repositories directly.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        /// <summary>
        /// Takes the workflow service by constructor injection, so the dependency container must be
        /// able to resolve IApiWorkFlowService before this controller can be created.
        /// </summary>
        public EmailTemplateController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;

        }
        /// <summary>
        /// Entry page for the template list. It is async only because it awaits the workflow
        /// service; the request types it fetches are handed to the view through ViewBag rather than
        /// through a model.
        /// </summary>
        [Audit]
        public async System.Threading.Tasks.Task<ActionResult> Index()
        {
            // A user without the View privilege gets the UnAuthorized view back, and the workflow
            // service is never called.
            if (!CheckAuthorization((int)CommonPrivileges.View))
            {
                return View(UnAuthorized);
            }

            // The awaited result wraps its payload in Response. That payload is materialised with
            // ToList so the view receives a concrete list in ViewBag.RequestTypes.
            var reqTypes = await _apiWfService.GetRequestTypeList();
            ViewBag.RequestTypes = reqTypes.Response.ToList();
            
            return View();
        }
        /// <summary>
        /// Kendo grid read endpoint. The three nullable codes are optional filters; null values are
        /// passed to GetAll unchanged, so how a null narrows or widens the result is up to the
        /// repository.
        /// </summary>
        public ActionResult EmailTemplate_Read([DataSourceRequest] DataSourceRequest request,
            int? srchAppModuleCode, int? srchEmailTemplateTypeCode , int? srchRequestTypeCode )
        {
            // A new repository per call, bound to the current connection string and language. The
            // language setting can shape which localized names come back.
            EmailTemplateRepository repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            var list = repository.GetAll(srchAppModuleCode, srchEmailTemplateTypeCode ,srchRequestTypeCode);
            // ToDataSourceResult applies the grid's paging, sorting, filtering and grouping from
            // the DataSourceRequest to the list the repository returned. AllowGet is required
            // because MVC refuses to send JSON in answer to a GET unless told to.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET form for a template. A present id means edit and an absent id means create, and that
        /// choice also decides which privilege is checked.
        /// </summary>
        public ActionResult Save(int? id)
        {
            // The privilege depends on the id. For example, Save(12) needs Update, while Save()
            // with no id needs Insert.
            CommonPrivileges recordPrivilege = id != null ? CommonPrivileges.Update : CommonPrivileges.Insert;
            if (!CheckAuthorization((int)recordPrivilege))
            {
                return View(UnAuthorized);
            }
            EmailTemplateModel model;
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // Edit path. The stored template is loaded by key, then the module and request-type
            // codes are copied from its EmailTemplateType onto the model's own properties, so the
            // view gets those values on the model it binds to.
            if (id != null)
            {
                // The cast assumes id has a value, which the enclosing check guarantees. GetById's
                // result is dereferenced straight away, so the key must match an existing
                // template.
                model = repository.GetById((int)id);
                model.AppModuleCode = model.EmailTemplateType.AppModuleCode;
                model.RequestTypeCode = model.EmailTemplateType.RequestTypeCode;
            }
            else
            {
                // Create path. A blank model is built with IsDefault set to false, so a new
                // template starts out as not the default.
                model = new EmailTemplateModel();
                model.IsDefault = false;
            }

            // A request carrying the XMLHttpRequest header gets only the partial view markup. A
            // normal browser request gets the full page with its layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Posted form handler, used for both insert and update. It always answers with JSON of the
        /// form { success, message }, apart from the UnAuthorized view.
        /// </summary>
        [HttpPost]
        public ActionResult Save(EmailTemplateModel model)
        {
            // This post is gated by the Save privilege rather than by the Insert or Update
            // privilege that the GET form checks.
            if (!CheckAuthorization((int)CommonPrivileges.Save))
            {
                return View(UnAuthorized);
            }
            // Failed model binding or validation stops here, before any database read.
            // GetModelError builds the message that is sent back with success set to false.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            bool success;
            string message;
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A posted EmailTemplateCode marks an existing record. A null code means a new one,
            // and the same test picks Edit or Add further down.
            var isEdit = model.EmailTemplateCode != null;
            EmailTemplateModel oldEntity = null;
            // The pre-edit snapshot is read before Edit runs, because afterwards the stored row
            // already holds the new values. It is read only when auditing is on and the record is
            // an existing one, so oldEntity stays null for inserts.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEntity = repository.GetById((int)model.EmailTemplateCode);
            }
            //handle validation
            if (model.EmailTemplateTypeCode == (int)EmailTemplateTypes.SendMailConfirmationRequestJobType)
            {
                // The one-template-per-job-type rule applies only when a job type is chosen. With
                // a null JobTypeCode this template type skips the duplicate check entirely.
                if (model.JobTypeCode != null)
                {
                    // Fetches every stored template that has this template type and job type,
                    // which may include the record being edited.
                    List<EmailTemplateModel> x = repository.GetEmailTemplateJobType(model.EmailTemplateTypeCode, (int)model.JobTypeCode);

                    // The record being saved is left out of the count, so any remaining match
                    // means another template holds the same job type. For example, editing the
                    // only matching template leaves no other row and passes, while creating a
                    // second one sees 1 row and is rejected.
                    if (x.Count(t => t.EmailTemplateCode != model.EmailTemplateCode) > 0)
                    {
                        // A duplicate is reported as a normal JSON failure with a localized
                        // message. Nothing has been written to the database at this point.
                        return Json(new { success = false, message = Models.Common.Resources.EmailTemplateRes.EmailTemplateForJobTypeExist });
                    }
                }
            }
            // The write, the result check and the audit read all run inside this try. Any
            // exception from them ends in the GeneralError message rather than in an error page.
            try
            {
                // The record's key decides the operation. An existing key updates that row; a
                // missing key inserts a new one.
                if (model.EmailTemplateCode != null)
                {
                    repository.Edit(model);
                }
                else
                {
                    // Add returns the new key and it is stored back on the model. The audit step
                    // below depends on this, since it reloads the saved row by that key.
                    model.EmailTemplateCode = repository.Add(model);
                }

                // The repository reports its outcome through OperationResult instead of throwing.
                // Any code above Failed counts as success, and anything at or below it gives
                // SaveFailed.
                if (repository.OperationResult > (int)OperationResult.Failed)
                {
                    success = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The saved row is read back, not taken from the posted model, so the
                        // audit record shows what the database actually holds after the write.
                        var newEntity = repository.GetById((int)model.EmailTemplateCode);

                        // Starts the audit write on a background thread. The JSON response does
                        // not wait for the audit entry to be written.
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    // The repository reported a failure without throwing, so the user sees the
                    // generic SaveFailed message and no audit entry is written.
                    success = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                // The exception text goes to the application log under the "Save Email Template
                // Error" heading. The user sees only the generic GeneralError message.
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(),LogInterface.LogCategory.Exception, "Save Email Template Error");
            }
            // Anonymous-object shorthand, so the JSON keys come out as success and message, named
            // after the two locals.
            return Json(new { success, message });
        }

        /// <summary>
        /// Writes one audit entry for an insert or an update. The two cases are told apart by
        /// whether an old snapshot was passed in: a null oldEntity is logged as an Add, any other
        /// value as an Update.
        /// </summary>
        private void LogDataSave(EmailTemplateModel newEntity, EmailTemplateModel oldEntity)
        {

            // The request, user code and both connection strings are read into locals here, while
            // the request is still in progress. The thread body then uses these captured values
            // instead of reading controller members after the response may already have gone out.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // A dedicated thread runs the audit write. The state parameter of the lambda is never
            // used, and Start is called without an argument.
            Thread t = new Thread(state =>
            {
                const SystemMenus systemMenuCode = SystemMenus.EmailTemplatesMenuCode;
                // English and Arabic remarks are picked by the same null test, so the two
                // languages always describe the same operation.
                var auditTypeAr = oldEntity == null ? "إضافة نماذج البريد الالكترونى " : "تعديل نماذج البريد الالكترونى";
                var auditTypeEn = oldEntity == null ? "Inserting Email Template " : "Updating Email Template";
                // The audit type follows the same rule. For example, a new template saved with
                // auditing on has oldEntity null and is logged as AuditTypes.Add with the
                // "Inserting Email Template " remark.
                var auditType = oldEntity == null ? AuditTypes.Add : AuditTypes.Update;

                // A single LoggingModel holding the before and after snapshots. For an insert only
                // NewEntity carries data.
                LoggingModel logData = new LoggingModel();
                logData.OldEntity = oldEntity;
                logData.NewEntity = newEntity;
                logData.Remarks = auditTypeEn;
                logData.RemarksAr = auditTypeAr;
                logData.AuditType = auditType;
                // Hands the entry, wrapped in a one-item list, to LogAsync together with the
                // captured request data and the email-templates menu code. LogAsync uses the two
                // captured connection strings to reach the main and logging databases.
                LogAsync(request, userCode, systemMenuCode, new List<LoggingModel>() { logData }, connectionString, loggingConnectionString);

            })
            { IsBackground = true };
            // IsBackground means the thread does not keep the process alive. An audit write still
            // running when the application shuts down is ended with it.
            t.Start();
        }
        /// <summary>
        /// Deletes a template by key and answers with JSON. The repository's result code is turned
        /// into one of several specific refusal messages.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // A user without the Delete privilege gets the UnAuthorized view, and nothing is read
            // or deleted.
            if (!CheckAuthorization((int)CommonPrivileges.Delete))
            {
                return View(UnAuthorized);
            }
            bool success;
            string message;
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel oldEntity = null;
            // The snapshot has to be taken before deletion, since the row can no longer be read
            // afterwards. It is skipped when auditing is off, and then oldEntity stays null.
            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = repository.GetById(id);
            }
            try
            {
                // The repository signals refusals through OperationResult rather than through
                // exceptions. The branch below reads that code.
                repository.Delete(id);

                // As in Save, any code above Failed counts as a successful delete.
                if (repository.OperationResult > (int)OperationResult.Failed)
                {
                    success = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    // Known refusal codes get their own localized messages. Any other failing code
                    // falls through to the generic DeleteFailed message.
                    switch(repository.OperationResult)
                    {
                        // ReferenceToChildRecords means other data still points at this template,
                        // and the user is told the template is linked to a level.
                        case (int)OperationResult.ReferenceToChildRecords:
                            message = Models.Common.Resources.EmailTemplateRes.MsgEmailTemplateRelatedToLevel;
                            break;
                        // AlreadyUsed is reported with the message that a default template cannot
                        // be deleted.
                        case (int)OperationResult.AlreadyUsed:
                            message = Models.Common.Resources.EmailTemplateRes.MsgCannotDeleteDefaultTemplate;
                            break;
                        // Every other failing code, including Failed itself, gives the generic
                        // DeleteFailed message.
                        default:
                            message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is logged under "Delete Email Template Error" and reported as
                // GeneralError. The success flag stays false, so no audit entry follows.
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Email Template Error");
            }
            //Trail
            if (success && AppSettings.AuditingDataEnabled)
            {
                // Audit runs only after a confirmed delete with auditing on. The snapshot passed
                // here is the one read before deletion.
                LogDataDelete(oldEntity);
            }
            return Json(new { success, message });
        }

        /// <summary>
        /// Writes one Delete audit entry. It holds only the old snapshot and the English and Arabic
        /// removal remarks; NewEntity is left unset.
        /// </summary>
        private void LogDataDelete(EmailTemplateModel oldEntity)
        {

            // As in LogDataSave, request data is copied to locals on the request thread before the
            // background thread is started.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread t = new Thread(state =>
            {
                const SystemMenus systemMenuCode = SystemMenus.EmailTemplatesMenuCode;
                var auditTypeEn = "Removing Email Template";
                var auditTypeAr = "حذف  نماذج البريد الالكترونى ";

                List<LoggingModel> list = new List<LoggingModel>();
                // A list with a single entry is built for LogAsync, whose signature takes a list
                // of LoggingModel.
                list.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = auditTypeEn,
                    RemarksAr = auditTypeAr,
                    AuditType = AuditTypes.Delete,
                });
                // The same LogAsync call as in LogDataSave, tagged with the email-templates menu
                // code, so insert, update and delete audits are all filed under the same menu.
                LogAsync(request, userCode, systemMenuCode, list, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            t.Start();
        }

        /// <summary>
        /// Template types for an optional app module, filtered with the current user's code.
        /// Client-side output caching lets the browser reuse the response for the same URL for up
        /// to 60 seconds, so a newly added type may not show until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailTemplateTypes(int? appModuleCode)
        {
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // The user's code is passed so the repository can tailor the list to that user. The
            // browser-side cache belongs to that user's browser, so different users do not share a
            // cached answer.
            var dates = repository.GetEmailTemplateTypes(appModuleCode, CurrentUser.UserCode);

            return Json(dates, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Templates tied to a request type, fetched through GetEmailTemplateAfterTrack. The
        /// browser may cache the response for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailTemplateAfterTrack(int? requestTypeCode)
        {
            // A missing request type returns an empty JSON array at once, without creating a
            // repository or touching the database.
            if (requestTypeCode == null)
                return Json(new List<EmailTemplateModel>(), JsonRequestBehavior.AllowGet);

            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var dates = repository.GetEmailTemplateAfterTrack(requestTypeCode.Value);

            return Json(dates, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Same shape as GetEmailTemplateAfterTrack but backed by GetEmailTemplateGeneralType. A
        /// null request type again returns an empty array.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailTemplateGeneralType(int? requestTypeCode)
        {
            // The early return keeps the .Value call below from running on a null code.
            if (requestTypeCode == null)
                return Json(new List<EmailTemplateModel>(), JsonRequestBehavior.AllowGet);

            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var dates = repository.GetEmailTemplateGeneralType(requestTypeCode.Value);

            return Json(dates, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Template types filtered by both app module and request type. It uses the same repository
        /// method as GetEmailTemplateTypes, with the request type passed as an extra argument.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailTemplateTypeByRequestType(int? appModuleCode,int? requestTypeCode)
        {
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // The argument order is module, user, request type. Either nullable code can be null
            // and is passed through unchanged.
            var dates = repository.GetEmailTemplateTypes(appModuleCode, CurrentUser.UserCode,requestTypeCode);

            return Json(dates, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Templates of one template type through GetEmailTemplateByType. A null type code is
        /// passed on as is, unlike the request-type endpoints, which return early on null.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmailTemplateTypesByType(int? emailTemplateTypeCode)
        {
            var repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // The repository decides what a null emailTemplateTypeCode returns; this action adds
            // no guard.
            var dates = repository.GetEmailTemplateByType(emailTemplateTypeCode);

            return Json(dates, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Lists the merge fields a template of the given type may use. Each entry pairs a
        /// localized label with a placeholder snippet that refers to one property of the fields
        /// class matched to that type.
        /// </summary>
        public JsonResult GetDynamicFieldsByType(int templateType)
        {
            object fields;

            // Only the runtime type of each new instance matters. The loop below reads the type's
            // properties and their attributes, never their values. Each case label must be a
            // distinct constant, so listing a template type twice here fails to compile.
            switch (templateType)
            {
                // The nine vacation template types share TransactionFields, so they all offer the
                // same set of merge fields.
                case (int)EmailTemplateTypes.VacationRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.VacationRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.VacationRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.VacationNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.VacationDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.VacationDisclaimerCardOwner:
                case (int)EmailTemplateTypes.VacationHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.VacationClosedTransaction:
                case (int)EmailTemplateTypes.VacationDisclaimerCardOwnerInHousing:
                fields = new TransactionFields();
                    break;
                // The six air-ticket request and reply types map to TransactionReplyFields, a
                // class separate from the air-ticket workflow group further down.
                case (int)EmailTemplateTypes.GetAirTicketRequest:
                case (int)EmailTemplateTypes.GetAirTicketRequestReply:
                case (int)EmailTemplateTypes.GetAirTicketRequestDecline:
                case (int)EmailTemplateTypes.AirTicketDeliveryNotification:
                case (int)EmailTemplateTypes.ContactAirTicketTrip:
                case (int)EmailTemplateTypes.AirTicketHrDepartmentApprovedTransaction:
                fields = new TransactionReplyFields();
                    break;
                // RequestApprove on its own maps to DecisionFields.
                case (int)EmailTemplateTypes.RequestApprove:
                    fields = new DecisionFields();
                    break;
                // The four hire-employee request types map to the workflow VacationRequestFields
                // class, so they offer the same placeholders as that class defines.
                case (int)EmailTemplateTypes.HireEmployeeRequestCreatedTransaction:
                case (int)EmailTemplateTypes.HireEmployeeRequestApprovedTransaction:
                case (int)EmailTemplateTypes.HireEmployeeRequestDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.HireEmployeeRequestDirectManagerApprovedTransaction:
                    fields = new Models.WorkFlow.VacationRequestFields();
                    break;
                case (int)EmailTemplateTypes.PermissionRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.PermissionRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.PermissionRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.PermissionNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.PermissionDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.PermissionClosedTransaction:
                    fields = new Models.WorkFlow.PermissionRequestFields();
                    break;
                case (int)EmailTemplateTypes.EmployeeApprovalSubmittedTransaction:
                case (int)EmailTemplateTypes.EmployeeApprovalApprovedTransaction:
                case (int)EmailTemplateTypes.EmployeeApprovalDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.SendNotofication:
                    fields = new EmpTransactionFields();
                    break;
                case (int)EmailTemplateTypes.OvertimeRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.OvertimeRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.OvertimeRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.OvertimeDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.OvertimeNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.DayOffRequesterChanged:
                case (int)EmailTemplateTypes.TransferHoursFromRequesterToClientHrOfficer:
                case (int)EmailTemplateTypes.SubmitRequestOverTimeRequest:
                case (int)EmailTemplateTypes.RejectRequestOverTimeRequestByEnployee:
                case (int)EmailTemplateTypes.OvertimeClosedTransaction:
                    fields = new Models.WorkFlow.OverTimeRequestFields();
                    break;
                case (int)EmailTemplateTypes.AirTicketRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.AirTicketRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.AirTicketRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.AirTicketNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.AirTicketDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.AirTicketClosedTransaction:
                    fields = new Models.WorkFlow.AirTicketRequestFields();
                    break;
                case (int)EmailTemplateTypes.NewHireRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.NewHireRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.NewHireRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.NewHireNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.NewHireDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.NewHireClosedTransaction:
                    fields = new Models.WorkFlow.NewHireRequestFields();
                    break;
                case (int)EmailTemplateTypes.FingerPrintOfficerCreditHour:
                case (int)EmailTemplateTypes.FingerPrintRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.FingerPrintRequesterDeclinedTransaction:
                case (int)EmailTemplateTypes.FingerPrintOfficerRejectedTransaction:
                case (int)EmailTemplateTypes.FingerPrintOfficerResendTransaction:
                case (int)EmailTemplateTypes.FingerPrintRequesterClosedTransaction:
                    fields = new Models.WorkFlow.FingerPrintRequestFields();
                    break;
                case (int)EmailTemplateTypes.ResignationRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ResignationRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ResignationRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ResignationNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ResignationDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ResignationClosedTransaction:
                    fields = new Models.WorkFlow.ResignationRequestFields();
                    break;
                case (int)EmailTemplateTypes.CasualRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.CasualRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.CasualRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.CasualNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.CasualDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.CasualClosedTransaction:
                    fields = new Models.WorkFlow.CasualRequestFields();
                    break;
                case (int)EmailTemplateTypes.LoanRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.LoanRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.LoanRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.LoanNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.LoanDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.LoanClosedTransaction:
                    fields = new Models.WorkFlow.LoanRequestFields();
                    break;
                case (int)EmailTemplateTypes.PromotionRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.PromotionRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.PromotionRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.PromotionNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.PromotionDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.PromotionClosedTransaction:
                    fields = new Models.WorkFlow.PromotionRequestFields();
                    break;
                case (int)EmailTemplateTypes.CombinedVacationsRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.CombinedVacationsRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.CombinedVacationsRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.CombinedVacationsNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.CombinedVacationsDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.CombinedVacationsClosedTransaction:
                case (int)EmailTemplateTypes.SignCombinedVacationEmployee:
                    fields = new Models.WorkFlow.CombinedVacationsRequestFields();
                    break;
                // All fourteen expiry-notification types share ExpiryNotificationFields from the
                // personnel dashboard models.
                case (int)EmailTemplateTypes.NotificationExpiryEDLetterSent:
                case (int)EmailTemplateTypes.NotificationExpiryLicenseSent:
                case (int)EmailTemplateTypes.NotificationExpiryTecomIdSent:
                case (int)EmailTemplateTypes.NotificationExpiryVisaSent:
                case (int)EmailTemplateTypes.NotificationExpiryTecomIdUaeSent:
                case (int)EmailTemplateTypes.NotificationExpiryMedicalInsuranceSent:
                case (int)EmailTemplateTypes.NotificationExpirySocialInsuranceSent:
                case (int)EmailTemplateTypes.NotificationExpiryEmiratesIdSent:
                case (int)EmailTemplateTypes.NotificationExpiryPassportExpirySent:
                case (int)EmailTemplateTypes.NotificationExpiryPassportOriginExpirySent:
                case (int)EmailTemplateTypes.NotificationExpirySecurityClearanceCardSent:
                case (int)EmailTemplateTypes.NotificationExpirySecurityClearanceCardMohSent:
                case (int)EmailTemplateTypes.NotificationExpiryBankCardSent:
                case (int)EmailTemplateTypes.NotificationExpiryWorkPermitSent:
                    fields = new Models.Dashboard.Personnel.ExpiryNotificationFields();
                    break;
                case (int)EmailTemplateTypes.EmployeeBirthdaySent:
                    fields = new Models.Dashboard.Personnel.EmployeeBirthDayFields();
                    break;
                case (int)EmailTemplateTypes.EmployeeRequiredDocumentSent:
                    fields = new Models.Dashboard.Personnel.EmployeeRequiredDocumentFields();
                    break;
                case (int)EmailTemplateTypes.MaintenanceRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.MaintenanceRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.MaintenanceRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.MaintenanceNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.MaintenanceDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.MaintenanceClosedTransaction:
                    fields = new Models.WorkFlow.MaintenanceRequestFields();
                    break;
                // The three event types, including the pending and absence variants, share
                // EventFields.
                case (int)EmailTemplateTypes.Event:
                case (int)EmailTemplateTypes.EventPending:
                case (int)EmailTemplateTypes.EventAbsence:
                    fields = new EventFields();
                    break;
                
                case (int)EmailTemplateTypes.PenaltyRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.PenaltyRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.PenaltyRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.PenaltyNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.PenaltyDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.PenaltyClosedTransaction:
                    fields = new Models.WorkFlow.PenaltyRequestFields();
                    break;
                case (int)EmailTemplateTypes.NewEmployeesRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.NewEmployeesRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.NewEmployeesRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.NewEmployeesNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.NewEmployeesDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.NewEmployeesClosedTransaction:
                    fields = new Models.WorkFlow.NewEmployeesRequestFields();
                    break;
                case (int)EmailTemplateTypes.BonusRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.BonusRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.BonusRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.BonusNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.BonusDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.BonusClosedTransaction:
                    fields = new Models.WorkFlow.BonusRequestFields();
                    break;
                case (int)EmailTemplateTypes.VehicleRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.VehicleRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.VehicleRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.VehicleNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.VehicleDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.VehicleClosedTransaction:
                    fields = new Models.WorkFlow.VehicleRequestFields();
                    break;
                case (int)EmailTemplateTypes.DisclaimerRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.DisclaimerRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.DisclaimerRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.DisclaimerNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.DisclaimerDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.DisclaimerClosedTransaction:
                    fields = new Models.WorkFlow.DisclaimerRequestFields();
                    break;
                case (int)EmailTemplateTypes.ChangeDayoffRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ChangeDayoffRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ChangeDayoffRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ChangeDayoffNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ChangeDayoffDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ChangeDayoffClosedTransaction:
                    fields = new Models.WorkFlow.ChangeDayoffRequestFields();
                    break;

                // The two multi-transaction triggered types use TransactionContentFields.
                case (int)EmailTemplateTypes.Emp_TransactionMulti_Triggered:
                case (int)EmailTemplateTypes.Emp_TransactionGetReplyMulti_Triggered:
                    fields = new TransactionContentFields();
                    break;
                case (int)EmailTemplateTypes.GeneralRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.GeneralRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.GeneralRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.GeneralNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.GeneralDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.GeneralClosedTransaction:
                    fields = new Models.WorkFlow.GeneralRequestFields();
                    break;
                // The six compensation-time types and the four compensation-incentive types, ten
                // in all, share CompensationRequestDayFields.
                case (int)EmailTemplateTypes.CompensationTimeRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.CompensationTimeRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.CompensationTimeRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.CompensationTimeNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.CompensationTimeDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.CompensationTimeClosedTransaction:
                case (int)EmailTemplateTypes.CompensationIncentiveRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.CompensationIncentiveRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.CompensationIncentiveRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.CompensationIncentiveClosedTransaction:
                    fields = new Models.WorkFlow.CompensationRequestDayFields();
                    break;
                case (int)EmailTemplateTypes.PurchasesRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.PurchasesRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.PurchasesRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.PurchasesNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.PurchasesDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.PurchasesClosedTransaction:
                    fields = new Models.WorkFlow.PurchasesRequestFields();
                    break;
                case (int)EmailTemplateTypes.RequisitionFormRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.RequisitionFormRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.RequisitionFormRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.RequisitionFormNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.RequisitionFormDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.RequisitionFormClosedTransaction:
                    fields = new Models.WorkFlow.RequisitionFormRequestFields();
                    break;
                case (int)EmailTemplateTypes.TransferRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.TransferRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.TransferRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.TransferNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.TransferDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.TransferClosedTransaction:
                    fields = new Models.WorkFlow.TransferRequestFields();
                    break;
                // The two push-error notifications each have their own fields class: one for the
                // first level and one for moving up a level.
                case (int)EmailTemplateTypes.NotificationErrorHappenedWhenPushingToFirstLevel:
                    fields = new Models.WorkFlow.NotificationFirstLevelFields();
                    break;
                case (int)EmailTemplateTypes.NotificationErrorHappenedWhenPushingMovedToUpLevel:
                    fields = new Models.WorkFlow.NotificationUpLevelFields();
                    break;
                case (int)EmailTemplateTypes.NewJobRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.NewJobRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.NewJobRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.NewJobNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.NewJobDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.NewJobClosedTransaction:
                    fields = new Models.WorkFlow.NewJobRequestFields();
                    break;
                case (int)EmailTemplateTypes.MonthlyEffectsRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.MonthlyEffectsRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.MonthlyEffectsRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.MonthlyEffectsNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.MonthlyEffectsDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.MonthlyEffectsClosedTransaction:
                    fields = new Models.WorkFlow.MonthlyEffectsRequestFields();
                    break;
                case (int)EmailTemplateTypes.StoreRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.StoreRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.StoreRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.StoreNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.StoreDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.StoreClosedTransaction:
                    fields = new Models.WorkFlow.StoreRequestFields();
                    break;
                case (int)EmailTemplateTypes.NotificationForNewDelegate:
                    fields = new Models.Personal.EmpDelegationFields();
                    break;
                case (int)EmailTemplateTypes.ResidenceRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ResidenceRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ResidenceRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ResidenceNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ResidenceDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ResidenceClosedTransaction:
                    fields = new Models.WorkFlow.ResidenceRequestFields();
                    break;
                case (int)EmailTemplateTypes.FinancialPaymentRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.FinancialPaymentDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentClosedTransaction:
                    fields = new Models.WorkFlow.FinancialPaymentRequestFields();
                    break;
                case (int)EmailTemplateTypes.FinancialPaymentHrRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentHrRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentHrRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentHrNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.FinancialPaymentHrDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.FinancialPaymentHrClosedTransaction:
                    fields = new Models.WorkFlow.FinancialPaymentHrRequestFields();
                    break;
                case (int)EmailTemplateTypes.ForgetMyAccount:
                case (int)EmailTemplateTypes.ApplicantAccountActivation:
                    fields = new Models.Recruitment.RecruitmentEvaluationFields();
                    break;
                    case (int)EmailTemplateTypes.InterviewInvitation:
                case (int)EmailTemplateTypes.JobOfferInvitation:
                    fields = new Models.Recruitment.EvaluationStatusFields();
                    break;

                case (int)EmailTemplateTypes.AcademicResearcher_Entry:
                case (int)EmailTemplateTypes.AcademicResearcher_Approved:
                case (int)EmailTemplateTypes.AcademicResearcher_Declined:
                case (int)EmailTemplateTypes.AcademicResearcher_Closed:
                    fields = new Models.WorkFlow.AcademicDto.AcademicResearchProfileModel();
                    break;
                case (int)EmailTemplateTypes.PublicationRequest_Entry:
                case (int)EmailTemplateTypes.PublicationRequest_Approved:
                case (int)EmailTemplateTypes.PublicationRequest_Declined:
                case (int)EmailTemplateTypes.PublicationRequest_Closed:
                    fields = new Models.WorkFlow.AcademicDto.PublicationRequestFields();
                    break;
                case (int)EmailTemplateTypes.ScientificActivityApproval_Entry:
                case (int)EmailTemplateTypes.ScientificActivityApproval_Approved:
                case (int)EmailTemplateTypes.ScientificActivityApproval_Declined:
                case (int)EmailTemplateTypes.ScientificActivityApproval_Closed:
                    fields = new Models.WorkFlow.AcademicDto.ScientificActivityRequestFields();
                    break;
                case (int)EmailTemplateTypes.CommitteesMembership_Entry:
                case (int)EmailTemplateTypes.CommitteesMembership_Approved:
                case (int)EmailTemplateTypes.CommitteesMembership_Declined:
                case (int)EmailTemplateTypes.CommitteesMembership_Closed:
                    fields = new Models.WorkFlow.AcademicDto.CommitteeRequestFields();
                    break;
                case (int)EmailTemplateTypes.ProfDevCommunityService_Entry:
                case (int)EmailTemplateTypes.ProfDevCommunityService_Approved:
                case (int)EmailTemplateTypes.ProfDevCommunityService_Declined:
                case (int)EmailTemplateTypes.ProfDevCommunityService_Closed:
                    fields = new Models.WorkFlow.AcademicDto.ProfDevCommunityServiceFields();
                    break;
                case (int)EmailTemplateTypes.Researcher_AwardRequest_Entry:
                case (int)EmailTemplateTypes.Researcher_AwardRequest_Approved:
                case (int)EmailTemplateTypes.Researcher_AwardRequest_Declined:
                case (int)EmailTemplateTypes.Researcher_AwardRequest_Closed:
                    fields = new Models.WorkFlow.AcademicDto.AwardRequestFields();
                    break;
                case (int)EmailTemplateTypes.SponserRequest_Entry:
                case (int)EmailTemplateTypes.SponserRequest_Approved:
                case (int)EmailTemplateTypes.SponserRequest_Declined:
                case (int)EmailTemplateTypes.SponserRequest_Closed:
                    fields = new Models.WorkFlow.AcademicDto.SponserRequestFields();
                    break;
                case (int)EmailTemplateTypes.PgSupervision_PF_Entry:
                case (int)EmailTemplateTypes.PgSupervision_PF_Approved:
                case (int)EmailTemplateTypes.PgSupervision_PF_Declined:
                case (int)EmailTemplateTypes.PgSupervision_PF_Closed:
                    fields = new Models.WorkFlow.AcademicDto.PgSupervisionRequestFields();
                    break;
               
                case (int)EmailTemplateTypes.RequesterSubmittedTransaction_NewSectionDepartRequest:
                case (int)EmailTemplateTypes.RequesterApprovedTransaction_NewSectionDepartRequest:
                case (int)EmailTemplateTypes.RequesterDeclinedApprovedTransaction_NewSectionDepartRequest:
                case (int)EmailTemplateTypes.NotificationTransactionCreatedPopup_NewSectionDepartRequest:
                case (int)EmailTemplateTypes.DirectManagerApprovedTransaction_NewSectionDepartRequest:
                case (int)EmailTemplateTypes.ClosedTransaction_NewSectionDepartRequest:
                fields = new Models.WorkFlow.NewSectionDepartRequestFields();
                    break;
                case (int)EmailTemplateTypes.ScholarshipRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ScholarshipRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ScholarshipRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ScholarshipNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ScholarshipDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ScholarshipClosedTransaction:
                    fields = new Models.WorkFlow.ScholarshipRequestFields();
                    break;
                case (int)EmailTemplateTypes.PrintBusinessCardRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.PrintBusinessCardRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.PrintBusinessCardRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.PrintBusinessCardNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.PrintBusinessCardDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.PrintBusinessCardClosedTransaction:
                    fields = new Models.WorkFlow.PrintBusinessCardRequestFields();
                    break;
                case (int)EmailTemplateTypes.BackToWorkRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.BackToWorkRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.BackToWorkRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.BackToWorkNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.BackToWorkDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.BackToWorkClosedTransaction:
                    fields = new Models.WorkFlow.BackToWorkRequestFields();
                    break;
                case (int)EmailTemplateTypes.IntroductionLetterRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.IntroductionLetterRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.IntroductionLetterRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.IntroductionLetterNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.IntroductionLetterDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.IntroductionLetterClosedTransaction:
                    fields = new Models.WorkFlow.IntroductionLetterRequestFields();
                    break;
                case (int)EmailTemplateTypes.MedicalInquiryRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.MedicalInquiryRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.MedicalInquiryRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.MedicalInquiryNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.MedicalInquiryDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.MedicalInquiryClosedTransaction:
                    fields = new Models.WorkFlow.MedicalInquiryRequestFields();
                    break;
                case (int)EmailTemplateTypes.ReimbursementRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ReimbursementRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ReimbursementRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ReimbursementNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ReimbursementDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ReimbursementClosedTransaction:
                    fields = new Models.WorkFlow.ReimbursementRequestFields();
                    break;
                case (int)EmailTemplateTypes.HireCandidateRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.HireCandidateRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.HireCandidateRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.HireCandidateNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.HireCandidateDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.HireCandidateClosedTransaction:
                    fields = new Models.WorkFlow.HireCandidateRequestFields();
                    break;
                case (int)EmailTemplateTypes.TaskForceRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.TaskForceRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.TaskForceDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceClosedTransaction:
                    fields = new Models.WorkFlow.TaskForceRequestFields();
                    break;
                case (int)EmailTemplateTypes.TimeSheet_ReviewerSubmit:
                case (int)EmailTemplateTypes.TimeSheet_EmployeeSubmit:
                case (int)EmailTemplateTypes.TimeSheet_ReviewerApprove:
                case (int)EmailTemplateTypes.TimeSheet_ReviewerDecline:
                case (int)EmailTemplateTypes.TimeSheet_EmployeeReceiveDecisionOnSubmit:
                case (int)EmailTemplateTypes.TimeSheet_Closed:
                    fields = new Models.WorkFlow.TimeSheetRequestFields();
                    break;
                case (int)EmailTemplateTypes.TargetRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.TargetRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.TargetRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.TargetNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.TargetClosedTransaction:
                    fields = new Models.WorkFlow.TargetRequestFields();
                    break;
                    
                case (int)EmailTemplateTypes.RequesterSubmittedTransactionChangeEmployeeData:
                case (int)EmailTemplateTypes.RequesterApprovedTransactionChangeEmployeeData:
                case (int)EmailTemplateTypes.RequesterDeclinedApprovedTransactionChangeEmployeeData:
                case (int)EmailTemplateTypes.NotificationTransactionCreatedPopupChangeEmployeeData:
                case (int)EmailTemplateTypes.HrNotificationTransactionCreatedPopupChangeEmployeeData:
                case (int)EmailTemplateTypes.ClosedTransactionChangeEmployeeData:
                fields = new Models.WorkFlow.ChangeEmployeeDataRequestFields();
                    break;
                case (int)EmailTemplateTypes.RequesterSubmittedTransaction_ChangeSectionDepart:
                case (int)EmailTemplateTypes.RequesterApprovedTransaction_ChangeSectionDepart:
                case (int)EmailTemplateTypes.RequesterDeclinedApprovedTransaction_ChangeSectionDepart:
                case (int)EmailTemplateTypes.NotificationTransactionCreatedPopup_ChangeSectionDepart:
                case (int)EmailTemplateTypes.DirectManagerApprovedTransaction_ChangeSectionDepart:
                case (int)EmailTemplateTypes.ClosedTransaction_ChangeSectionDepart:
                    fields = new Models.WorkFlow.ChangeSectionDepartRequestFields();
                    break;
                // The registration and deletion variants of the medical insurance request, twelve
                // types in all, share MedicalInsuranceRegisterRequestFields.
                case (int)EmailTemplateTypes.RequesterSubmittedTransaction_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.RequesterApprovedTransaction_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.RequesterDeclinedApprovedTransaction_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.NotificationTransactionCreatedPopup_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.HrDepartmentApprovedTransaction_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.ClosedTransaction_MedicalInsuranceRegister:
                case (int)EmailTemplateTypes.RequesterSubmittedTransaction_DeleteMedicalInsurance:
                case (int)EmailTemplateTypes.RequesterApprovedTransaction_DeleteMedicalInsurance:
                case (int)EmailTemplateTypes.RequesterDeclinedApprovedTransaction_DeleteMedicalInsurance:
                case (int)EmailTemplateTypes.NotificationTransactionCreatedPopup_DeleteMedicalInsurance:
                case (int)EmailTemplateTypes.HrDepartmentApprovedTransaction_DeleteMedicalInsurance:
                case (int)EmailTemplateTypes.ClosedTransaction_DeleteMedicalInsurance:
                fields = new Models.WorkFlow.MedicalInsuranceRegisterRequestFields();
                    break;
                case (int)EmailTemplateTypes.ConslidatedPurchasesRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ConslidatedPurchasesRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ConslidatedPurchasesRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ConslidatedPurchasesNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ConslidatedPurchasesHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.ConslidatedPurchasesClosedTransaction:
                    fields = new Models.WorkFlow.ConslidatedPurchasesRequestFields();
                    break;
                case (int)EmailTemplateTypes.SendMailAfterPrivilage:
                    fields = new Models.Common.SendMailAfterPrivilageFields();
                    break;
                case (int)EmailTemplateTypes.ForgotPassword:
                    fields = new ForgotPasswordFields();
                    break;
                case (int)EmailTemplateTypes.ResetPasswordRandom:
                    fields = new ResetPasswordRandomFields();
                    break;
                case (int)EmailTemplateTypes.RecruitmentEvaluationStage:
                    fields = new Models.Recruitment.EvaluationStageFields();
                    break;
                case (int)EmailTemplateTypes.RecruitmentInterviewStage:
                    fields = new Models.Recruitment.InterviewStageFields();
                    break;
                case (int)EmailTemplateTypes.SecurityEmployeeAuthority:
                    fields = new SecurityUserAuthorityFields();
                    break;

                case (int)EmailTemplateTypes.PersonalSendSalaryNotification:
                    fields = new Models.Personal.SendSalaryNotificationFields();
                    break;
                // The nine appraisal process-step manager types share
                // SendNotificationToMangerFields from the appraisal models.
                case (int)EmailTemplateTypes.AppraisalSettingProcessStepManager:
                case (int)EmailTemplateTypes.AppraisalGoalSettingProcessStepManager:
                case (int)EmailTemplateTypes.AppraisalGoalObjectiveProcessStepManager:
                case (int)EmailTemplateTypes.ApproveAppraisalGoalObjectiveDetailProcessStepManager:
                case (int)EmailTemplateTypes.ApproveAppraisalMidReview1DetailProcessStepManager:                                                                      
                case (int)EmailTemplateTypes.ApproveAppraisalMidReview2DetailProcessStepManager:                                                                      
                case (int)EmailTemplateTypes.ApproveEmployeeAppraisalEvaluationDetailProcessStepManager:                                                                      
                case (int)EmailTemplateTypes.ApproveAppraisalAgreeObjectiveGoalProcessStepManager:                                                                      
                case (int)EmailTemplateTypes.ApproveAppraisalAgreeAppraisalProcessStepManager:                                                                      
                    fields = new Models.Appraisal.SendNotificationToMangerFields();
                    break;
                case (int)EmailTemplateTypes.ResetPasswordSentAutomaticallyToApplicant:
                    fields = new Models.Recruitment.ResetPasswordFields();
                    break;
                case (int)EmailTemplateTypes.SendOfferForCndidate:
                    fields = new Models.Recruitment.SendOfferForCndidateFields();
                    break;
                case (int)EmailTemplateTypes.AssignmentStartRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.AssignmentStartRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.AssignmentStartRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.AssignmentStartNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.AssignmentStartHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.AssignmentStartClosedTransaction:
                    fields = new Models.WorkFlow.AssignmentRequestFields();
                    break;
                case (int)EmailTemplateTypes.HousingEmployeeRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.HousingEmployeeRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.HousingEmployeeRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.HousingEmployeeNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.HousingEmployeeHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.HousingEmployeeClosedTransaction:
                    fields = new Models.WorkFlow.HousingEmployeeRequestFields();
                    break;
                case (int)EmailTemplateTypes.RenewContractRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.RenewContractRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.RenewContractRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.RenewContractNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.RenewContractHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.RenewContractClosedTransaction:
                    fields = new Models.WorkFlow.RenewContractRequestFields();
                    break;
                case (int)EmailTemplateTypes.JobOfferRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.JobOfferRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.JobOfferRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.JobOfferNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.JobOfferClosedTransaction:
                    fields = new Models.WorkFlow.JobOfferRequestFields();
                    break;
                case (int)EmailTemplateTypes.TransferRequestClientRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.TransferRequestClientRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.TransferRequestClientRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.TransferRequestClientNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.TransferRequestClientHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.TransferRequestClientClosedTransaction:
                    fields = new Models.WorkFlow.ClientRequestsDto.ClientTransferRequestFields();
                    break;
                case (int)EmailTemplateTypes.TaskForceClientRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.TaskForceClientRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceClientRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceClientNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.TaskForceClientHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.TaskForceClientClosedTransaction:
                    fields = new Models.WorkFlow.ClientRequestsDto.ClientTaskForceRequestFields();
                    break;
                case (int)EmailTemplateTypes.TrainingCoursePlanPublished:
                    fields = new Models.Training.CoursePlanPublishedFields();
                    break;
                case (int)EmailTemplateTypes.TrainingCoursePlanRegistration:
                    fields = new Models.Training.CoursePlanRegistrationFields();
                    break;
                case (int)EmailTemplateTypes.TrainingCoursePlanCanceled:
                    fields = new Models.Training.CoursePlanRegistrationCancelFields();
                    break;
                case (int)EmailTemplateTypes.TrainingCoursePlanStatusChanged:
                    fields = new Models.Training.CoursePlanRegistrationStatusChangeFields();
                    break;
                // The service requisition types reuse RequisitionFormRequestFields, the same class
                // as the requisition form group, so both groups show the same placeholders.
                case (int)EmailTemplateTypes.ServiceRequisitionRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ServiceRequisitionRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ServiceRequisitionRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ServiceRequisitionNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ServiceRequisitionDirectManagerApprovedTransaction:
                case (int)EmailTemplateTypes.ServiceRequisitionClosedTransaction:
                    fields = new Models.WorkFlow.RequisitionFormRequestFields();
                    break;
                case (int)EmailTemplateTypes.SocialCareRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.SocialCareRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.SocialCareRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.SocialCareNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.SocialCareHrDepartmentApprovedTransaction:
                case (int)EmailTemplateTypes.SocialCareClosedTransaction:
                    fields = new Models.WorkFlow.SocialCareRequestFields();
                    break;
                case (int)EmailTemplateTypes.SendUserMessageSender:
                case (int)EmailTemplateTypes.SendUserMessageReciver:
                    fields = new Models.WorkFlow.SendEmailToUserFields();
                    break;
                case (int)EmailTemplateTypes.GetEvaluatorReply:
                case (int)EmailTemplateTypes.SendToEvaluator:
                    fields = new Models.Appraisal.SendNotificationToEvaluatioFields();
                    break;
                case (int)EmailTemplateTypes.ManpowerBudgetRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.ManpowerBudgetRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.ManpowerBudgetRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.ManpowerBudgetNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.ManpowerBudgetClosedTransaction:
                    fields = new Models.WorkFlow.RecruitRequests.Dto.ManpowerBudgetRequestFields();
                    break;
                case (int)EmailTemplateTypes.DeletedRequester:
                    fields = new Models.WorkFlow.DeletedRequestFields();
                    break;
                case (int)EmailTemplateTypes.GoalSettingRequesterSubmittedTransaction:
                    fields = new Models.PMS.AppraisalGoalSettingFields();
                    break;
                case (int)EmailTemplateTypes.AppraisalRequesterSubmittedTransaction:
                    fields = new Models.PMS.AppraisalSettingFields();
                    break;
                case (int)EmailTemplateTypes.AppraisalGoalObjectiveRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.AppraisalGoalObjectiveResendTransaction:
                    fields = new Models.PMS.AppraisalGoalObjectiveFields();
                    break;
                case (int)EmailTemplateTypes.AppraisalGoalApproveObjective:
                case (int)EmailTemplateTypes.AppraisalGoalDeclineObjective:
                    fields = new Models.PMS.ApproveAppraisalObjectiveDetailFields();
                    break;
                case (int)EmailTemplateTypes.MonitorEmployeesKPI:
                    fields = new Models.PMS.MonitorEmployeesKPIFields();
                    break;
                case (int)EmailTemplateTypes.FollowRequestVisaRequesterSubmittedTransaction:
                    fields = new Models.WorkFlow.FollowRequestVisaFields();
                    break;
                case (int)EmailTemplateTypes.FollowRequestAirTicketRequesterSubmittedTransaction:
                    fields = new Models.WorkFlow.FollowRequestAirTicketFields();
                    break;
                case (int)EmailTemplateTypes.SalaryAdvanceRequestRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.SalaryAdvanceRequestRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.SalaryAdvanceRequestRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.SalaryAdvanceRequestNotificationTransactionCreatedPopup:
                case (int)EmailTemplateTypes.SalaryAdvanceRequestClosedTransaction:
                    fields = new Models.WorkFlow.SalaryAdvanceRequestRequestFields();
                    break;
                case (int)EmailTemplateTypes.CompetencySignatureRequester:
                    fields = new Models.PMS.CompetencySignatureFields();
                    break;
                case (int)EmailTemplateTypes.CompetencyEvaluatorEmployee:
                    fields = new Models.PMS.CompetencyEvaluatorEmployeeFields();
                    break;
                case (int)EmailTemplateTypes.RecruitmentInterviewSchedule:
                    fields = new Models.Recruitment.InterviewScheduleFields();
                    break;
                case (int)EmailTemplateTypes.NewHireOnboardingFromEmpToManager:
                case (int)EmailTemplateTypes.NewHireOnboardingFromManagerToEmp:
                    fields = new Models.WorkFlow.NewHireOnboardingChecklistFields();
                    break;
                case (int)EmailTemplateTypes.SurveyFromEmpToManager:
                case (int)EmailTemplateTypes.SurveyFromManagerToEmp:
                    fields = new Models.Survey.SurveyFields();
                    break;
                case (int)EmailTemplateTypes.RehireEmployeeRequesterSubmittedTransaction:
                case (int)EmailTemplateTypes.RehireEmployeeRequesterApprovedTransaction:
                case (int)EmailTemplateTypes.RehireEmployeeRequesterDeclinedApprovedTransaction:
                case (int)EmailTemplateTypes.RehireEmployeeNotificationTransactionCreatedPopup:
                    fields = new Models.WorkFlow.RehireEmployeeRequestRequestFields();
                    break;
            // The four training-course request types map to TrainingCourseRequestFields.
            case (int)EmailTemplateTypes.TrainingCourseRequesterSubmittedTransaction:
            case (int)EmailTemplateTypes.TrainingCourseRequesterApprovedTransaction:
            case (int)EmailTemplateTypes.TrainingCourseRequesterDeclinedApprovedTransaction:
            case (int)EmailTemplateTypes.TrainingCourseNotificationTransactionCreatedPopup:
                    fields = new Models.WorkFlow.TrainingCourseRequestFields();
                    break;
                case (int)EmailTemplateTypes.MedicalExaminationRequestEMPTransactionAppr:
                case (int)EmailTemplateTypes.MedicalExaminationRequestEMPTransactionDecl:
                case (int)EmailTemplateTypes.MedicalExaminationRequestEMPTransactionSignaterActive:
                case (int)EmailTemplateTypes.MedicalExaminationRequestEMPTransactionHRActive:
                    fields = new Models.WorkFlow.HealthCertificateRequestFields();
                    break;
                // An unknown type gets an empty anonymous object. It has no properties, so the
                // loop adds nothing and the endpoint returns an empty JSON array.
                default:
                    fields = new { };
                    break;
            }

            // Entries are anonymous objects in a dynamic list. The JSON serializer writes each one
            // as { label, value }.
            List<dynamic> returnedList = new List<dynamic>();
            // GetProperties with no arguments returns only public properties, instance and static,
            // including inherited ones, so fields classes that inherit from a shared base also
            // list the base's merge fields.
            foreach (var prop in fields.GetType().GetProperties())
            {
                // Only properties carrying a DisplayAttribute, looked up with inherit set to true,
                // become entries. Every other public property is skipped without notice.
                var test = prop.GetCustomAttribute(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), true) as System.ComponentModel.DataAnnotations.DisplayAttribute;

                var label = "";
                // Properties without a Display attribute produce no entry, so whether a property
                // appears in the list depends on its annotation alone.
                if (test != null)
                {
                    // The label comes from the resource class named by the attribute's
                    // ResourceType, so every annotated property must set ResourceType; the
                    // ResourceManager constructor rejects a null type.
                    ResourceManager reader = new ResourceManager(test.ResourceType);

                    // Four display names get their labels from CommonHelper.GetLabelName instead
                    // of the resource file, in English or Arabic by CurrentLanguage. For example,
                    // in English a property annotated with "DepartmentNameLabel" is labelled with
                    // GetLabelName("DepartmentNameEn").Name, because nameof yields that property
                    // name as a string.
                    if (test.Name == "DepartmentNameLabel")
                    {
                        label = (CurrentLanguage == Languages.English)
                            ? CommonHelper.GetLabelName(nameof(Gncm_DepartmentDefinitionView.DepartmentNameEn)).Name
                            : CommonHelper.GetLabelName(nameof(Gncm_DepartmentDefinitionView.DepartmentNameEn)).Arabic_Name;
                    }
                    else if (test.Name == "DepartmentNameLabelAr")
                    {
                        label = (CurrentLanguage == Languages.English)
                            ? CommonHelper.GetLabelName(nameof(Gncm_DepartmentDefinitionView.DepartmentNameAr)).Name
                            : CommonHelper.GetLabelName(nameof(Gncm_DepartmentDefinitionView.DepartmentNameAr)).Arabic_Name;
                    }
                    else if (test.Name == "SectionNameLabel")
                    {
                        label = (CurrentLanguage == Languages.English)
                            ? CommonHelper.GetLabelName(nameof(Gncm_SectionDefinitionView.SectionNameEn)).Name
                            : CommonHelper.GetLabelName(nameof(Gncm_SectionDefinitionView.SectionNameEn)).Arabic_Name;
                    }
                    else if (test.Name == "SectionNameLabelAr")
                    {
                        label = (CurrentLanguage == Languages.English)
                            ? CommonHelper.GetLabelName(nameof(Gncm_SectionDefinitionView.SectionNameAr)).Name
                            : CommonHelper.GetLabelName(nameof(Gncm_SectionDefinitionView.SectionNameAr)).Arabic_Name;
                    }
                    
                    // If the special lookup left the label empty, or the name was not one of the
                    // four, the resource string keyed by the Display name is used instead. The
                    // value is a non-editable span wrapping @Raw(Model.Name); for a property named
                    // EmployeeName it becomes <span
                    // contenteditable='false'>@Raw(Model.EmployeeName)</span>.
                    returnedList.Add(new
                    {
                        label = label != "" ? label : reader.GetString(test.Name),
                        value = $"<span contenteditable='false'>@Raw(Model.{prop.Name})</span>"
                    });
                }
            }

            // Entries follow the order in which reflection returns the properties, and AllowGet
            // lets a GET request receive this JSON.
            return Json(returnedList , JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// App modules licensed for email templates, read through AppModuleRepository rather than
        /// the template repository. Like the other lookups here, the browser may cache the response
        /// for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLicensedAppModulesForEmailTemplate()
        {
            var repository = new AppModuleRepository(ConnectionString, CurrentLanguage);
            // The current user's code is passed along, so the module list can differ from one user
            // to another.
            var dates = repository.GetLicensedAppModulesForEmailTemplate(CurrentUser.UserCode);

            return Json(dates, JsonRequestBehavior.AllowGet);


        }
    }
}
