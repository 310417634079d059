/*
 * Shared helpers for the workflow screens. They build signature links, push mobile notifications,
 * send request mail and WhatsApp messages, build a request-report filter, signal the workflow hub,
 * and store request attachments on disk or in cloud storage. The mail and WhatsApp helpers take
 * their connection string, acting user and settings from a SendEmailDataThread when one is passed,
 * and otherwise from the current user, branch and config parameters. Mail recipients pass address,
 * per-user and per-track checks; the send itself runs on a new thread and records its result in a
 * log row or in the cache. Attachment helpers work on folders laid out as
 * WorkFlowFolder/type/request[/step]: they move temp files in, then delete any file the model no
 * longer lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Hubs;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Dapper;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Routing;
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Caching;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class WorkFlowBaseController : BaseController
    {

        /// <summary>
        /// The client's flag is stored encrypted. When it is null or empty the result is false and
        /// nothing is decrypted. Otherwise the decrypted text goes through Convert.ToBoolean, so it
        /// must read "True" or "False" (any case), or a FormatException is thrown.
        /// </summary>
        public bool HasWhatsAppService => !string.IsNullOrEmpty(CurrentUser.Client.HasWhatsAppService) && Convert.ToBoolean(BLL.Base.EncryptionManager.Decrypt(CurrentUser.Client.HasWhatsAppService));


        #region Methods

        /// <summary>
        /// The link that mails and push notifications give for signing request <paramref name="requestId"/>
        /// of <paramref name="requestType"/>: the signature screen of that type (the area, controller and
        /// action its request type row names), on this site. Without such a row the home page is given.
        /// </summary>
        protected string GetSignatureLink(double requestType, double requestId)
        {
            // The cast to int drops the fraction, so a request type of 12.0 (or 12.7) looks up
            // type 12.
            return GetSignatureLink((int)requestType, requestId);
        }

        protected string GetSignatureLink(int requestType, double requestId)
        {
            // Every call loads the full list of notification request types and picks the row whose
            // id matches; ids with no row take the home-page branch below.
            var type = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetAllRequestTypesForNotifications()
                .FirstOrDefault(p => p.RequestTypeId == requestType);
            // The home page is chosen when the type is unknown or names no controller. Otherwise a
            // missing action falls back to Index and a null area becomes the root area "".
            // requestId is cast to long so the route value is a whole number, e.g. 1234.0 becomes
            // 1234.
            string path = type == null || string.IsNullOrEmpty(type.NotifSignCountController)
                ? Url.Action("Index", "Home", new { area = "" })
                : Url.Action(string.IsNullOrEmpty(type.NotifSignCountAction) ? "Index" : type.NotifSignCountAction, type.NotifSignCountController,
                    new { area = type.NotifSignCountArea ?? "", requestId = (long)requestId });
            return Request.Url.GetLeftPart(UriPartial.Authority) + path;
        }

        /// <summary>
        /// The signature link for the user: a general (client) user among clientUsers signs a vacation
        /// request on the client vacation signature screen; everyone else gets GetSignatureLink above.
        /// </summary>
        protected string GetSignatureLink(int requestType, double requestId, int userId, List<SecurityUserModel> clientUsers)
        {
            // Only combined vacation requests can take the client screen. A null clientUsers, or a
            // user id not among them, falls through to the request type's own screen.
            if (requestType == (int)RequestType.CombinedVacationRequest && clientUsers != null && clientUsers.Any(p => p.SecurityUserCode == userId))
                return Request.Url.GetLeftPart(UriPartial.Authority) + Url.Action("Index", "ClientVacationsRequestSignature", new { area = "WorkFlow", requestId = (long)requestId });
            return GetSignatureLink(requestType, requestId);
        }

        /// <summary>
        /// Pushes a request's mobile notification to the devices of the users in UserIdz: the
        /// template the model carries, else the request type's template for NotificationTemplateCode,
        /// in the language each device registered. Nothing is sent without users or template; a
        /// failure is logged.
        /// </summary>
        protected void SendFirebaseNotification(FirebaseNotificationCommenModel firebaseNotification)
        {
            try
            {
                // Returns before any database work when there is nobody to notify.
                if (firebaseNotification.UserIdz == null || !firebaseNotification.UserIdz.Any())
                    return;
                // A connection string carried by the model wins over the controller's own.
                var connectionString = string.IsNullOrEmpty(firebaseNotification.ConnectionString) ? ConnectionString : firebaseNotification.ConnectionString;
                // The database template is looked up only when the model brings none. It is keyed
                // by NotificationTemplateCode and the request type; a null result ends the method
                // quietly.
                var template = firebaseNotification.MobileNotificationTemplateModel
                               ?? new MobileNotificationTemplateRepository(connectionString, firebaseNotification.CurrentLanguage).GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
                if (template == null)
                    return;
                List<Models.NotificationService.UserTokenDto> userTokens;
                using (var connection = new SqlConnection(connectionString))
                {
                    // Dapper expands the list into an IN (...) list; Distinct keeps a user named
                    // twice from being queried twice. Users with no MobileToken row get nothing,
                    // and a user with several devices yields one row per device.
                    userTokens = Dapper.SqlMapper.Query<Models.NotificationService.UserTokenDto>(connection, "select SecurityUserCode, Token, MobileLang from MobileToken where SecurityUserCode in @userIdz", new { userIdz = firebaseNotification.UserIdz.Distinct().ToList() }).ToList();
                }
                // Token rows are grouped per user: each user gets one notification sent to all of
                // that user's tokens. The body language comes from the group's first row only. For
                // example, user 7 with rows (tokA, "ar") and (tokB, "en") gets the Arabic body on
                // both devices when the "ar" row comes first. Status carries the request type
                // number.
                var notifications = userTokens.GroupBy(p => p.SecurityUserCode).Select(g => new DALTATO.Firebase.Models.FirebaseNotificationModel
                {
                    Title = template.MobileNotificationType,
                    Message = string.Equals(g.First().MobileLang, "ar", StringComparison.OrdinalIgnoreCase) ? template.Arabic_Body : template.Body,
                    Status = firebaseNotification.RequestType,
                    UserFcmTokenLst = g.Select(p => p.Token).ToList()
                }).ToList();
                // The asynchronous send is waited on here, so the request thread blocks until it
                // finishes. Its exceptions reach the catch below and are logged, not rethrown.
                DALTATO.Firebase.FirebaseNotification.SendNotification(notifications).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Send Firebase Notification Error");
            }
        }

        /// <summary>
        /// A signature's mobile notification (SendFirebaseNotification): to the next signer, or when
        /// there is none (the track is done) to the user account of the request's employee.
        /// </summary>
        protected void SendFirebaseNotificationSig(FirebaseNotificationCommenModel firebaseNotification)
        {
            // Same rule as SendFirebaseNotification: the model's connection string is used when it
            // has one.
            var connectionString = string.IsNullOrEmpty(firebaseNotification.ConnectionString) ? ConnectionString : firebaseNotification.ConnectionString;
            // NextUserId 0 stands for "no next signer". The notice then goes to the user account
            // linked to EmployeeCode. A null result, meaning the employee has no user, sends
            // nothing. For example, NextUserId 0 with employee 512 mapped to user 40 sends to user
            // 40.
            int? userId = firebaseNotification.NextUserId != 0
                ? firebaseNotification.NextUserId
                : new EmployeeRepository(connectionString, firebaseNotification.CurrentLanguage).GetUserIdByEmployeeCode(firebaseNotification.EmployeeCode);
            if (!userId.HasValue)
                return;
            // Replaces whatever UserIdz the caller set, so exactly one user is notified.
            firebaseNotification.UserIdz = new List<int> { userId.Value };
            SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// The Hijri date of <paramref name="dateTime"/>, as DateUtilities gives it.
        /// </summary>
        protected string ConvertDateToHijri(DateTime dateTime)
        {
            return DateUtilities.ConvertDateToHijri(dateTime);
        }

        /// <summary>
        /// The same without copies or attachments, for the request <paramref name="masterRequestCode"/>.
        /// </summary>
        /// <summary>
        /// Notifies the recipients of a request as its request type asks: by mail when the type sends e-mail
        /// notifications, by WhatsApp when the client has the service and the type sends WhatsApp messages.
        /// </summary>
        protected void SendRequestNotification(RequestTypeModel requestTypeModel, RequestType requestType, int trackId, List<EmployeeModel> to, List<EmployeeModel> cc, List<Attachment> attachments, EmailTemplateModel emailTemplate, long requestCode)
        {
            // Mail follows the request type's SendEmailNotification alone. WhatsApp needs both the
            // client's service (HasWhatsAppService) and the type's AsyncWhatsAppMessage flag. No
            // dataThread is passed, so both sends use the current user and branch.
            SendSignatureNotification(requestTypeModel.SendEmailNotification, HasWhatsAppService && requestTypeModel.AsyncWhatsAppMessage, requestType, trackId, to, cc, attachments, emailTemplate, requestCode);
        }

        /// <summary>
        /// Notifies the recipients of a signature: by mail when sendEmail, by WhatsApp (the template's
        /// message text) when sendWhatsApp.
        /// </summary>
        protected void SendSignatureNotification(bool sendEmail, bool sendWhatsApp, RequestType requestType, int trackId, List<EmployeeModel> to, List<EmployeeModel> cc, List<Attachment> attachments, EmailTemplateModel emailTemplate, long requestCode, SendEmailDataThread dataThread = null)
        {
            // The two channels are independent: both, either or neither may run. Mail uses the
            // template's Subject and Body; WhatsApp uses its MessageTemplate.
            if (sendEmail)
                SendMailWithEmbeddedImagesAsync(requestType, trackId, to, cc, attachments, emailTemplate.Subject, emailTemplate.Body, requestCode, dataThread);
            if (sendWhatsApp)
                SendWhatsAppMessage(requestType, trackId, to, emailTemplate.MessageTemplate, requestCode, dataThread);
        }

        /// <summary>
        /// Sends the message by WhatsApp to each recipient with a mobile number through the branch's
        /// gateway (setting SendWhatsAppMessageSetting) and logs each answer; a failure is logged.
        /// </summary>
        protected void SendWhatsAppMessage(RequestType requestType, int trackId, List<EmployeeModel> to, string message, long requestCode, SendEmailDataThread dataThread = null)
        {
            // When dataThread is given, every value it holds replaces the matching value of the
            // current user and branch, here and in the lines below.
            var connectionString = dataThread != null ? dataThread.ConnectionString : ConnectionString;
            var userCode = dataThread != null ? dataThread.UserCode : CurrentUser.UserCode;
            try
            {
                // The gateway setting must parse as an integer; a non-numeric value throws and
                // ends in the catch below before any message is sent.
                var sendSetting = Convert.ToInt32(CommonHelper.GetConfigParameter("SendWhatsAppMessageSetting").ConfigValue);
                var clientCode = dataThread != null ? dataThread.ClientCode : CurrentUser.SelectedBranch.ClientCode;
                var commonRepository = new BLL.WorkFlow.CommonRepository(connectionString, dataThread != null ? dataThread.CurrentLanguage : CurrentLanguage);
                // Null entries and employees without a mobile number are skipped without a log
                // row.
                foreach (var employee in to.Where(e => e != null && !string.IsNullOrEmpty(e.Mobile)))
                {
                    // Each send is waited on before the next begins, so recipients are messaged
                    // one after another.
                    var response = WhatsAppNotificationHandler.SendWhatsAppMessage(sendSetting, employee.Mobile, message, clientCode).Result;
                    // One log row per recipient. Status is true when the gateway returned any
                    // non-empty text, and that text is stored as the response. The long request
                    // code is cast to int for TransactionCode.
                    commonRepository.SaveWhatsAppNotificationLog(new WhatsAppNotificationLogDto
                    {
                        TransactionCode = (int)requestCode,
                        Mobile = employee.Mobile,
                        Status = !string.IsNullOrEmpty(response),
                        ResponseMessage = response,
                        RequestTypeId = (int)requestType,
                        CreatedBy = userCode.ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                // The try surrounds the whole loop, so an exception for one recipient also ends
                // the loop for those after it; it is logged under the Error category.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Send WhatsApp Message Error", false);
            }
        }

        protected void SendMailWithEmbeddedImagesAsync(RequestType requestType, int trackId, List<EmployeeModel> to, string subject, string body, long masterRequestCode)
        {
            // Convenience form with no copies, attachments or dataThread, so the current user and
            // branch supply the settings.
            SendMailWithEmbeddedImagesAsync(requestType, trackId, to, null, null, subject, body, masterRequestCode);
        }

        /// <summary>
        /// SendMailWithEmbeddedImagesAsync below for the callers that name the request code vacationRequestId.
        /// </summary>
        protected void SendMailWithEmbeddedImagesAsync(RequestType requestType, int trackId, List<EmployeeModel> to, List<EmployeeModel> cc, List<Attachment> attachments, string subject, string mailBody, long? vacationRequestId, SendEmailDataThread dataThread = null)
        {
            // A null request code is logged as transaction 0.
            SendMailWithEmbeddedImagesAsync(requestType, trackId, to, cc, attachments, subject, mailBody, vacationRequestId.GetValueOrDefault(), dataThread);
        }

        protected void SendMailWithEmbeddedImagesAsync(RequestType requestType, int trackId, List<EmployeeModel> to, List<EmployeeModel> cc, List<Attachment> attachments, string subject, string mailBody, long transactionCode, SendEmailDataThread dataThread = null)
        {
            // These locals are filled from one of two sources below, so the rest of the method,
            // including the mail thread, never reads the current user or dataThread directly.
            var connectionString = string.Empty;
            var emailFilesFolder = string.Empty;
            var actionBy = 0;
            var isGeneralPassword = false;
            var isSendMail = false;
            var aternateReceiveEmail = string.Empty;
            var canWorkBy465 = false;

            if (dataThread != null)
            {
                // With a dataThread, every setting comes from it, including the alternate address
                // and the port-465 switch.
                connectionString = dataThread.ConnectionString;
                emailFilesFolder = dataThread.EmailFilesFolder;
                actionBy = dataThread.UserCode;
                isGeneralPassword = dataThread.IsGeneralPassword;
                isSendMail = dataThread.IsSendMail;
                aternateReceiveEmail = dataThread.AternateReceiveEmail;
                canWorkBy465 = dataThread.CanWorkBy465;
            }
            else
            {
                // Without one, values come from the current user, the selected branch and the
                // config parameters AlternateReceiveEmail and WorkByPort465. WorkByPort465 must
                // read "True" or "False" for Convert.ToBoolean.
                connectionString = ConnectionString;
                emailFilesFolder = CommonHelper.SelectedBranch.EmailFilesFolder;
                actionBy = CurrentUser.UserCode;
                isGeneralPassword = CurrentUser.IsGeneralPassword;
                isSendMail = CurrentUser.IsSendMail;
                aternateReceiveEmail = CommonHelper.GetConfigParameter("AlternateReceiveEmail").ConfigValue;
                aternateReceiveEmail = CommonHelper.GetConfigParameter("AlternateReceiveEmail").ConfigValue;
                canWorkBy465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);

            }

            // The log repository is always opened in English. It is used both on the mail thread
            // and in the no-send branch at the end.
            var emailTemplateRepo = new EmailTemplateRepository(connectionString, Languages.English);
            var isSend = false;
            // No mail goes out when to is null or empty, or the acting user's IsSendMail is off;
            // those cases fall through to the "not valid or empty" log row below.
            if (to != null && to.Any() && isSendMail)
            {
                // For a user signed in with the general password, each to and cc entry gets the
                // configured alternate address. Mail that would go to real employees goes to that
                // one address instead.
                if (isGeneralPassword)
                {
                    to.ForEach(x => x.EMail = aternateReceiveEmail);
                    if (cc != null)
                    {
                        cc.ForEach(x => x.EMail = aternateReceiveEmail);
                    }
                }

                // Entries whose address fails IsValidEmailAddress are dropped before any database
                // lookup.
                var toUser = to.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                if (toUser.Any())
                {
                    var intRequestType = (int)requestType;
                    // Per-track notification settings for this request type and track are read
                    // once and serve both the to and the cc checks.
                    List<UserTrackNotificationModel> wfUserNotifications = DALTATO.Dapper.DapperDataLayer.Query<UserTrackNotificationModel>(connectionString, $"select * from WF_UserTrackNotification where RequestTypeId='{intRequestType}' and TrackId='{trackId}' ").ToList();
                    var toUsers = new List<MailAddress>();
                    foreach (var employee in toUser)
                    {
                        // An employee is added only when two checks pass. First, their
                        // SecurityUser row must allow mail; a missing row gives false through
                        // SingleOrDefault. Second, the track row for them must not refuse it, and
                        // no track row means allowed. For example, user 15 allowed globally but
                        // refused on this track is skipped; allowed globally with no track row,
                        // they are added.
                        var employeeIsSendingNotification = DALTATO.Dapper.DapperDataLayer.Query<bool>(connectionString, $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'").SingleOrDefault();
                        if (employeeIsSendingNotification)
                        {
                            var wfUserNotification = wfUserNotifications.FirstOrDefault(w => w.UserId == employee.UserId);
                            if (wfUserNotification == null || wfUserNotification.RecieveEmailNotifications)
                            {
                                toUsers.Add(new MailAddress(employee.EMail, employee.Name));

                            }
                        }

                    }
                    // Copies are considered only when at least one to address survived. isSend
                    // means a send was started, not that it succeeded.
                    if (toUsers.Any())
                    {
                        isSend = true;

                        var ccUsers = new List<MailAddress>();
                        if (cc != null && cc.Any())
                        {
                            // Copy recipients pass the same address, user and track checks as the
                            // to list.
                            var ccUser = cc.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                            if (ccUser.Any())
                            {
                                foreach (var employee in ccUser)
                                {
                                    var employeeIsSendingNotification = DALTATO.Dapper.DapperDataLayer.Query<bool>(connectionString, $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'").SingleOrDefault();
                                    if (employeeIsSendingNotification)
                                    {
                                        var wfUserNotification = wfUserNotifications.FirstOrDefault(w => w.UserId == employee.UserId);

                                        if (wfUserNotification == null || wfUserNotification.RecieveEmailNotifications)
                                        {
                                            ccUsers.Add(new MailAddress(employee.EMail, employee.Name));
                                        }
                                    }


                                }
                            }
                        }

                        // Sender host, address, credentials, display name and port come from the
                        // request type's own row; FirstOrDefault gives null when the type has no
                        // row.
                        EmailSettings emailSettings = DALTATO.Dapper.DapperDataLayer.Query<EmailSettings>(connectionString, $"select SenderHostName as HostName,SenderFrom as FromAddress ,SenderUserName as UserName ,SenderPassword as Password ,SenderName as DisplayName ,SenderPort as PortNumber   from WF_RequestType where RequestTypeId='{intRequestType}'").FirstOrDefault();

                        // A new thread starts without HttpContext.Current. The current context is
                        // captured here and set inside the thread so that Server.MapPath and other
                        // context-based code keep working there.
                        var cxt = System.Web.HttpContext.Current;
                        Thread emailThread = new Thread(delegate ()
                        {
                            System.Web.HttpContext.Current = cxt;
                            // Embedded images are resolved from the branch's mail files folder,
                            // with a null folder mapped as "". The call returns a success flag and
                            // an error text.
                            var sendSuccess = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, toUsers, ccUsers, null,
                                attachments, subject, mailBody, Server.MapPath(emailFilesFolder ?? ""), canWorkBy465,
                                out var errorMessage);
                            // The log row is written on the mail thread, so it records the actual
                            // outcome with the addresses that were used.
                            var emailLog = EmailNotificationLog(transactionCode, actionBy, intRequestType, toUsers, ccUsers, errorMessage, sendSuccess);
                            emailTemplateRepo.SaveEmailNotificationLog(emailLog);

                        });
                        // Start returns at once: the method returns before the mail is sent, and
                        // the result is only visible in the log row.
                        emailThread.Start();

                    }
                }
            }
            // Reached when mail is off, to is empty, or every recipient was filtered out. It
            // writes a failed log row with empty address lists.
            if (!isSend)
            {
                var emailLog = EmailNotificationLog(transactionCode, actionBy, (int)requestType, new List<MailAddress>(), new List<MailAddress>(), "Users To Send Not Valid Or Empty", false);
                emailTemplateRepo.SaveEmailNotificationLog(emailLog);
            }
        }
        protected async Task UserRequestTrackLocationData(IApiWorkFlowService _apiWFService, ApiMasterRequestsModel model, RequestType requestType)
        {
           
            // Finds the approval track set up for the current user's location and this request
            // type.
            var getUserApprovalPathResult = await _apiWFService.GetUserRequestTrackByLocationCode(CurrentUser.UserCode, CurrentUser.LocationCode, (int)requestType);
            // On a failed lookup the model gets an empty track name and track code 0; a missing
            // TrackId also becomes 0.
            model.TrackName = getUserApprovalPathResult.IsSucceded ? getUserApprovalPathResult.Response.TrackName : "";
            model.TrackCode = getUserApprovalPathResult.IsSucceded ? getUserApprovalPathResult.Response.TrackId.GetValueOrDefault() : 0;
             
        }

        private static EmailNotificationLogDto EmailNotificationLog(long transactionCode, int actionBy, int requestTypeId, List<MailAddress> toUsers,
            List<MailAddress> ccUsers, string errorMessage, bool sendSuccess)
        {
            return new EmailNotificationLogDto
            {
                TransactionCode = transactionCode,
                RequestTypeId = requestTypeId,
                ToUsers = string.Join(",", toUsers.Select(x => x.Address).ToList()),
                CCUsers = string.Join(",", ccUsers.Select(x => x.Address).ToList()),
                Status = sendSuccess,
                ErrorMessage = errorMessage,
                AppModuleCode = 1,
                CreatedBy = actionBy
            };
        }
        /// <summary>
        /// The academic mail to the employees, without copies or attachments; its callers pass no
        /// portal or discount type (null).
        /// </summary>
        protected void SendMailWithEmbeddedImageWFAcademic(RequestType RequestType, int trackId, List<EmployeeModel> employees,
            object requestPortal, object discountType, string subject, string body)
        {
            SendMailWithEmbeddedImageWFAcademic(RequestType, trackId, employees, null, null, subject, body);
        }
        /// <summary>
        /// Works like the main mail method but only with the current user and branch, and writes no
        /// log row. Its outcome is put in the application cache under "WorkFlowNotification_" plus
        /// the session id.
        /// </summary>
        protected void SendMailWithEmbeddedImageWFAcademic(RequestType requestType, int trackId, List<EmployeeModel> to,
            List<EmployeeModel> cc, List<Attachment> attachments, string subject, string mailBody)
        {
            // Combined with the session id, e.g. "WorkFlowNotification_abc123", so each session
            // has its own status entry.
            string cacheKey = "WorkFlowNotification";
            string sessionID = HttpContext.Session.SessionID;
            var connectionString = ConnectionString;

            var emailFilesFolder = CommonHelper.SelectedBranch.EmailFilesFolder;
            var canWorkBy465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);

            // When to is empty or the user's IsSendMail is off, the cache entry is not written at
            // all.
            if (to != null && to.Any() && CurrentUser.IsSendMail)
            {
                if (CurrentUser.IsGeneralPassword)
                {
                    // The alternate address is read only for general-password users and replaces
                    // every to and cc address.
                    var aternateReceiveEmail = CommonHelper.GetConfigParameter("AlternateReceiveEmail").ConfigValue;
                    to.ForEach(x => x.EMail = aternateReceiveEmail);
                    if (cc != null)
                    {
                        cc.ForEach(x => x.EMail = aternateReceiveEmail);
                    }
                }

                // "-99" is set before any filtering, so the entry reads as pending until one of
                // the later writes replaces it.
                HttpContext.Cache[cacheKey + "_" + sessionID] = "-99";
                bool isSend = false;
                var toUser = to.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                if (toUser.Any())
                {
                    var intRequestType = (int)requestType;
                    // Per-track settings are loaded once per call, as in the main mail method.
                    List<UserTrackNotificationModel> wfUserNotifications = DALTATO.Dapper.DapperDataLayer.Query<UserTrackNotificationModel>(connectionString, $"select * from WF_UserTrackNotification where RequestTypeId='{intRequestType}' and TrackId='{trackId}' ").ToList();
                    var toUsers = new List<MailAddress>();
                    foreach (var employee in toUser)
                    {
                        // Same two-level check as the main method: the SecurityUser flag, then the
                        // track row, where a missing track row allows mail.
                        var employeeIsSendingNotification = DALTATO.Dapper.DapperDataLayer.Query<bool>(connectionString, $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'").SingleOrDefault();
                        if (employeeIsSendingNotification)
                        {
                            var wfUserNotification = wfUserNotifications.FirstOrDefault(w => w.UserId == employee.UserId);
                            if (wfUserNotification == null || wfUserNotification.RecieveEmailNotifications)
                            {
                                toUsers.Add(new MailAddress(employee.EMail, employee.Name));

                            }
                        }

                    }

                    if (toUsers.Any())
                    {
                        isSend = true;

                        var ccUsers = new List<MailAddress>();
                        if (cc != null && cc.Any())
                        {
                            // Copy recipients pass the same checks as the to list.
                            var ccUser = cc.Where(emp => IsValidEmailAddress(emp.EMail)).ToList();
                            if (ccUser.Any())
                            {
                                foreach (var employee in ccUser)
                                {
                                    var employeeIsSendingNotification = DALTATO.Dapper.DapperDataLayer.Query<bool>(connectionString, $"select RecieveEmailNotifications from SecurityUser where SecurityUserCode='{employee.UserId}'").SingleOrDefault();
                                    if (employeeIsSendingNotification)
                                    {
                                        var wfUserNotification = wfUserNotifications.FirstOrDefault(w => w.UserId == employee.UserId);

                                        if (wfUserNotification == null || wfUserNotification.RecieveEmailNotifications)
                                        {
                                            ccUsers.Add(new MailAddress(employee.EMail, employee.Name));
                                        }
                                    }


                                }
                            }
                        }

                        // Sender settings come from the request type row, as in the main mail
                        // method.
                        EmailSettings emailSettings = DALTATO.Dapper.DapperDataLayer.Query<EmailSettings>(connectionString, $"select SenderHostName as HostName,SenderFrom as FromAddress ,SenderUserName as UserName ,SenderPassword as Password ,SenderName as DisplayName ,SenderPort as PortNumber   from WF_RequestType where RequestTypeId='{intRequestType}'").FirstOrDefault();

                        var cxt = System.Web.HttpContext.Current;
                        Thread emailThread = new Thread(delegate ()
                        {
                            // The captured context is set inside the thread so that Server.MapPath
                            // and the cache write below work there.
                            System.Web.HttpContext.Current = cxt;
                            var sendSuccess = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, toUsers, ccUsers, null,
                                attachments, subject, mailBody, Server.MapPath(emailFilesFolder ?? ""), canWorkBy465, out var message);
                            // The thread writes the outcome when the send ends: "1" for success,
                            // "0" for failure.
                            HttpContext.Cache[cacheKey + "_" + sessionID] = sendSuccess ? "1" : "0";
                        });
                        emailThread.Start();
                    }

                }
                if (!isSend)
                {
                    // "-98" marks that no recipient passed the filters, so no thread was started.
                    HttpContext.Cache[cacheKey + "_" + sessionID] = "-98";
                }
            }
        }
        public StringBuilder GetFilterWfReport(RequestSearch searchModel)
        {
            // Builds the text of a SQL WHERE clause for the request report, returned for the
            // caller to append to its query.
            var filterString = new StringBuilder();
            // "where 1=1" lets every following condition start with AND, whichever filters are
            // set, including none.
            filterString.AppendLine("where 1=1");

            if (searchModel.srchCostCenterCode.HasValue)
            {
                filterString.AppendLine($"And  [WF_CostCenter].CostCenterCode = {searchModel.srchCostCenterCode}");
            }
            if (searchModel.SrchEmployeeId.HasValue)
            {
                filterString.AppendLine($"And  [WF_MasterRequests].EmployeeCode = {searchModel.SrchEmployeeId}");
            }
            if (searchModel.SrchMainType.HasValue)
            {
                // MainType is left unqualified, so the caller's query must have exactly one column
                // of that name in scope.
                filterString.AppendLine($"And MainType = {searchModel.SrchMainType}");

            }
            if (searchModel.FromCreationDate.HasValue)
            {
                // Dates are written with the custom format MM/dd/yyyy inside quotes. The From and
                // To bounds are inclusive (>= and <=).
                filterString.AppendLine(
                    "AND [WF_MasterRequests].CreationDate >= '" + searchModel.FromCreationDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.ToCreationDate.HasValue)
            {
                filterString.AppendLine(
                    "AND [WF_MasterRequests].CreationDate <= '" + searchModel.ToCreationDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.FromRequestDate.HasValue)
            {
                filterString.AppendLine(
                    "AND [WF_MasterRequests].RequestDate >= '" + searchModel.FromRequestDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (searchModel.ToRequestDate.HasValue)
            {
                filterString.AppendLine(
                    "AND [WF_MasterRequests].RequestDate <= '" + searchModel.ToRequestDate.GetValueOrDefault().ToString("MM/dd/yyyy") + "'");
            }
            if (!string.IsNullOrEmpty(searchModel.SrchSection))
            {
                // A section that is not a number gives "= NULL". In SQL that comparison is never
                // true, so no rows match.
                filterString.AppendLine("AND Employees.SectionCode = " + (long.TryParse(searchModel.SrchSection, out var sectionCode) ? sectionCode.ToString() : "NULL"));
            }
            #region DepartmentApproval

            // The three flags map to DepartmentApproval 0 (pending), 1 (accepted) and 2 (refused).
            // Each of the seven non-empty combinations adds exactly one condition; with none set,
            // no approval condition is added. For example, pending and refused gives "(0 or 2)".
            if (searchModel.DeptPending && !searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filterString.AppendLine("And DepartmentApproval = 0 ");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filterString.AppendLine("And DepartmentApproval = 1 ");
            }
            if (!searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filterString.AppendLine("And DepartmentApproval = 2 ");
            }

            if (searchModel.DeptPending && searchModel.DeptAccepted && !searchModel.DeptRefused)
            {
                filterString.AppendLine("And (DepartmentApproval = 0 or DepartmentApproval = 1)");
            }
            if (!searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filterString.AppendLine("And(DepartmentApproval = 1 or DepartmentApproval = 2) ");
            }
            if (searchModel.DeptPending && !searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filterString.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 2) ");
            }
            if (searchModel.DeptPending && searchModel.DeptAccepted && searchModel.DeptRefused)
            {
                filterString.AppendLine("And(DepartmentApproval = 0 or DepartmentApproval = 1 or DepartmentApproval = 2) ");
            }
            #endregion DepartmentApproval
            // Unless RequestNotForEmployee is set, rows are limited to the current user's own
            // employee (SecurityUser). Also allowed are the employees linked to that user in
            // SecurityUserEmployee.
            if (!searchModel.RequestNotForEmployee)
            {
                filterString.AppendLine($"and([WF_MasterRequests].[EmployeeCode] in (select EmployeeCode from SecurityUser where SecurityUserCode ={CurrentUser.UserCode})" +  $"or[WF_MasterRequests].[EmployeeCode]in(select EmployeeCode from SecurityUserEmployee where SecurityUserCode = {CurrentUser.UserCode}))");
            }
            return filterString;
        }
        protected Task StartWorkFlowHub(RequestType requestType)
        {
            // Maps the request type to the hub's notification type, then asks the hub to push it.
            // Both steps run before the completed task is returned.
            var intRequesttype = CommonHelper.GeHubtWorkFlowNotificationType(requestType);
            WorkFlowHub.GetWorkFlowNotifications(intRequesttype);
            return Task.CompletedTask;
        }

        /// <summary>
        /// StartWorkFlowHub for callers that give the request type by its id.
        /// </summary>
        protected Task StartWorkFlowHub(int requestType)
        {
            // The int is cast straight to the enum, so an id with no enum member is passed through
            // unchanged.
            return StartWorkFlowHub((RequestType)requestType);
        }
        /// <summary>
        /// Stores an attachment either in cloud file storage or on disk, depending on the
        /// WFWorkedAzure setting, and returns whether the target file exists afterwards. If the
        /// source is missing in cloud mode, the result only reports whether an earlier upload is
        /// already there. allowMultipleAttachmentTypes is given by screens that take any attachment
        /// type; the file is stored the same way.
        /// </summary>
        protected bool SaveRequestFile(string module, string middlePath, string folderCode, string attachementFilePath, string sourceFile, string destinationPath, bool copyFile = false, bool deleteUnnecessaryFile = true, bool allowMultipleAttachmentTypes = false)
        {
            // WFWorkedAzure chooses cloud storage (true) or the local disk (false); the config
            // value must read "True" or "False".
            var blobStorageSetting = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue);
            bool fileExists = false;
            if (blobStorageSetting)
            {
                // The storage client is scoped to plan 1, the module and the middle path. Files
                // are then addressed by folderCode plus attachementFilePath.
                AzureStorageManagement azure = new AzureStorageManagement(AzureServicePlanEnum.Plan1, module, middlePath);
                if (System.IO.File.Exists(sourceFile))
                {
                    // The whole source file is read into memory before upload.
                    using (var filestream = new MemoryStream(System.IO.File.ReadAllBytes(sourceFile)))
                    {
                        azure.UploadFile(folderCode, attachementFilePath, filestream);
                        // Existence is checked after the upload, so the result reflects what the
                        // storage reports, not just that the call returned.
                        var exist = azure.GetFileNotAsync(folderCode, attachementFilePath);
                        fileExists = exist.Exists();
                    }
                }
                else
                {
                    // With no source file, nothing is uploaded; the result says whether a file
                    // already sits at that name.
                    var exist = azure.GetFileNotAsync(folderCode, attachementFilePath);
                    fileExists = exist.Exists();
                }
            }
            else
            {
                // On disk the helper places the file under destinationPath. The result checks
                // destinationPath joined with attachementFilePath.
                AttachmentHelper.SaveRequestFile(destinationPath, sourceFile, attachementFilePath, deleteUnnecessaryFile: deleteUnnecessaryFile, copyFile: copyFile);
                fileExists = System.IO.File.Exists(Path.Combine(destinationPath, attachementFilePath));
            }
            // Unless copyFile is set, the temp source is removed after either branch; File.Delete
            // on a missing file does not throw.
            if (!copyFile)
            {
                System.IO.File.Delete(sourceFile);

            }
            return fileExists;
        }
        protected void DeleteRequestFile(string module, string middlePath, string folderCode)
        {
            // Same WFWorkedAzure switch as SaveRequestFile, so deletion targets the same store the
            // files went to.
            var blobStorageSetting = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue);
            if (blobStorageSetting)
            {
                AzureStorageManagement azure = new AzureStorageManagement(AzureServicePlanEnum.Plan1, module, middlePath);
                // In cloud storage the whole folderCode folder is removed.
                azure.DeleteFolderNotAsync(folderCode);
            }
            else
            {
                // On disk the folder is WorkFlowFolder/middlePath/folderCode under the site root.
                // The delete is recursive, and a missing folder is simply skipped.
                var folderPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + "/" + middlePath + "/"), folderCode);
                if (Directory.Exists(folderPath))
                {
                    Directory.Delete(folderPath, true);
                }
            }
        }

        protected string GetWorkFlowSourceFileAttachment(string fileName)
        {
            // Path.GetFileName keeps only the name part of the upload, e.g. "x/y/scan.pdf" becomes
            // "scan.pdf". The file is looked for in the current user's temp archive folder.
            return Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));
        }
        protected string GetWorkFlowDestinationURL(double stepNumber, double requestCode, RequestType requestType)
        {
            // The request type is padded to 3 digits, the request code to 7 and the step to 2. For
            // example, type 5, request 1234, step 3 gives ".../005/0001234/03".
            return $"{CommonHelper.SelectedBranch.WorkFlowFolder}/{(int)requestType:000}/{requestCode:0000000}/{stepNumber:00}";
        }
        protected string GetWorkFlowDestinationURL(double requestCode, RequestType requestType)
        {
            // The same layout without the step part, e.g. ".../005/0001234".
            return $"{CommonHelper.SelectedBranch.WorkFlowFolder}/{(int)requestType:000}/{requestCode:0000000}";
        }
        protected string GetWorkFlowDestinationPath(double requestCode, RequestType requestType)
        {
            // Path.Combine of a single path returns it unchanged, so this is just the mapped
            // physical folder.
            return Path.Combine(Server.MapPath(GetWorkFlowDestinationURL(requestCode, requestType)));
        }
        protected string GetWorkFlowDestinationPath(double stepNumber, double requestCode, RequestType requestType)
        {
            return Path.Combine(Server.MapPath(GetWorkFlowDestinationURL(stepNumber, requestCode, requestType)));
        }
        /// <summary>
        /// Returns the request folder and, through sourceFile, the temp file to move into it.
        /// </summary>
        protected string GetWorkFlowPathAttachment(string fileName, double requestCode, RequestType requestType, out string sourceFile)
        {
            var destinationPath = GetWorkFlowDestinationPath(requestCode, requestType);
            sourceFile = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));
            return destinationPath;
        }
        /// <summary>
        /// Same as above but for the folder of one signature step.
        /// </summary>
        protected string GetWorkFlowPathAttachment(string fileName, double stepNumber, double requestCode, RequestType requestType, out string sourceFile)
        {
            var destinationPath = GetWorkFlowDestinationPath(stepNumber, requestCode, requestType);
            sourceFile = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));
            return destinationPath;
        }
        /// <summary>
        /// Moves each listed file from temp into the request folder. It then deletes any file in
        /// that folder that is no longer listed, so the folder ends up matching the model. An empty
        /// or null list clears the folder, as when every attachment was removed from the grid.
        /// </summary>
        protected void SaveWorkflowAttachments(MasterRequestsModel model, RequestType requestType)
        {
            // Moving happens only when the model lists files; with none listed the method goes
            // straight to the cleanup below.
            if (model.WF_MasterRequestsFiles?.Any() ?? false)
            {
                foreach (var file in model.WF_MasterRequestsFiles)
                {
                    var destinationPath = GetWorkFlowPathAttachment(file.FileName, model.MasterRequestCode.GetValueOrDefault(), requestType, out var sourceFile);
                    // copyFile false moves the temp file rather than copying it, and
                    // deleteUnnecessaryFile false leaves the deletion of unlisted files to the
                    // loop below.
                    AttachmentHelper.SaveRequestFile(destinationPath, sourceFile, Path.GetFileName(file.FileName), deleteUnnecessaryFile: false, copyFile: false);

                }
            }
            // After the moves, every file in the request folder is compared by name with the
            // model's list; a folder that does not exist yet means nothing to clean.
            var folder = new DirectoryInfo(Server.MapPath(GetWorkFlowDestinationURL(model.MasterRequestCode.GetValueOrDefault(), requestType)));
            var existingFiles = folder.Exists ? folder.GetFiles() : new FileInfo[0];
            foreach (var file in existingFiles)
            {
                // A null list makes the test false, so every existing file is deleted.
                if (!(model.WF_MasterRequestsFiles?.Any(p => Path.GetFileName(p.FileName) == file.Name) ?? false))
                {
                    file.Delete();
                }
            }

        }
        /// <summary>
        /// Signature-step version: files go into the step folder (type/request/step), and the step
        /// folder is then made to match the list.
        /// </summary>
        protected void SaveWorkflowSignatureAttachments(List<RequestSignaturesFileModel> signaturesFiles, int stepNumber, int requestCode, RequestType requestType)
        {
            if (signaturesFiles != null && signaturesFiles.Any())
            {
                foreach (var file in signaturesFiles)
                {
                    var destinationPath = GetWorkFlowPathAttachment(file.FileName, stepNumber, requestCode, requestType, out var sourceFile);
                    AttachmentHelper.SaveRequestFile(destinationPath, sourceFile, Path.GetFileName(file.FileName), deleteUnnecessaryFile: false, copyFile: false);
                }
            }
            var folder = new DirectoryInfo(Server.MapPath(GetWorkFlowDestinationURL(stepNumber, requestCode, requestType)));
            var existingFiles = folder.Exists ? folder.GetFiles() : new FileInfo[0];
            foreach (var file in existingFiles)
            {
                // A null or empty list deletes every file in the step folder.
                if (!(signaturesFiles?.Any(p => Path.GetFileName(p.FileName) == file.Name) ?? false))
                {
                    file.Delete();
                }
            }
        }
        /// <summary>
        /// Signature-model version. Here the cleanup runs only inside the if, so a null or empty
        /// file list leaves the step folder untouched, unlike the other overloads.
        /// </summary>
        protected void SaveWorkflowAttachments(MasterRequestsSignatureModel model, RequestType requestType)
        {
            if (model.WF_MasterRequestsSignatureFiles?.Any() ?? false)
            {
                foreach (var file in model.WF_MasterRequestsSignatureFiles)
                {
                    var destinationPath = GetWorkFlowPathAttachment(file.FileName, model.StepNumber, model.MasterRequestCode, requestType, out var sourceFile);
                    AttachmentHelper.SaveRequestFile(destinationPath, sourceFile, Path.GetFileName(file.FileName), deleteUnnecessaryFile: false, copyFile: false);
                }
                // Reads the step folder just filled by the moves above.
                var existingFiles = new DirectoryInfo(Server.MapPath(GetWorkFlowDestinationURL(model.StepNumber, model.MasterRequestCode, requestType))).GetFiles();
                foreach (var file in existingFiles)
                {
                    if (!model.WF_MasterRequestsSignatureFiles.Where(p => Path.GetFileName(p.FileName) == file.Name).Any())
                    {
                        file.Delete();
                    }
                }

            }
        }
        /// <summary>
        /// Same move-then-clean pattern for the request folder. copyFile true keeps the temp source
        /// files and copies them in instead.
        /// </summary>
        protected void SaveRequestsAttachments(List<RequestsFileModel> requestsFile, double requestCode, RequestType requestType, bool copyFile = false)
        {
            if (requestsFile != null && requestsFile.Any())
            {
                foreach (var file in requestsFile)
                {
                    var destinationPath = GetWorkFlowPathAttachment(file.FileName, requestCode, requestType, out var sourceFile);
                    AttachmentHelper.SaveRequestFile(destinationPath, sourceFile, Path.GetFileName(file.FileName), deleteUnnecessaryFile: false, copyFile: copyFile);

                }
            }
            var folder = new DirectoryInfo(Server.MapPath(GetWorkFlowDestinationURL(requestCode, requestType)));
            var existingFiles = folder.Exists ? folder.GetFiles() : new FileInfo[0];
            foreach (var file in existingFiles)
            {
                // A null list deletes every file in the request folder.
                if (!(requestsFile?.Any(p => Path.GetFileName(p.FileName) == file.Name) ?? false))
                {
                    file.Delete();
                }
            }
        }


        /// <summary>
        /// Adds one in-app notification for userId, built from the template's type code, subject
        /// and body, with the request as its entity. The acting user and connection come from
        /// dataThread.
        /// </summary>
        public bool SendWorkFlowNotificationToUser(DateTime clientDateTime, int requestCode, EmailTemplateModel emailTemplate, int userId, SendEmailDataThread dataThread)
        {
            try
            {
                // A userId of 0 or less creates nothing and returns false.
                if (userId > 0)
                {
                    var notificationModel = new NotificationModel
                    {
                        NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                        EntityCode = requestCode,
                        Subject = emailTemplate.Subject,
                        Body = emailTemplate.Body,
                        CreatedBy = dataThread.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = ""
                    };
                    notificationModel.NotificationUsers.Add(new NotificationUserModel { UserCode = userId, IsReaded = false });

                    var notificationRepo = new NotificationRepository(dataThread.ConnectionString,
                            dataThread.CurrentLanguage);
                    notificationRepo.Add(notificationModel);
                    // Success is read from the repository's OperationResult after Add; any value
                    // above 0 counts.
                    return notificationRepo.OperationResult > 0;
                }
            }
            catch (Exception)
            {
            }
            // Also reached when anything above throws, since the exception is caught and dropped.
            return false;
        }
        /// <summary>
        /// Batch form: one notification per id in listUserId, saved together through AddRange. Ids
        /// are not checked for &gt; 0 here, and a repeated id gets a repeated notification.
        /// </summary>
        public bool SendWorkFlowNotificationToUser(DateTime clientDateTime, int requestCode, EmailTemplateModel emailTemplate, List<int> listUserId, SendEmailDataThread dataThread)
        {
            try
            {

                var notificationModel = new List<NotificationModel>();
                var notificationRepo = new NotificationRepository(dataThread.ConnectionString,
                        dataThread.CurrentLanguage);
                foreach (var userId in listUserId)
                {
                    var notification = new NotificationModel
                    {
                        NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                        EntityCode = requestCode,
                        Subject = emailTemplate.Subject,
                        Body = emailTemplate.Body,
                        CreatedBy = dataThread.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = ""
                    };
                    notification.NotificationUsers.Add(new NotificationUserModel { UserCode = userId, IsReaded = false });
                    notificationModel.Add(notification);
                }
                // All notifications are added in one call, and success is judged from the
                // repository's OperationResult afterwards.
                notificationRepo.AddRange(notificationModel);
                return notificationRepo.OperationResult > 0;
            }
            catch (Exception)
            {
            }
            // Reached only when an exception was caught above; the caller sees false.
            return false;
        }

        #endregion

    }
}
