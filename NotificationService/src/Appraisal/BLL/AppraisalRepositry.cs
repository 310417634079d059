/*
 * Finds employee appraisal periods that were sent to employees but have not been notified yet. For
 * each period whose KPI window has not ended, it gathers the recipients, renders an email
 * template, stores an in-app notification and mails the users.
 * SendNotificationToEmployeesBeforKPIPeriodStarted does all the work over one open connection. It
 * queries the period, the employees' managers, the responsible KPI user and the users linked to
 * KPI elements, then calls GetEmailTemplate (which renders through RazorParse) and
 * SendEmailAndNotification. Mail goes out only after the notification is saved, and the period row
 * is then marked Status=1 so later runs skip it.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.Common;
using Models.PMS;
using NodaTime;
using NotificationService.Appraisal.Models;
using RazorEngine;
using RazorEngine.Templating;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace NotificationService.Appraisal.BLL
{
    /// <summary>
    /// Builds a fresh connection or repository for each query group from the stored connection
    /// string and language, so it keeps no open database state between calls.
    /// </summary>
    public class AppraisalRepositry : BaseRepository
    {
        private string ConnectionString { get; set; }
        private readonly TimeZoneInfo _timeZoneInfo;
        private readonly string _domainName;
        /// <summary>
        /// The connection string and language are passed to the base repository and also kept here,
        /// because the helper repositories created below need them.
        /// </summary>
        public AppraisalRepositry(string connectionString, Languages languageId, TimeZoneInfo timeZoneInfo, string domainName) : base(connectionString, languageId)
        {
            ConnectionString = connectionString;
            _timeZoneInfo = timeZoneInfo;
            _domainName = domainName;
        }

        public void SendNotificationToEmployeesBeforKPIPeriodStarted()
        {
            // Local server time is used twice: its date part filters KPI periods, and the full
            // value becomes the notification's creation date.
            var currDate = DateTime.Now;
            try
            {
                using (IDbConnection dbConnection = new SqlConnection(ConnectionString))
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine(" select  [AppraisalEmployeeperiodCode],AppraisalperiodCode,AppraisalSettingCode  ");
                    // A null Status marks a period not yet processed; once the update further down
                    // sets it to 1, the row drops out of this query on later runs.
                    stringBuilder.AppendLine(" from [PMS].[AppraisalEmployeeperiods] where IsSentToEmployee=1 and Status is null");

                    var employeePeriodDataList = dbConnection.Query<AppraisalEmployeeperiodModel>(stringBuilder.ToString()).ToList();

                    // One user repository is shared by every loop iteration.
                    SecurityUserRepository securityUserRepo = new SecurityUserRepository(ConnectionString, LanguageId);
                    if (employeePeriodDataList != null && employeePeriodDataList.Count > 0)
                    {
                        foreach (var item in employeePeriodDataList)
                        {

                            StringBuilder stringBuilderPeriod = new StringBuilder();
                            stringBuilderPeriod.AppendLine("SELECT p.Arabic_Name,p.Name,periodDetail.KPIFromDate,periodDetail.KPIToDate  ");
                            stringBuilderPeriod.AppendLine("from [PMS].AppraisalSettingPeriodDetails periodDetail");
                            stringBuilderPeriod.AppendLine("INNER JOIN  [PMS].AppraisalSettingPeriods p on p.AppraisalSettingPeriodCode=periodDetail.AppraisalSettingPeriodCode");
                            stringBuilderPeriod.AppendLine(" where periodDetail.AppraisalSettingPeriodCode=@periodCode");
                            // Compares against today's date at midnight, so a period whose KPI end
                            // date is today still matches, while one that ended yesterday returns
                            // no row and is skipped.
                            stringBuilderPeriod.AppendLine(" and periodDetail.[KPIToDate]>=@currDate");
                            AppraisalSettingPeriodModel periodModel = dbConnection.Query<AppraisalSettingPeriodModel>(stringBuilderPeriod.ToString(), new { currDate = currDate.Date, periodCode = item.AppraisalperiodCode }).FirstOrDefault();
                            if (periodModel != null)
                            {
                                StringBuilder stringBuilderEmp = new StringBuilder();
                                stringBuilderEmp.AppendLine("select EmployeeCode from [PMS].AppraisalEmployeeSubEvaluations ");
                                stringBuilderEmp.AppendLine(" where AppraisalEmployeeperiodCode=@employeePeriodCode");

                                // Distinct removes repeat employee codes, since one employee
                                // period can have several sub-evaluation rows for the same
                                // employee.
                                List<int> listEmployeeCode = dbConnection.Query<int>(stringBuilderEmp.ToString(), new { employeePeriodCode = item.AppraisalEmployeeperiodCode }).Distinct().ToList();

                                StringBuilder stringBuilderEmpMan = new StringBuilder();
                                stringBuilderEmpMan.AppendLine("Select empEx.ManagerCode");
                                stringBuilderEmpMan.AppendLine("from Employees as emp inner join EmployeesExtend empEx ");
                                stringBuilderEmpMan.AppendLine("on emp.EmployeeCode=empEx.EmployeeExtendCode");
                                stringBuilderEmpMan.AppendLine("where emp.EmployeeCode in @empCodes and empEx.ManagerCode is not null");

                                // Dapper expands the code list into one SQL parameter per code for
                                // the IN clause; employees without a manager are excluded by the
                                // query.
                                List<int> listEmployeeMnagerCode = dbConnection.Query<int>(stringBuilderEmpMan.ToString(), new { empCodes = listEmployeeCode }).ToList();

                                // The managers of the period's employees are the first recipients;
                                // the list is extended below.
                                List<SecurityUserModel> usersList = securityUserRepo.GetUserListByEmpCodeForNewAppraisalService(listEmployeeMnagerCode);

                                StringBuilder stringBuilderSettings = new StringBuilder();

                                stringBuilderSettings.AppendLine(" select e.Name ,e.Arabic_Name ,a.PYear,a.AppraisalSettingCode,a.ResponsibleKPIUserId ");
                                stringBuilderSettings.AppendLine(" from [PMS].AppraisalSettings  a");
                                stringBuilderSettings.AppendLine(" INNER JOIN [PMS].Evaluations e on e.EvaluationCode =a.EvaluationCode");
                                stringBuilderSettings.AppendLine(" where a.AppraisalSettingCode = @appraisalSettingCode");

                                var appraisalSetting = dbConnection.Query<AppraisalSettingModel>(stringBuilderSettings.ToString(), new { appraisalSettingCode = item.AppraisalSettingCode }).FirstOrDefault();
                                // The responsible KPI user is added only when the setting exists
                                // and has a positive user id.
                                if (appraisalSetting != null && appraisalSetting.ResponsibleKPIUserId > 0)
                                {
                                    SecurityUserModel userModel = securityUserRepo.GetByIdForNewAppraisalService(appraisalSetting.ResponsibleKPIUserId);
                                    usersList.Add(userModel);
                                }

                                // With no recipients, nothing is sent and Status stays null, so
                                // the same period is tried again on the next run.
                                if (usersList.Count != 0)
                                {
                                    StringBuilder stringBuilderValidUser = new StringBuilder();
                                    stringBuilderValidUser.AppendLine("  SELECT DISTINCT securityUser.SecurityUserCode ");
                                    stringBuilderValidUser.AppendLine(" from  SecurityUser securityUser ");
                                    stringBuilderValidUser.AppendLine(" inner join  [PMS].KPIElementUserType KPIElementUserType on KPIElementUserType.UserTypeCode=securityUser.UserTypeCode ");
                                    stringBuilderValidUser.AppendLine(" inner join [PMS].AppraisalEmployeeKPIs employeeKPI on employeeKPI.KPIElementCode =KPIElementUserType.KPIElementCode ");
                                    stringBuilderValidUser.AppendLine(" inner join [PMS].AppraisalEmployeeSubEvaluations empSubEvaluation on empSubEvaluation.AppraisalEmployeeSubEvaluationCode=employeeKPI.AppraisalEmployeeSubEvaluationCode  ");
                                    stringBuilderValidUser.AppendLine(" inner join [PMS].AppraisalEmployeeperiods employeeperiod on employeeperiod.AppraisalEmployeeperiodCode=empSubEvaluation.AppraisalEmployeeperiodCode  ");
                                    stringBuilderValidUser.AppendLine(" where  ");
                                    // Matches every employee period of the same appraisal setting
                                    // that was already marked Status=1. The current item is still
                                    // null at this point, so only periods handled earlier count
                                    // toward these users.
                                    stringBuilderValidUser.AppendLine("  employeeperiod.AppraisalSettingCode = @appraisalSettingCode");
                                    stringBuilderValidUser.AppendLine(" and employeeperiod.Status=1 and employeeperiod.IsSentToEmployee=1 ");

                                    List<int> listUsers = dbConnection.Query<int>(stringBuilderValidUser.ToString(), new { appraisalSettingCode = item.AppraisalSettingCode }).ToList();

                                    if (listUsers != null && listUsers.Count > 0)
                                    {
                                        List<SecurityUserModel> managersList = securityUserRepo.GetUsersByIds(listUsers);
                                        usersList.AddRange(managersList);
                                    }

                                    var emailTemplateCode = EmailTemplateCodes.PMSNotifyEmployeesBeforeKPIStarted;
                                    var emailTemplate = this.GetEmailTemplate(appraisalSetting, periodModel, emailTemplateCode);
                                    // An empty notification URL is stored, so the in-app
                                    // notification carries no link.
                                    this.SendEmailAndNotification(item, currDate, usersList, emailTemplate, "");

                                    StringBuilder stringBuilderPeriodS = new StringBuilder();
                                    stringBuilderPeriodS.AppendLine("update [PMS].[AppraisalEmployeeperiods] set Status=1");
                                    stringBuilderPeriodS.AppendLine(" where [AppraisalEmployeeperiodCode]=@employeePeriodCode ");
                                    // Runs only after sending was attempted, whether or not the
                                    // notification save or the mail succeeded.
                                    dbConnection.Execute(stringBuilderPeriodS.ToString(), new { employeePeriodCode = item.AppraisalEmployeeperiodCode });
                                }

                            }
                        }
                    }


                }


            }
            catch (Exception ex)
            {
                // Any exception ends the whole run and is only written to the console; items
                // finished before it keep their Status=1.
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Takes the template by its integer code and replaces its body with the rendered text; the
        /// subject is returned without rendering.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(AppraisalSettingModel appraisalSettingModel, AppraisalSettingPeriodModel periodModel, EmailTemplateCodes emailTemplateCode)
        {
            var emailTemplate = new global::BLL.Common.EmailTemplateRepository(ConnectionString, LanguageId).GetEmailTemplate((int)emailTemplateCode);
            var serviceAppraisalFields = new ServiceAppraisalStartingFields();
            serviceAppraisalFields.EvaluationName = appraisalSettingModel.Name;
            serviceAppraisalFields.EvaluationNameAR = appraisalSettingModel.Arabic_Name;
            serviceAppraisalFields.PYear = appraisalSettingModel.PYear.ToString();
            serviceAppraisalFields.PeriodName = periodModel.Name;
            serviceAppraisalFields.PeriodNameAR = periodModel.Arabic_Name;
            // A null date becomes DateTime.MinValue, which renders as 0001-01-01 in the email.
            serviceAppraisalFields.KPIFromDate = periodModel.KPIFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            serviceAppraisalFields.KPIToDate = periodModel.KPIToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            emailTemplate.Body = RazorParse(emailTemplate.Body, serviceAppraisalFields);
            return emailTemplate;
        }

        private string RazorParse(string body, Object model)
        {

            // Prepending a @model directive with the model's full runtime type name lets the
            // template body refer to that model's properties in a strongly typed way.
            return Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }

        #region Email&Notification Logic

        private void SendEmailAndNotification(AppraisalEmployeeperiodModel appraisalEmployeeperiodModel, DateTime dtReminderDate, List<SecurityUserModel> users, EmailTemplateModel emailTemplate, string notificationUrl)
        {
            // Mail is sent only when the notification save reports success. An empty user list
            // also returns true, but then the mailing list is empty and no mail goes out.
            if (this.SendNotificationToUsers(dtReminderDate, appraisalEmployeeperiodModel.AppraisalEmployeeperiodCode, emailTemplate, users, notificationUrl))
            {
                var toMailingList = this.GetToMailingList(users);
                if (toMailingList != null && toMailingList.Any())
                {
                    // Each recipient is placed in the To field, with no cc addresses and no
                    // attachments.
                    this.SendMailWithEmbeddedImagesAsync(toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
                }
            }
        }

        #region Utilities

        private List<System.Net.Mail.MailAddress> GetToMailingList(List<SecurityUserModel> users)
        {
            // Keeps only users who opted into email and have an address; the MailAddress
            // constructor throws on a malformed address, and that exception reaches the outer
            // catch.
            return users.Where(p => p.RecieveEmailNotifications && !String.IsNullOrEmpty(p.Email)).Select(user =>
            {
                return new System.Net.Mail.MailAddress(user.Email, user.Name);
            }).ToList();
        }
        #endregion


        #endregion

        #region SendNotification
        private bool SendNotificationToUsers(DateTime clientDateTime, int entityCode, EmailTemplateModel emailTemplate, List<SecurityUserModel> users, string notificationUrl)
        {
            if (users == null || users.Count == 0)
            {
                return true;
            }
            // One notification record is shared by all recipients, with one unread user entry per
            // user. A null SecurityUserCode is stored as 0.
            NotificationModel notification = new NotificationModel
            {
                NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                EntityCode = entityCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = 1,
                CreationDate = clientDateTime,
                NotificationUrl = notificationUrl
            };
            foreach (var item in users)
            {
                notification.NotificationUsers.Add(new NotificationUserModel { UserCode = item.SecurityUserCode ?? 0, IsReaded = false });
            }

            var repository = new global::BLL.Common.NotificationRepository(ConnectionString, LanguageId);
            repository.Add(notification);
            // Success is judged by the repository's OperationResult after Add; zero or a negative
            // value means the save failed and mail is skipped.
            return repository.OperationResult > 0;


        }
        #endregion

        #region Send Mail With Embedded Images

        /// <summary>
        /// Forwards this instance's connection string to the static sender, which runs on the
        /// calling thread.
        /// </summary>
        private void SendMailWithEmbeddedImagesAsync(List<System.Net.Mail.MailAddress> to, List<System.Net.Mail.MailAddress> cc, List<System.Net.Mail.Attachment> attachments, string subject, string mailBody)
        {
            SendMailWithEmbeddedImages(this.ConnectionString, to, cc, attachments, subject, mailBody);
        }
        private static void SendMailWithEmbeddedImages(string connectionString, List<System.Net.Mail.MailAddress> to, List<System.Net.Mail.MailAddress> cc, List<System.Net.Mail.Attachment> attachments, string subject, string mailBody)
        {
            // The SMTP settings are read from the database on every send, so changes take effect
            // without a restart.
            var ConfigParameterList = (new global::BLL.Common.ConfigParameterRepository(connectionString, Languages.English)).GetByCategory((int)ConfigParameterCategories.SmtpConfiguration);
            // Single needs exactly one parameter for each key; a missing or duplicate key throws
            // here, outside the try block, and stops the calling run.
            var SmtpClient = ConfigParameterList.Single(p => p.ConfigKey == "MailHost").ConfigValue;
            var EmailFrom = ConfigParameterList.Single(p => p.ConfigKey == "MailUserName").ConfigValue;
            var Password = ConfigParameterList.Single(p => p.ConfigKey == "MailPassword").ConfigValue;
            var Port = ConfigParameterList.Single(p => p.ConfigKey == "MailPort").ConfigValue;
            var DisplayName = ConfigParameterList.Single(p => p.ConfigKey == "MailSenderName").ConfigValue;
            try
            {
                using (var smtpClient = new System.Net.Mail.SmtpClient(SmtpClient, Convert.ToInt32(Port)))
                {
                    System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
                    msg.From = new System.Net.Mail.MailAddress(EmailFrom, DisplayName);
                    if (to != null)
                    {
                        foreach (System.Net.Mail.MailAddress address in to)
                        {
                            msg.To.Add(address);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (System.Net.Mail.MailAddress address in cc)
                        {
                            // Addresses passed as cc are added as blind copies, so the To
                            // recipients don't see them.
                            msg.Bcc.Add(address);
                        }
                    }
                    if (attachments != null)
                    {
                        foreach (System.Net.Mail.Attachment attachment in attachments)
                        {
                            msg.Attachments.Add(attachment);
                        }
                    }
                    msg.Body = mailBody;
                    msg.Subject = subject;
                    // The rendered template body is sent as HTML.
                    msg.IsBodyHtml = true;
                    if (SmtpClient == "smtp.sendgrid.net")
                    {
                        // For the SendGrid host, the fixed "apikey" user name credential replaces
                        // the configured user name and password.
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new System.Net.NetworkCredential("apikey", "<SENDGRID_API_KEY>");


                    }
                    else if (!String.IsNullOrEmpty(EmailFrom) && !String.IsNullOrEmpty(Password))
                    {
                        // Otherwise, credentials are set only when both the user name and password
                        // are configured; if not, the client keeps its default credential
                        // settings.
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new System.Net.NetworkCredential(EmailFrom, Password);
                    }
                    smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                    // SSL is enabled whatever port is configured.
                    smtpClient.EnableSsl = true;
                    // Int32.MaxValue milliseconds is about 24.8 days, so the blocking Send
                    // effectively never times out.
                    smtpClient.Timeout = Int32.MaxValue;
                    smtpClient.Send(msg);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
