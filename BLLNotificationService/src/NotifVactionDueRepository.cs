/*
 * Manages vacation-due notification runs: a header record per year and period, one detail row per
 * employee showing whether that employee's report was mailed, and the mailing itself.
 * SendVactionDue is the entry point. It writes or resets detail rows through Dapper, then takes
 * one of two paths: SendNotification mails each employee their own PDF, or SendNotificationGroup
 * mails one message to a group address carrying every member's PDF. Each PDF is built by
 * GetCrystalReport from a Crystal Reports file filtered to one employee and the run's period, and
 * UpdateNotifVactionDueDetail writes each send outcome back to the detail row. Reads mix an Entity
 * Framework context owned by the instance with short-lived SqlConnections on the main or payroll
 * database.
 */
using AutoMapper;

using Models.NotificationService;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Mail;
using DALTATO.ExtensionMethods;

using DAL.NotificationService;
using Dapper;
using BLL.Base;
using System.Data.SqlClient;

using Models.Base;

using DALTATOWeb.Helper;
using CrystalDecisions.Shared;
using Notification = DAL.NotificationService.Notification;
using CrystalDecisions.CrystalReports.Engine;

namespace BLL.NotificationService
{
    /// <summary>
    /// Repository for NotifVactionDue headers and their detail rows. It implements the generic
    /// contract for add, edit, read and duplicate checks, but Delete always throws. It must be
    /// disposed to release its Entity Framework context.
    /// </summary>
    public class NotifVactionDueRepository : BaseRepository, IRepository<NotifVactionDueModel, int>, IDisposable

    {

        /// <summary>
        /// Guards Dispose so the context is released at most once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Created in the constructor and owned by this instance; only Dispose(true) releases it.
        /// </summary>
        private readonly NotificationEntities dbContext;
        /// <summary>
        /// Folder passed to the mail sender for images embedded in the message body.
        /// </summary>
        private readonly string ImagePath;
        /// <summary>
        /// Root folder of the .rpt report files. GetCrystalReport first looks for a branch-specific
        /// subfolder under it.
        /// </summary>
        private readonly string ReportPath;

        /// <summary>
        /// Used for the eligibility query when IsReadFromPayRoll is true, and handed to
        /// CommonRepository for receiver lookups.
        /// </summary>
        private readonly string _payrollAppConnection;

