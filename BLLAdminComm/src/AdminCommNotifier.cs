using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using BLL.Common;
using Dapper;
using EASendMail;
using Models.Base;
using Models.Common;
using RazorEngine;

namespace BLL.AdminComm
{
    /// <summary>
    /// How the correspondence jobs tell users: an in-application notification (Notification with a
    /// NotificationUser row a user) and a mail through the branch's SMTP settings to those who take
    /// notifications by mail. The mail text is the branch's template of the notification type, its
    /// Razor fields filled from a model.
    /// </summary>
    internal class AdminCommNotifier
    {
        private readonly string _connectionString;
        private readonly Languages _language;

        public AdminCommNotifier(string connectionString, Languages language)
        {
            _connectionString = connectionString;
            _language = language;
        }

        /// <summary>
        /// The active users holding the authority on the day given (their holding not deleted, started
        /// and not ended).
        /// </summary>
        public List<NotificationRecipient> AuthorityUsers(int authorityCode, DateTime day)
        {
            using (IDbConnection db = new SqlConnection(_connectionString))
            {
                return db.Query<NotificationRecipient>(
                    "SELECT u.SecurityUserCode, u.Name, u.Email, u.RecieveEmailNotifications FROM SecurityUserAuthority sua " +
                    "INNER JOIN SecurityUser u ON u.SecurityUserCode = sua.SecurityUserCode " +
                    "WHERE sua.AuthorityCode = @authorityCode AND sua.IsDeleted = 0 AND u.IsActive = 1 " +
                    "AND (sua.StartDate IS NULL OR sua.StartDate <= @day) AND (sua.EndDate IS NULL OR sua.EndDate >= @day)",
                    new { authorityCode, day = day.Date }).ToList();
            }
        }

        public List<NotificationRecipient> Users(List<int> securityUserCodes)
        {
            using (IDbConnection db = new SqlConnection(_connectionString))
            {
                return db.Query<NotificationRecipient>(
                    "SELECT SecurityUserCode, Name, Email, RecieveEmailNotifications FROM SecurityUser WHERE SecurityUserCode IN @securityUserCodes",
                    new { securityUserCodes }).ToList();
            }
        }

        /// <summary>
        /// Notifies the users with the template of the type, filled from fields; nothing when the branch
        /// keeps no template of the type or there is no user. Returns whether the notification was stored.
        /// </summary>
        public bool Notify<TFields>(int notificationTypeCode, int entityCode, TFields fields, string notificationUrl, DateTime now, List<NotificationRecipient> users)
        {
            if (users == null || users.Count == 0)
            {
                return false;
            }
            var template = new EmailTemplateRepository(_connectionString, _language).GetEmailTemplate(notificationTypeCode);
            if (template == null)
            {
                return false;
            }
            var subject = template.Subject;
            var body = Razor.Parse("@model " + typeof(TFields).FullName + Environment.NewLine + template.Body, fields);

            using (IDbConnection db = new SqlConnection(_connectionString))
            {
                var notificationCode = db.Query<int>(
                    "INSERT INTO Notification (NotificationTypeCode, EntityCode, Subject, Body, CreatedBy, CreationDate, NotificationUrl) " +
                    "VALUES (@notificationTypeCode, @entityCode, @subject, @body, 1, @now, @notificationUrl); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    new { notificationTypeCode, entityCode, subject, body, now, notificationUrl }).Single();
                foreach (var user in users)
                {
                    db.Execute("INSERT INTO NotificationUser (NotificationCode, UserCode, IsReaded) VALUES (@notificationCode, @userCode, 0)",
                        new { notificationCode, userCode = user.SecurityUserCode });
                }
            }

            var mailTo = users.Where(p => p.RecieveEmailNotifications && !string.IsNullOrEmpty(p.Email)).Select(p => p.Email).Distinct().ToList();
            if (mailTo.Count > 0)
            {
                SendMail(mailTo, subject, body);
            }
            return true;
        }

        /// <summary>
        /// Sends through the SMTP server of the branch (ConfigParameter, SMTP category). A failed send is
        /// logged; the notification stays stored.
        /// </summary>
        private void SendMail(List<string> to, string subject, string body)
        {
            try
            {
                var settings = new ConfigParameterRepository(_connectionString, Languages.English).GetByCategory((int)ConfigParameterCategories.SmtpConfiguration);
                string Setting(string key) => settings.FirstOrDefault(p => p.ConfigKey == key)?.ConfigValue;

                var mail = new SmtpMail("TryIt") { From = Setting("MailUserName"), Subject = subject };
                foreach (var address in to)
                {
                    mail.To.Add(address);
                }
                mail.ImportHtml(body, string.Empty, ImportHtmlBodyOptions.ImportLocalPictures | ImportHtmlBodyOptions.ImportCss);

                var server = new SmtpServer(Setting("MailHost"))
                {
                    User = Setting("MailUserName"),
                    Password = Setting("MailPassword"),
                    Port = int.TryParse(Setting("MailPort"), out var port) ? port : 25,
                    ConnectType = SmtpConnectType.ConnectSSLAuto
                };
                new SmtpClient().SendMail(server, mail);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "AdminComm notification mail", false);
            }
        }
    }
}
