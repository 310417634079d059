/*
 * Base MVC controller that gives derived controllers the logged user, connection strings,
 * language, client time, licence sync, model-error helpers and mail sending. Connection strings
 * and the logged user come from session state, while AppSettings and the main app connection come
 * from application state. GetAppSettings has to run for a branch before GetClientDateTime can read
 * a time zone. Licence sync compares the client record in the app database with a licence record
 * from a basic database, then copies counts and module licences at client or branch level. The
 * mail methods pick recipients, send inline or on a background thread, write a status string to
 * the HTTP cache under cacheKey plus the session id, and log errors through
 * CommonFunctionRepository.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATOWebClients;
using ERPWeb.App_Start;
using ERPWeb.Helper;
#endregion
namespace ERPWeb.Controllers
{
    [ValidateHeaderAntiForgeryToken]
    public class DALTATOBaseController : Controller
    {
        #region Properties

        /// <summary>
        /// Null when there is no session, or when the "LoggedUser" entry is missing or of another
        /// type; the first mail method checks for this and falls back to Session["UserCode"].
        /// </summary>
        protected LoggedUser CurrentUser => Session?["LoggedUser"] as LoggedUser;

        /// <summary>
        /// View path rendered by UnAuthorizedAccess; the other two strings are view names exposed
        /// for derived controllers.
        /// </summary>
        protected string UnAuthorized => "Security/UnAuthorized";

        protected string ApiResponseFailure => "ApiResponseFailure";

        protected string UnAuthorizedForeigner => "Security/UnAuthorizedForeigner";

        /// <summary>
        /// Lower-cased request path without its first "_read" segment and without a trailing slash.
        /// For example, /Employee/Grid_Read/ gives segments "/", "employee/" and "grid_read/",
        /// joins to "/employee/" and returns "/employee".
        /// </summary>
        protected string RequestAbsolutePath
        {
            get
            {
                List<string> lstSegments = HttpContext.Request.Url.Segments.Select(p => p.ToLower()).ToList();
                // List.Remove with a null argument (no "_read" segment) removes nothing, so plain
                // paths pass through unchanged.
                lstSegments.Remove(lstSegments.FirstOrDefault(p => p.Contains("_read")));
                string url = string.Join("", lstSegments);
                if (url.LastIndexOf('/') == url.Length - 1)
                {
                    url = url.Remove(url.LastIndexOf('/'));
                }
                return url;
            }
        }
        #endregion

        #region Methods

        public ActionResult UnAuthorizedAccess()
        {
            return View(UnAuthorized);
        }

        #region App Settings
        /// <summary>
        /// Convert.ToString turns a missing session entry into an empty string rather than null;
        /// the same holds for the other Convert.ToString-based settings here.
        /// </summary>
        protected string ConnectionString => Convert.ToString(HttpContext.Session["BranchAppConnection"]);

        protected string PayrollAppConnection => Convert.ToString(HttpContext.Session["PayrollAppConnection"]);

        protected string AppConnectionString => Convert.ToString(HttpContext.Application["AppConnection"]);

        protected string ClientCode => Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ClientCode"]);

        /// <summary>
        /// Falls back to "ar" only when the key is absent; a key that is present but empty is
        /// returned as an empty string.
        /// </summary>
        protected string LoginLang => System.Configuration.ConfigurationManager.AppSettings["LoginLang"] != null ? Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["LoginLang"]) : "ar";

        protected string HyperLinkCompany => System.Configuration.ConfigurationManager.AppSettings["HyperLinkCompany"] != null ? Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["HyperLinkCompany"]) : "#";
        protected string LoggingConnectionString => Convert.ToString(HttpContext.Session["BranchLogConnection"]);

        /// <summary>
        /// Null until GetAppSettings has stored it in application state, so it is shared by every
        /// session and reflects the last branch loaded.
        /// </summary>
        protected AppSettings AppSettings => HttpContext.Application["AppSettings"] as AppSettings;
            
        /// <summary>
        /// Only the exact culture name "ar" counts as Arabic; a regional name such as "ar-SA" is
        /// treated as English here and in IsArabic.
        /// </summary>
        protected Languages CurrentLanguage => Thread.CurrentThread.CurrentCulture.Name == "ar" ? Languages.Arabic : Languages.English;

        protected bool IsArabic => Thread.CurrentThread.CurrentCulture.Name == "ar";
        
        /// <summary>
        /// Converts the time into the time zone stored by GetAppSettings; ConvertTime reads the
        /// value's Kind to decide the source zone.
        /// </summary>
        protected DateTime GetClientDateTime(DateTime dateTime)
        {
            var timeZone = AppSettings.TimeZoneInfo;
            return TimeZoneInfo.ConvertTime(dateTime, timeZone);
        }

        protected DateTime GetClientDateTime()
        {
            return GetClientDateTime(DateTime.UtcNow);
        }

        /// <summary>
        /// Builds a new AppSettings for the branch: module licences, the ACMode parameter, the main
        /// location and the time zone. A failure at any step stops the remaining steps, and the
        /// partly filled object is still stored.
        /// </summary>
        protected void GetAppSettings(BranchModel branch)
        {
            AppSettings appSetting = new AppSettings();
            try
            {
                // Each module's licensed flag is stored under its module code cast to
                // SystemModules.
                foreach (AppModuleModel appModule in new AppModuleRepository(branch.BranchAppConnection, Languages.English).GetAppModules())
                {
                    bool isModuleLicensed = appModule.IsLicensed;
                    appSetting.ModulesLicenses.Add((SystemModules)appModule.AppModuleCode, isModuleLicensed);
                }

                var configParameterRepository = new ConfigParameterRepository(branch.BranchAppConnection, Languages.English);
                appSetting.ACMode = Convert.ToInt32(configParameterRepository.GetById("ACMode").ConfigValue);

                var locationRepository = new LocationRepository(branch.BranchAppConnection, Languages.English);
                appSetting.MainLocationCode = locationRepository.GetMainLocation();

                appSetting.TimeZoneInfo = GetTimeZoneInfo(branch);
                appSetting.AuditingDataEnabled = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even after an exception, so application state always receives the object
                // built so far and replaces the one stored by any earlier call.
                HttpContext.Application["AppSettings"] = appSetting;
            }
        }

        /// <summary>
        /// Syncs licence counts and module licences from the licence database into the app
        /// database, either for the whole client or for the given branch, depending on
        /// LicenseByClient.
        /// </summary>
        public void UpdateClientLicenses(string branchAppConnection, int branchId)
        {
            var wewClientRepository = new ErpClientRepository(AppConnectionString);
            ClientModel client = wewClientRepository.GetClientByCode(ClientCode, false);
            // Returns without changes when no client is configured under ClientCode.
            if (client.ClientCode == null) return;

            var customerLicenseRepository = new CustomerLicenseRepository(ERPWeb.Helper.CommonHelper.BasicDbConnection, Languages.Arabic);
            ClientModel clientLicense = customerLicenseRepository.GetCustomerLicenses(client.ClientCode.GetValueOrDefault());
            if (clientLicense == null) return;

            // When the licence mode has not changed and the last check is today or later, the sync
            // is skipped. For example, a check date of yesterday lets it run, and today's date
            // returns here.
            if (client.LicenseByClient == clientLicense.LicenseByClient)
            {
                if (client.LicenseLastCheckDate.HasValue && !(client.LicenseLastCheckDate.Value.Date < DateTime.Now.Date)) return;
            }

            var appModuleRepository = new AppModuleRepository(branchAppConnection, Languages.English);

            client.LicenseByClient = clientLicense.LicenseByClient;
            // Client-level licensing copies the three counts, stamps today as the check date, and
            // writes the module licences to both the client store and the branch app database.
            if (clientLicense.LicenseByClient)
            {
                client.EmployeesCountLicense = clientLicense.EmployeesCountLicense;
                client.UsersCountLicense = clientLicense.UsersCountLicense;
                client.ConcurrentUsersCountLicense = clientLicense.ConcurrentUsersCountLicense;
                // Only the client-level path sets this date; the branch path leaves it as it was.
                client.LicenseLastCheckDate = DateTime.Now.Date;

                wewClientRepository.UpdateAppModulesLicenses(clientLicense.ClientModuleLicenses, ClientCode);

                appModuleRepository.UpdateAppModulesLicenses(clientLicense.ClientModuleLicenses);
            }
            else
            {
                // Branch-level licensing reads the branch by its id, then copies the branch
                // licence counts and module licences into it.
                BranchModel branch = wewClientRepository.GetBranchByCode(branchId);

                BranchModel branchLicense = customerLicenseRepository.GetBranchLicenses(branch.BranchCode.GetValueOrDefault());
                if (branchLicense == null) return;

                branch.EmployeesCountLicense = branchLicense.EmployeesCountLicense;
                branch.UsersCountLicense = branchLicense.UsersCountLicense;
                branch.ConcurrentUsersCountLicense = branchLicense.ConcurrentUsersCountLicense;
                wewClientRepository.EditBranch(branch);

                wewClientRepository.UpdateBranchAppModulesLicenses(branchLicense.BranchModuleLicenses, branch.BranchId.GetValueOrDefault());
                appModuleRepository.UpdateAppModuleBranchLLicenses(branchLicense.BranchModuleLicenses);
            }
            // Saved in both modes, so a change of LicenseByClient is stored even when only branch
            // data was updated.
            wewClientRepository.Edit(client);
        }

        /// <summary>
        /// The decrypted licence must split on '-' into exactly four parts: part 0 equal to the
        /// module code, part 1 a tick count for a date later than now, and part 2 equal to the
        /// client code. An unlicensed module or a blank licence number fails straight away.
        /// </summary>
        private static bool ValidateLicenseNumber(AppModuleClientModel appModule)
        {
            bool retVal = false;
            if(!appModule.IsLicensed) return false;
            if (string.IsNullOrWhiteSpace(appModule.LicenseNumber)) return false;

            var licParts = EncryptionManager.Decrypt(appModule.LicenseNumber).Split('-');
            if (licParts.Length != 4) return false;

            DateTime licDate = new DateTime(Convert.ToInt64(licParts[1]));
            if (licParts[0] == appModule.AppModuleCode.ToString() && licDate > DateTime.Now)
            {
                if (appModule.ClientCode.ToString() == licParts[2])
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Maps the branch's Timezone setting, a territory code, to a Windows zone id through the
        /// NodaTime TZDB Windows mapping, then finds the matching system zone. Any exception, or a
        /// zone that cannot be resolved, gives the server's local zone.
        /// </summary>
        private TimeZoneInfo GetTimeZoneInfo(BranchModel branch)
        {
            TimeZoneInfo timeZoneInfo = null;
            try
            {
                string zoneId = String.Empty;
                string countryCode = branch.GetAppSettingByKey(ClientKeySetting.Timezone);
                if (!String.IsNullOrEmpty(countryCode))
                {
                    // First throws when no mapping has that territory; the catch then leads to
                    // TimeZoneInfo.Local.
                    zoneId = NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.WindowsMapping.MapZones.First(x => x.Territory == countryCode).WindowsId;
                }

                // Matches the id without regard to case, then retries with spaces replaced by
                // underscores; if neither matches, the zone is null and the next property access
                // throws into the catch.
                timeZoneInfo = string.IsNullOrEmpty(zoneId)
                    ? TimeZoneInfo.Local
                    : TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.Id.ToLower() == zoneId.ToLower()) ?? TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.Id.ToLower() == zoneId.ToLower().Replace(' ', '_'));

                // These daylight values come from the server's own zone, not from the branch zone.
                var tz = TimeZone.CurrentTimeZone;
                var daylightChanges = tz.GetDaylightChanges(DateTime.Today.Year);
                var daylightStart = daylightChanges.Start;
                var daylightEnd = daylightChanges.End;
                var daylightDelta = daylightChanges.Delta;
                var isDaylight = tz.IsDaylightSavingTime(DateTime.Now);
                // Applies only when the branch territory is "EG", the resolved zone supports
                // daylight time, and the server is in daylight time now.
                bool isDaylightlight = timeZoneInfo.SupportsDaylightSavingTime && countryCode == "EG" && isDaylight;
                if (isDaylightlight)
                {
                    // Fixed offset of 2 hours plus the server's daylight delta; a 1-hour delta
                    // gives 03:00 and the display name "(UTC+03:00:00) Cairo". The custom zone has
                    // no adjustment rules, so that offset applies all year.
                    var offset = new TimeSpan(2 + daylightDelta.Hours, 0, 0);
                    string displayName = $"(UTC+{offset}) Cairo";
                    timeZoneInfo = TimeZoneInfo.CreateCustomTimeZone(zoneId, offset, displayName, timeZoneInfo.StandardName);
                }

            }
            catch (Exception)
            {
            }
            return timeZoneInfo ?? TimeZoneInfo.Local;
        }

        #endregion


        #region Model Error Handeling

        /// <summary>
        /// Collects messages only from ModelState keys without a dot, so model-level ("") and
        /// top-level property errors are kept and nested ones such as "Address.City" are skipped.
        /// </summary>
        protected List<string> GetModelErrors()
        {
            List<string> errorsMessages = new List<string>();
            foreach (var item in ModelState)
            {
                if (!item.Key.Contains("."))
                {
                    errorsMessages.AddRange(item.Value.Errors.Select(error => error.ErrorMessage));
                }
            }
            return errorsMessages;
        }

        protected string GetModelError()
        {
            List<string> errorsMessages = GetModelErrors();
            // Returns the first collected message, or an empty string when there are no errors.
            return errorsMessages.Count > 0 ? errorsMessages[0] : string.Empty;
        }


        #endregion


        #region Mail

        /// <summary>
        /// Sends a mail and tracks its status in the HTTP cache under cacheKey + "_" + session id.
        /// The key holds "-99" before sending, "1" or "0" after the result, and "-98" when nothing
        /// was sent. With isThread true it returns true at once, and the real outcome is available
        /// only from the cache.
        /// </summary>
        protected bool SendMailWithEmbeddedImagesAsync(string connectionString
            , List<MailAddress> to
            , List<MailAddress> cc
            , List<Attachment> attachments
            , string subject , string mailBody
            , string imagePhysicalPath
            , string cacheKey
            , long transactionCode
            , int appModuleCode
            , List<MailAddress> bcc = null
            , bool isOnline = false
            , bool isThread = true)
        {
            // Read on the request thread so that the background thread uses the same cache key.
            string sessionId = HttpContext.Session.SessionID;
            int actionBy = 0;
            bool isSendMail = true;
            bool isGeneralPassword = false;
            var emailSettings = CommonHelper.GetEmailSettings(connectionString, isOnline);
            // With isOnline set, no user is consulted: actionBy stays 0 and sending is allowed.
            if (!isOnline)
            {
                if (CurrentUser != null)
                {
                    actionBy = CurrentUser.UserCode;
                    isSendMail = CurrentUser.IsSendMail;
                    isGeneralPassword = CurrentUser.IsGeneralPassword;
                }
                else
                {
                    // Without a LoggedUser, the creator code comes from Session["UserCode"]; a
                    // missing entry converts to 0.
                    var user = Session["UserCode"];
                    actionBy = Convert.ToInt32(user);
                }
            }
            bool sendSuccess = true;
            CommonFunctionRepository commonRepo = new CommonFunctionRepository(connectionString, Languages.English);
            // Empty or null recipients, or a user with IsSendMail off, take the else branch, which
            // logs a failure and returns false.
            if (to != null && to.Any() && isSendMail)
            {
                if (isGeneralPassword)
                {
                    // Users flagged IsGeneralPassword have every to and cc address replaced by the
                    // AlternateReceiveEmail parameter.
                    OverrideCCTOMailAdress(ref to, ref cc);
                }
                HttpContext.Cache[cacheKey + "_" + sessionId] = "-99";

                bool canWorkBy465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);

                if (isThread)
                {
                    // Background thread so the request does not wait for SMTP; a log row is
                    // written only when the send reported an error message.
                    new Thread(p =>
                    {
                        var sendResult = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, canWorkBy465, out string errorMessage);
                        HttpContext.Cache[cacheKey + "_" + sessionId] = sendResult ? "1" : "0";
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, to, cc, errorMessage, sendResult);
                            commonRepo.SaveEmailNotificationLog(notificationLog);
                        }
                    }) { IsBackground = true }.Start();
                }
                else
                {
                    // Inline send, so the returned value is the real send result.
                    sendSuccess = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, canWorkBy465, out string errorMessage);
                    HttpContext.Cache[cacheKey + "_" + sessionId] = sendSuccess ? "1" : "0";
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, to, cc, errorMessage, sendSuccess);
                        commonRepo.SaveEmailNotificationLog(notificationLog);
                    }
                }
            }
            else
            {
                sendSuccess = false;
                HttpContext.Cache[cacheKey + "_" + sessionId] = "-98";
                // The log row records empty address lists and a fixed reason text.
                var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, new List<MailAddress>(), new List<MailAddress>(), "Users To Send Not Valid Or Empty", false);
                commonRepo.SaveEmailNotificationLog(notificationLog);
            }
            return sendSuccess;
        }


        /// <summary>
        /// Sends a mail about one request (its type, id and mail type name the send in the cache),
        /// with the body's images looked up in attachmentFolder; true when it was sent.
        /// </summary>
        protected bool SendMailWithEmbeddedImagesAsync(string connectionString, List<MailAddress> to, List<MailAddress> cc,
            List<Attachment> attachments, string subject, string body, string attachmentFolder, string requestType,
            int requestID, int mailType, int? companyCode, bool isOnline = false)
        {
            // before log-in (isOnline) the session holds no settings yet, and the first form reads WorkByPort465 there
            if (isOnline && Session["AllConfigParameters"] == null)
                Session["AllConfigParameters"] = new ConfigParameterRepository(connectionString, Languages.English).GetAllConfigParameters();
            // Builds the cache key from the request data: requestType "Leave", requestID 12 and
            // mailType 3 give "Leave_12_3". The request id becomes the transaction code, the
            // module code is 0, and the send runs inline so the result is real.
            return SendMailWithEmbeddedImagesAsync(connectionString, to, cc, attachments, subject, body, attachmentFolder,
                requestType + "_" + requestID + "_" + mailType, requestID, 0, isOnline: isOnline, isThread: false);
        }

        /// <summary>
        /// The first form, with its cache key, transaction and module named as the mail's attachment
        /// entity, record and entry form.
        /// </summary>
        protected bool SendMailWithEmbeddedImagesAsync(string connectionString, List<MailAddress> to, List<MailAddress> cc, List<Attachment> attachments,
            string subject, string mailBody, string imagePhysicalPath, string attachmentEntityCode, long attachmentRecordCode, int attachmentEntryFormCode)
        {
            // The named bcc argument makes this resolve to the first form, which runs with
            // isOnline false and isThread true; it therefore returns true once the background send
            // is started.
            return SendMailWithEmbeddedImagesAsync(connectionString, to, cc, attachments, subject, mailBody, imagePhysicalPath,
                attachmentEntityCode, attachmentRecordCode, attachmentEntryFormCode, bcc: null);
        }

        /// <summary>
        /// Same flow as the first form of SendMailWithEmbeddedImagesAsync, without the
        /// general-password address override and without the Session["UserCode"] fallback. When
        /// isOnline is false, CurrentUser has to be set.
        /// </summary>
        protected bool SendMailRandomPasswordAsync(string connectionString
            , List<MailAddress> to
            , List<MailAddress> cc
            , List<Attachment> attachments
            , string subject
            , string mailBody
            , string imagePhysicalPath
            , string cacheKey
            , long transactionCode
            , int appModuleCode
            , List<MailAddress> bcc = null
            , bool isOnline = false
            , bool isThread = true)
        {
            string sessionId = HttpContext.Session.SessionID;
            int actionBy = 0;
            bool isSendMail = true;
            var emailSettings = CommonHelper.GetEmailSettings(connectionString, isOnline);
            if (!isOnline)
            {
                actionBy = CurrentUser.UserCode;
                isSendMail = CurrentUser.IsSendMail;
            }
           
            bool sendSuccess = true;
            CommonFunctionRepository commonRepo = new CommonFunctionRepository(connectionString, Languages.English);

            if (to != null && to.Any() && isSendMail)
            {
                HttpContext.Cache[cacheKey + "_" + sessionId] = "-99";
                bool canWorkBy465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue);

                if (isThread)
                {
                    new Thread(p =>
                    {
                        var sendResult = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, canWorkBy465, out string errorMessage);
                        HttpContext.Cache[cacheKey + "_" + sessionId] = sendResult ? "1" : "0";
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, to, cc, errorMessage, sendResult);
                            commonRepo.SaveEmailNotificationLog(notificationLog);
                        }
                    }) { IsBackground = true }.Start();
                }
                else
                {
                    sendSuccess = ExtentionMethods.SendMailWithEmbeddedImages(emailSettings, to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, canWorkBy465, out string errorMessage);
                    HttpContext.Cache[cacheKey + "_" + sessionId] = sendSuccess ? "1" : "0";
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, to, cc, errorMessage, sendSuccess);
                        commonRepo.SaveEmailNotificationLog(notificationLog);
                    }
                }
            }
            else
            {
                sendSuccess = false;
                HttpContext.Cache[cacheKey + "_" + sessionId] = "-98";
                var notificationLog = EmailNotificationLog(transactionCode, actionBy, appModuleCode, new List<MailAddress>(), new List<MailAddress>(), "Users To Send Not Valid Or Empty", false);
                commonRepo.SaveEmailNotificationLog(notificationLog);
            }
            return sendSuccess;
        }

        /// <summary>
        /// RequestTypeId is always 0; addresses are joined with commas. A null cc list becomes an
        /// empty string, while toUsers is read directly.
        /// </summary>
        private static EmailNotificationLogDto EmailNotificationLog(long transactionCode, int actionBy, int appModuleCode, List<MailAddress> toUsers, List<MailAddress> ccUsers, string errorMessage, bool sendSuccess)
        {
            return new EmailNotificationLogDto
            {
                TransactionCode = transactionCode,
                RequestTypeId = 0,
                ToUsers = string.Join(",", toUsers.Select(x => x.Address).ToList()),
                CCUsers = ccUsers != null ? string.Join(",", ccUsers.Select(x => x.Address).ToList()) : string.Empty,
                Status = sendSuccess,
                ErrorMessage = errorMessage,
                AppModuleCode = appModuleCode,
                CreatedBy = actionBy
            };
        }

        /// <summary>
        /// Keeps the number of recipients and each display name, but sends every copy to the
        /// AlternateReceiveEmail address. For example, two to entries become two entries with that
        /// one address. Null lists are left null.
        /// </summary>
        private void OverrideCCTOMailAdress(ref List<MailAddress> to, ref List<MailAddress> cc)
        {
            List<MailAddress> mailAddresses = new List<MailAddress>();
            List<MailAddress> cCMailAddresses = new List<MailAddress>();
            string overrMailAddress = CommonHelper.GetConfigParameter("AlternateReceiveEmail").ConfigValue;
            if (to != null)
            {
                foreach (var user in to)
                {
                    mailAddresses.Add(new MailAddress(overrMailAddress, user.DisplayName));
                }
                to = mailAddresses;
            }
            if (cc != null)
            {
                foreach (var user in cc)
                {
                    cCMailAddresses.Add(new MailAddress(overrMailAddress, user.DisplayName));
                }
                cc = cCMailAddresses;
            }
           
        }

        protected bool IsValidEmailAddress(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress)) return false;
            // The pattern comes from the CommonPatternRes.Email resource; null or blank input
            // returns false before the regex runs.
            System.Text.RegularExpressions.Regex exp = new System.Text.RegularExpressions.Regex(CommonPatternRes.Email);
            return exp.IsMatch(emailAddress);
        }

        protected bool IsValidMobileNumber(string mobileNumber)
        {
            if (string.IsNullOrWhiteSpace(mobileNumber)) return false;
            // Only checks for a leading "+"; "+123" passes and "0123" fails, and no digits or
            // length are checked.
            return mobileNumber.StartsWith("+");
        }

        /// <summary>
        /// Keeps users whom the repository returns as subscribed to the template and who have a
        /// valid email; a null SecurityUserCode is compared as 0.
        /// </summary>
        protected List<MailAddress> GetToMailingList(List<SecurityUserModel> users, int emailTemplateCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var lstSecurityUserReceiveNotification = securityUserRepository.GetSecurityUseByEmailTemplateType(users.Select(p => p.SecurityUserCode).ToList(), emailTemplateCode);
           
            return users.Where(p => lstSecurityUserReceiveNotification.Contains(p.SecurityUserCode ?? 0) && IsValidEmailAddress(p.Email)).Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }

        /// <summary>
        /// Same as the template form but without the subscription filter: every user with a valid
        /// email is included.
        /// </summary>
        protected List<MailAddress> GetToMailingList(List<SecurityUserModel> users)
        {
            return
                users.Where(
                        p => IsValidEmailAddress(p.Email))
                    .Select(user => new MailAddress(user.Email, user.Name))
                    .ToList();
        }

        protected List<MailAddress> GetToMailing(SecurityUserModel user, int emailTemplateCode)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            // The repository returns a single code, and equality with the user's code means the
            // user is subscribed to this template.
            return (securityUserRepository.GetSecurityUseByEmailTemplateType(user.SecurityUserCode ?? 0, emailTemplateCode) == (user.SecurityUserCode ?? 0)
                    && IsValidEmailAddress(user.Email))
                    ? new List<MailAddress> { new MailAddress(user.Email, user.Name) } : new List<MailAddress> { };
        }

        protected List<MailAddress> GetToMailingByEmail(string email, string userName)
        {
            // Returns null, not an empty list, for an invalid address; the mail methods treat a
            // null list as nothing to send.
            return IsValidEmailAddress(email)
                    ? new List<MailAddress> { new MailAddress(email, userName) } : null;
        }
        #endregion
        #endregion
    }
}