        /// <summary>
        /// physicalPath and imagePath default to empty strings. With an empty physicalPath, report
        /// paths resolve relative to the process working directory.
        /// </summary>
        public NotifVactionDueRepository(string connectionString, Languages languageId
            , string payrollAppConnection,
            string physicalPath = "", string imagePath = "") : base(connectionString, languageId)
        {
            dbContext = new NotificationEntities(connectionString);
            ReportPath = physicalPath;
            ImagePath = imagePath;
            _payrollAppConnection = payrollAppConnection;
        }
        /// <summary>
        /// Reads the flag from ConfigParameter on every access and keeps no cache. It is read
        /// inside each GetCrystalReport call and in GetEmployeesReceiveVacationBalance, so each
        /// report costs an extra query.
        /// </summary>
        public bool IsReadFromPayRoll
        {
            get
            {
                bool IsReadFromPayRoll = false;
                try
                {
                    using (IDbConnection db = new SqlConnection(ConnectionString))
                    {

                        // Convert.ToBoolean accepts "True"/"False" in any case and turns a missing
                        // row (null) into false. Any other text raises FormatException, which the
                        // empty catch below turns into false as well.
                        IsReadFromPayRoll = Convert.ToBoolean(db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='ReadTimeAttandancePayRoll'").FirstOrDefault());
                    }

                }
                catch (Exception) { }
                return IsReadFromPayRoll;
            }
        }

        #region ======================= Dispose Implementaion ==================================      
        /// <summary>
        /// The disposed flag is set even when disposing is false. In that case the context is left
        /// to its own finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)

        {

            if (!disposed)

            {
                if (disposing)
                {

                    dbContext.Dispose();

                }

            }

            disposed = true;
        }

        public void Dispose()

        {

            Dispose(true);

            // Nothing is left for a finalizer to do once the context is disposed, so finalization
            // is suppressed.
            GC.SuppressFinalize(this);

        }

        #endregion ======================= Dispose Implementaion ==================================


        /// <summary>
        /// The display names come from the creating and modifying users (SecurityUser and
        /// SecurityUser1). The projection runs in the database, and LanguageId picks the Arabic or
        /// the Latin name.
        /// </summary>
        public List<NotifVactionDueModel> GetAll()
        {
            return dbContext.NotifVactionDues.Include(p => p.SecurityUser).Include(p => p.SecurityUser1)
                .Select(p => new NotifVactionDueModel
                {
                    NotifVactionDueCode = p.NotifVactionDueCode,
                    PYear = p.PYear,
                    Period = p.Period,
                    ConPeriod = p.ConPeriod,
                    CreatedByName = LanguageId == Languages.Arabic ? p.SecurityUser.Arabic_Name : p.SecurityUser.Name,
                    CreationDate = p.CreationDate,
                    ModifiedByName = LanguageId == Languages.Arabic ? p.SecurityUser1.Arabic_Name : p.SecurityUser1.Name,
                    ModificationDate = p.ModificationDate,
                    SectionCode = p.SectionCode,
                    Status = p.Status
                }
                )
                .ToList();
        }
        /// <summary>
        /// Single throws InvalidOperationException when no header has this code. Unlike GetAll,
        /// this returns the user codes (CreatedBy/ModifiedBy) rather than names.
        /// </summary>
        public NotifVactionDueModel GetById(int id)
        {

            return dbContext.NotifVactionDues.Where(p => p.NotifVactionDueCode == id).Select(p => new NotifVactionDueModel
            {
                NotifVactionDueCode = p.NotifVactionDueCode,
                PYear = p.PYear,
                Period = p.Period,
                ConPeriod = p.ConPeriod,
                CreatedBy = p.CreatedBy,
                CreationDate = p.CreationDate,
                ModifiedBy = p.ModifiedBy,
                ModificationDate = p.ModificationDate,
                SectionCode = p.SectionCode,
                Status = p.Status
            }
                 ).Single();

        }
        /// <summary>
        /// The rows are loaded into memory first so the indexed Select can number them. AutoSerial
        /// runs 1, 2, 3… in whatever order the query returns, because no ordering is applied.
        /// </summary>
        public List<NotifVactionDueDetailModel> GetNotifVactionDueDetails(int id)
        {

            return dbContext.NotifVactionDueDetails.Where(p => p.NotifVactionDueCode == id).Include(p => p.Employee)
                .ToList()
                .Select((p, i) =>
                       new NotifVactionDueDetailModel
                       {
                           NotifVactionDueDetailCode = p.NotifVactionDueDetailCode,
                           NotifVactionDueCode = p.NotifVactionDueCode,
                           EmployeeCode = p.EmployeeCode,
                           EmployeeName = LanguageId == Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                           EMail = p.EMail,
                           IsSent = p.IsSent,
                           SentDate = p.SentDate,
                           AutoSerial = i + 1,
                           SectionCode = p.Employee.SectionCode,
                           Reason = p.Reason
                       }
                 ).ToList();




        }
        /// <summary>
        /// Returns the codes of employees whose flag row marks them as entitled to the
        /// vacation-balance report. The flags table is read from the payroll database or the main
        /// one depending on IsReadFromPayRoll.
        /// </summary>
        private List<int> GetEmployeesReceiveVacationBalance()
        {
            var lstEmpVactionDues = new List<int>();

            using (IDbConnection db = new SqlConnection(IsReadFromPayRoll ? _payrollAppConnection : ConnectionString))
            {


                // Any query failure leaves the list empty. Callers filter with Contains, so an
                // empty list excludes every employee rather than none.
                try
                {
                    var vactionDuesQuery = string.Format("SELECT    EmployeeCode  FROM dbo.EmployeesFlags where HeHasNoRightToReceiveVacationsBalancesReport=0  ");

                    lstEmpVactionDues = db.Query<int>(vactionDuesQuery).ToList();
                }
                catch (Exception) { }

            }


            return lstEmpVactionDues;
        }


        /// <summary>
        /// Builds an employee query from free SQL text stored on the template type. It returns an
        /// empty list when the type row is missing or its condition is null.
        /// </summary>
        public List<int> GetEmployeesByNotificationType(int notificationTemplateTypeCode)
        {
            List<int> lstEmp = new List<int>();
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                string NotificationTypeCondition = db.Query<string>($"SELECT NotificationTypeCondition FROM NotificationTemplateType WHERE NotificationTemplateTypeCode = {notificationTemplateTypeCode}").FirstOrDefault();
                if (NotificationTypeCondition != null)
                {
                    var lstEmpVactionDuesQuery = new StringBuilder();

                    // A condition that refers to the emp alias needs the joined form. That form
                    // gives the lookup tables their aliases and ends in WHERE 1=1, so the stored
                    // text can start with AND; otherwise the text is appended after a bare
                    // Employees select.
                    if (NotificationTypeCondition.Contains("emp."))
                    {
                        lstEmpVactionDuesQuery.AppendLine(@" SELECT emp.EmployeeCode  FROM Employees emp ");
                        lstEmpVactionDuesQuery.AppendLine(@" LEFT JOIN Divisions divisions ON emp.DivisionCode =divisions.DivisionCode ");
                        lstEmpVactionDuesQuery.AppendLine(@" LEFT JOIN Departments departments ON emp.DepartmentCode = departments.DepartmentCode ");
                        lstEmpVactionDuesQuery.AppendLine(@" LEFT JOIN Positions Positions  ON emp.PositionCode = Positions.PositionCode  ");
                        lstEmpVactionDuesQuery.AppendLine(@" LEFT JOIN Sections Sections  ON emp.SectionCode = Sections.SectionCode ");
                        lstEmpVactionDuesQuery.AppendLine(@" WHERE 1=1 ");
                    }
                    else
                    {
                        lstEmpVactionDuesQuery.AppendLine(" SELECT EmployeeCode  FROM Employees  ");
                    }
                    lstEmpVactionDuesQuery.AppendLine(NotificationTypeCondition + " ");
                    lstEmp = db.Query<int>(lstEmpVactionDuesQuery.ToString()).ToList();
                }



            }

            return lstEmp;
        }
        /// <summary>
        /// Lists employees a user may notify for a run, together with any sent state from the given
        /// run. The status argument selects the scope: 2 narrows to sectionCodes, 3 narrows to
        /// members of the chosen notification groups. sentStatus 1 keeps sent rows, 2 keeps unsent
        /// rows, and any other value keeps all.
        /// </summary>
        public List<NotifVactionDueDetailModel> GetEmployeeNotifVactionDueDetails(List<string> sectionCodes, int? notifVactionDueCode,
                    List<int> notifEmployeesGroupIdz, byte? employeeType, byte status, List<int> userEmployee, byte? sentStatus)
        {
            // Both lists are loaded before the Entity Framework query, so they are sent to SQL as
            // IN lists.
            var employeeCodesReceiveVacation = GetEmployeesReceiveVacationBalance();

            // Template type 27 is the one SendNotification and SendNotificationGroup also load. An
            // empty result (no condition stored) skips that filter below instead of excluding
            // everyone.
            var employeesByNotificationTypeLst = GetEmployeesByNotificationType(27);

            // Base filter: the employee is entitled to the report, has Active 1 or 3, and appears
            // in userEmployee. An empty userEmployee therefore yields no rows.
            var searchResult = dbContext.Employees.Include(p => p.NotifVactionDueDetails)
                .Where(w => employeeCodesReceiveVacation.Contains(w.EmployeeCode) && (w.Active == 1 || w.Active == 3)
                && userEmployee.Contains(w.EmployeeCode))
                .WhereIf<Employee>(status == 2 && sectionCodes.Count > 0, w => sectionCodes.Contains(w.SectionCode))
                .WhereIf<Employee>(p => employeeType != null && employeeType != 2, p => employeeType == (int)p.EmployeeType.Value)
                .WhereIf<Employee>(employeesByNotificationTypeLst.Count > 0, p => employeesByNotificationTypeLst.Contains(p.EmployeeCode));
            // Group codes are resolved to employee codes in a separate query, and that list is
            // then applied as another IN filter.
            if (status == 3)
            {
                var employeeIdz = dbContext.NotifEmployeesGroupDetails.Where(p => notifEmployeesGroupIdz.Contains(p.NotifEmployeeGroupId))
                                     .Select(p => p.EmployeeCode).ToList();
                searchResult = searchResult.Where(p => employeeIdz.Contains(p.EmployeeCode));
            }
            // These are read from the detail row of the requested run, if one exists. An employee
            // with no row there has IsSent false and a null SentDate. A blank employee email falls
            // back to the email recorded on that row.
            var result = searchResult.Select(p => new NotifVactionDueDetailModel
            {
                EmployeeCode = p.EmployeeCode,
                EmployeeName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                EMail = p.EMail == "" ? p.NotifVactionDueDetails.FirstOrDefault(x => x.NotifVactionDueCode == notifVactionDueCode.Value).EMail : p.EMail,
                IsSent = p.NotifVactionDueDetails.FirstOrDefault(x => x.NotifVactionDueCode == notifVactionDueCode.Value) != null && p.NotifVactionDueDetails.FirstOrDefault(x => x.NotifVactionDueCode == notifVactionDueCode.Value).IsSent,
                SentDate = p.NotifVactionDueDetails.FirstOrDefault(x => x.NotifVactionDueCode == notifVactionDueCode.Value).SentDate
            }).ToList();
            // The sent-state filter runs in memory after the projection.
            if (sentStatus == 1)
            {
                result = result.Where(x => x.IsSent).ToList();

            }
            else if (sentStatus == 2)
            {
                result = result.Where(x => !x.IsSent).ToList();
            }
            return result;
        }



