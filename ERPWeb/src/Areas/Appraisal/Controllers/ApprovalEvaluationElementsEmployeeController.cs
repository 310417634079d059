/*
 * Backs the screen where the element categories of an evaluation type and period are approved and
 * pushed to employees. Index and the two Kendo read actions show the data after a privilege check.
 * The GET Save prepares a model with creation or modification stamps, and the POST Save rejects a
 * type that already exists for the period, stamps the send date, persists the record, then
 * notifies users and writes an audit trail. Audit entries for save and delete are built on a
 * background thread from values captured during the request. Recipients are users linked to the
 * type and period, plus HR users when the notification stage asks for it; each receives a stored
 * notification and then an email.
 */
using BLL.Appraisal;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base;
using System.Net.Mail;
using System.Threading;
using System.Web.Mvc;
using System.Collections.Generic;
using ERPWeb.Helper;
using System.Linq;
using System;
using Models.Base.Resources;
using BLL.Base;
using Models.Common;
using Models.Common.Resources;
using BLL.Common;
using ERPWeb.Hubs;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class ApprovalEvaluationElementsEmployeeController : BaseController
    {
        #region Constructor
        /// <summary>
        /// Handles grid reads, loading, saving, removal, the type-and-period duplicate check and
        /// the lookup of users to notify.
        /// </summary>
        private readonly IEvaluationTypeElementCategoryAppService
            _evaluationTypeElementCategoryAppService;

        /// <summary>
        /// Used only while notifying, to load the evaluation type and period whose names and dates
        /// fill the email template.
        /// </summary>
        private readonly IEvaluationTypeAppService
            _evaluationTypeAppService;

        /// <summary>
        /// Used only to read the notification stage setting that decides whether HR users are added
        /// to the recipients.
        /// </summary>
        private readonly IEvaluationTypeEmployeeElementAppService
            _evaluationTypeEmployeeElementAppService;

        public ApprovalEvaluationElementsEmployeeController(
            IEvaluationTypeElementCategoryAppService evaluationTypeElementCategoryAppService,
            IEvaluationTypeAppService evaluationTypeAppService,
            IEvaluationTypeEmployeeElementAppService evaluationTypeEmployeeElementAppService)
        {
            _evaluationTypeElementCategoryAppService = evaluationTypeElementCategoryAppService;
            _evaluationTypeAppService = evaluationTypeAppService;
            _evaluationTypeEmployeeElementAppService = evaluationTypeEmployeeElementAppService;
        }
        #endregion
        #region Screens
        // GET: Appraisal/ApprovalEvaluationElementsEmployee
        [Audit()]
        public ActionResult Index()
        {
            // Without the view privilege the UnAuthorized view is returned instead of the page.
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewApprovalEvaluationElementsEmployee)) return View(UnAuthorized);
            return View();
        }

        #endregion

        #region Kendo Methods
        /// <summary>
        /// The Kendo request is converted to the service's paging request, so paging and filtering
        /// happen in the service, and the paged result is converted back for the grid.
        /// </summary>
        public ActionResult ApprovalEvaluationElementsEmployee_Read([DataSourceRequest] DataSourceRequest request,
            EvaluationTypeEmployeeSearch search)
        {
            var result = _evaluationTypeElementCategoryAppService.GetAll(CurrentLanguage, search, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult EvaluationTypeElementCategoryDetail_Read([DataSourceRequest] DataSourceRequest request,
            int? srchEvaluationTypeCode,
            int? evaluationTypeElementCategoryCode)
        {
            // Kendo's ToDataSourceResult applies the grid's paging, sorting and filtering to the
            // detail rows the service returns for this category and type.
            var result = _evaluationTypeElementCategoryAppService.GetEvaluationTypeElementCategoryDetail(CurrentLanguage, srchEvaluationTypeCode, evaluationTypeElementCategoryCode);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CRUD Operations
        public ActionResult Save(int? id)
        {
            // The privilege depends on the mode: an id means Edit, no id means Add.
            var authorizationId = id.HasValue ? (int)AppraisalPrivileges.EditApprovalEvaluationElementsEmployee : (int)AppraisalPrivileges.AddApprovalEvaluationElementsEmployee;
            if (!CheckAuthorization(authorizationId)) return View(UnAuthorized);
            EvaluationTypeElementCategoryModel model;

            // One client-local timestamp is used for whichever stamp the mode needs.
            DateTime clientDate = GetClientDateTime(DateTime.UtcNow);
            if (id.HasValue)//edit mode
            {
                // In edit mode the loaded record keeps its creation fields; only the modifier and
                // modification date are overwritten.
                model = _evaluationTypeElementCategoryAppService.GetById((int)id);
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDate;
            }

            else
            {
                // A new record carries only creator and creation date; the rest is filled in on
                // the form.
                model = new EvaluationTypeElementCategoryModel()
                {
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDate,
                };
            }

            // Ajax callers, such as a popup editor, get the form without the layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(EvaluationTypeElementCategoryModel model)
        {
            // Posting needs the separate Save privilege for both adds and edits.
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveApprovalEvaluationElementsEmployee)) return View(UnAuthorized);

            // Validation errors come back as a JSON failure before anything is read or written.
            if (!ModelState.IsValid)
                return Json(new { IsSucceeded = false, Message = GetModelError() });
            try
            {
                // The pre-save snapshot is taken only for existing records while auditing is on; a
                // null snapshot makes LogDataSave record an insert.
                EvaluationTypeElementCategoryModel oldEntity = null;
                if (model.EvaluationTypeElementCategoryCode.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeElementCategoryAppService.GetById(model.EvaluationTypeElementCategoryCode.Value);
                }

                // The duplicate check runs before any write and returns the localized message
                // instead of saving.
                if (_evaluationTypeElementCategoryAppService.CheckEvaluationTypeExistWithPeriod(model))
                {
                    return Json(new { IsSucceeded = false, Message = EvaluationTypeRes.MsgEvaluationTypeExistWithPeriod });
                }

                // The send date is stamped only when the record is flagged as sent; otherwise the
                // posted value is kept.
                if (model.IsSentToEmployees)
                {
                    DateTime clientDate = GetClientDateTime(DateTime.UtcNow);
                    model.SendToEmployeeDate = clientDate;
                }

                // Save returns an affected count; any value above 0 counts as success.
                var succ = _evaluationTypeElementCategoryAppService.Save(model) > 0;
                string msg = succ ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                
                // Notifying happens only after a successful save. SendEmailAndNotifications logs
                // its own errors and returns false, and that value is ignored, so a failed send
                // still reports the save as succeeded.
                if (succ && model.IsSentToEmployees)
                {
                    SendEmailAndNotifications(model);
                }

                if (succ && AppSettings.AuditingDataEnabled)
                {
                    // The record is reloaded to audit what was stored. For an insert the code is
                    // read from the model after Save; if it is still null, GetValueOrDefault
                    // passes 0.
                    EvaluationTypeElementCategoryModel newEntity = _evaluationTypeElementCategoryAppService.GetById
                        (model.EvaluationTypeElementCategoryCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }

                return Json(new { IsSucceeded = succ, Message = msg });
            }
            catch (Exception exc)
            {
                // Any exception is logged, and the action falls through to the general error
                // response.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Approval Evaluation Elements Employee Error", false);
            }

            return Json(new { IsSucceeded = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the save audit entries on a background thread. The request, user code and both
        /// connection strings are read first, so the thread works with values captured while the
        /// request is live.
        /// </summary>
        private void LogDataSave(EvaluationTypeElementCategoryModel oldEntity,
            EvaluationTypeElementCategoryModel newEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(new ParameterizedThreadStart((object t) =>
            {
                List<LoggingModel> activites = new List<LoggingModel>();

                // No snapshot means an insert, logged as one Add entry for the reloaded record.
                if (oldEntity == null)
                {
                    activites.Add(new LoggingModel
                    {
                        NewEntity = (IAuditModel)newEntity,
                        Remarks = "Inserting Approval Evaluation Elements Employee",
                        RemarksAr = "إضافة إعتماد عناصر التقيم للموظف",
                        AuditType = AuditTypes.Add
                    });
                }
                else
                {
                    // The detail lists are copied before the entities' detail properties are
                    // cleared below, so the detail rows can still be logged on their own.
                    List<EvaluationTypeElementCategoryDetailModel> originalDetailEntities =
                    new List<EvaluationTypeElementCategoryDetailModel>(oldEntity.EvaluationTypeElementCategoryDetails);
                    List<EvaluationTypeElementCategoryDetailModel> newDetailEntities =
                    new List<EvaluationTypeElementCategoryDetailModel>(newEntity.EvaluationTypeElementCategoryDetails);

                    // Clearing the details keeps them out of the header's Edit entry, which then
                    // compares header fields only.
                    oldEntity.EvaluationTypeElementCategoryDetails = null;
                    newEntity.EvaluationTypeElementCategoryDetails = null;

                    string remarks = "Updating Approval Evaluation Elements Employee";
                    string remarksAr = "تعديل إعتماد عناصر التقيم للموظف";

                    activites.Add(new LoggingModel
                    {
                        NewEntity = (IAuditModel)newEntity,
                        OldEntity = (IAuditModel)oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Edit
                    });

                    // Details are not matched up: every old detail is logged as Delete and every
                    // new one as Add. For example, 3 old and 3 new details give 1 Edit, 3 Delete
                    // and 3 Add entries, 7 in all.
                    foreach (var item in originalDetailEntities)
                    {
                        activites.Add(new LoggingModel
                        {
                            OldEntity = (IAuditModel)item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var item in newDetailEntities)
                    {
                        activites.Add(new LoggingModel
                        {
                            NewEntity = (IAuditModel)item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Add
                        });
                    }
                }

                // All entries go to LogAsync in one call under this screen's menu.
                LogAsync(request, userCode, SystemMenus.ApprovalEvaluationElementsEmployee,
                    activites, connectionString, loggingConnectionString);
            }));
            // As a background thread it does not keep the process alive if the application shuts
            // down first.
            thread.IsBackground = true;
            thread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Removal needs the Delete privilege.
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteApprovalEvaluationElementsEmployee)) return View(UnAuthorized);

            try
            {
                bool succ = false;
                string msg;

                EvaluationTypeElementCategoryModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The snapshot has to be taken before Remove, because the record is gone
                    // afterwards; it is taken only while auditing is on.
                    oldEntity = _evaluationTypeElementCategoryAppService.GetById(id);
                }

                // Remove returns an affected count; any value above 0 counts as success.
                if (_evaluationTypeElementCategoryAppService.Remove(id) > 0)
                {
                    succ = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                    msg = ValidationMessageRes.DeleteFailed;

                if (succ && AppSettings.AuditingDataEnabled)
                {
                    // Only a successful delete is audited.
                    LogDataDelete(oldEntity);
                }

                return Json(new { IsSucceeded = succ, Message = msg });
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete Approval Evaluation Elements Employee Error", false);
            }
            return Json(new { IsSucceeded = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Uses the same capture-then-thread pattern as LogDataSave and writes one Delete entry
        /// holding the pre-delete snapshot.
        /// </summary>
        private void LogDataDelete(EvaluationTypeElementCategoryModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(new ParameterizedThreadStart((object t) =>
            {
                string remarks = "Removing Approval Evaluation Elements Employee";
                string remarksAr = "حذف إعتماد عناصر التقيم للموظف";

                List<LoggingModel> activites = new List<LoggingModel>();
                activites.Add(new LoggingModel
                {
                    OldEntity = (IAuditModel)oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, userCode, SystemMenus.ApprovalEvaluationElementsEmployee,
                    activites, connectionString, loggingConnectionString);
            }));
            thread.IsBackground = true;
            thread.Start();
        }
        #endregion

        #region Notifications
        

        /// <summary>
        /// Collects recipients, renders the template, then stores notifications and emails them. It
        /// returns false only when an exception is caught and logged. It still returns true when
        /// SendEmailAndNotification skips sending because there are no users.
        /// </summary>
        public bool SendEmailAndNotifications(EvaluationTypeElementCategoryModel model)
        {
            try
            {
                // The starting list is the users the service links to this type and period.
                List<SecurityUserModel> notifiedUsers = _evaluationTypeElementCategoryAppService.GetNotifiedUsers(ConnectionString,
                    model.EvaluationTypeCode, model.EvaluationPeriodCode);

                // Get If Send To HR from notification stage list in DB.
                bool IsSendToHR = _evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById(
                    (int)SettingNotificationStage.ApprovalEvaluationElements).IsSendToHr;
                // HR users are appended without removing anyone already in the list, so a user
                // found by both lookups appears twice.
                if (IsSendToHR)
                {
                    var users = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    notifiedUsers.AddRange(users);
                }

                // The type and the period supply the names and dates used in the email body.
                EvaluationTypeModel evaluationType =
                    _evaluationTypeAppService.GetById(model.EvaluationTypeCode);
                EvaluationPeriodModel evaluationPeriod =
                    _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode);

                var emailTemplate = GetEmailTemplate(evaluationType,evaluationPeriod);

                // A record with no code passes 0 as the entity code.
                SendEmailAndNotification(model.EvaluationTypeElementCategoryCode.GetValueOrDefault(), notifiedUsers, emailTemplate);

                return true;
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "SendEmailAndNotifications Error", false);
                return false;
            }
        }

        /// <summary>
        /// Loads the AppraisalPushElements template in the current language and renders its body
        /// with RazorParse, using the type's names in both languages and the period dates. A
        /// missing date becomes DateTime.MinValue, which renders as 0001-01-01.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod)
        {
            // Getting Email Template.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.AppraisalPushElements;

            EmailTemplateModel emailTemplate = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage).
                GetEmailTemplate((int)emailTemplateCode);
            SendNotificationToMangerFields fields = new SendNotificationToMangerFields()
            {
                EvaluationTypeAr = evaluationType.Arabic_Name,
                EvaluationTypeEn = evaluationType.Name,
                PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd")
            };
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            return emailTemplate;
        }

        /// <summary>
        /// The stored notification comes first; the email is sent only when storing it reports
        /// success.
        /// </summary>
        private void SendEmailAndNotification(int entityCode
            , List<SecurityUserModel> notifiedUsers, EmailTemplateModel emailTemplate)
        {
            var connectionString = ConnectionString;
            var language = CurrentLanguage;
            // The branch's email files folder is mapped to a physical path; a null setting maps
            // the empty path.
            var serverPath = Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? "");

            // Send Notifications.
            if (SendNotificationToUsers(connectionString, language, entityCode
                , emailTemplate, notifiedUsers))
            {
                // Send Email.
                var toEmailAddresses = GetToMailingList(notifiedUsers);
                // No email is sent when no recipient address is found.
                if (toEmailAddresses != null && toEmailAddresses.Any())
                {
                    SendMailWithEmbeddedImagesAsync(connectionString, toEmailAddresses
                        , null, null, emailTemplate.Subject
                        , emailTemplate.Body, serverPath
                        , "PushEvaluationElementsEmployee",
                        entityCode, 8, isThread: false);
                }
            }
        }

        /// <summary>
        /// Returns false for a null or empty user list, which also suppresses the email.
        /// </summary>
        private bool SendNotificationToUsers(string connectionString, Languages language,
            int entityCode, EmailTemplateModel emailTemplate,
            List<SecurityUserModel> users)
        {

            if (users == null || users.Count == 0)
            {
                return false;
            }

            // One notification is shared by all recipients, and its link opens the
            // EvaluationEmployeeElement index in the Appraisal area.
            var notification = new NotificationModel
            {
                NotificationTypeCode = (int)EmailTemplateCodes.AppraisalPushElements,
                EntityCode = entityCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = CurrentUser.UserCode,
                CreationDate = GetClientDateTime(DateTime.UtcNow),
                NotificationUrl = Url.Action("Index", "EvaluationEmployeeElement", new { area = "Appraisal" })
            };


            // Fill users notifications.
            foreach (var user in users)
            {
                // A user with no SecurityUserCode is recorded as user 0.
                notification.NotificationUsers.Add(new NotificationUserModel
                {
                    UserCode = user.SecurityUserCode.GetValueOrDefault(),
                    IsReaded = false
                });
            }

            NotificationRepository notifRepository = new NotificationRepository(connectionString, language);
            notifRepository.Add(notification);

            // Success is read from the repository's OperationResult after Add; any value above 0
            // counts.
            return notifRepository.OperationResult > 0;
        }
        #endregion
    }
}
