/*
 * Serves the notification template type screens: a grid list, loading and editing one type, and
 * applying one set of settings to many types at once. It also returns lookup lists of notification
 * timings and duration types, cut down per template type by two private switch filters. Test
 * actions send a sample email, WhatsApp message or mobile push notification. Each action builds
 * its own NotificationTemplateTypeRepository from the connection string and current language; only
 * the two posted save actions dispose it through using. The three test-send actions log exceptions
 * and answer with success false and the general error message.
 */
using BLL.NotificationService;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.NotificationService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using DALTATO.Firebase;
using Kendo.Mvc.UI;
using DALTATO.Firebase.Models;
using Dapper;
using Kendo.Mvc.Extensions;
using BLL.Base;
using static BLL.Base.LogInterface;
using Models.Personal;
using Models.Appraisal;
using static Models.NotificationService.NotificationTemplateTypeModel;
using Models.WorkFlow;

namespace ERPWeb.Areas.NotificationService.Controllers
{
    /// <summary>
    /// Relies on BaseController for ConnectionString, CurrentLanguage and CurrentUser, which the
    /// actions below read on every call instead of keeping any state in fields.
    /// </summary>
    public class NotificationTemplateTypeController : BaseController
    {
        /// <summary>
        /// Needs privilege 16007 and carries the Audit attribute; the view is returned with no
        /// model.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16007 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Carries no permission or audit attribute and returns the default view without a model.
        /// </summary>
        public ActionResult SettingTypes()
        {

            return View();
        }

