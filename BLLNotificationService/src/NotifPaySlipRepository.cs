/*
 * Manages payslip notification batches. It reads and saves batch headers and per-employee detail
 * rows through an Entity Framework context, and it picks the employees eligible for a payslip with
 * raw SQL run through Dapper. Sending works in steps: a detail row is written or reset to unsent
 * for each employee, a PDF is rendered from a Crystal report, a Razor-built mail is sent, and
 * UpdateNotifPaySlipDetail records the outcome and reason on that row. In group mode, all of a
 * group's payslips are attached to one message sent to the group's address. The employee listing
 * query and the report setup both read the IsReadFromPayRoll config flag to choose their data
 * source.
 */
using AutoMapper;
using Dapper;
using DAL.NotificationService;
using Models.Base;
using Models.NotificationService;
using DALTATO.ExtensionMethods;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using CrystalDecisions.Shared;
using Attachment = System.Net.Mail.Attachment;
using BLL.Base;
using RazorEngine;

namespace BLL.NotificationService
{
    /// <summary>
    /// Class NotifPaySlipRepository.
    /// </summary>
    /// <seealso cref="BLL.Base.BaseRepository" />
    /// <seealso cref="BLL.Base.IRepository{Models.NotificationService.NotifPaySlipModel,System.Int32}" />
    public class NotifPaySlipRepository : BaseRepository, IRepository<NotifPaySlipModel, int>
    {
        /// <summary>
        /// Set by Dispose(bool) so that a later call does not dispose the context a second time.
        /// </summary>
        private bool disposed;

        // Entity framework DB context.
        private readonly NotificationEntities dbContext;

        /// <summary>
        /// Folder handed to SendMailMethods with every outgoing mail for its embedded images; it
        /// defaults to empty.
        /// </summary>
        private readonly string ImagePath;
        /// <summary>
        /// Base folder for .rpt files. GetCrystalReport appends the branch database name straight
        /// to it, so it needs a trailing separator: "C:/Reports/" + "B1" + "/" gives
        /// "C:/Reports/B1/201.rpt".
        /// </summary>
        private readonly string ReportPath;
        /// <summary>
        /// Second connection string. The employee listing uses it when IsReadFromPayRoll is true,
        /// and it is also passed to CommonRepository when mail receivers are resolved.
        /// </summary>
        private readonly string _payrollAppConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifPaySlipRepository" /> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public NotifPaySlipRepository(string connectionString, Languages languageId, string payrollAppConnection, string physicalPath = "", string imagePath = "") : base(connectionString, languageId)
        {
            // The context gets the same connection string that the base class keeps for the Dapper
            // queries, so EF reads and raw SQL writes reach the same database.
            this.dbContext = new NotificationEntities(connectionString);
            this.ReportPath = physicalPath;
            this.ImagePath = imagePath;
            this._payrollAppConnection = payrollAppConnection;
        }


