namespace BLL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Mail;
    using System.Threading.Tasks;
    using Base;
    using Dapper;
    using DAL.NotificationService;
    using Models.Base;
    using Models.NotificationService;
    using Models.NotificationService.Resources;

    /// <summary>
    /// What the notification jobs and mailings share: a notification kind with its templates and
    /// receivers, the employee a receiver type stands for, the start day of the attendance month,
    /// sending mail and WhatsApp messages, and the section and sent-status lists of the mailing screens.
    /// Attendance data is read from the payroll database when the branch says so
    /// (ConfigParameter ReadTimeAttandancePayRoll).
    /// </summary>
    public class CommonRepository : BaseRepository
    {
        private readonly string _payrollAppConnection;

        public CommonRepository(string connectionString, Languages language, string payrollAppConnection)
            : base(connectionString, language)
        {
            _payrollAppConnection = payrollAppConnection;
        }

        /// <summary>
        /// The notification kind with its templates and receivers; the mail account password is given
        /// decrypted. Throws when no kind has this code.
        /// </summary>
        public NotificationTemplateTypeModel GeTemplateType(int notificationTemplateTypeCode)
        {
            using (var dbContext = new NotificationEntities(ConnectionString))
            {
                var type = dbContext.NotificationTemplateTypes
                    .Include(p => p.NotificationTemplates)
                    .Include(p => p.NotificationRecieverDetails)
                    .Single(p => p.NotificationTemplateTypeCode == notificationTemplateTypeCode);

                return new NotificationTemplateTypeModel
                {
                    NotificationTemplateTypeCode = type.NotificationTemplateTypeCode,
                    Name = type.Name,
                    Arabic_Name = type.Arabic_Name,
                    NotificationTiming = type.NotificationTiming,
                    Duration = type.Duration,
                    DurationType = type.DurationType,
                    MinVacationBalance = type.MinVacationBalance,
                    NotificationTypeCondition = type.NotificationTypeCondition,
                    EnableAttachment = type.EnableAttachment,
                    IsSendEmailNotifications = type.IsSendEmailNotifications,
                    IsSendWhatsAppNotifications = type.IsSendWhatsAppNotifications,
                    IsSendRealTimeMobileNotifications = type.IsSendRealTimeMobileNotifications,
                    IsSendToOldManager = type.IsSendToOldManager,
                    HaveUserAccount = type.HaveUserAccount,
                    SenderHostName = type.SenderHostName,
                    SenderPort = type.SenderPort.GetValueOrDefault(),
                    SenderName = type.SenderName,
                    SenderFrom = type.SenderFrom,
                    SenderUserName = type.SenderUserName,
                    SenderPassword = EncryptAndDecrypt.Decrypt(type.SenderPassword),
                    EnableSsl = type.EnableSsl,
                    NotificationTemplate = type.NotificationTemplates.Select(p => new NotificationTemplateModel
                    {
                        NotificationTemplateCode = p.NotificationTemplateCode,
                        Name = p.Name,
                        Arabic_Name = p.Arabic_Name,
                        NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                        Subject = p.Subject,
                        Body = p.Body,
                        NotificationBody = p.NotificationBody,
                        NotificationBody_Arabic = p.NotificationBody_Arabic,
                        IsDefault = p.IsDefault
                    }).ToList(),
                    NotificationRecieverDetails = type.NotificationRecieverDetails.Select(p => new NotificationRecieverDetailModel
                    {
                        NotificationRecieverDetailCode = p.NotificationRecieverDetailCode,
                        NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                        NotificationUserTypeCode = p.NotificationUserTypeCode,
                        RecieverType = p.RecieverType,
                        SpecifiedEmails = p.SpecifiedEmails
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// The employee a receiver type stands for when notifying about empCode: the employee, or their
        /// direct manager. Null when there is none or they have no mail address.
        /// </summary>
        public EmployeeModel GeEmployeeReciever(int notificationUserTypeCode, int empCode)
        {
            string sql;
            switch ((NotificationUserTypeEnum)notificationUserTypeCode)
            {
                case NotificationUserTypeEnum.Employee:
                    sql = "SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, emp.EMail, emp.Mobile FROM Employees emp WHERE emp.EmployeeCode = @empCode";
                    break;
                case NotificationUserTypeEnum.DirectManager:
                    sql = "SELECT mgr.EmployeeCode, mgr.Name, mgr.Arabic_Name, mgr.EMail, mgr.Mobile FROM EmployeesExtend empEx " +
                          "INNER JOIN Employees mgr ON mgr.EmployeeCode = empEx.ManagerCode WHERE empEx.EmployeeExtendCode = @empCode";
                    break;
                default:
                    return null;
            }
            return FindReciever(sql, empCode);
        }

        /// <summary>
        /// For a departmental change: the direct manager the employee had before their latest move, the
        /// manager of the section they left. Null for other receiver types or when there is none.
        /// </summary>
        public EmployeeModel GetOldEmployeeReciever(int notificationUserTypeCode, int empCode)
        {
            if ((NotificationUserTypeEnum)notificationUserTypeCode != NotificationUserTypeEnum.DirectManager)
            {
                return null;
            }
            const string sql = "SELECT TOP 1 mgr.EmployeeCode, mgr.Name, mgr.Arabic_Name, mgr.EMail, mgr.Mobile FROM Promotions " +
                               "INNER JOIN Sections ON Sections.SectionCode = Promotions.OldSection " +
                               "INNER JOIN Employees mgr ON mgr.EmployeeCode = Sections.ManagerCode " +
                               "WHERE Promotions.EmployeeCode = @empCode ORDER BY Promotions.PromotionDate DESC";
            return FindReciever(sql, empCode);
        }

        /// <summary>
        /// The day of the month on which an attendance (salary) month starts; 1 when not configured.
        /// </summary>
        public int GetStartDay()
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var value = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey=@key", new { key = "WFStartPeriodTransaction" }).FirstOrDefault();
                return int.TryParse(value, out var day) && day >= 1 && day <= 28 ? day : 1;
            }
        }

        /// <summary>
        /// Sends the mail (see SendMailMethods.SendMailWithEmbeddedImagesWithAttachReport); false with
        /// the reason in reasonError when it failed.
        /// </summary>
        public bool SendMailWithEmbeddedImagesAsync(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments, string subject, string mailBody,
            string imagePhysicalPath, string userName, string from, string password, string displayName, string portNo, string serverName, string reportPath, bool enableSsl,
            int templateType, int employeeCode, ref string reasonError)
        {
            return SendMailMethods.SendMailWithEmbeddedImagesWithAttachReport(to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, userName, from, password,
                displayName, portNo, serverName, reportPath, enableSsl, templateType, employeeCode, ref reasonError);
        }

        /// <summary>
        /// Sends a WhatsApp text through the gateway at the appSetting "WhatsAppApiUrl" with the branch's
        /// instance and token, and gives the gateway's answer.
        /// </summary>
        public async Task<string> SendWhatsAppMessage(string instanceId, string token, string mobileNo, string message)
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "token", token },
                { "to", mobileNo },
                { "body", message }
            });
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync($"{ConfigurationManager.AppSettings["WhatsAppApiUrl"]}{instanceId}/messages/chat", content);
                return await response.Content.ReadAsStringAsync();
            }
        }

        /// <summary>
        /// The sections a mailing can be limited to, by code, named in the user's language.
        /// </summary>
        public List<LookupModel> GetSections()
        {
            using (IDbConnection db = new SqlConnection(ReadConnection))
            {
                return db.Query<(string SectionCode, string Name, string Arabic_Name)>("SELECT SectionCode, Name, Arabic_Name FROM Sections ORDER BY SectionCode")
                    .Select(p => new LookupModel
                    {
                        LookUpCodeStr = p.SectionCode,
                        LookupName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name
                    }).ToList();
            }
        }

        /// <summary>
        /// The sent-status filter of a mailing's employees: 1 keeps those sent, 2 those not sent.
        /// </summary>
        public List<LookupModel> GetEmployeeSentStatus()
        {
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = 1, LookupName = EmailPaySlipRes.SentLabel },
                new LookupModel { LookupCode = 2, LookupName = EmailPaySlipRes.NotSentLabel }
            };
        }

        private string ReadConnection
        {
            get
            {
                try
                {
                    using (IDbConnection db = new SqlConnection(ConnectionString))
                    {
                        var fromPayroll = Convert.ToBoolean(db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='ReadTimeAttandancePayRoll'").FirstOrDefault());
                        return fromPayroll && !string.IsNullOrEmpty(_payrollAppConnection) ? _payrollAppConnection : ConnectionString;
                    }
                }
                catch (Exception)
                {
                    return ConnectionString;
                }
            }
        }

        private EmployeeModel FindReciever(string sql, int empCode)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var employee = db.Query<EmployeeModel>(sql, new { empCode }).FirstOrDefault();
                return employee == null || string.IsNullOrEmpty(employee.EMail) ? null : employee;
            }
        }
    }
}