        /// <summary>
        /// GetAll loads every template type before ToDataSourceResult pages, sorts and filters in
        /// memory for the Kendo grid; AllowGet lets the grid read through GET.
        /// </summary>
        public ActionResult NotificationTemplateTypes_Read([DataSourceRequest] DataSourceRequest request)
        {
            var notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            return Json(notificationTemplateTypeRepository.GetAll().ToDataSourceResult(request),
                    JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Either of the two listed privileges admits the call; the model loaded by id goes to a
        /// partial view for AJAX requests and to the full view otherwise.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16008, 16009 })]
        public ActionResult Save(int id)
        {
            NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            NotificationTemplateTypeModel model = notificationTemplateTypeRepository.GetById(id);
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        /// <summary>
        /// Only privilege 16009 is accepted here, unlike the GET overload that also accepts 16008.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16009 })]
        public ActionResult Save(NotificationTemplateTypeModel model)
        {
            string message;
            bool success;
            try
            {
                using (NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage))
                {
                    notificationTemplateTypeRepository.Edit(model);
                    // The repository reports the outcome through OperationResult after Edit; zero
                    // or a negative value gives SaveFailed.
                    if (notificationTemplateTypeRepository.OperationResult > 0)
                    {
                        success = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        success = false;
                        message = ValidationMessageRes.SaveFailed;
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
            }
            return Json(new { success, message });
        }

        /// <summary>
        /// Fetches the timing lookup group, then narrows it for the given template type code; a
        /// code matched by no case returns the whole group.
        /// </summary>
        public JsonResult GetNotificationTimings(int notificationTemplateTypeCode)
        {
            NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            List<NotificationLookupModel> notificationTimingTypes = notificationTemplateTypeRepository.GetEmailLookups((int)EmailLookup.EmailTimingType);
            notificationTimingTypes = GetNotificationTimingTypesByNotificationTemplateTypeCode(notificationTemplateTypeCode, notificationTimingTypes);
            return Json(notificationTimingTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same shape as GetNotificationTimings, but for the duration type lookup group and its own
        /// filter.
        /// </summary>
        public JsonResult GetDurationTypes(int notificationTemplateTypeCode)
        {
            NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            List<NotificationLookupModel> durationTypes = notificationTemplateTypeRepository.GetEmailLookups((int)EmailLookup.DurationType);
            durationTypes = GetDurationTypesByNotificationTemplateTypeCode(notificationTemplateTypeCode, durationTypes);
            return Json(durationTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Three case groups remove timing codes. The first group drops only the previous-state
        /// timing, the second drops both the previous-state and regular email timings, and the
        /// third drops only the regular email timing. For example, PayslipDistribution drops both,
        /// LeaveRequest drops only previous-state, and ExitApplicationEmail drops only regular
        /// email. Types in no case, AgentLTRControlProcess among them, keep the full list.
        /// </summary>
        private static List<NotificationLookupModel> GetNotificationTimingTypesByNotificationTemplateTypeCode(int notificationTemplateTypeCode, List<NotificationLookupModel> notificationTimingTypes)
        {
            // The int is cast to the enum without a range check, so a code with no named member
            // matches no case and falls through to the unchanged list.
            switch ((EmailTemplateTypes)notificationTemplateTypeCode)
            {
                case EmailTemplateTypes.LeaveRequest:
                case EmailTemplateTypes.AttendanceCorrectionLeaveRestoration:
                case EmailTemplateTypes.ContactUs:
                case EmailTemplateTypes.DismissalApplication:
                case EmailTemplateTypes.Survey:
                case EmailTemplateTypes.AnnualTimesheet:
                    notificationTimingTypes = notificationTimingTypes.Where(p => p.LookupDetailCode != (int)LookupEmailTimingCode.EmailTiminingOnPrevisouState).ToList();
                    break;
                case EmailTemplateTypes.PayslipDistribution:
                case EmailTemplateTypes.ConsolidatedDashboardSending:
                case EmailTemplateTypes.TrainingEvaluation:
                case EmailTemplateTypes.UserPasswordSend:
                case EmailTemplateTypes.PerformanceAppraisal:
                    notificationTimingTypes = notificationTimingTypes.Where(p => p.LookupDetailCode != (int)LookupEmailTimingCode.EmailTiminingOnPrevisouState && p.LookupDetailCode != (int)LookupEmailTimingCode.EmailTimingRegularEmail).ToList();
                    break;
                case EmailTemplateTypes.ExitApplicationEmail:
                case EmailTemplateTypes.FinalSettlement:
                case EmailTemplateTypes.ConductAction:
                case EmailTemplateTypes.WarningLetters:
                case EmailTemplateTypes.HiringRequest:
                case EmailTemplateTypes.HiringProposal:
                case EmailTemplateTypes.CandidateEvaluation:
                case EmailTemplateTypes.CandidateResult:
                case EmailTemplateTypes.Admo:
                case EmailTemplateTypes.BeforeAgent:
                case EmailTemplateTypes.ControllingCandidateGeneral:
                case EmailTemplateTypes.PreEmploymentEvaluation:
                case EmailTemplateTypes.SelectionCandidatesGeneral:
                case EmailTemplateTypes.ControllingCandidateForeign:
                case EmailTemplateTypes.ForeignCandidateAppointment:
                    notificationTimingTypes = notificationTimingTypes.Where(p => p.LookupDetailCode != (int)LookupEmailTimingCode.EmailTimingRegularEmail).ToList();
                    break;
            }

            return notificationTimingTypes;
        }

        /// <summary>
        /// The first case group removes DayWithoutHour. Every other listed type keeps only
        /// DayWithoutHour, so such a type shows one duration choice, or none if the lookup lacks
        /// that code. Unlisted types get the full list.
        /// </summary>
        private static List<NotificationLookupModel> GetDurationTypesByNotificationTemplateTypeCode(int notificationTemplateTypeCode, List<NotificationLookupModel> durationTypes)
        {
            switch ((EmailTemplateTypes)notificationTemplateTypeCode)
            {
                case EmailTemplateTypes.LeaveRequest:
                case EmailTemplateTypes.AttendanceCorrectionLeaveRestoration:
                case EmailTemplateTypes.ContactUs:
                case EmailTemplateTypes.DismissalApplication:
                    // Here the filter uses != to exclude DayWithoutHour, while the cases below use
                    // == to keep only that entry.
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode != (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
                case EmailTemplateTypes.PayslipDistribution:
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode == (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
                case EmailTemplateTypes.Survey:
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode == (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
                case EmailTemplateTypes.Admo:
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode == (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
                case EmailTemplateTypes.ExitApplicationEmail:
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode == (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
                case EmailTemplateTypes.ConductAction:
                case EmailTemplateTypes.FinalSettlement:
                case EmailTemplateTypes.ConsolidatedDashboardSending:
                case EmailTemplateTypes.WarningLetters:
                case EmailTemplateTypes.HiringRequest:
                case EmailTemplateTypes.HiringProposal:
                case EmailTemplateTypes.TrainingEvaluation:
                case EmailTemplateTypes.CandidateEvaluation:
                case EmailTemplateTypes.CandidateResult:
                case EmailTemplateTypes.AnnualTimesheet:
                case EmailTemplateTypes.BeforeAgent:
                case EmailTemplateTypes.ControllingCandidateGeneral:
                case EmailTemplateTypes.PreEmploymentEvaluation:
                case EmailTemplateTypes.SelectionCandidatesGeneral:
                case EmailTemplateTypes.ControllingCandidateForeign:
                case EmailTemplateTypes.ForeignCandidateAppointment:
                case EmailTemplateTypes.AgentLTRControlProcess:
                    durationTypes = durationTypes.Where(p => p.LookupDetailCode == (int)EmailDurationType.DayWithoutHour).ToList();
                    break;
            }

            return durationTypes;
        }

        /// <summary>
        /// A null or empty text returns every user type; otherwise string.Contains keeps names
        /// holding the text, matched case-sensitively.
        /// </summary>
        public JsonResult GetEmailUserTypes(string text)
        {
            NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            List<NotificationUserTypeModel> notificationUserTypes = notificationTemplateTypeRepository.GetEmailUserTypes();
            if (!string.IsNullOrEmpty(text))
            {
                notificationUserTypes = notificationUserTypes.Where(p => p.Name.Contains(text)).ToList();
            }
            return Json(notificationUserTypes, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// JsonFilter deserializes applySettingList from the request body; emailTemplateType
        /// carries the settings to copy. ApplySetting runs once per listed type, and any exception,
        /// including one from a null list, turns into success false. Types already processed before
        /// the exception keep the applied setting.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "applySettingList", JsonDataType = typeof(List<NotificationTemplateTypeModel>))]
        public ActionResult SaveApplySetting([DataSourceRequest] DataSourceRequest request, List<NotificationTemplateTypeModel> applySettingList, NotificationTemplateTypeModel emailTemplateType)
        {
            try
            {
                using (NotificationTemplateTypeRepository notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage))
                {
                    foreach (var item in applySettingList)
                    {
                        // The same emailTemplateType instance is reused, so only its code changes
                        // between calls and each listed type receives identical settings.
                        emailTemplateType.NotificationTemplateTypeCode = item.NotificationTemplateTypeCode;
                        notificationTemplateTypeRepository.ApplySetting(emailTemplateType);
                    }

                }

                return Json(new { success = true });
            }
            catch (Exception)
            {
                return Json(new { success = false });
            }
        }

        /// <summary>
        /// Returns the same model that the GET Save action loads, as JSON rather than a view.
        /// </summary>
        public JsonResult GetNotificationTemplateType(int id)
        {
            var notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            var notificationTemplateType = notificationTemplateTypeRepository.GetById(id);
            return Json(notificationTemplateType, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the SMTP settings from the posted form fields, not from stored settings, so the
        /// values on screen are tested as typed.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16009 })]
        public ActionResult TestSendEmailTo(NotificationTemplateTypeModel model)
        {
            try
            {
                EmailSettings manageEmailSetting = new EmailSettings();
                manageEmailSetting.HostName = model.SenderHostName ;
                manageEmailSetting.FromAddress = model.SenderFrom ;
                manageEmailSetting.Password = model.SenderPassword;
                manageEmailSetting.UserName = model.SenderUserName ;
                manageEmailSetting.DisplayName = model.SenderName ;
                manageEmailSetting.PortNumber = model.SenderPort;
                manageEmailSetting.EnableSsl = model.EnableSsl;
       
                bool success;
                string message;
                // Convert.ToBoolean parses the WorkByPort465 config value; a value other than true
                // or false throws and ends in the logged general error.
                bool smtpByPort465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);
                string mailSubject = "Test Email Settings For Notification Template Type";
                string emailBody = "Test Email Settings";
                List<System.Net.Mail.MailAddress> toList = new List<System.Net.Mail.MailAddress>();
                // One recipient with an empty display name; a malformed address makes the
                // MailAddress constructor throw, which the catch below logs.
                toList.Add(new System.Net.Mail.MailAddress(model.TestSendEmailTo, ""));
               bool emailSendSuccess =  manageEmailSetting
                    .SendMailWithEmbeddedImages(toList, null, null, null, emailBody, mailSubject, null, Convert.ToBoolean(smtpByPort465), out message);
                // On failure the message stays as the send method returned it through its out
                // parameter, so the client sees that text.
                if (emailSendSuccess == true)
                {
                    success = true;
                    message = ValidationMessageRes.MsgSendEmailSuccess;
                }
                else
                {
                    success = false;
                  
                }
                return Json(new { success, message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Exception, "Send Email Setup  Error", false);
                
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// The config value SendWhatsAppMessageSetting is parsed as an int and passed with the
        /// selected branch client code; a non-numeric value throws and ends in the logged general
        /// error.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> TestSendWhatsApp(string mobileNo)
        {
            try
            {
                bool success;
                string message;
                string messageText = "Test WhatsApp Settings For Notification Template Type";
                string response = await DALTATOWeb.Helper.WhatsAppNotificationHandler
                    .SendWhatsAppMessage(Convert.ToInt32(CommonHelper.GetConfigParameter("SendWhatsAppMessageSetting").ConfigValue), mobileNo, messageText, CurrentUser.SelectedBranch.ClientCode);
                // Success is found only by searching the lowercased raw response for the text
                // message":"ok; any other response body counts as a failure.
                if (response.ToLower().Contains("message\":\"ok"))
                {
                    success = true;
                    message = ValidationMessageRes.MsgSendWhatsAppSuccess;
                }
                else
                {
                    message = ValidationMessageRes.MsgSendWhatsAppFailed;
                    success = false;
                }
                return Json(new { success, message });
            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Exception, "Send WhatsApp Setup  Error", false);

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        } 
        public List<UserTokenDto> GetTokenByUserName(string userName)
        {
            StringBuilder tokenStr = new StringBuilder();
            using (IDbConnection conn = new System.Data.SqlClient.SqlConnection(ConnectionString))
            {

                // AppendLine adds a trailing newline, which SQL ignores; the whole query is one
                // statement.
                tokenStr.AppendLine("Select SecurityUser.SecurityUserCode,Token,MobileLang from MobileToken inner join SecurityUser on SecurityUser.SecurityUserCode=MobileToken.SecurityUserCode where SecurityUser.UserName=@userName");
                return conn.Query<UserTokenDto>(tokenStr.ToString(), new
                {
                    userName
                }).ToList();
            }

        } 
        /// <summary>
        /// Looks up the user's device tokens and, if any exist, builds Firebase notification models
        /// carrying the tokens of each user code. With no tokens nothing is sent and the failed
        /// message is returned.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> TestSendNotification(string userName)
        {
            try
            {
                var userTokens = GetTokenByUserName(userName);
                bool sendFirebaseNotif = false;
                if (userTokens.Count > 0)
                {
                    var userCodeList = userTokens.Select(x => x.SecurityUserCode).ToList(); 
                    List<FirebaseNotificationModel> firebaseNotifLst = new List<FirebaseNotificationModel>(); 
                    userCodeList.ForEach(userCode =>
                    {
                        // The language of the first token row for that user code decides the text
                        // for all of that user's tokens.
                        string mobileLang = userTokens.FirstOrDefault(x => x.SecurityUserCode == userCode).MobileLang;
                        FirebaseNotificationModel firebaseNotification = new FirebaseNotificationModel
                        {
                            UserFcmTokenLst = userTokens.Where(x => x.SecurityUserCode == userCode).Select(x => x.Token).ToList(),
                        };
                        string messageBody;
                        string title;
                        // A MobileLang of ar, compared in lowercase, picks the Arabic title and
                        // body; any other value picks English.
                        if (mobileLang.ToLower() == "ar")
                        {
                            messageBody = "إختبار إرسال الإشعارات الحظية ";
                            title = "إختبار إرسال الإشعار";

                        } 
                        else
                        {
                            messageBody = "Test Notification Mobile Settings For Notification Template Type";
                            title = "Test Send Notification";
                        }
                        firebaseNotification.Status = 1;
                        firebaseNotification.Message = messageBody;
                        firebaseNotification.Title = title;
                        firebaseNotifLst.Add(firebaseNotification);
                    });
                    // The send result is not inspected: reaching the next line is what marks
                    // success, and an exception goes to the logged general error.
                    await FirebaseNotification.SendNotification(firebaseNotifLst);
                    sendFirebaseNotif = true;
                }
                bool success;
                string message;
                if (sendFirebaseNotif)
                {
                    success = true;
                    message = ValidationMessageRes.MsgSendMobileNotificationSuccess;
                }
                else
                {
                    message = ValidationMessageRes.MsgSendMobileNotificationFailed;
                    success = false;
                }
                return Json(new { success, message });
            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Exception, "Send Mobile Notification Setup  Error", false);

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Returns the full list as plain JSON without the DataSourceRequest paging that
        /// NotificationTemplateTypes_Read applies.
        /// </summary>
        public JsonResult GetNotificationTemplateTypeList()
        {
            var notificationTemplateTypeRepository = new NotificationTemplateTypeRepository(ConnectionString, CurrentLanguage);
            var notificationTemplateTypes = notificationTemplateTypeRepository.GetAll();
            return Json(notificationTemplateTypes, JsonRequestBehavior.AllowGet);
        }
    }
}