        /// <summary>
        /// Validation errors are read but not acted on here; SaveChanges itself raises on invalid
        /// entities. The generated key is available on the entity only after SaveChanges.
        /// </summary>
        public int Add(NotifVactionDueModel model)
        {
            var add = Mapper.Map<NotifVactionDueModel, NotifVactionDue>(model);
            dbContext.NotifVactionDues.Add(add);
            dbContext.GetValidationErrors();
            OperationResult = dbContext.SaveChanges();
            return add.NotifVactionDueCode;

        }


        public void Edit(NotifVactionDueModel model)
        {
            // Single throws when the header no longer exists.
            var edit = dbContext.NotifVactionDues.Single(p => p.NotifVactionDueCode == model.NotifVactionDueCode);



            // SetValues copies every model property whose name matches an entity property, so the
            // model must carry the fields that should be kept as well as those being changed.
            dbContext.Entry(edit).CurrentValues.SetValues(model);
            OperationResult = dbContext.SaveChanges();
            // SaveChanges returns 0 when nothing changed. Forcing 1 reports an unchanged edit as a
            // success.
            if (OperationResult == 0) OperationResult = 1;

        }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public bool CheckVactionDueDuplicate(NotifVactionDueModel model)
        {

            // Another header with the same PYear, Period and ConPeriod counts as a duplicate.
            // Excluding the model's own code lets an edit keep its own values.
            return dbContext.NotifVactionDues.Any(p => p.NotifVactionDueCode != model.NotifVactionDueCode && p.PYear == model.PYear && p.Period == model.Period && p.ConPeriod == model.ConPeriod);
        }
        /// <summary>
        /// Two paths, chosen by whether any group codes are set. With no groups, the selected
        /// employees are mailed individually. With groups, each group address gets one combined
        /// message. The else branch's inner Count &gt; 0 check always holds.
        /// </summary>
        public void SendVactionDue(NotifVactionDueModel model, CrystalReportThreadModel threadModel)
        {

            List<EmployeeModel> lstEmp = new List<EmployeeModel>();
            if (model.GroupCodes.Count == 0)
            {
                var lstIds = model.LstEmployees.Select(x => x.EmployeeCode).ToList();

                // On a resend with sections given, only employees in those sections are kept.
                lstEmp = dbContext.Employees.Where(p => lstIds.Contains(p.EmployeeCode)).WhereIf(model.Resend && model.SectionCode != null, p => model.SectionCode.Contains(p.SectionCode))
                             .Select(p => new EmployeeModel
                             {
                                 EmployeeCode = p.EmployeeCode,
                                 EMail = p.EMail,
                                 Name = p.Name,
                                 Arabic_Name = p.Arabic_Name,
                                 CurrencyCode = p.CurrencyCode,
                                 BirthDate = p.BirthDate
                             }).ToList();
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    foreach (var emp in lstEmp)
                    {
                        // Upsert by count-then-write: a missing row is inserted unsent, and an
                        // existing row is reset to unsent with SentDate cleared, so it is sent
                        // again.
                        var existingCount = db.Query<int>("SELECT Count(NotifVactionDueDetailCode) from [dbo].[NotifVactionDueDetail] where NotifVactionDueCode = @NotifVactionDueCode and EmployeeCode = @employeeCode",
                            new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode }).FirstOrDefault();
                        var detailQuery = existingCount == 0 ? "insert into [dbo].[NotifVactionDueDetail] (NotifVactionDueCode,EmployeeCode,EMail,IsSent) values(@NotifVactionDueCode, @employeeCode, @EMail, 0)" :
                            "update [dbo].[NotifVactionDueDetail] set EMail=@EMail,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifVactionDueCode = @NotifVactionDueCode";
                        db.Execute(detailQuery, new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode, EMail = emp.EMail });
                    }
                }
                // After this first pass, rows for successful sends are marked sent. The query
                // below selects active employees whose row for this run is still unsent, for
                // example a failed send or an employee skipped for a blank email, and mails them
                // once more.
                SendNotification(lstEmp, model, threadModel);
                string queryEmp = "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name from [dbo].[Employees] where Active = 1 and [EmployeeCode]  in (select EmployeeCode from dbo.[NotifVactionDueDetail] where NotifVactionDueCode = @NotifVactionDueCode and IsSent = 0)";
                SendNotifVactionDue(model, queryEmp, threadModel);
            }
            else
            {
                if (model.GroupCodes.Count > 0)
                {
                    // The repository opens its own context on the same connection string and is
                    // not disposed here.
                    var notifEmployeesGroupLogic = new NotifEmployeesGroupRepository(ConnectionString, LanguageId);
                    var lstNotifEmployeesGroupModel = notifEmployeesGroupLogic.GetByIdz(model.GroupCodes);

                    foreach (var item in lstNotifEmployeesGroupModel)
                    {
                        // The same code list is rebuilt for each group. It is passed so the group
                        // lookup can be limited to the employees chosen for this send.
                        var employeesCodes = model.LstEmployees.Select(x => x.EmployeeCode)
                               .ToList();
                        var EmployeesGroup = notifEmployeesGroupLogic.GetEmailGroupEmployees(item.NotifEmployeesGroupId.GetValueOrDefault(),
                            employeesCodes);
                        var groupEMail = item.EMail;
                        // Rows are upserted with the group's address as EMail, so the detail table
                        // shows where each report actually went.
                        var lstSendGroupEmployees = SendNotifVactionDueGroup(model, EmployeesGroup, groupEMail);
                        // A group with no remaining eligible members gets no mail and no status
                        // update.
                        if (lstSendGroupEmployees.Count > 0)
                        {
                            SendNotificationGroup(lstSendGroupEmployees, model, item, threadModel);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Returns the group members who should receive this run and upserts an unsent detail row
        /// for each. On a resend, employees already marked sent for this run are left out. All
        /// active employees are loaded first, then narrowed in memory to the group's codes and to
        /// the entitled list.
        /// </summary>
        private List<EmployeeModel> SendNotifVactionDueGroup(NotifVactionDueModel model, List<int> empCodes, string groupEMail)
        {
            var lstEmpVactionDues = GetEmployeesReceiveVacationBalance();

            var queryEmp = model.Resend ? "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name from [dbo].[Employees] where Active = 1  and [EmployeeCode] not in (select EmployeeCode from dbo.[NotifVactionDueDetail] where NotifVactionDueCode = @NotifVactionDueCode and IsSent = 1)" :
                "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name from [dbo].[Employees] where Active = 1  ";
            List<EmployeeModel> lstEmp;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                lstEmp = db.Query<EmployeeModel>(queryEmp, new
                {
                    NotifVactionDueCode = model.NotifVactionDueCode
                }).ToList();
                lstEmp = lstEmp.Where(p => empCodes.Contains(p.EmployeeCode)).ToList();
                lstEmp = lstEmp.Where(p => lstEmpVactionDues.Contains(p.EmployeeCode)).ToList();

                foreach (var emp in lstEmp)
                {
                    // A failed upsert is swallowed. The employee stays in the returned list and
                    // still gets a status update after the group send.
                    try
                    {
                        var findIsInForinsert = db.Query<int>("SELECT Count(NotifVactionDueDetailCode) from [dbo].[NotifVactionDueDetail] where NotifVactionDueCode = @NotifVactionDueCode and EmployeeCode = @employeeCode",
                            new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode }).FirstOrDefault() == 0 ? "insert into [dbo].[NotifVactionDueDetail] (NotifVactionDueCode,EmployeeCode,EMail,IsSent) values(@NotifVactionDueCode, @employeeCode, @EMail, 0)" :
                            "update [dbo].[NotifVactionDueDetail] set EMail=@EMail,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifVactionDueCode = @NotifVactionDueCode";
                        db.Execute(findIsInForinsert, new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode, EMail = groupEMail });

                    }
                    catch (Exception)
                    {
                    }
                }
            }




            return lstEmp;
        }
        /// <summary>
        /// Sends one message to the group address with one PDF per member attached, then records
        /// the same outcome on every member's row. No CC or BCC recipients are used on this path.
        /// </summary>
        private void SendNotificationGroup(List<EmployeeModel> lstEmployees, NotifVactionDueModel model, NotifEmployeesGroupModel employeesGroup, CrystalReportThreadModel threadModel)
        {

            // Single throws when template type 27 is missing, and First throws when it has no
            // templates.
            var notifTempType = dbContext.NotificationTemplateTypes.Include(p => p.NotificationTemplates)
                                 .Include(p => p.NotificationRecieverDetails).Single(p => p.NotificationTemplateTypeCode == 27);
            var currentnotification = notifTempType.NotificationTemplates.First();
            var senderPassword = notifTempType.SenderPassword;
            if (notifTempType.HaveUserAccount)
            {
                // The stored sender password is decrypted into a local copy before it is used.
                // The loaded entity keeps the stored value.
                senderPassword = EncryptAndDecrypt.Decrypt(notifTempType.SenderPassword);
            }
            var to = new List<MailAddress>();
            var cc = new List<MailAddress>();
            var Bcc = new List<MailAddress>();

            to.Add(new MailAddress(employeesGroup.EMail, employeesGroup.GroupArabic_Name));
            var attachments = new List<Attachment>();

            // A member whose report fails, or returns null, is left out of the message. The other
            // members' attachments still go.
            foreach (var emp in lstEmployees)
            {
                try
                {
                    var attche = GetCrystalReport(emp, model, threadModel);
                    if (attche != null) attachments.Add(attche);
                }
                catch (Exception)
                {

                }


            }
            string ErrorStr = string.Empty;

            bool IsOk = true;
            // When no report could be built, no mail is sent and every member's row is marked
            // failed with this message.
            if (attachments == null || attachments.Count == 0)
            {
                IsOk = false;
                ErrorStr = "There are error in attachments send Vaction Due";

            }
            else
            {
                VactionDueFields VactionDueFields = new VactionDueFields();
                VactionDueFields.VactionDueMonth = string.Format("{0} - {1}", model.PYear, model.Period);
                // The template is filled with the group's names instead of an employee's, and
                // EmployeeCode is left empty.
                VactionDueFields.EmployeeName = employeesGroup.GroupName;
                VactionDueFields.EmployeeArabicName = employeesGroup.GroupArabic_Name;
                VactionDueFields.EmployeeCode = string.Empty;

                var mailBody = RazorParse(currentnotification.Body, VactionDueFields);
                ErrorStr = string.Empty;
                if (!SendMailMethods.SendMailWithEmbeddedImages(to, Bcc, cc, attachments, currentnotification.Subject, mailBody, ImagePath,
                    notifTempType.SenderUserName, notifTempType.SenderFrom, senderPassword, notifTempType.SenderName,
                    notifTempType.SenderPort.ToString(), notifTempType.SenderHostName, ref ErrorStr, notifTempType.EnableSsl))
                {
                    ErrorStr = string.IsNullOrEmpty(ErrorStr) ? "There are error in send mail......" : ErrorStr;
                    IsOk = false;
                }
            }

            // Each member's EMail is overwritten in memory with the group address before the row
            // update. SentDate is stamped whether the send succeeded or not.
            foreach (var emp in lstEmployees)
            {
                emp.EMail = employeesGroup.EMail;
                UpdateNotifVactionDueDetail(emp, model.NotifVactionDueCode.GetValueOrDefault(), IsOk, ErrorStr);
            }

        }
        private List<EmployeeModel> SendNotifVactionDue(NotifVactionDueModel model, string query, CrystalReportThreadModel threadModel)
        {

            List<EmployeeModel> lstEmp;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                lstEmp = db.Query<EmployeeModel>(query, new
                {
                    NotifVactionDueCode = model.NotifVactionDueCode
                }).ToList();


                foreach (var emp in lstEmp)
                {
                    try
                    {
                        var findIsInForinsert = db.Query<int>("SELECT Count(NotifVactionDueDetailCode) from [dbo].[NotifVactionDueDetail] where NotifVactionDueCode = @NotifVactionDueCode and EmployeeCode = @employeeCode",
                            new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode }).FirstOrDefault() == 0 ? "insert into [dbo].[NotifVactionDueDetail] (NotifVactionDueCode,EmployeeCode,EMail,IsSent) values(@NotifVactionDueCode, @employeeCode, @EMail, 0)" :
                            "update [dbo].[NotifVactionDueDetail] set EMail=@EMail,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifVactionDueCode = @NotifVactionDueCode";
                        db.Execute(findIsInForinsert, new { NotifVactionDueCode = model.NotifVactionDueCode, employeeCode = emp.EmployeeCode, EMail = emp.EMail });

                    }
                    catch (Exception)
                    {

                    }
                }
            }

            SendNotification(lstEmp, model, threadModel);
            return lstEmp;
        }
        /// <summary>
        /// Mails each employee with a non-blank email a personal message and PDF, then records the
        /// outcome on that employee's row. Employees with a blank email get no mail and no row
        /// update.
        /// </summary>
        private void SendNotification(List<EmployeeModel> lstEmployees, NotifVactionDueModel model, CrystalReportThreadModel threadModel)
        {

            var notifTempType = dbContext.NotificationTemplateTypes.Include(p => p.NotificationTemplates)
                                   .Include(p => p.NotificationRecieverDetails).Single(p => p.NotificationTemplateTypeCode == 27);
            var currentnotification = notifTempType.NotificationTemplates.First();
            var senderPassword = notifTempType.SenderPassword;
            if (notifTempType.HaveUserAccount)
            {
                // The same rule applies here: the decrypted password lives only in a local copy,
                // and the tracked entity keeps the stored value.
                senderPassword = EncryptAndDecrypt.Decrypt(notifTempType.SenderPassword);
            }

            // The employee's own address only gates the send. The actual recipients come from the
            // template's receiver setup, resolved relative to this employee.
            foreach (var emp in lstEmployees.Where(p => !string.IsNullOrEmpty(p.EMail)))
            {

                try
                {

                    List<MailAddress> to = new List<MailAddress>();
                    List<MailAddress> cc = new List<MailAddress>();
                    List<MailAddress> Bcc = new List<MailAddress>();
                    // When the receiver setup resolves no To address, no mail is sent and the row
                    // is marked failed.
                    FillAddressesList(to, notifTempType, emp.EmployeeCode, Bcc, cc);
                    if (to.Count > 0)
                    {

                        VactionDueFields VactionDueFields = new VactionDueFields();
                        VactionDueFields.VactionDueMonth = string.Format("{0} - {1}", model.PYear, model.Period);
                        VactionDueFields.EmployeeName = emp.Name;
                        VactionDueFields.EmployeeArabicName = emp.Arabic_Name;
                        VactionDueFields.EmployeeCode = emp.EmployeeCode.ToString();
                        var mailBody = RazorParse(currentnotification.Body, VactionDueFields);
                        List<Attachment> attachments = new List<Attachment>();
                        var attche = GetCrystalReport(emp, model, threadModel);
                        attachments.Add(attche);

                        // Runs synchronously and records success or failure on the detail row
                        // before the loop moves on.
                        SendMailWithEmbeddedImagesAsync(to, Bcc, cc, attachments, currentnotification.Subject, mailBody,
                            notifTempType.SenderUserName, notifTempType.SenderFrom, senderPassword, notifTempType.SenderName,
                            notifTempType.SenderPort.ToString(), notifTempType.SenderHostName, emp, model.NotifVactionDueCode.GetValueOrDefault(), notifTempType.EnableSsl);

                    }
                    else
                    {
                        UpdateNotifVactionDueDetail(emp, model.NotifVactionDueCode.GetValueOrDefault(), false, "Receiver Email Not Exist.");
                    }


                }
                catch (Exception ex)
                {
                    UpdateNotifVactionDueDetail(emp, model.NotifVactionDueCode.GetValueOrDefault(), false, ex.Message);
                }


            }



        }

        /// <summary>
        /// Builds one employee's vacation-due PDF for the run's year and period. The document is
        /// exported to a stream, the report is released, and the stream is wrapped as a mail
        /// attachment.
        /// </summary>
        private Attachment GetCrystalReport(EmployeeModel employee, NotifVactionDueModel model, CrystalReportThreadModel threadModel)
        {


            var repName0 = "690.rpt";
            // The branch name is appended to ReportPath without a separator, so the branch folder
            // is found only when ReportPath ends with one. When that file is missing, the file
            // directly under ReportPath is used.
            var repPath0 = Path.Combine(ReportPath + threadModel.BranchDatabaseName + "/", repName0);

            if (!File.Exists(repPath0))
            {
                repPath0 = Path.Combine(ReportPath, repName0);
            }

            // Crystal selection formula: active employee, the run's year, vacation types not
            // hidden in the leaves view, and only this employee.
            String formulaStr = "{Employees.Active} = 1  and {VacationDue.PYear} =" + model.PYear.ToString()
                + " and {VacationType.HidingInLeavesView} = False and " +
                "{Employees.EmployeeCode}=" + employee.EmployeeCode.ToString();


            int WFStartPeriodTransaction = 1;

            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                // A missing config row converts to 0. The value must be a valid January day
                // (1–31), because it becomes the day part of the DateTime below.
                WFStartPeriodTransaction = Convert.ToInt32(db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='WFStartPeriodTransaction'").FirstOrDefault());



            }





            // The window starts on that day in January of PYear, or one month earlier when the day
            // is not 1, and spans Period months. Example: PYear 2024, Period 3, day 1 gives
            // 2024-01-01 to 2024-03-31. With day 21 it gives 2023-12-21 to 2024-03-20.
            var fromDate = new DateTime(Convert.ToInt32(model.PYear), 1, WFStartPeriodTransaction);
            if (WFStartPeriodTransaction != 1)
            {
                fromDate = fromDate.AddMonths(-1);
            }
            var toDate = fromDate.AddMonths(model.Period).AddDays(-1);
            // A leave transaction is included if it starts in the window, ends in the window, or
            // starts before and ends after it.
            formulaStr += $" and (( {{LeaveTransaction.FromDate}} in Date({fromDate.Year}, {fromDate.Month}, {fromDate.Day})" +
                $" to Date({toDate.Year},{toDate.Month},{toDate.Day})) " +
                $"or ( {{LeaveTransaction.ToDate}} in Date({fromDate.Year}, {fromDate.Month}, {fromDate.Day})" +
                $" to Date({toDate.Year},{toDate.Month},{toDate.Day}))" +
                $" or( {{LeaveTransaction.FromDate}} < Date({fromDate.Year}, {fromDate.Month}, {fromDate.Day})" +
                $"  and  {{ LeaveTransaction.ToDate}}> Date({toDate.Year}, {toDate.Month}, {toDate.Day}))) ";

            FormulaFieldModel FormulaFieldModel = new FormulaFieldModel();
            // Single quotes make these Crystal string literals. The months are zero-padded, so
            // Period 3 becomes "03".
            FormulaFieldModel.Company = "'" + threadModel.BranchNameAr + "'";
            FormulaFieldModel.UserName = "'" + threadModel.UserName + "'";
            FormulaFieldModel.MyMonth = model.Period.ToString("00") ?? "";
            FormulaFieldModel.ConMonth = model.ConPeriod.ToString("00") ?? "";
            FormulaFieldModel.MyYear = model.PYear.ToString() ?? "";

            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = CrystalReportHelperThread.ConfigureCrystalReport(repPath0, formulaStr, FormulaFieldModel,
            threadModel, model.PYear.ToString(), model.Period.ToString("00"), IsReadFromPayRoll);

            // The stream is rewound so the attachment, or the PDF protection step, reads it from
            // the start.
            Stream stream = rpt.ExportToStream(ExportFormatType.PortableDocFormat);
            stream.Seek(0, SeekOrigin.Begin);
            rpt.Close();
            rpt.Dispose();


            // Placeholders are filled in reverse order. For code 42, Period 3 and PYear 2024 the
            // result is "VactionDue" + employee name + "-42-032024.pdf".
            var name = string.Format("VactionDue{3}{2}{1}{0}.pdf",
               model.PYear, model.Period.ToString("00"), "-" + employee.EmployeeCode.ToString() + "-", employee.Name);

            if (model.PasswordProtection)
            {

                // The PDF password is the birth year followed by the employee code; for example,
                // 1990 and 42 give "199042". BirthDate must have a value on this path.
                var password = $"{employee.BirthDate.Value.Year}{employee.EmployeeCode}";
                return new System.Net.Mail.Attachment(new MemoryStream(EncryptAndDecrypt.ProtectPDF(stream, password)), name, "application/pdf");
            }
            else
            {
                return new System.Net.Mail.Attachment(stream, name, "application/pdf");
            }


        }
        /// <summary>
        /// Fills the three lists from the template's receiver rows. Type 1 adds To, type 2 adds CC
        /// and type 3 adds BCC, with each recipient resolved through GeEmployeeReciever for this
        /// employee. CC and BCC rows can also add fixed comma-separated addresses; To takes only
        /// resolved employees.
        /// </summary>
        private void FillAddressesList(List<MailAddress> toAddresses, NotificationTemplateType NotifTemplateType, int empCode, List<MailAddress> bccAddresses, List<MailAddress> ccAddresses)
        {
            CommonRepository commonRepository = new CommonRepository(ConnectionString, LanguageId, _payrollAppConnection);


            // Receiver rows that resolve to no employee are dropped, so To can end up empty.
            toAddresses.AddRange(NotifTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == 1).Select(item => commonRepository.GeEmployeeReciever(item.NotificationUserTypeCode, empCode)).Where(employee => employee != null).Select(employee => new MailAddress(employee.EMail, employee.Arabic_Name)));


            foreach (var bccRecord in NotifTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == 3))
            {

                var employee = commonRepository.GeEmployeeReciever(bccRecord.NotificationUserTypeCode, empCode);
                if (employee != null)
                {
                    bccAddresses.Add(new MailAddress(employee.EMail, employee.Arabic_Name));
                }
                if (!String.IsNullOrEmpty(bccRecord.SpecifiedEmails))
                {
                    // Each comma-separated entry becomes an address whose display name is the
                    // address itself. An empty entry, for example from a trailing comma, makes
                    // MailAddress throw, and SendNotification records that as the send failure.
                    var tmpCCArrary = bccRecord.SpecifiedEmails.Split(',');
                    bccAddresses.AddRange(tmpCCArrary.Select(Notif => new MailAddress(Notif, Notif)));
                }
            }




            foreach (var ccRecord in NotifTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == 2))
            {
                var employee = commonRepository.GeEmployeeReciever(ccRecord.NotificationUserTypeCode, empCode);

                if (employee != null)
                {
                    ccAddresses.Add(new MailAddress(employee.EMail, employee.Arabic_Name));
                }

                if (!String.IsNullOrEmpty(ccRecord.SpecifiedEmails))
                {

                    var tmpCCArrary = ccRecord.SpecifiedEmails.Split(',');
                    ccAddresses.AddRange(tmpCCArrary.Select(Notif => new MailAddress(Notif, Notif)));

                }

            }



        }
        private string RazorParse(string body, object model)
        {


            return RazorEngine.Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }
        /// <summary>
        /// An empty or null attachment list counts as a failure without contacting the mail server.
        /// Either way, the outcome and any error text are written to the employee's detail row.
        /// </summary>
        private void SendMailWithEmbeddedImagesAsync(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments, string subject, string mailBody, string userName,
            string from, string password, string displyName, string portNo, string serverName, EmployeeModel employee, int NotifVactionDueCode, bool enableSsl)
        {
            string Error = string.Empty;
            bool IsOk = false;
            if (attachments == null || attachments.Count == 0)
            {
                Error = "There are error in attachments";
            }
            else
            {
                IsOk = SendMailMethods.SendMailWithEmbeddedImages(to, bcc, cc, attachments, subject, mailBody, ImagePath,
                     userName, from, password, displyName, portNo, serverName, ref Error, enableSsl);

            }


            if (IsOk)
            {
                UpdateNotifVactionDueDetail(employee, NotifVactionDueCode, true, Error);
            }
            else
            {
                Error = string.IsNullOrEmpty(Error) ? "There are error in send mail......" : Error;
                UpdateNotifVactionDueDetail(employee, NotifVactionDueCode, false, Error);
            }

        }

        /// <summary>
        /// Stamps SentDate with the database server's current time for both success and failure,
        /// and stores the reason text. The update affects no row if no detail row exists for this
        /// employee and run.
        /// </summary>
        private void UpdateNotifVactionDueDetail(EmployeeModel employee, int NotifVactionDueCode, bool issent, string reasonError)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                db.Execute("update [dbo].[NotifVactionDueDetail] set EMail=@EMail,IsSent=@IsSent,SentDate=getdate(),Reason=@reasonError where EmployeeCode = @employeeCode and NotifVactionDueCode = @NotifVactionDueCode",
               new { NotifVactionDueCode = NotifVactionDueCode, employeeCode = employee.EmployeeCode, EMail = employee.EMail, IsSent = issent, reasonError = reasonError });


            }
        }

        /// <summary>
        /// Returns the code and localized name for each detail row of the run. When sectionCode is
        /// non-empty, only employees of that section are kept. The index in the Select is not used.
        /// </summary>
        public List<NotifVactionDueDetailModel> GetEmployeeNotifPaySlip(int notifVactionDueCode, string sectionCode)
        {
            return dbContext.NotifVactionDueDetails.Where(p => p.NotifVactionDueCode == notifVactionDueCode)
                .WhereIf<NotifVactionDueDetail>(!string.IsNullOrEmpty(sectionCode), p => p.Employee.SectionCode == sectionCode)
                .Include(p => p.Employee).ToList().Select((p, i) => new NotifVactionDueDetailModel
                {
                    EmployeeCode = p.EmployeeCode,
                    EmployeeName = LanguageId == Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name
                }).ToList();
        }
    }
}
