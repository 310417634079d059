/*
 * Serves the calendar of events in the web app: it shows the calendar, feeds its grids with
 * events, sections and employees, saves and deletes events, and shows one event's details. Save
 * and delete run the database change and the in-app notification inside one TransactionScope,
 * which only commits when the notification insert succeeds. After the scope closes, email to the
 * notified users is queued, and when auditing is on, an audit record is written on a background
 * thread. Every repository is built per call from the controller's connection string and current
 * language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Each action checks its own privilege through CheckAuthorization and returns the UnAuthorized
    /// view on refusal, except the three *_Read grid endpoints, which check nothing here.
    /// </summary>
    public class EventController : BaseController
    {
        // GET: /Event/

        [Audit]
        public ActionResult Index(DateTime? date)
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewEvent))
            {
                return View(UnAuthorized);
            }
            var clientDate = GetClientDateTime(DateTime.UtcNow);
            // With no date in the query string, the calendar opens on the client's current time
            // rather than server UTC; notification links from SendNotificationsToUsers pass a
            // yyyy-MM-dd date here.
            ViewBag.EventDate = date ?? clientDate;
            ViewBag.IsMobileDevice = Request.Browser.IsMobileDevice;

            return View();
        }

        public ActionResult Event_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Returns the events visible to the current user, filtered by both their user code and
            // employee code; Kendo then pages, sorts and filters the list per the
            // DataSourceRequest.
            var eventList = new EventRepository(ConnectionString, CurrentLanguage).GetAll(CurrentUser.UserCode,
                CurrentUser.EmployeeCode);

            return Json(eventList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EventSections_Read([DataSourceRequest] DataSourceRequest request, int? eventCode)
        {
            // eventCode may be null, as for a new event; the section list is limited to the
            // current user's sections.
            var eventList = new EventRepository(ConnectionString, CurrentLanguage)
                .GetEventSections(eventCode, CurrentUser.UserSections);

            return Json(eventList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EventEmployees_Read([DataSourceRequest] DataSourceRequest request, int? eventCode,
            List<EventSectionModel> selectedSections, bool? isChecked)
        {
            // A null or empty selection becomes an empty list, so the repository always receives a
            // sequence; two selected sections, for example, yield their two section codes.
            IEnumerable<string> sectionsList = selectedSections != null && selectedSections.Any()
                ? selectedSections.Select(p => p.SectionCode)
                : new List<string>();

            List<EventEmployeeModel> eventList = new EventRepository(ConnectionString, CurrentLanguage).
                GetEventEmployees(eventCode, sectionsList, isChecked);

            return Json(eventList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET form for adding or editing; adding needs AddEvent and editing needs EditEvent, while
        /// the POST needs SaveEvent.
        /// </summary>
        public ActionResult Save(int? id, DateTime eventStart, DateTime eventEnd, bool isAllDay)
        {
            var authPriv = id == null ? CommonPrivileges.AddEvent : CommonPrivileges.EditEvent;
            if (!CheckAuthorization((int)authPriv))
            {
                return View(UnAuthorized);
            }

            var clientDate = GetClientDateTime(DateTime.UtcNow);

            var repository = new EventRepository(ConnectionString, CurrentLanguage);
            EventModel eventModel;

            if (id != null)
            {
                // For an existing event the eventStart, eventEnd and isAllDay arguments go unused;
                // the stored start and end are copied into the time-bearing fields the form binds
                // to.
                eventModel = repository.GetById(id.Value);

                eventModel.Start = eventModel.Start;
                eventModel.End = eventModel.End;
                eventModel.StartWithTime = eventModel.Start;
                eventModel.EndWithTime = eventModel.End;

                eventModel.ModifiedBy = CurrentUser.UserCode;
                eventModel.ModificationDate = clientDate;
                // The Hijri date is computed from the same client time as the Gregorian
                // modification date, so both stamps match.
                eventModel.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDate, 0);
            }
            else
            {
                // For a new event the calendar's selected slot supplies start, end and the all-day
                // flag, and the creation stamp is set now, before the form is posted.
                eventModel = new EventModel();

                eventModel.Start = eventStart;
                eventModel.End = eventEnd;

                eventModel.StartWithTime = eventStart;
                eventModel.EndWithTime = eventEnd;

                eventModel.IsAllDay = isAllDay;
                eventModel.CreatedBy = CurrentUser.UserCode;
                eventModel.CreationDate = clientDate;
                eventModel.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDate, 0);
            }

            // Ajax requests get only the partial form, for use inside a calendar popup; other
            // requests get the full page.
            return Request.IsAjaxRequest() ? PartialView(eventModel) : View(eventModel);
        }

        [HttpPost]
        public ActionResult Save(EventModel model)
        {
            if (!CheckAuthorization((int)CommonPrivileges.SaveEvent))
            {
                return View(UnAuthorized);
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, operationMsg = GetModelError() });
            }

            EventRepository repository = new EventRepository(ConnectionString, CurrentLanguage);
            bool isEdit = model.EventCode != null; //If EventCode is not null then its an Edit operation else Add.

            //Event Old Data
            EventModel oldEvent = null;
            // The old state is read before the transaction, when auditing is on, so the audit
            // record can compare before and after.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEvent = repository.GetEventById(model.EventCode.Value);
            }

            try
            {
                // Despite its name, errorFlag ends up true only on success: when the event change
                // and the notification insert both report a positive OperationResult.
                bool errorFlag = false;
                var emailTemplate = new EmailTemplateModel();
                var notifiedUsers = new List<SecurityUserModel>();
                EmailTemplateCodes notificationType = model.EventCode == null ? EmailTemplateCodes.EventAdd : EmailTemplateCodes.EventEdit;

                // Edit or insert, notification and audit read share one ambient transaction; if
                // errorFlag stays false or an exception escapes, disposing without Complete rolls
                // the event change back.
                using (var trans = new TransactionScope())
                {
                    if (isEdit)
                    {
                        repository.Edit(model);
                    }
                    else
                    {
                        // Add returns the new key, which must be set on the model before the
                        // template, notification and audit lookups below use EventCode.Value.
                        model.EventCode = repository.Add(model);
                    }

                    if (repository.OperationResult > 0)
                    {
                        // The template is filled from the event as just saved in the open
                        // transaction, so the email shows the new values.
                        emailTemplate = GetEmailTemplate(model.EventCode.Value, notificationType);

                        // Recipients are the user accounts linked to the employees attached to the
                        // event; the model's EventEmployees is assumed non-null here.
                        notifiedUsers = GetNotifiedUsers(model.EventEmployees.Select(p => (int?)p.EmployeeCode).ToList());

                        errorFlag = SendNotificationsToUsers(model, notifiedUsers, notificationType, emailTemplate);

                        if (AppSettings.AuditingDataEnabled)
                        {
                            //New Event Data
                            EventModel newEvent = repository.GetEventById(model.EventCode.Value);
                            LogDataSave(newEvent, oldEvent);
                        }
                    }

                    // Committing only on a successful notification means an event is never saved
                    // without its notification record.
                    if (errorFlag) trans.Complete();
                }


                string operationMsg = errorFlag
                    ? ValidationMessageRes.SaveSuccess
                    : ValidationMessageRes.SaveFailed;

                //Email Send
                bool isEmailSent = false;
                // Email is queued only after the transaction has ended, so no mail goes out for a
                // rolled-back save.
                if (errorFlag && model.SendEmail)
                {
                    List<MailAddress> toRecipient = GetToMailingList(notifiedUsers);
                    // Users who opted out or have invalid addresses were filtered out, so the list
                    // can be empty even when users were notified; then isEmailSent stays false.
                    if (toRecipient != null && toRecipient.Any())
                    {
                        // With SendBCC the first address becomes the only direct recipient and the
                        // rest, with that address removed case-insensitively, go in the later list
                        // argument; for three recipients that is one direct and two in that list.
                        if (model.SendBCC)
                        {
                            var toRecipientReal = new List<MailAddress>();
                            toRecipientReal.Add(toRecipient.First());

                            toRecipient = toRecipient.Where(m => !string.Equals(m.Address, toRecipientReal.First().Address, StringComparison.OrdinalIgnoreCase)).ToList();

                            SendMailWithEmbeddedImagesAsync(ConnectionString, toRecipientReal, null
                                , null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                "EventNotification", model.EventCode.Value, 6, toRecipient, false, true);
                        }
                        else
                        {
                            SendMailWithEmbeddedImagesAsync(ConnectionString, toRecipient, null
                                , null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                "EventNotification", model.EventCode.Value, 6, null, false, true);
                        }

                        isEmailSent = true;
                    }
                }
                //Email Send

                return
                    Json(new
                    {
                        success = errorFlag,
                        operationMsg = operationMsg,
                        isEmailSent = isEmailSent,
                    });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Event Error");
            }

            // Reached only after an exception was caught and logged; the client gets the general
            // error message and no email is sent.
            return Json(new { success = false, operationMsg =
                ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Called inside Save's transaction, only when auditing is enabled and the save succeeded.
        /// </summary>
        private void LogDataSave(EventModel newEntity, EventModel oldEntity)
        {
            // Request, user code and both connection strings are copied into locals on the request
            // thread, so the background delegate does not read them from the controller later.
            HttpRequestBase logRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connString = ConnectionString;
            string logConnString = LoggingConnectionString;

            var thread = new Thread(delegate ()
            {
                LoggingModel loggingModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Event " : "Updating Event",
                    RemarksAr = oldEntity == null ? "إضافةالحدث " : "تعديل الحدث",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(logRequest, userCode, SystemMenus.Event, new List<LoggingModel> { loggingModel }, connString, logConnString);
            });

            // As a background thread it does not keep the process alive, so the audit write does
            // not delay or block the response.
            thread.IsBackground = true;
            thread.Start();
        }

        private bool SendNotificationsToUsers(EventModel model, List<SecurityUserModel> notifiedUsers
            , EmailTemplateCodes notificationType, EmailTemplateModel emailTemplate)
        {
            // A null user list skips the notification and counts as success; an empty list still
            // inserts a notification with no users.
            if (notifiedUsers != null)
            {
                var clientDate = GetClientDateTime(DateTime.UtcNow);

                var notification = new NotificationModel
                {
                    NotificationTypeCode = (int)notificationType,
                    EntityCode = model.EventCode,
                    Subject = emailTemplate.Subject,
                    Body = emailTemplate.Body,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDate,
                    NotificationUrl = Url.Action("Index", "Event",
                            new { date = "" }) + "?date=" + model.Start.ToString("yyyy-MM-dd"),
                };

                foreach (var user in notifiedUsers)
                {
                    notification.NotificationUsers.Add(
                        new NotificationUserModel
                        {
                            UserCode = user.SecurityUserCode.GetValueOrDefault(),
                            IsReaded = false
                        });
                }

                var repository = new NotificationRepository(ConnectionString, CurrentLanguage);
                repository.Add(notification);

                // This result becomes the caller's errorFlag and decides whether the transaction
                // commits.
                return repository.OperationResult > 0;
            }

            return true;
        }

        private List<SecurityUserModel> GetNotifiedUsers(List<int?> employeesIds)
        {
            return new SecurityUserRepository(ConnectionString, CurrentLanguage).GetEmployeesUsers(employeesIds);
        }

        private List<MailAddress> GetToMailingList(List<SecurityUserModel> users)
        {
            // Builds addresses with the user's name as display name; only users who opted into
            // email notifications and pass IsValidEmailAddress are kept.
            return users.Where(p => p.RecieveEmailNotifications && IsValidEmailAddress(p.Email)).Select(user => new MailAddress(user.Email, user.Name))
                .ToList();
        }

        private EmailTemplateModel GetEmailTemplate(int eventCode,EmailTemplateCodes emailTemplateCode)
        {
            // Reads the event through the same repository type as the caller, so inside Save's
            // scope it sees the uncommitted change.
            var values = new EventRepository(ConnectionString, CurrentLanguage).GetById(eventCode);

            // All-day events print only the date in the email, while timed events add hours,
            // minutes and seconds on a 24-hour clock.
            var dateFormat = values.IsAllDay ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss";

            var emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCode);

            var eventFields = new EventFields();
            eventFields.CoordinatorName = values.CreatorName;
            eventFields.Description = values.Description;
            eventFields.Title = values.Title;
            eventFields.Start = values.Start.ToString(dateFormat);
            eventFields.End = values.End.ToString(dateFormat);

            // Only the body is rendered with the event fields; the subject is used as stored.
            emailTemplate.Body = emailTemplate.Body.RazorParse(eventFields);
            return emailTemplate;
        }

        [HttpPost]
        public ActionResult Delete(int id, bool sendEmail)
        {
            if (!CheckAuthorization((int)CommonPrivileges.DeleteEvent))
            {
                return View(UnAuthorized);
            }

            EventRepository repository = new EventRepository(ConnectionString, CurrentLanguage);

            //Event Old Data
            EventModel oldEvent = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The old state is captured before the transaction because the row is gone after
                // Delete.
                oldEvent = repository.GetEventById(id);
            }

            try
            {
                var errorFlag = false;
                var emailTemplate = new EmailTemplateModel();
                var notifiedUsers = new List<SecurityUserModel>();

                using (var trans = new TransactionScope())
                {
                    // The event, its employees and the filled template are all read before
                    // deletion, since GetEmailTemplate looks the event up by id and would find
                    // nothing afterwards.
                    var eventModel = repository.GetById(id);
                    var eventEmployees = repository.GetEventEmployees(id);

                    EmailTemplateCodes notificationType = EmailTemplateCodes.EventDelete;
                    emailTemplate = GetEmailTemplate(id, notificationType);

                    repository.Delete(id);

                    if (repository.OperationResult > 0)
                    {
                        notifiedUsers = GetNotifiedUsers(eventEmployees.Select(p => (int?)p.EmployeeCode).ToList());

                        errorFlag = SendNotificationsToUsers(eventModel, notifiedUsers, notificationType, emailTemplate);
                    }

                    // As in Save, the delete is committed only if the notification insert
                    // succeeded.
                    if (errorFlag) trans.Complete();
                }

                string operationMsg = errorFlag
                    ? ValidationMessageRes.DeleteSuccess
                    : ValidationMessageRes.DeleteFailed;

                //Email Send
                bool isEmailSent = false;
                // Both operands are always evaluated here; the email goes only when the delete was
                // committed and the caller asked for it.
                if (errorFlag & sendEmail)
                {
                    List<MailAddress> toRecipient = GetToMailingList(notifiedUsers);
                    if (toRecipient != null && toRecipient.Any())
                    {
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toRecipient, null
                                , null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                "EventNotification", id, 6, null, false, true);

                        isEmailSent = true;
                    }
                }
                //Email Send

                if (errorFlag && AppSettings.AuditingDataEnabled) LogDataDelete(oldEvent);

                return Json(new
                {
                    success = errorFlag,
                    operationMsg = operationMsg,
                    isEmailSent = isEmailSent,
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Event Error");
            }

            return Json(new { success = false, operationMsg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Runs on a background thread with values copied from the request beforehand, mirroring
        /// LogDataSave, and records only the old entity with a Remove audit type.
        /// </summary>
        private void LogDataDelete(EventModel oldEntity)
        {
            HttpRequestBase logRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connString = ConnectionString;
            string logConnString = LoggingConnectionString;

            var thread = new Thread(delegate ()
            {
                string enLogMsg = "Removing Event";
                string arLogMsg = "حذف  الحدث ";

                List<LoggingModel> auditLogModels = new List<LoggingModel>();
                auditLogModels.Add(new LoggingModel { OldEntity = oldEntity, Remarks = enLogMsg, RemarksAr = arLogMsg, AuditType = AuditTypes.Remove });
                LogAsync(logRequest, userCode, SystemMenus.Event, auditLogModels, connString, logConnString);
            });

            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Viewing details also marks as read any add, edit or delete notification for this event
        /// that targets the current user.
        /// </summary>
        public ActionResult Details(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewEvent))
            {
                return View(UnAuthorized);
            }

            var model = new EventRepository(ConnectionString, CurrentLanguage).GetById(id);

            var clientDate = GetClientDateTime(DateTime.UtcNow);
            var repository = new NotificationRepository(ConnectionString, CurrentLanguage);

            var types = new int[] { (int)EmailTemplateCodes.EventAdd, (int)EmailTemplateCodes.EventDelete, (int)EmailTemplateCodes.EventEdit };
            // Looks up the notification for this event across all three event template types,
            // since any of them may have brought the user here.
            var notificationCode = repository.GetNotificationCodeByEntityCodeAndType(id, types);

            // To set the notification as read.(if the notification is for this user)
            repository.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDate);

            return Request.IsAjaxRequest() ? PartialView(model) : View(model);
        }
    }
}