        /// <summary>
        /// Queries the config table on every access; nothing is cached. Convert.ToBoolean gives
        /// false for a missing row (a null string) and accepts "True" or "true". A value such as
        /// "1" throws FormatException, and that exception, like a database error, is swallowed, so
        /// each of these cases reads as false.
        /// </summary>
        public bool IsReadFromPayRoll
        {
            get
            {
                bool result = false;
                try
                {
                    using (IDbConnection cn = new SqlConnection(this.ConnectionString))
                        result = Convert.ToBoolean(cn.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='ReadTimeAttandancePayRoll'").FirstOrDefault());
                }
                catch (Exception)
                {
                }
                return result;
            }
        }

        #region Override Methods
        /// <summary>
        /// Releases the allocated resources for this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The managed context is released only on the disposing path, and only the first time.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.dbContext.Dispose();
                }
            }
            // Set on every call, so a repeated Dispose does nothing.
            this.disposed = true;
        }

        /// <summary>
        /// Releases the allocated resources for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Override Methods

        /// <summary>
        /// The projection is translated into SQL, and the navigation properties become joins.
        /// LanguageId picks the Arabic or Latin user names, so the list carries creator and
        /// modifier names, whereas GetById returns their ids.
        /// </summary>
        public List<NotifPaySlipModel> GetAll()
        {
            return this.dbContext.NotifPaySlips.Include(p => p.CreatedByUser).Include(p => p.ModifiedByUser).Select(p => new NotifPaySlipModel
            {
                NotifPaySlipCode = p.NotifPaySlipCode,
                PYear = p.PYear,
                Period = p.Period,
                CalculateNumber = p.CalculateNumber,
                CreatedByName = LanguageId == Languages.Arabic ? p.CreatedByUser.Arabic_Name : p.CreatedByUser.Name,
                CreationDate = p.CreationDate,
                ModifiedByName = LanguageId == Languages.Arabic ? p.ModifiedByUser.Arabic_Name : p.ModifiedByUser.Name,
                ModificationDate = p.ModificationDate,
                SectionCode = p.SectionCode,
                Status = p.Status,
            }).ToList();
        }

        /// <summary>
        /// Single throws when no batch has this code. The model carries raw user ids, not names.
        /// </summary>
        public NotifPaySlipModel GetById(int id)
        {
            return this.dbContext.NotifPaySlips.Where(p => p.NotifPaySlipCode == id).Select(p => new NotifPaySlipModel
            {
                NotifPaySlipCode = p.NotifPaySlipCode,
                PYear = p.PYear,
                Period = p.Period,
                CalculateNumber = p.CalculateNumber,
                CreatedBy = p.CreatedBy,
                CreationDate = p.CreationDate,
                ModifiedBy = p.ModifiedBy,
                ModificationDate = p.ModificationDate,
                SectionCode = p.SectionCode,
                Status = p.Status,
            }).Single();
        }

        /// <summary>
        /// ToList materializes the rows first because the indexed Select overload cannot be
        /// translated by EF. AutoSerial is then a 1-based position in the loaded order: three rows
        /// get 1, 2 and 3.
        /// </summary>
        public List<NotifPaySlipDetailModel> GetNotifPaySlipDetails(int id)
        {
            return this.dbContext.NotifPaySlipDetails.Where(p => p.NotifPaySlipCode == id).Include(p => p.Employee).ToList().Select((p, i) => new NotifPaySlipDetailModel
            {
                NotifPaySlipDetailCode = p.NotifPaySlipDetailCode,
                NotifPaySlipCode = p.NotifPaySlipCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = this.LanguageId == Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                EMail = p.EMail,
                IsSent = p.IsSent,
                SentDate = p.SentDate,
                AutoSerial = i + 1,
                SectionCode = p.Employee.SectionCode,
                Reason = p.Reason,
            }).ToList();
        }
        /// <summary>
        /// Fills only the code and the localized name of each employee in the batch. When
        /// sectionCode is null or empty, WhereIf receives false as its condition, and the section
        /// filter is not applied.
        /// </summary>
        public List<NotifPaySlipDetailModel> GetEmployeeNotifPaySlip(int notifPaySlipCode, string sectionCode)
        {
            return this.dbContext.NotifPaySlipDetails.Include(p => p.Employee)
                .Where(p => p.NotifPaySlipCode == notifPaySlipCode)
                .WhereIf(!string.IsNullOrEmpty(sectionCode), p => p.Employee.SectionCode == sectionCode).ToList().Select((p, i) => new NotifPaySlipDetailModel
                {
                    EmployeeCode = p.EmployeeCode,
                    EmployeeName = this.LanguageId == Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name
                }).ToList();

        }



        /// <summary>
        /// Reads a SQL fragment stored for the template type and appends it to an employee query.
        /// When the fragment uses the "emp." alias, for example " AND emp.Active=1", the query
        /// aliases Employees, left-joins divisions, departments, positions and sections, and ends
        /// with "WHERE 1=1", so the fragment can start with AND. Otherwise the fragment follows a
        /// bare SELECT and has to supply its own WHERE. A missing row or a null column returns an
        /// empty list, which callers read as no restriction.
        /// </summary>
        public List<int> GetEmployeesByNotificationType(int notificationTemplateTypeCode)
        {
            List<int> employeesByNotificationTypeLst = new List<int>();
            using (IDbConnection cn = new SqlConnection(this.ConnectionString))
            {
                // The integer code is formatted directly into the statement text.
                string whereClause = cn.Query<string>(string.Format("SELECT NotificationTypeCondition FROM NotificationTemplateType WHERE NotificationTemplateTypeCode = {0}", notificationTemplateTypeCode)).FirstOrDefault();
                if (whereClause != null)
                {
                    var sqlString = new StringBuilder();
                    if (whereClause.Contains("emp."))
                    {
                        sqlString.AppendLine(" SELECT emp.EmployeeCode  FROM Employees emp ");
                        sqlString.AppendLine(" LEFT JOIN Divisions divisions ON emp.DivisionCode =divisions.DivisionCode ");
                        sqlString.AppendLine(" LEFT JOIN Departments departments ON emp.DepartmentCode = departments.DepartmentCode ");
                        sqlString.AppendLine(" LEFT JOIN Positions Positions  ON emp.PositionCode = Positions.PositionCode  ");
                        sqlString.AppendLine(" LEFT JOIN Sections Sections  ON emp.SectionCode = Sections.SectionCode ");
                        sqlString.AppendLine(" WHERE 1=1 ");
                    }
                    else
                    {
                        sqlString.AppendLine(" SELECT EmployeeCode  FROM Employees  ");
                    }
                    // The trailing space keeps the fragment apart from anything appended later.
                    sqlString.AppendLine(whereClause + " ");
                    employeesByNotificationTypeLst = cn.Query<int>(sqlString.ToString()).ToList();
                }
            }

            return employeesByNotificationTypeLst;
        }

        /// <summary>
        /// Builds the send list for a year and period in two stages. SQL keeps employees who are
        /// not flagged as unentitled to the receipt, who have a ResultNet row for the period, whose
        /// Active is 1 or 3, and who match the optional section and employee-type filters. In
        /// memory, the list is then limited to userEmployeesFullOption and the notification type
        /// condition, then either merged with a stored batch or filtered by email groups, and
        /// finally filtered by sentStatus. Any exception yields an empty list.
        /// </summary>
        public List<NotifPaySlipDetailModel> GetEmployeeNotifPaySlipDetails(List<string> sectionCodeLst, int? notifPaySlipCode, int pYear, int? period, List<int> emailEmployeesGroupId, byte? employeeType, List<int> userEmployeesFullOption, byte? sentStatus)
        {
            // Reading IsReadFromPayRoll first runs its own query against the repository database;
            // the employee query then goes to whichever connection the flag selects.
            using (IDbConnection cn = new SqlConnection(IsReadFromPayRoll ? this._payrollAppConnection : this.ConnectionString))
            {
                try
                {
                    List<NotifPaySlipDetailModel> notifPaySlipDetails = new List<NotifPaySlipDetailModel>();
                    var sqlString = new StringBuilder();
                    sqlString.AppendLine("SELECT EmployeeCode,Arabic_Name,Name,EMail FROM EMPLOYEES ");
                    sqlString.AppendLine(" where EmployeeCode in (SELECT EmployeeExtendCode FROM EmployeesExtend WHERE HeHasNoRightToReceiveTheSalaryReceipt IS NULL OR HeHasNoRightToReceiveTheSalaryReceipt=0)");
                    // Both values are formatted into the text. The year picks the table (ResultNet
                    // followed by pYear). A null period formats as empty text, the statement then
                    // fails, and the catch returns an empty list.
                    sqlString.AppendLine(string.Format(" and EmployeeCode in (SELECT    ResultNet.EmployeeCode    FROM dbo.ResultNet{0} as ResultNet where ResultNet.Period={1} )", pYear, period));
                    sqlString.AppendLine("and (Active=1 or Active = 3) ");
                    List<Employee> emps;
                    string joinedstring = null;
                    if (sectionCodeLst != null)
                    {
                        // Duplicates are removed and the codes are joined into one comma-separated
                        // parameter that dbo.f_split expands in SQL: ["A","B","A"] becomes "A,B".
                        // When the list is null, the parameter is still sent as null but is not
                        // referenced.
                        joinedstring = string.Join(",", sectionCodeLst.Distinct().ToList());
                        sqlString.AppendLine("and SectionCode IN(SELECT val FROM dbo.f_split(@sectionCodes, ',')) ");
                    }

                    // Only 1 and 0 add a filter. A null or any other value leaves the employee
                    // type unrestricted.
                    if (employeeType == 1)
                    {
                        sqlString.AppendLine("and EmployeeType=1 ");
                    }
                    else if (employeeType == 0)
                    {
                        sqlString.AppendLine("and EmployeeType=0 ");
                    }
                    emps = cn.Query<Employee>(sqlString.ToString(), new { sectionCodes = joinedstring }, buffered: true).ToList();
                    // userEmployeesFullOption must not be null. A null list throws here, and the
                    // catch turns that into an empty result.
                    emps = emps.Where(x => userEmployeesFullOption.Contains(x.EmployeeCode)).ToList();
                    // This condition query always runs on the repository connection, even when the
                    // employees came from the payroll connection.
                    var employeesByNotificationTypeLst = GetEmployeesByNotificationType((int)NotificationTemplateTypeEnum.MailOfTheSalaryReviewReceipt);
                    // An empty condition result means no condition is configured, so WhereIf gets
                    // false and the list is left as it is.
                    emps = emps.WhereIf(employeesByNotificationTypeLst.Count > 0, x => employeesByNotificationTypeLst.Contains(x.EmployeeCode)).ToList();
                    // The lifted comparison is false for null, so both null and 0 take the
                    // new-batch branch.
                    if (notifPaySlipCode > 0)
                    {
                        notifPaySlipDetails = GetEmployeesByNotifPaySlip(notifPaySlipCode, ref emps);
                    }
                    else
                    {
                        // Members of all selected groups are pooled, and duplicates are harmless
                        // because only Contains is used. With no groups, or only empty groups, the
                        // group filter is skipped.
                        List<int> employeeGroupIdz = new List<int>();
                        if (emailEmployeesGroupId != null)
                        {
                            emailEmployeesGroupId.ForEach(emailEmployeeGroupCode =>
                            {
                                var inGroup = this.dbContext.NotifEmployeesGroupDetails.Where(p => emailEmployeeGroupCode == p.NotifEmployeeGroupId).Select(p => p.EmployeeCode).ToList();
                                employeeGroupIdz.AddRange(inGroup);
                            });
                        }

                        // A batch that is not yet saved has no history, so every row starts unsent
                        // with no date.
                        notifPaySlipDetails = emps.WhereIf(employeeGroupIdz.Count > 0, p => employeeGroupIdz.Contains(p.EmployeeCode)).Select(p => new NotifPaySlipDetailModel
                        {
                            EmployeeCode = p.EmployeeCode,
                            EmployeeName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                            EMail = p.EMail,
                            IsSent = false,
                            SentDate = null
                        }).ToList();
                    }

                    // 1 keeps only sent rows and 2 only unsent rows; any other value keeps all of
                    // them. In the new-batch branch every row is unsent, so 1 yields an empty
                    // list.
                    if (sentStatus == 1)
                    {
                        notifPaySlipDetails = notifPaySlipDetails.Where(x => x.IsSent).ToList();
                    }
                    else if (sentStatus == 2)
                    {
                        notifPaySlipDetails = notifPaySlipDetails.Where(x => !x.IsSent).ToList();
                    }
                    return notifPaySlipDetails;
                }
                catch (Exception)
                {
                }
            }
            return new List<NotifPaySlipDetailModel>();
        }
        /// <summary>
        /// Merges a saved batch with the current eligible list. Status 3 means SectionCode holds
        /// comma-separated group ids, so "4,7" becomes [4,7] and the list is cut to the members of
        /// those groups. The ref assignment replaces the caller's list with the narrowed one. A
        /// missing batch makes notifPaySlip null, the Status read throws, and the caller's catch
        /// returns an empty list.
        /// </summary>
        private List<NotifPaySlipDetailModel> GetEmployeesByNotifPaySlip(int? NotifPaySlipCode, ref List<Employee> lstNotifPaySlips)
        {
            var notifPaySlip = this.dbContext.NotifPaySlips.FirstOrDefault(p => p.NotifPaySlipCode == NotifPaySlipCode);
            if (notifPaySlip.Status == 3) // Send To Employee Groups
            {
                var emailEmployeesGroupCodes = new List<int>();
                foreach (var employeeGroupId in notifPaySlip.SectionCode.Split(','))
                {
                    // A part that is not numeric, such as " x" in "4, x", throws FormatException.
                    int val = Convert.ToInt32(employeeGroupId);
                    emailEmployeesGroupCodes.Add(val);
                }
                List<int> employeeIds = dbContext.NotifEmployeesGroupDetails.Where(p => emailEmployeesGroupCodes.Contains(p.NotifEmployeeGroupId)).Select(p => p.EmployeeCode).ToList();
                lstNotifPaySlips = lstNotifPaySlips.Where(p => employeeIds.Contains(p.EmployeeCode)).ToList();
            }
            // The batch's detail rows are loaded once, so the three lookups per employee below run
            // in memory rather than as queries.
            var notifPaySlipDetail = this.dbContext.NotifPaySlipDetails.Where(x => x.NotifPaySlipCode == NotifPaySlipCode).ToList();
            // An employee with no stored row appears unsent with no date. Only an exactly empty
            // employee email falls back to the stored email; a null email stays null.
            return lstNotifPaySlips.Select(p => new NotifPaySlipDetailModel
            {
                EmployeeCode = p.EmployeeCode,
                EmployeeName = this.LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name,
                EMail = p.EMail == "" ? notifPaySlipDetail.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode)?.EMail : p.EMail,
                IsSent = notifPaySlipDetail.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode)?.IsSent ?? false,
                SentDate = notifPaySlipDetail.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode)?.SentDate
            }).ToList();
        }

        /// <summary>
        /// AutoMapper builds the entity. OperationResult takes the count of entries SaveChanges
        /// wrote, and the returned code is read from the entity after the save.
        /// </summary>
        public int Add(NotifPaySlipModel model)
        {
            NotifPaySlip notifPaySlip = Mapper.Map<NotifPaySlipModel, NotifPaySlip>(model);
            this.dbContext.NotifPaySlips.Add(notifPaySlip);
            this.dbContext.GetValidationErrors();
            this.OperationResult = this.dbContext.SaveChanges();
            return notifPaySlip.NotifPaySlipCode;
        }

        public void Edit(NotifPaySlipModel model)
        {

            // Single throws when the batch does not exist.
            var notifPaySlip = this.dbContext.NotifPaySlips.Single(p => p.NotifPaySlipCode == model.NotifPaySlipCode);
            // SetValues copies each model property whose name matches an entity property and
            // ignores the rest.
            this.dbContext.Entry(notifPaySlip).CurrentValues.SetValues(model);
            this.OperationResult = this.dbContext.SaveChanges();
            // SaveChanges returns 0 when no value changed. Forcing 1 makes an unchanged edit
            // report success.
            if (this.OperationResult == 0)
                this.OperationResult = 1;
        }

        public void Delete(int id)
        {
            // Batches cannot be removed through this repository; every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// True when a different batch with the same year, period and calculate number already has
        /// a detail row for any employee in the model. Example: the model has code 10 and employees
        /// [5, 6], and batch 8 has the same three values and a row for employee 6, so the result is
        /// true. LstEmployees must be non-null.
        /// </summary>
        public bool CheckPaySlipDuplicate(NotifPaySlipModel model)
        {
            var employeeCodes = model.LstEmployees.Select(x => x.EmployeeCode).ToList();
            var notifPaySlip = this.dbContext.NotifPaySlips.Include(x => x.NotifPaySlipDetails).Any(p => p.NotifPaySlipCode != model.NotifPaySlipCode && p.PYear == model.PYear && p.Period == model.Period && p.CalculateNumber == model.CalculateNumber && p.NotifPaySlipDetails.Any(w => employeeCodes.Contains(w.EmployeeCode)));
            return notifPaySlip;
        }
        /// <summary>
        /// Returns every Periods row with its localized name; this query applies no closing filter.
        /// </summary>
        public List<PeriodModel> GetEmailMonthsWithMaxClosing()
        {
            return this.dbContext.Periods.Select(s => new PeriodModel
            {
                PeriodCode = s.Period1,
                Name = LanguageId == Languages.Arabic ? s.Arabic_Name : s.Name
            }).ToList();
        }

        /// <summary>
        /// Returns null when no period has that number.
        /// </summary>
        public string GetEmailMonthName(byte month)
        {
            return dbContext.Periods
                    .Where(p => p.Period1 == month)
                    .Select(p => LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name)
                    .FirstOrDefault();
        }
        /// <summary>
        /// Reads the latest closed year from Closing, then the highest period closed in that year,
        /// using the config connection string. On any error both outputs fall back to the current
        /// year and month. If the error comes after maxYear was read, that value is overwritten,
        /// because the out parameter must be assigned on every path.
        /// </summary>
        public byte GetMaxClosingMonthByConfig(out short maxYear)
        {

            try
            {
                using (IDbConnection cn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    var sqlString = new StringBuilder();

                    sqlString.AppendLine("Select max(PYear) from Closing ");
                    maxYear = cn.Query<short>(sqlString.ToString()).FirstOrDefault();
                    var sqlString1 = new StringBuilder();
                    sqlString1.AppendLine("Select max(period) from Closing where PYear=@year ");
                    return cn.Query<byte>(sqlString1.ToString(), new { year = maxYear }).FirstOrDefault();
                }
            }
            catch (Exception)
            {

            }
            maxYear = (short)(DateTime.Now.Year);
            return (byte)(DateTime.Now.Month);
        }
        /// <summary>
        /// Has two modes. With no group codes, it creates or resets a detail row for each selected
        /// employee, sends each employee's mail, then reselects the employees whose rows are still
        /// IsSent = 0 and passes them through SendNotifPaySlip for one more attempt. With group
        /// codes, each group gets a single mail that carries its members' payslips. The rows must
        /// exist before sending, because UpdateNotifPaySlipDetail only updates rows and would
        /// record nothing for a missing one.
        /// </summary>
        public void SendPaySlip(NotifPaySlipModel model, CrystalReportThreadModel threadModel)
        {
            if (model.GroupCodes.Count == 0)
            {
                var lstIds = model.LstEmployees.Select(x => x.EmployeeCode).ToList();
                // When resending with a SectionCode set, the employees are also limited to
                // sections that model.SectionCode contains.
                var lstNotifPaySlips = this.dbContext.Employees.Where(p => lstIds.Contains(p.EmployeeCode)).WhereIf(model.Resend && model.SectionCode != null, p => model.SectionCode.Contains(p.SectionCode)).Select(p => new EmployeeModel
                {
                    EmployeeCode = p.EmployeeCode,
                    EMail = p.EMail,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    CurrencyCode = p.CurrencyCode,
                    BirthDate = p.BirthDate,
                    ShortName = p.ShortName,
                    ShortNameAr = p.ShortNameAr,
                }).ToList();
                using (IDbConnection cn = new SqlConnection(this.ConnectionString))
                {
                    foreach (var item in lstNotifPaySlips)
                    {
                        try
                        {
                            string query;
                            // The count decides between insert and update. A new row starts
                            // unsent, and an existing row is reset to unsent with its date
                            // cleared, so the send below always records a fresh outcome.
                            if (cn.Query<int>("SELECT Count(NotifPaySlipDetailCode) from [dbo].[NotifPaySlipDetail] where NotifPaySlipCode = @NotifPaySlipCode and EmployeeCode = @employeeCode", new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode }).FirstOrDefault() == 0)
                            {
                                query = "insert into [dbo].[NotifPaySlipDetail] (NotifPaySlipCode,EmployeeCode,EMail,IsSent) values(@NotifPaySlipCode, @employeeCode, @email, 0)";
                            }
                            else
                            {
                                query = "update [dbo].[NotifPaySlipDetail] set EMail=@email,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifPaySlipCode = @NotifPaySlipCode";
                            }

                            cn.Execute(query, new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode, email = item.EMail });

                        }
                        catch (Exception)
                        {
                            // Rethrowing means one failed row aborts the remaining rows and skips
                            // the send entirely, unlike the group and retry paths, which swallow
                            // row errors.
                            throw;
                        }
                    }
                }
                SendNotification(lstNotifPaySlips, model, threadModel);
                var qry = "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name from [dbo].[Employees] where " +
                    "  [EmployeeCode]  in (select EmployeeCode from dbo.[NotifPaySlipDetail] where NotifPaySlipCode = @NotifPaySlipCode and IsSent = 0)";
                // Rows that failed in the first pass are reset to unsent and sent once more; rows
                // already marked sent are excluded by the query.
                SendNotifPaySlip(model, qry, threadModel);
            }
            else if (model.GroupCodes.Count > 0) // Group Senders.
            {
                // GroupCodes must be non-null; a null list throws at the Count check above.
                NotifEmployeesGroupRepository notifEmployeesGroupRepository = new NotifEmployeesGroupRepository(this.ConnectionString, LanguageId);
                var lstGroups = notifEmployeesGroupRepository.GetByIdz(model.GroupCodes);
                foreach (var item in lstGroups)
                {
                    var lstEmpIds = model.LstEmployees.Select(x => x.EmployeeCode).ToList();
                    // A null group id is passed as 0.
                    var inGroupEmailEmployees = notifEmployeesGroupRepository.GetEmailGroupEmployees(item.NotifEmployeesGroupId.GetValueOrDefault(), lstEmpIds);
                    var email = item.EMail;
                    // Each group's rows store the group address, not the employee's own.
                    var lstEmployeeAfterSending = SendNotifPaySlipGroup(model, inGroupEmailEmployees, email);
                    if (lstEmployeeAfterSending.Count > 0)
                    {
                        this.SendNotificationGroup(lstEmployeeAfterSending, model, item, threadModel);
                    }
                }
            }
        }

        /// <summary>
        /// With Resend, it selects only employees that have no sent row for this batch, so payslips
        /// already delivered are not sent again. Without it, it selects all employees. Either way,
        /// the result is then cut in memory to empCodes. Each remaining employee's row is created
        /// or reset with the group email, and errors on single rows are swallowed. The returned
        /// list decides which payslips the group mail attaches.
        /// </summary>
        private List<EmployeeModel> SendNotifPaySlipGroup(NotifPaySlipModel model, List<int> empCodes, string groupEmail)
        {
            var query = model.Resend ? "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name,ShortName,ShortNameAr from [dbo].[Employees] where " +
                                                            "  [EmployeeCode] not in (select EmployeeCode from dbo.[NotifPaySlipDetail] where NotifPaySlipCode = @NotifPaySlipCode and IsSent = 1)" :
                                                            "SELECT EmployeeCode, CurrencyCode, EMail, BirthDate,Name,Arabic_Name ,ShortName,ShortNameAr from [dbo].[Employees] ";
            List<EmployeeModel> employees;
            using (IDbConnection cn = new SqlConnection(this.ConnectionString))
            {
                employees = cn.Query<EmployeeModel>(query, new { NotifPaySlipCode = model.NotifPaySlipCode }, buffered: true).ToList();
                employees = employees.Where(p => empCodes.Contains(p.EmployeeCode)).ToList();

                foreach (var item in employees)
                {
                    try
                    {
                        string insertUpdateQuery = cn.Query<int>("SELECT Count(NotifPaySlipDetailCode) from [dbo].[NotifPaySlipDetail] where NotifPaySlipCode = @NotifPaySlipCode and EmployeeCode = @employeeCode", new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode }).FirstOrDefault() == 0
                            ? "insert into [dbo].[NotifPaySlipDetail] (NotifPaySlipCode,EmployeeCode,EMail,IsSent) values(@NotifPaySlipCode, @employeeCode, @email, 0)"
                            : "update [dbo].[NotifPaySlipDetail] set EMail=@email,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifPaySlipCode = @NotifPaySlipCode";

                        cn.Execute(insertUpdateQuery, new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode, email = groupEmail });
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return employees;
        }
        /// <summary>
        /// Sends one message to the group address, with one PDF per member. A member whose report
        /// fails is left out, and the last exception text is kept in errorSendMail. With no
        /// attachments, no mail is sent and every member is marked failed. Afterwards, every
        /// member's row gets the group address and the shared outcome and reason, so an attachment
        /// error can be stored as the reason even when the mail was sent.
        /// </summary>
        private void SendNotificationGroup(List<EmployeeModel> lstEmployees, NotifPaySlipModel model, NotifEmployeesGroupModel employeesGroup, CrystalReportThreadModel threadModel)
        {
            var emailTemplateType = this.dbContext.NotificationTemplateTypes.Include(p => p.NotificationTemplates)
                .Include(p => p.NotificationRecieverDetails)
                .Single(p => p.NotificationTemplateTypeCode == (int)NotificationTemplateTypeEnum.MailOfTheSalaryReviewReceipt);

            // Single throws when the template type is missing, and First throws when it has no
            // template.
            var emailTemplate = emailTemplateType.NotificationTemplates.First();
            var senderPassword = emailTemplateType.SenderPassword;
            // Decryption depends on EnableSsl: with SSL on, the stored password is decrypted; with
            // it off, the stored value is used as it is.
            if (emailTemplateType.EnableSsl)
            {
                senderPassword = EncryptAndDecrypt.Decrypt(emailTemplateType.SenderPassword);
            }
            List<MailAddress> toAddresses = new List<MailAddress>();
            List<MailAddress> bccAddresses = new List<MailAddress>();

            List<MailAddress> ccAddresses = new List<MailAddress>();

            #region Fix recievers to be employee group email

            // The group's Arabic name is the display name. An invalid or null group address makes
            // MailAddress throw, and nothing in this method catches that.
            toAddresses.Add(new MailAddress(employeesGroup.EMail, employeesGroup.GroupArabic_Name));
            #endregion Fix recievers to be employee group email

            #region Get List of employee attachments.
            var lstAttachments = new List<Attachment>();
            string errorSendMail = string.Empty;
            foreach (var employee in lstEmployees)
            {
                try
                {
                    var attachment = GetCrystalReport(employee, model, threadModel);
                    if (attachment != null)
                    {
                        lstAttachments.Add(attachment);
                    }
                }
                catch (Exception ex)
                {
                    errorSendMail = ex.ToString();
                }
            }
            #endregion

            #region Sending Mail.
            bool isSend = true;
            if (lstAttachments == null || lstAttachments.Count == 0)
            {
                isSend = false;
            }
            else
            {
                var fields = new PaySlipFields();
                // A period of 3 gives "<year> - 3"; the number is not padded here.
                fields.SalaryDueMonth = string.Format("{0} - {1}", model.PYear, model.Period);
                fields.EmployeeName = employeesGroup.GroupName;
                fields.EmployeeArabicName = employeesGroup.GroupArabic_Name;
                // There is no single employee, so the code placeholder is empty and the names are
                // the group's.
                fields.EmployeeCode = string.Empty;
                fields.MonthNameArabic = CommonFunctions.GetMonthName(Convert.ToInt32(model.Period), (int)Languages.Arabic);
                fields.MonthNameEnglish = CommonFunctions.GetMonthName(Convert.ToInt32(model.Period), (int)Languages.English);
                fields.Year = model.PYear;
                fields.ShortName = employeesGroup.GroupName;
                fields.ShortNameAr = employeesGroup.GroupArabic_Name;
                fields.Month = model.Period;
                // The template body is rendered against PaySlipFields, so the placeholders in it
                // must match that type's members.
                var mailBody = this.RazorParse(emailTemplate.Body, fields);
                if (!SendMailMethods.SendMailWithEmbeddedImages(toAddresses, bccAddresses, ccAddresses, lstAttachments,
                                        emailTemplate.Subject, mailBody, this.ImagePath, emailTemplateType.SenderUserName, emailTemplateType.SenderFrom, senderPassword, emailTemplateType.SenderName, emailTemplateType.SenderPort.ToString(), emailTemplateType.SenderHostName, ref errorSendMail, emailTemplateType.EnableSsl))
                {
                    // A false result with no message from the mailer still stores a non-empty
                    // reason.
                    errorSendMail = string.IsNullOrEmpty(errorSendMail) ? "There are error in send mail......" : errorSendMail;
                    isSend = false;
                }
            }
            #endregion Sending Mail.

            foreach (var item in lstEmployees)
            {
                // The row records where the payslip actually went, which is the group address.
                item.EMail = employeesGroup.EMail;
                this.UpdateNotifPaySlipDetail(item, model.NotifPaySlipCode.GetValueOrDefault(), isSend, errorSendMail);
            }
        }

        private List<EmployeeModel> SendNotifPaySlip(NotifPaySlipModel model, string query, CrystalReportThreadModel threadModel)
        {
            List<EmployeeModel> employees;
            using (IDbConnection cn = new SqlConnection(this.ConnectionString))
            {
                employees = cn.Query<EmployeeModel>(query, new { NotifPaySlipCode = model.NotifPaySlipCode }, buffered: true).ToList();


                foreach (var item in employees)
                {
                    try
                    {
                        string insertUpdateQuery = cn.Query<int>("SELECT Count(NotifPaySlipDetailCode) from [dbo].[NotifPaySlipDetail] where NotifPaySlipCode = @NotifPaySlipCode and EmployeeCode = @employeeCode", new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode }).FirstOrDefault() == 0
                            ? "insert into [dbo].[NotifPaySlipDetail] (NotifPaySlipCode,EmployeeCode,EMail,IsSent) values(@NotifPaySlipCode, @employeeCode, @email, 0)"
                            : "update [dbo].[NotifPaySlipDetail] set EMail=@email,IsSent=0,SentDate=NULL where EmployeeCode = @employeeCode and NotifPaySlipCode = @NotifPaySlipCode";

                        cn.Execute(insertUpdateQuery, new { NotifPaySlipCode = model.NotifPaySlipCode, employeeCode = item.EmployeeCode, email = item.EMail });
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            SendNotification(employees, model, threadModel);
            return employees;
        }

        /// <summary>
        /// Mails each employee separately. The template type and password are resolved once before
        /// the loop, so a missing template throws before any row is updated. Inside the loop, an
        /// employee with no To address is marked failed with a fixed reason. Any exception from
        /// building addresses, rendering, the report or sending is stored as that employee's
        /// reason, and the loop goes on.
        /// </summary>
        private void SendNotification(List<EmployeeModel> lstEmployees, NotifPaySlipModel model, CrystalReportThreadModel threadModel)
        {
            var emailTemplateType = this.dbContext.NotificationTemplateTypes.Include(p => p.NotificationTemplates)
                .Include(p => p.NotificationRecieverDetails)
                .Single(p => p.NotificationTemplateTypeCode == (int)NotificationTemplateTypeEnum.MailOfTheSalaryReviewReceipt);

            var emailTemplate = emailTemplateType.NotificationTemplates.First();
            var senderPassword = emailTemplateType.SenderPassword;
            if (emailTemplateType.EnableSsl)
            {
                senderPassword = EncryptAndDecrypt.Decrypt(emailTemplateType.SenderPassword);
            }
            foreach (var employee in lstEmployees)
            {
                try
                {
                    List<MailAddress> toAddresses = new List<MailAddress>();
                    List<MailAddress> bccAddresses = new List<MailAddress>();

                    List<MailAddress> ccAddresses = new List<MailAddress>();
                    FillAddressesList(toAddresses, emailTemplateType, employee.EmployeeCode, bccAddresses, ccAddresses);
                    if (toAddresses.Count > 0)
                    {
                        var fields = new PaySlipFields();
                        fields.SalaryDueMonth = string.Format("{0} - {1}", model.PYear, model.Period);
                        fields.MonthNameArabic = CommonFunctions.GetMonthName(Convert.ToInt32(model.Period), (int)Languages.Arabic);
                        fields.MonthNameEnglish = CommonFunctions.GetMonthName(Convert.ToInt32(model.Period), (int)Languages.English);
                        fields.Year = model.PYear;
                        fields.EmployeeName = employee.Name;
                        fields.EmployeeArabicName = employee.Arabic_Name;
                        fields.ShortName = employee.ShortName;
                        fields.ShortNameAr = employee.ShortNameAr;
                        fields.Month = model.Period;
                        fields.EmployeeCode = employee.EmployeeCode.ToString();
                        var mailBody = this.RazorParse(emailTemplate.Body, fields);
                        var lstAttachments = new List<Attachment>();
                        // GetCrystalReport either returns an attachment or throws, so this list
                        // holds exactly one entry on this path.
                        var attachment = GetCrystalReport(employee, model, threadModel);
                        lstAttachments.Add(attachment);
                        // Despite its name, the call runs synchronously, sending the mail and
                        // updating the row before the next employee is handled.
                        SendMailWithEmbeddedImagesAsync(toAddresses, bccAddresses, ccAddresses, lstAttachments,
                                        emailTemplate.Subject, mailBody,
                                        emailTemplateType.SenderUserName, emailTemplateType.SenderFrom, senderPassword, emailTemplateType.SenderName, emailTemplateType.SenderPort.ToString(), emailTemplateType.SenderHostName, employee, model.NotifPaySlipCode.GetValueOrDefault(), emailTemplateType.EnableSsl);
                    }
                    else
                    {
                        this.UpdateNotifPaySlipDetail(employee, model.NotifPaySlipCode.GetValueOrDefault(), false, "Receiver Email Not Exist.");
                    }
                }
                catch (Exception ex)
                {
                    this.UpdateNotifPaySlipDetail(employee, model.NotifPaySlipCode.GetValueOrDefault(), false, ex.Message);
                }
            }
        }
        /// <summary>
        /// Chooses the report file by CurrencyCode: 0 gives "201.rpt" and any other value
        /// "450.rpt". The branch folder is tried first and the base folder second. The PDF is
        /// exported to a stream that is rewound before the report is closed. Formula values are
        /// wrapped in single quotes to form report string literals: a user name X becomes "'X'".
        /// </summary>
        private Attachment GetCrystalReport(EmployeeModel employee, NotifPaySlipModel model, CrystalReportThreadModel threadModel)
        {
            var reportName = employee.CurrencyCode == 0 ? "201.rpt" : "450.rpt";
            var reportPath = Path.Combine(ReportPath + threadModel.BranchDatabaseName + "/", reportName);
            if (!File.Exists(reportPath))
                reportPath = Path.Combine(ReportPath, reportName);
            // The selection formula limits the report to this employee and to rows where
            // Basis.Hide is false.
            var selectionString = "{ResultNet.EmployeeCode}=" + employee.EmployeeCode + " and {Basis.Hide} = false";
            FormulaFieldModel formulaFields = new FormulaFieldModel();
            formulaFields.Company = "'" + threadModel.BranchNameAr + "'";
            formulaFields.UserName = "'" + threadModel.UserName + "'";

            // The period is padded to two digits, so 3 becomes "03". The payroll flag is queried
            // again for each report.
            var crystalReport = CrystalReportHelperThread.ConfigureCrystalReport(reportPath, selectionString, formulaFields, threadModel, model.PYear.ToString(), model.Period.ToString("00"), IsReadFromPayRoll);
            Stream stream = crystalReport.ExportToStream(ExportFormatType.PortableDocFormat);
            stream.Seek(0, SeekOrigin.Begin);
            crystalReport.Close();
            crystalReport.Dispose();
            var period = CommonFunctions.GetMonthName(Convert.ToInt32(model.Period), (int)Languages.English);
            // Argument 1, the English month name, comes before argument 0, the year, which gives
            // "Payslip<month><year>.pdf".
            var fileName = string.Format("Payslip{1}{0}.pdf", model.PYear, period);
            if (model.PasswordProtection)
            {
                // The password is the birth year digits followed by the employee code, so code 123
                // gives a password ending in "123". A null BirthDate throws here, and the calling
                // loop records that message as the reason.
                var pass = string.Format("{0}{1}", employee.BirthDate.Value.Year, employee.EmployeeCode);
                return new Attachment(new MemoryStream(EncryptAndDecrypt.ProtectPDF(stream, pass)), fileName, "application/pdf");
            }
            return new Attachment(stream, fileName, "application/pdf");
        }
        /// <summary>
        /// Builds the three recipient lists from the template type's receiver rules. Each rule's
        /// user type is resolved against the employee through CommonRepository, and rules that
        /// resolve to null are skipped. BCC and CC rules also add their comma-separated
        /// SpecifiedEmails, each using the address as its display name; To rules add no fixed
        /// addresses. A resolved receiver with an unusable email makes MailAddress throw, and the
        /// caller stores that as the reason.
        /// </summary>
        private void FillAddressesList(List<MailAddress> toAddresses, NotificationTemplateType emailTemplateType, int empCode, List<MailAddress> bccAddresses, List<MailAddress> ccAddresses)
        {
            CommonRepository commonRepository = new CommonRepository(this.ConnectionString, this.LanguageId, this._payrollAppConnection);
            toAddresses.AddRange(emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (byte)NotificationRecieverTypesEnum.To)
                    .Select(item => commonRepository.GeEmployeeReciever(item.NotificationUserTypeCode, empCode))
                    .Where(employee => employee != null)
                    .Select(employee => new MailAddress(employee.EMail, employee.Arabic_Name)));

            foreach (var item in emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (byte)NotificationRecieverTypesEnum.BCC))
            {
                var employee = commonRepository.GeEmployeeReciever(item.NotificationUserTypeCode, empCode);
                if (employee != null)
                {
                    bccAddresses.Add(new MailAddress(employee.EMail, employee.Arabic_Name));
                }
                if (!string.IsNullOrEmpty(item.SpecifiedEmails))
                {
                    var emails = item.SpecifiedEmails.Split(',');
                    bccAddresses.AddRange(emails.Select(email => new MailAddress(email, email)));
                }
            }

            foreach (var item in emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (byte)NotificationRecieverTypesEnum.CC))
            {
                var employee = commonRepository.GeEmployeeReciever(item.NotificationUserTypeCode, empCode);
                if (employee != null)
                {
                    ccAddresses.Add(new MailAddress(employee.EMail, employee.Arabic_Name));
                }
                if (!string.IsNullOrEmpty(item.SpecifiedEmails))
                {
                    var emails = item.SpecifiedEmails.Split(',');
                    ccAddresses.AddRange(emails.Select(email => new MailAddress(email, email)));
                }
            }
        }
        private string RazorParse(string body, object model)
        {
            return Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }

        /// <summary>
        /// Sends one employee's mail and records the result. An empty or null attachment list is a
        /// failure with its own reason and no send. On success, the row is marked sent and any
        /// message from the mailer is kept as the reason. On failure, a default reason is used when
        /// the mailer gave none.
        /// </summary>
        private void SendMailWithEmbeddedImagesAsync(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments, string subject, string mailBody,
            string userName, string from, string password, string displyName, string portNo, string serverName,
            EmployeeModel employee, int NotifPaySlipCode, bool enableSsl)
        {
            string errmsg = string.Empty;
            bool sendMail = false;
            if (attachments == null || attachments.Count == 0)
                errmsg = "There are error in attachments";
            else
            {
                sendMail = SendMailMethods.SendMailWithEmbeddedImages(to, bcc, cc, attachments,
                                       subject, mailBody, this.ImagePath,
                                       userName, from, password, displyName, portNo, serverName, ref errmsg, enableSsl);
            }

            if (sendMail)
            {
                this.UpdateNotifPaySlipDetail(employee, NotifPaySlipCode, true, errmsg);
            }
            else
            {
                errmsg = string.IsNullOrEmpty(errmsg) ? "There are error in send mail......" : errmsg;
                this.UpdateNotifPaySlipDetail(employee, NotifPaySlipCode, false, errmsg);
            }
        }

        /// <summary>
        /// Update only: with no row for this batch and employee, nothing is recorded. SentDate is
        /// set from the database clock on both success and failure, so it marks the last attempt,
        /// and the stored email is the one on the model at call time, which is the group address in
        /// group mode.
        /// </summary>
        private void UpdateNotifPaySlipDetail(EmployeeModel employee, int NotifPaySlipCode, bool issent, string reasonError)
        {
            using (IDbConnection cn = new SqlConnection(this.ConnectionString))
            {
                cn.Execute("update [dbo].[NotifPaySlipDetail] set EMail=@email,IsSent=@IsSent,SentDate=getdate(),Reason=@reasonError where EmployeeCode = @employeeCode and NotifPaySlipCode = @NotifPaySlipCode", new { NotifPaySlipCode = NotifPaySlipCode, employeeCode = employee.EmployeeCode, email = employee.EMail, IsSent = issent, reasonError = reasonError });
            }
        }
    }
}
