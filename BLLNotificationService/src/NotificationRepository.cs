namespace BLL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Base;
    using Dapper;
    using Models.Base;
    using Models.NotificationService;
    using RazorEngine;
    using DALTATO.ExtensionMethods;
    using Spire.Pdf.Graphics;
    using DALTATOWeb.Helper;
    using static BLL.NotificationService.CommonRepository;
    using PdfDocument = Spire.Pdf.PdfDocument;
    using Models.DALTATOWebClients;
    using DALTATO.Firebase.Models;

    /// <summary>
    /// Holds one branch's connection settings and runs every notification rule against them. Public
    /// rule methods take a check date and return nothing, so outcomes are visible only through the
    /// rows they write. Flag, in-app notification and service-log inserts and the template
    /// condition lookup use the base class's ConnectionString. Configuration values, sent-flag
    /// checks and mobile tokens use _connectionString. Attendance, employee, permission and closing
    /// data go through GetConnectionStringByConfig.
    /// </summary>
    public class NotificationRepository : BaseRepository
    {
        /// <summary>
        /// Branch database connection string from the constructor. Unlike
        /// GetConnectionStringByConfig it never switches to payroll, so ConfigParameter values,
        /// sent flags and mobile tokens are always read from the branch.
        /// </summary>
        private string _connectionString;
        private string _dataBaseName;
        /// <summary>
        /// Shared helper that loads template types, the payroll start day and receivers, and sends
        /// mail and WhatsApp messages. It is built with Languages.Arabic whatever languageId the
        /// constructor received, and it is handed the payroll connection string too.
        /// </summary>
        private CommonRepository commonRepository;
        /// <summary>
        /// Folder passed to SendMailWithEmbeddedImagesAsync for every mail. Nothing in this class
        /// assigns it, so it keeps whatever the caller sets, or null.
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// Folder that holds the .rpt report files and receives the birthday PNG files.
        /// Path.Combine joins it with report names. ConvertPdfToImage and CropImage, however, add
        /// file names by plain string concatenation, so it needs a trailing directory separator for
        /// those images to land inside the folder.
        /// </summary>
        public string ReportPath { get; set; }
        /// <summary>
        /// Result of the ReadTimeAttandancePayRoll setting, fixed once in the constructor. It
        /// selects the connection in GetConnectionStringByConfig and is passed to every Crystal
        /// Report configuration call.
        /// </summary>
        private bool _isReadFromPayRoll;
        /// <summary>
        /// Payroll database connection string copied from the branch. It replaces _connectionString
        /// for data reads whenever _isReadFromPayRoll is true.
        /// </summary>
        private string _payrollAppConnection;
        /// <summary>
        /// Report context built once by GetCrystalReportThreadData. It is handed unchanged to the
        /// probation, contract and birthday report generators for every employee.
        /// </summary>
        private CrystalReportThreadModel _crystalReportThreadDto;

        public string RazorParse(string body, object model)
        {
            return Razor.Parse(@"@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }

        /// <summary>
        /// Stores both connection strings and the branch's database name and builds the shared
        /// CommonRepository. It then queries the branch database straight away for the payroll-read
        /// setting, so constructing an instance touches the database; a failure there only leaves
        /// the setting false. The report context is built last from the same branch object.
        /// </summary>
        public NotificationRepository(string connectionString, Languages languageId, BranchModel branch)
            : base(connectionString, languageId)
        {
            _connectionString = connectionString;
            _payrollAppConnection = branch.PayrollAppConnection;
            _dataBaseName = branch.DatabaseName;
            commonRepository = new CommonRepository(_connectionString, Languages.Arabic, _payrollAppConnection);
            // Runs after _payrollAppConnection is assigned. If the flag turns true,
            // GetConnectionStringByConfig already has the payroll string to return.
            IsReadFromPayRoll(_connectionString);
            GetCrystalReportThreadData(branch);
        }
        /// <summary>
        /// Copies the branch's Arabic name and the server and database names for both branch and
        /// payroll into the report context. UserName is the fixed text shown, and UserName and
        /// BranchNameAr later become the quoted UserName and Company formula fields in each report.
        /// </summary>
        public void GetCrystalReportThreadData(BranchModel branch)
        {
            _crystalReportThreadDto = new CrystalReportThreadModel
            {
                BranchNameAr = branch.NameAr,
                UserName = "Notification Service",
                PayrollServerName = branch.PayrollServerName,
                PayrollDataBaseName = branch.PayrollDataBaseName,
                BranchServerName = branch.ServerName,
                BranchDatabaseName = branch.DatabaseName
            };
        }

        #region Common
        /// <summary>
        /// Chooses the database for attendance and employee queries: the payroll connection when
        /// _isReadFromPayRoll is true, otherwise the branch connection. The flag is set only in the
        /// constructor, so the choice stays fixed for the life of the instance.
        /// </summary>
        public string GetConnectionStringByConfig()
        {
            string connection = _connectionString;
            if (_isReadFromPayRoll)
            {
                connection = _payrollAppConnection;
            }
            return connection;
        }
        /// <summary>
        /// Reads the ReadTimeAttandancePayRoll value from ConfigParameter and stores it in
        /// _isReadFromPayRoll. Convert.ToBoolean accepts True or False in any letter case and maps
        /// a missing row (null) to false. Any other text, such as 1, throws FormatException, which
        /// the catch below handles.
        /// </summary>
        public void IsReadFromPayRoll(string connection)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(connection))
                {
                    var response = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='ReadTimeAttandancePayRoll'").FirstOrDefault();
                    _isReadFromPayRoll = Convert.ToBoolean(response);
                }
            }
            catch (Exception)
            {

                // Any failure here, whether in the connection, the query or the conversion, falls
                // back to reading from the branch database instead of stopping construction.
                _isReadFromPayRoll = false;
            }
        }
        #endregion

        #region Missing SignIn
        /// <summary>
        /// Sends missing sign-in notices for the check date. It selects active employees whose
        /// attendance row for that day has no actual time in, who are not on vacation, and whose
        /// shift start plus the configured delay has passed at the check time. It then narrows and
        /// deduplicates them before sending.
        /// </summary>
        public void MissingSignIn(DateTime checkDate)
        {
            NotificationTemplateTypeModel type = commonRepository.GeTemplateType((int)EmailTemplateTypes.MissingSignIn);
            // The delay applies only when the template timing is AfterShift; otherwise it is zero.
            // An hour-based duration is converted to minutes, so Duration 2 with DurationType Hour
            // gives afterMin 120. With any other duration type the number is taken as minutes.
            var afterMin = type.NotificationTiming == (int)NotificationTimingEnum.AfterShift ? type.Duration : 0;
            if (type.DurationType == (int)NotificationDurationEnum.Hour)
            {
                afterMin = afterMin * 60;
            }

            // Attendance is stored in one table per payroll month. When the payroll month starts
            // on a day other than 1 and the check day has reached that start day, the check
            // belongs to the next month's table. Example: with start day 26, a check on day 27 of
            // month 12 moves to month 1 of the next year, while a check on day 25 stays in month
            // 12.
            var startMonth = commonRepository.GetStartDay();
            DateTime dt = checkDate;
            if (dt.Day >= startMonth && startMonth != 1)
            {
                dt = dt.AddMonths(1);
            }

            // The table name is TimeAttend followed by the four-digit year and the zero-padded
            // month, so year Y and month 4 give TimeAttendY04. It is concatenated into the SQL, so
            // that table must exist in the selected database.
            var timeAttendTable = "TimeAttend" + dt.Year + dt.Month.ToString("00");

            DateTime currentdate = checkDate.Date;
            List<int> lstEmployeeCode;

            // Attendance tables are read through GetConnectionStringByConfig, so with the payroll
            // setting on they come from the payroll database.
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var sql = new StringBuilder();
                sql = sql.AppendLine(" SELECT DISTINCT TA.EmployeeCode  from " + timeAttendTable + " TA");
                sql = sql.AppendLine(" INNER JOIN ShiftsTypes SH ON TA.ShiftCode=SH.ShiftCode");
                sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TA.EmployeeCode");
                // An empty string, a null and a zero-length AcTimeIn all count as no sign-in.
                sql = sql.AppendLine(" WHERE (Len(AcTimeIn) <=0 OR AcTimeIn is null OR TA.AcTimeIn ='')");
                // Both sides are rendered as hh:mm:ss text (style 8) and compared as strings. This
                // orders correctly because both are zero-padded 24-hour times. Example: shift
                // start 08:00 and afterMin 30 make the row qualify from a check time of 08:30:00
                // onward.
                sql = sql.AppendLine(" AND CONVERT(varchar,@checkTime, 8) >=  CONVERT(varchar,DateADD(MINUTE,@afterMin,SH.ShiftTimeFrom), 8)");
                sql = sql.AppendLine(" AND  (VacationCode=0 or VacationCode is null) and Date=@date ");
                sql = sql.AppendLine("  AND emp.Active=1");
                // checkTime is sent as HH:mm:ss text taken from the full check date. date is the
                // date part only and must equal the row's Date column.
                lstEmployeeCode = db.Query<int>(sql.ToString(), new { date = currentdate, checkTime = checkDate.ToString("HH:mm:ss"), afterMin }).ToList();
            }

            // Code 1 is passed as the notification type whose NotificationTypeCondition narrows
            // the audience. Candidates are kept only if they appear in that list; WhereIf is told
            // to apply the filter when the list has entries.
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType(1);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            // Employees with an IsSent flag for this template on the check day, or still inside
            // the template's reminder window, are removed next. This stops repeated runs on the
            // same day from notifying them again.
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.MissingSignIn);
            // Except also removes duplicate codes, because LINQ set operations return distinct
            // elements.
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                // The time-attendance table name is passed through so SendNotification can look up
                // the employee's shift again for the missing sign-in check. Notification kind 0
                // means no sub-kind.
                SendNotification(lEmployeeCodes, currentdate, type, timeAttendTable, 0);
            }
        }
        #endregion

        #region MissingSignOut
        /// <summary>
        /// Sends missing sign-out notices. It selects active, non-vacation employees on the check
        /// day whose attendance row has no actual time out and whose shift end time has passed. It
        /// then applies the configured delay in memory before filtering and sending.
        /// </summary>
        public void MissingSignOut(DateTime checkDate)
        {
            NotificationTemplateTypeModel type = commonRepository.GeTemplateType((int)EmailTemplateTypes.MissingSignOut);

            var afterMin = type.NotificationTiming == (int)NotificationTimingEnum.AfterShift ? type.Duration : 0;
            if (type.DurationType == (int)NotificationDurationEnum.Hour)
            {
                afterMin = afterMin * 60;
            }
            var startMonth = commonRepository.GetStartDay();
            DateTime dt = checkDate;
            if (dt.Day >= startMonth && startMonth != 1)
            {
                dt = dt.AddMonths(1);
            }

            var timeAttendTable = "TimeAttend" + dt.Year + dt.Month.ToString("00");
            DateTime currentdate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var sql = new StringBuilder();
                sql = sql.AppendLine(" SELECT DISTINCT TA.EmployeeCode ,ShiftTimeTo,Date from " + timeAttendTable + " TA");
                sql = sql.AppendLine(" INNER JOIN ShiftsTypes SH ON TA.ShiftCode=SH.ShiftCode ");
                sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TA.EmployeeCode");
                // As with sign-in, an empty, null or zero-length AcTimeOut all count as missing.
                sql = sql.AppendLine("  WHERE (Len(AcTimeOut) <=0 OR AcTimeOut is null OR TA.AcTimeOut ='')");
                // Compares as time values rather than text. The delay is not applied here but in
                // the LINQ filter below.
                sql = sql.AppendLine(" AND CONVERT(time,@checkTime) >=  CONVERT(time,SH.ShiftTimeTo)");
                // Converting both sides to DATE ignores any time stored in the Date column.
                sql = sql.AppendLine(" AND (VacationCode=0 or VacationCode is null) and CONVERT(DATE, Date)=CONVERT(DATE, @date)");
                sql = sql.AppendLine("  AND emp.Active=1");
                var lstEmployees = db.Query<TimeAttendanceModel>(sql.ToString(), new { checkTime = checkDate.ToString("HH:mm:ss"), date = currentdate }).ToList();
                // Keeps rows whose MissingOutDate plus afterMin is at or before the check date.
                // Example: with afterMin 30 and a MissingOutDate of 17:00 on the check day, the
                // employee qualifies only from a 17:30 check onward.
                lstEmployeeCode = lstEmployees.Where(x => (checkDate >= x.MissingOutDate.AddMinutes(afterMin))).Select(x => x.EmployeeCode).ToList();
            }
            // The same literal condition code 1 as MissingSignIn is used here.
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType(1);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.MissingSignOut);
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentdate, type, timeAttendTable, 0);
            }
        }
        #endregion

        #region ComeLate
        /// <summary>
        /// Sends late-arrival notices for active employees whose attendance row for the check day
        /// records ComeLateMinutes above zero and no OutOfTimePenaltiesActions. Each employee is
        /// included only once the configured delay after their fingerprint-in time has passed.
        /// </summary>
        public void ComeLate(DateTime checkDate)
        {
            NotificationTemplateTypeModel type = commonRepository.GeTemplateType((int)EmailTemplateTypes.ComeLate);

            var afterMin = type.NotificationTiming == (int)NotificationTimingEnum.AfterShift ? type.Duration : 0;
            if (type.DurationType == (int)NotificationDurationEnum.Hour)
            {
                afterMin = afterMin * 60;
            }
            var startMonth = commonRepository.GetStartDay();
            DateTime dt = checkDate;
            if (dt.Day >= startMonth && startMonth != 1)
            {
                dt = dt.AddMonths(1);
            }

            var timeAttendTable = "TimeAttend" + dt.Year + dt.Month.ToString("00");

            DateTime currentdate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var sql = new StringBuilder();
                // There is no DISTINCT here, so an employee with several rows for the day appears
                // more than once. The later Except collapses those duplicates.
                sql = sql.AppendLine("SELECT TA.EmployeeCode ,AcTimeIn,Date from " + timeAttendTable + " TA");
                sql = sql.AppendLine("left join  EmployeesExtend on EmployeesExtend.EmployeeExtendCode=TA.EmployeeCode ");
                sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TA.EmployeeCode");
                sql = sql.AppendLine("where ComeLateMinutes>0 and (OutOfTimePenaltiesActions=0 or OutOfTimePenaltiesActions is null ) and Date=@date ");
                sql = sql.AppendLine("  AND emp.Active=1");
                var lstEmployees = db.Query<TimeAttendanceModel>(sql.ToString(), new { date = currentdate }).ToList();
                // Example: with afterMin 15 and FingerprintInDate 08:20 on the check day, a check
                // at 08:35 or later includes the employee, while an 08:30 check does not.
                lstEmployeeCode = lstEmployees.Where(x => (checkDate >= x.FingerprintInDate.AddMinutes(afterMin))).Select(x => x.EmployeeCode).ToList();
            }

            // Condition code 3 is the literal passed for late arrivals.
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType(3);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.ComeLate);
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

            if (lEmployeeCodes.Count > 0)
            {
                // The table name reaches BodyBuilder, which reads ComeLateMinutes from the same
                // monthly table for the message.
                SendNotification(lEmployeeCodes, currentdate, type, timeAttendTable, 0);
            }
        }
        #endregion

        #region LeaveEarly
        /// <summary>
        /// Sends early-leave notices for active employees whose attendance row for the check day
        /// has ShortMinutes above zero and no OutOfTimePenaltiesActions. Each employee is included
        /// only once the configured delay after their fingerprint-out time has passed.
        /// </summary>
        public void LeaveEarly(DateTime checkDate)
        {
            NotificationTemplateTypeModel type = commonRepository.GeTemplateType((int)EmailTemplateTypes.LeaveEarly);

            var afterMin = type.NotificationTiming == (int)NotificationTimingEnum.AfterShift ? type.Duration : 0;
            if (type.DurationType == (int)NotificationDurationEnum.Hour)
            {
                afterMin = afterMin * 60;
            }
            var startMonth = commonRepository.GetStartDay();
            DateTime dt = checkDate;
            if (dt.Day >= startMonth && startMonth != 1)
            {
                dt = dt.AddMonths(1);
            }

            var timeAttendTable = "TimeAttend" + dt.Year + dt.Month.ToString("00");

            DateTime currentdate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var sql = new StringBuilder();
                sql = sql.AppendLine(" SELECT TA.EmployeeCode ,AcTimeOut,Date from " + timeAttendTable + " TA");
                sql = sql.AppendLine(" left join  EmployeesExtend on EmployeesExtend.EmployeeExtendCode=TA.EmployeeCode");
                sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TA.EmployeeCode");
                sql = sql.AppendLine(" where (OutOfTimePenaltiesActions=0 or OutOfTimePenaltiesActions is null ) and ShortMinutes>0 and Date=@date ");
                sql = sql.AppendLine("  AND emp.Active=1");
                var lstEmployees = db.Query<TimeAttendanceModel>(sql.ToString(), new { date = currentdate }).ToList();
                // FingerprintOutDate plus afterMin must be at or before the check date for the
                // employee to stay in the list.
                lstEmployeeCode = lstEmployees.Where(x => (checkDate >= x.FingerprintOutDate.AddMinutes(afterMin))).Select(x => x.EmployeeCode).ToList();
            }
            // Condition code 4 is the literal passed for early leave.
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType(4);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.LeaveEarly);
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

            if (lEmployeeCodes.Count > 0)
            {
                // BodyBuilder reads ShortMinutes from this table to fill MinutesCount in the
                // message.
                SendNotification(lEmployeeCodes, currentdate, type, timeAttendTable, 0);
            }
        }
        #endregion

        #region PermmissionExceed
        /// <summary>
        /// Notifies employees whose time-permission usage reaches a permission type's cap. A
        /// per-day pass runs only when the SendPermmissionExceedByDay setting is true, and a
        /// per-month pass over the payroll year and period always runs. Each permission type is
        /// filtered and sent separately, and its code is forwarded so the message can name it.
        /// </summary>
        public void PermmissionExceed(DateTime checkDate)
        {
            // Uses the same payroll-month roll as the attendance rules. The rolled year and month
            // give the PYear and Period used by the monthly check.
            var startMonth = commonRepository.GetStartDay();
            DateTime dt = checkDate;
            if (dt.Day >= startMonth && startMonth != 1)
            {
                dt = dt.AddMonths(1);
            }
            var currentYear = dt.Year;
            var currentMonth = dt.Month;

            DateTime currentdate = checkDate.Date;

            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.PermmissionExceed);

            bool sendPermmissionExceedByDay;
            // This setting is always read from the branch database. A missing row converts to
            // false, and text other than True or False throws FormatException, which nothing here
            // catches.
            using (IDbConnection db = new SqlConnection(_connectionString))
            {
                sendPermmissionExceedByDay = Convert.ToBoolean(db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='SendPermmissionExceedByDay'").FirstOrDefault());
            }

            // Permission data is read through GetConnectionStringByConfig, following the
            // payroll-read setting.
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                if (sendPermmissionExceedByDay)
                {
                    // Only permission types with a daily cap take part in the per-day pass.
                    var maxPermints = db.Query<int>("SELECT TimePermissionCode  from TimePermissionsTypes where MaximumCountPerDay is not null").ToList();
                    foreach (var permCode in maxPermints)
                    {
                        List<int> lstEmployeeCode = new List<int>();
                        var sql = new StringBuilder();
                        sql = sql.AppendLine(" SELECT DISTINCT TimePermissions.EmployeeCode  from TimePermissions  ");
                        sql = sql.AppendLine(" left join EmployeesExtend on TimePermissions.EmployeeCode=EmployeesExtend.EmployeeExtendCode  ");
                        sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TimePermissions.EmployeeCode");
                        sql = sql.AppendLine(" where  (OutOfTimePenaltiesActions=0 or OutOfTimePenaltiesActions is null ) ");
                        sql = sql.AppendLine("  and  TimePermissionCode=@permCode  and PermissionsDate=@date ");
                        sql = sql.AppendLine("  AND emp.Active=1");
                        // Selects active employees with at least one permission of this type on
                        // the check day and no OutOfTimePenaltiesActions.
                        var lstEmployees = db.Query<int>(sql.ToString(), new { permCode, date = currentdate }).ToList();

                        foreach (var emp in lstEmployees)
                        {
                            var sqlMaxValue = new StringBuilder();
                            sqlMaxValue = sqlMaxValue.AppendLine(" SELECT TimePermissionCode  from TimePermissionsTypes  ");
                            // The type's code comes back only when its daily cap is at or below
                            // the employee's count of that type on the day, so reaching the cap
                            // already counts as exceeding it. Example: cap 2 with two permissions
                            // gives 2 <= 2, which matches; one permission returns no row.
                            sqlMaxValue = sqlMaxValue.AppendLine(" where MaximumCountPerDay<= (select count(EmployeeCode)  from TimePermissions where TimePermissions.TimePermissionCode=@permCode  and PermissionsDate=@date and EmployeeCode=@code) ");
                            sqlMaxValue = sqlMaxValue.AppendLine(" And TimePermissionCode=@permCode  ");

                            // FirstOrDefault yields 0 when no row comes back. That never equals a
                            // non-zero permCode, so the employee is skipped.
                            if (db.Query<int>(sqlMaxValue.ToString(), new { permCode, date = currentdate, code = emp }).FirstOrDefault() == permCode)
                            {
                                lstEmployeeCode.Add(emp);
                            }
                        }
                        List<int> lstEmpByNotifType = GetEmployeesByNotificationType(5);
                        lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                        // Only flags of kind ExceedCountPerDay for this template on the check day,
                        // or within the reminder window, suppress a repeat.
                        List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.PermmissionExceed, (byte)NotificationKindEnum.ExceedCountPerDay);
                        List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

                        if (lEmployeeCodes.Count > 0)
                        {
                            // Permission messages need no time-attendance table, so an empty
                            // string is passed. permCode lets BodyBuilder fetch the permission
                            // type's Arabic name.
                            SendNotification(lEmployeeCodes, currentdate, type, string.Empty, (byte)NotificationKindEnum.ExceedCountPerDay, permCode);
                        }
                    }
                }
                // The per-month pass runs whether or not the per-day setting is on, over every
                // type with a monthly cap.
                var maxPetTypes = db.Query<int>("SELECT TimePermissionCode  from TimePermissionsTypes where MaximumCountPerMonth is not null").ToList();
                foreach (var permCode in maxPetTypes)
                {
                    List<int> lstEmployeeCode = new List<int>();
                    var sql = new StringBuilder();
                    sql = sql.AppendLine(" SELECT DISTINCT TimePermissions.EmployeeCode  from TimePermissions left join EmployeesExtend on TimePermissions.EmployeeCode=EmployeesExtend.EmployeeExtendCode ");
                    sql = sql.AppendLine("  INNER JOIN Employees as emp on emp.EmployeeCode=TimePermissions.EmployeeCode");
                    sql = sql.AppendLine(" where  (OutOfTimePenaltiesActions=0 or OutOfTimePenaltiesActions is null ) ");
                    // Permissions are matched on PYear and Period equal to the rolled payroll year
                    // and month.
                    sql = sql.AppendLine(" and  TimePermissionCode=@permCode  and PYear=@year and Period=@month ");
                    sql = sql.AppendLine("  AND emp.Active=1");
                    var lstEmployees = db.Query<int>(sql.ToString(), new { permCode, year = currentYear, month = currentMonth }).ToList();
                    foreach (var emp in lstEmployees)
                    {
                        var sqlMaxValue = new StringBuilder();
                        sqlMaxValue = sqlMaxValue.AppendLine(" SELECT TimePermissionCode  from TimePermissionsTypes ");
                        // Same test as the daily one, against MaximumCountPerMonth and the
                        // employee's count for the payroll year and period. Equality counts as
                        // exceeded.
                        sqlMaxValue = sqlMaxValue.AppendLine(" where MaximumCountPerMonth<= (select count(EmployeeCode)  from TimePermissions where TimePermissions.TimePermissionCode=@permCode  and PYear=@year and Period=@month and EmployeeCode=@code)");
                        sqlMaxValue = sqlMaxValue.AppendLine(" And TimePermissionCode=@permCode");

                        if (db.Query<int>(sqlMaxValue.ToString(), new { permCode, year = currentYear, month = currentMonth, code = emp }).FirstOrDefault() == permCode)
                        {
                            lstEmployeeCode.Add(emp);
                        }
                    }
                    List<int> lstEmpByNotifType = GetEmployeesByNotificationType(5);
                    lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                    // Monthly suppression ignores the day. Any sent flag of kind
                    // ExceedCountPerMonth whose NotificationDate falls in year currentYear and
                    // month currentMonth blocks the employee.
                    List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.PermmissionExceed, (byte)NotificationKindEnum.ExceedCountPerMonth, currentYear, currentMonth, false);
                    List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

                    if (lEmployeeCodes.Count > 0)
                    {
                        // The rolled date dt is passed instead of the check day. The permission
                        // message body does not use the date.
                        SendNotification(lEmployeeCodes, dt, type, string.Empty, (byte)NotificationKindEnum.ExceedCountPerMonth, permCode);
                    }
                }
            }
        }
        #endregion

        #region Vacation Balance

        /// <summary>
        /// Notifies active employees whose AnnualBalance12 in VacationDue, for the calendar year of
        /// the check date, is at or below the template's MinVacationBalance. Each employee is
        /// notified at most once per calendar month.
        /// </summary>
        public void VacationBalance(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.VacationBalance);

            DateTime currentdate = checkDate.Date;

            List<int> lstEmployees;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var sql = "SELECT VacationDue.EmployeeCode from [dbo].[VacationDue] INNER JOIN Employees as emp on emp.EmployeeCode=VacationDue.EmployeeCode where PYear = @year and  AnnualBalance12<=@duration AND emp.Active=1 ";
                // The year here is the calendar year of the check date, not the payroll-rolled
                // year used by the attendance rules.
                lstEmployees = db.Query<int>(sql, new { year = currentdate.Year, duration = type.MinVacationBalance }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.VacationBalance);
            lstEmployees = lstEmployees.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            // filterByDate false, with the year and month taken from DateTime.Now rather than the
            // check date, suppresses anyone already flagged in the same calendar month, whatever
            // the day.
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.VacationBalance, 0, DateTime.Now.Year, DateTime.Now.Month, false);
            List<int> lEmployeeCodes = lstEmployees.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentdate, type, string.Empty);
            }
        }
        #endregion

        #region ExpiredProbation period

        /// <summary>
        /// Notifies about active employees whose ProbationDate falls on a date derived from the
        /// check date and the template timing. When EnableAttachment is set, a Crystal Report PDF
        /// is attached.
        /// </summary>
        public void ExpiredProbation(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.ExpiredProbation);

            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                // Timing 4 moves the target forward by Duration days and timing 5 moves it back.
                // Any other timing keeps the check day itself.
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                // Three passes cover the target date and the two days before it. Example: timing
                // 4, Duration 7 and check day D give ProbationDate D+7, then D+6, then D+5. An
                // employee therefore still matches on the two runs after the first day they
                // qualified.
                for (int i = 0; i < 3; i++)
                {
                    int day = duration - i;
                    var dt = checkDate.Date;
                    dt = dt.AddDays(day);

                    var sql = "SELECT EmployeeCode from [dbo].[Employees] where Active =1 and ProbationDate = @date ";
                    List<int> lstAllEmployeeCode = db.Query<int>(sql, new { date = dt }).ToList();
                    // The condition list and the sent list are reloaded on each pass. The sent
                    // list is always taken for the check day, not for the pass date dt.
                    List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.ExpiredProbation);
                    lstAllEmployeeCode = lstAllEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                    List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.ExpiredProbation);
                    var lstEmployeeCode = lstAllEmployeeCode.Except(lstEmpNotifSent).ToList();
                    if (lstEmployeeCode.Count > 0)
                    {
                        // The pass date dt, which is the probation date itself, is what
                        // BodyBuilder writes as ProbationPeriodDate.
                        SendNotification(lstEmployeeCode, dt, type, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a PDF attachment named ProbationEnd.pdf from report 383.rpt in ReportPath,
        /// filtered to one employee. A missing report file, or any failure, returns null, so the
        /// notice is sent without the attachment.
        /// </summary>
        private Attachment GetExpiredProbationReport(int employeeCode, CrystalReportThreadModel threadModel)
        {
            try
            {

                var reportName = "383.rpt";
                string reportFullPath = Path.Combine(ReportPath, reportName);
                if (!File.Exists(reportFullPath))
                {
                    return null;
                }
                // The record selection formula limits the report to this employee, for example
                // {Employees.EmployeeCode}=1234.
                var selectionFormula = "{Employees.EmployeeCode}=" + employeeCode;
                // Formula values are wrapped in single quotes so Crystal Reports reads them as
                // string literals.
                var formulaModel = new FormulaFieldModel
                {
                    Company = "'" + threadModel.BranchNameAr + "'",
                    UserName = "'" + threadModel.UserName + "'"
                };

                var report = CrystalReportHelperThread.ConfigureCrystalReport(reportFullPath, selectionFormula, formulaModel, threadModel,
                    "", "", _isReadFromPayRoll);
                Stream stream = report.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
                // The exported stream is rewound so the attachment reads it from the start. It is
                // not disposed here, because the Attachment reads from it when the mail goes out.
                stream.Seek(0, SeekOrigin.Begin);
                report.Close();
                report.Dispose();
                return new Attachment(stream, "ProbationEnd.pdf", "application/pdf");

            }
            catch (Exception ex)
            {
                // Failures are written to Error\ReportError2.txt under the application base
                // directory. File.CreateText replaces the file each time, so only the latest
                // failure is kept. If the Error folder is missing, CreateText throws from inside
                // this catch, and SendNotification's own catch absorbs it.
                var path1 = @"\Error\ReportError2.txt";
                StreamWriter swOverWrite1 = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + path1);
                swOverWrite1.Write("\r\n For Expired Probation Crystal Report " + ex + @"383.rpt" + "\r\n");
                swOverWrite1.Close();
            }
            return null;
        }
        #endregion

        #region ContractRenewal

        /// <summary>
        /// Notifies about active employees whose ContractExpireDate falls on the target date or
        /// either of the two days before it. It uses the same timing offset and three-pass scheme
        /// as ExpiredProbation.
        /// </summary>
        public void ContractRenewal(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.ContractRenewal);

            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                for (int i = 0; i < 3; i++)
                {
                    int day = duration - i;
                    var dt = checkDate.Date;
                    dt = dt.AddDays(day);

                    var sql = " SELECT EmployeeCode from [dbo].[Employees] where Active =1 and  ContractExpireDate = @date  ";
                    List<int> lstAllEmployeeCode = db.Query<int>(sql, new { date = dt }).ToList();
                    List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.ContractRenewal);
                    lstAllEmployeeCode = lstAllEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                    List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.ContractRenewal);
                    var lstEmployeeCode = lstAllEmployeeCode.Except(lstEmpNotifSent).ToList();
                    if (lstEmployeeCode.Count > 0)
                    {
                        // dt is the matched contract expiry date and becomes ContractExpireDate in
                        // the message.
                        SendNotification(lstEmployeeCode, dt, type, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Same export as the probation report, but from 027.rpt into ContractExpiration.pdf and
        /// with no catch of its own. Exceptions propagate to SendNotification, which swallows them
        /// and sends without the attachment. A missing report file returns null.
        /// </summary>
        private Attachment GetContractRenewalReport(int employeeCode, CrystalReportThreadModel threadModel)
        {
            var reportName = "027.rpt";
            string reportFullPath = Path.Combine(ReportPath, reportName);
            if (!File.Exists(reportFullPath))
            {
                return null;
            }
            var selectionFormula = "{Employees.EmployeeCode}=" + employeeCode;
            var formulaModel = new FormulaFieldModel
            {
                Company = "'" + threadModel.BranchNameAr + "'",
                UserName = "'" + threadModel.UserName + "'"
            };
            var report = CrystalReportHelperThread.ConfigureCrystalReport(reportFullPath, selectionFormula, formulaModel, threadModel, "", "", _isReadFromPayRoll);
            Stream stream = report.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
            stream.Seek(0, SeekOrigin.Begin);
            report.Close();
            report.Dispose();
            return new Attachment(stream, "ContractExpiration.pdf", "application/pdf");
        }
        #endregion

        #region Departmental change

        /// <summary>
        /// Notifies about active employees with a Promotions row dated on the target date. Unlike
        /// the probation and contract rules, it checks a single date with no three-day window.
        /// </summary>
        public void DepartmentalChange(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.DepartmentalChange);
            DateTime currentdate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int day = 0;
                if (type.NotificationTiming == 4) day = type.Duration;
                if (type.NotificationTiming == 5) day = type.Duration * -1;

                // The shifted date is both the query date and the date passed on, so BodyBuilder
                // finds the same Promotions row by PromotionDate.
                currentdate = currentdate.AddDays(day);

                var sql = "SELECT Promotions.EmployeeCode from [dbo].[Promotions]  INNER JOIN Employees as emp on emp.EmployeeCode=Promotions.EmployeeCode  where emp.Active=1 and PromotionDate = @date ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentdate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.DepartmentalChange);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.DepartmentalChange);
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentdate, type, string.Empty);
            }
        }

        #endregion


        #region AnniversaryEmpolyeeJoinFacility

        /// <summary>
        /// Sends hiring-anniversary notices. It matches active employees whose HiringDate has the
        /// same month and day as each of the three pass dates, ignoring the year, so an employee
        /// hired on that very day also matches.
        /// </summary>
        public void AnniversaryEmployeeJoinFacility(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.AnniversaryHiringEmployee);
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                for (int i = 0; i < 3; i++)
                {
                    int day = duration - i;
                    var dt = checkDate.Date;
                    dt = dt.AddDays(day);
                    var sql = "SELECT EmployeeCode from [dbo].[Employees] where Active =1 and Month([HiringDate]) = @month and Day([HiringDate]) = @day";
                    // Only @month and @day appear in the SQL; the anonymous object's Month and Day
                    // members supply them.
                    var lstAllEmployeeCode = db.Query<int>(sql, new { employeeTemplateStatus = EmailTemplateTypes.AnniversaryHiringEmployee, date = dt, dt.Month, dt.Day }).ToList();

                    List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.AnniversaryHiringEmployee);
                    lstAllEmployeeCode = lstAllEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                    List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.AnniversaryHiringEmployee);
                    var lstEmployeeCode = lstAllEmployeeCode.Except(lstEmpNotifSent).ToList();

                    if (lstEmployeeCode.Count > 0)
                    {
                        // dt, the pass date, is the date passed on. The anniversary body itself
                        // prints the stored HiringDate.
                        SendNotification(lstEmployeeCode, dt, type, string.Empty);
                    }
                }
            }
        }
        #endregion

        #region BirthDay
        /// <summary>
        /// Birthday notices use the same timing offset and three passes, matching the month and day
        /// of BirthDate. A BirthDate on February 29 matches only in years where a pass date falls
        /// on that day.
        /// </summary>
        public void BirthDay(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.BirthDay);

            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                for (int i = 0; i < 3; i++)
                {
                    int day = duration - i;
                    var dt = checkDate.Date;
                    dt = dt.AddDays(day);

                    var sql = "SELECT EmployeeCode from [dbo].[Employees] where Active =1 and Month([BirthDate]) = @month and Day([BirthDate]) = @day ";
                    List<int> lstAllEmployeeCode = db.Query<int>(sql, new { month = dt.Month, day = dt.Day }).ToList();
                    List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.BirthDay);
                    lstAllEmployeeCode = lstAllEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
                    List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.BirthDay);
                    var lstEmployeeCode = lstAllEmployeeCode.Except(lstEmpNotifSent).ToList();
                    if (lstEmployeeCode.Count > 0)
                    {
                        // When EnableAttachment is on, SendNotification also renders report
                        // 147.rpt to PNG files for each birthday employee, separately from the
                        // mail.
                        SendNotification(lstEmployeeCode, dt, type, string.Empty);
                    }
                }
            }
        }

        #endregion

        #region Resignations
        /// <summary>
        /// Notifies about employees whose ResignationDate equals the target date. Unlike most
        /// rules, the query has no Active filter.
        /// </summary>
        public void Resignations(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.Resignations);
            DateTime currentDate = checkDate.Date;

            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int Duration = 0;
                if (type.NotificationTiming == 4) Duration = type.Duration;
                if (type.NotificationTiming == 5) Duration = type.Duration * -1;

                currentDate = currentDate.AddDays(Duration);

                var sql = "SELECT EmployeeCode from [dbo].[Employees] where [ResignationDate] = @date ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.Resignations);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.Resignations);
            List<int> lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                // The shifted date becomes ResignationDate in the message body.
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Salary Approval
        /// <summary>
        /// Looks for a salary closing whose CloseDate (date part) equals the target date and whose
        /// NotifIsSent is still 0. It sends one notification for it that is not tied to any
        /// employee, and only the first matching row is used.
        /// </summary>
        public void SalaryApproval(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.SalaryApproval);
            var currentDate = checkDate.Date;
            Closing closing;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = @"select * from Closing where CONVERT(DATE, CloseDate) = @date and NotifIsSent=0 ";
                closing = db.Query<Closing>(sql, new { date = currentDate }).FirstOrDefault();
            }
            if (closing != null)
            {
                // The closing row is marked sent only after a successful email. If the email
                // fails, the row stays eligible for later runs.
                SendClosingNotification(closing, currentDate, type);
            }
        }
        /// <summary>
        /// Sends the closing notice on a background thread. It renders the three bodies from the
        /// closing's period, year and close date and collects receivers with employee code 0. It
        /// then emails, sends WhatsApp messages and pushes Firebase notifications as the template
        /// enables, writing flags with employee code 0.
        /// </summary>
        private void SendClosingNotification(Closing closing, DateTime currentDate, NotificationTemplateTypeModel emailTemplateType)
        {
            var bodyBuilder = string.Empty;
            var body = emailTemplateType.NotificationTemplate.Select(a => a.Body).FirstOrDefault();
            var notificationBody = emailTemplateType.NotificationTemplate.Select(a => a.NotificationBody).FirstOrDefault();
            var notificationBody_Arabic = emailTemplateType.NotificationTemplate.Select(a => a.NotificationBody_Arabic).FirstOrDefault();
            var whatsAppInstanceID = string.Empty; var whatsAppToken = string.Empty;
            // WhatsApp credentials are read from the branch configuration only when the template
            // sends WhatsApp messages.
            if (emailTemplateType.IsSendWhatsAppNotifications)
            {
                using (IDbConnection db = new SqlConnection(_connectionString))
                {
                    whatsAppInstanceID = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='WhatsAppInstanceID'").FirstOrDefault();
                    whatsAppToken = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='WhatsAppToken'").FirstOrDefault();
                }
            }
            var toAddresses = new List<MailAddress>();
            var bccAddresses = new List<MailAddress>();
            var ccAddresses = new List<MailAddress>();
            var toUsersMobiles = new List<string>();
            var userTokens = new List<UserTokenDto>();
            bodyBuilder = ClosingBodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, body, closing);
            var notificationBodyBuilder = ClosingBodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, notificationBody, closing);
            var notificationBodyArBuilder = ClosingBodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, notificationBody_Arabic, closing);
            // Employee code 0 is passed because a closing has no employee; specified emails are
            // added as usual.
            FillAddressesList(toAddresses, emailTemplateType, commonRepository, 0, bccAddresses, ccAddresses, out toUsersMobiles, out userTokens);
            // An empty To list is recorded as an error flag, but unlike SendNotification the send
            // still goes ahead.
            if (toAddresses.Count == 0)
            {
                AddNotificationFlagError(0, emailTemplateType.NotificationTemplateTypeCode, 0, false, false, false, "Receiver Email Not Exist.");
            }
            var sendSuccessByEmail = false;
            var sendWhatsApp = false; var sendFirebaseNotif = false;
            // The async lambda runs as an async void method on a new thread. That thread ends at
            // the first await and the rest resumes on the thread pool. The caller therefore
            // returns before any result is known, and only the flags record the outcome.
            Thread notificationThread = new Thread(async () => {
                try
                {
                    if (emailTemplateType.IsSendEmailNotifications)
                    {
                        var errorReason = string.Empty;
                        // The call returns a bool directly and fills errorReason by reference when
                        // it fails.
                        sendSuccessByEmail = commonRepository.SendMailWithEmbeddedImagesAsync(
                       toAddresses, bccAddresses, ccAddresses, null,
                       emailTemplateType.NotificationTemplate.Select(a => a.Subject).FirstOrDefault(),
                       bodyBuilder, ImagePath, emailTemplateType.SenderUserName, emailTemplateType.SenderFrom,
                       emailTemplateType.SenderPassword, emailTemplateType.SenderName, emailTemplateType.SenderPort.ToString(),
                       emailTemplateType.SenderHostName, ReportPath, emailTemplateType.EnableSsl,
                                emailTemplateType.NotificationTemplateTypeCode, 0, ref errorReason
                           );
                        if (!sendSuccessByEmail)
                        {
                            AddNotificationFlagError(0, emailTemplateType.NotificationTemplateTypeCode, 0, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif, errorReason);
                        }
                        else
                        {
                            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
                            {
                                // All Closing rows for the same PYear and period are marked sent,
                                // so SalaryApproval will not pick this closing again.
                                db.Execute(@" update Closing set NotifIsSent=1 where PYear=@pyear and period=@period" , new { pyear = closing.PYear, period = closing.period });
                            }
                        }
                    }
                    var descriptionBody = notificationBodyArBuilder;
                    if (emailTemplateType.IsSendWhatsAppNotifications)
                    {
                        foreach (var mob in toUsersMobiles)
                        {
                            var whatsAppResponse = await commonRepository.SendWhatsAppMessage(whatsAppInstanceID, whatsAppToken, mob, HTMLStripper(notificationBodyArBuilder));
                            // Success is judged by the lowercased response containing the text
                            // message":"ok. The flag is overwritten for each mobile, so after the
                            // loop it holds the last number's result.
                            sendWhatsApp = whatsAppResponse.ToLower().Contains(@"message"":""ok");
                        }
                    }
                    if (emailTemplateType.IsSendRealTimeMobileNotifications && userTokens.Count > 0)
                    {
                        var userCodes = userTokens.Select(x => x.SecurityUserCode).ToList();
                        var firebaseNotifLst = new List<FirebaseNotificationModel>();
                        userCodes.ForEach(userCode => {
                            var userMobileLang = userTokens.FirstOrDefault(x => x.SecurityUserCode == userCode).MobileLang;
                            var firebaseNotifi = new FirebaseNotificationModel
                            {
                                UserFcmTokenLst = userTokens.Where(x => x.SecurityUserCode == userCode).Select(x => x.Token).ToList()
                            };
                            // A mobile language of ar, in any letter case, selects the Arabic
                            // notification body; anything else gets the English one. MobileLang
                            // must not be null here.
                            string msg = userMobileLang.ToLower()== "ar" ? notificationBodyArBuilder : notificationBodyBuilder;
                            var sub = userMobileLang.ToLower() == "ar" ? emailTemplateType.NotificationTemplate.FirstOrDefault().Subject : emailTemplateType.NotificationTemplate.FirstOrDefault().Subject;
                            descriptionBody = msg;
                            firebaseNotifi.Status = 1;
                            firebaseNotifi.Message = msg;
                            firebaseNotifi.Title = sub;
                            firebaseNotifLst.Add(firebaseNotifi);
                        });
                        await DALTATO.Firebase.FirebaseNotification.SendNotification(firebaseNotifLst);
                        sendFirebaseNotif = true;
                    }
                    if (sendSuccessByEmail || sendWhatsApp || sendFirebaseNotif)
                    {
                        // A success flag is written if any channel succeeded. With only a failed
                        // email and no other channel, just the error flag remains.
                        AddNotificationFlag(0, emailTemplateType.NotificationTemplateTypeCode, 0, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception inside the thread becomes an error flag carrying the channel
                    // results reached so far.
                    AddNotificationFlagError(0, emailTemplateType.NotificationTemplateTypeCode, 0, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif, ex.Message.ToString());
                }
            });
            notificationThread.Start();
        }
        #endregion

        #region New Hire
        /// <summary>
        /// Notifies about active employees whose HiringDate date part equals the target date.
        /// BodyBuilder also lists every employee hired on that date in the message.
        /// </summary>
        public void NewHire(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.NewHire);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;
                currentDate = currentDate.AddDays(duration);
                var sql = "SELECT EmployeeCode from [dbo].[Employees] where Active =1 and CONVERT(DATE, HiringDate) = @date ";
                // Only @date is referenced by the SQL.
                lstEmployeeCode = db.Query<int>(sql, new { employeeTemplateStatus = EmailTemplateTypes.NewHire, date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.NewHire);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.NewHire);
            lstEmployeeCode = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lstEmployeeCode.Count > 0)
            {
                SendNotification(lstEmployeeCode, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region User Id 
        /// <summary>
        /// Notifies about active employees whose IdExpireDate equals the target date. Example:
        /// timing 4 with Duration 30 looks for IDs expiring 30 days after the check day, and timing
        /// 5 looks 30 days back.
        /// </summary>
        public void IdPersonal(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.IdPersonal);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT EmployeeCode from [dbo].[Employees] where Active =1 and IdExpireDate = @date ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.IdPersonal);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.IdPersonal);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                // The shifted date is what the shared expiry template shows as ExpireDate.
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Military

        /// <summary>
        /// Same expiry pattern as IdPersonal, against MilitaryExpireDate in MilitaryData joined to
        /// active employees.
        /// </summary>
        public void Military(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.Military);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT MilitaryData.EmployeeCode from [dbo].[MilitaryData] INNER JOIN Employees as emp on emp.EmployeeCode=MilitaryData.EmployeeCode where  emp.Active =1 and MilitaryExpireDate = @date ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.Military);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.Military);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Health Card
        /// <summary>
        /// Same expiry pattern, against ExpireDate in HealthCard for active employees.
        /// </summary>
        public void HealthCard(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.HealthCard);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT HealthCard.EmployeeCode from [dbo].[HealthCard] INNER JOIN Employees as emp on emp.EmployeeCode=HealthCard.EmployeeCode  where emp.Active=1 and ExpireDate = @date  ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.HealthCard);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.HealthCard);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Driving License

        /// <summary>
        /// Same expiry pattern, against DrivingLicenceExpireDate in EmployeeDrivingLicence for
        /// active employees.
        /// </summary>
        public void DrivingLicense(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.DrivingLicense);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT EmployeeDrivingLicence.EmployeeCode from [dbo].[EmployeeDrivingLicence] INNER JOIN Employees as emp on emp.EmployeeCode=EmployeeDrivingLicence.EmployeeCode  where emp.Active=1 and DrivingLicenceExpireDate = @date";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.DrivingLicense);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.DrivingLicense);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }

        #endregion

        #region Medical Insurance

        /// <summary>
        /// Same expiry pattern, against ExpireDate in HealthInsuranceCard for active employees.
        /// </summary>
        public void MedicalInsurance(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.MedicalInsurance);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT HealthInsuranceCard.EmployeeCode from [dbo].[HealthInsuranceCard] INNER JOIN Employees as emp on emp.EmployeeCode=HealthInsuranceCard.EmployeeCode  where ExpireDate = @date AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }

            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.MedicalInsurance);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.MedicalInsurance);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Rescue Certificate

        /// <summary>
        /// Same expiry pattern, against ExpireDate in RescueCertificate for active employees.
        /// </summary>
        public void RescueCertificate(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.RescueCertificate);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;

            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT RescueCertificate.EmployeeCode from [dbo].[RescueCertificate] INNER JOIN Employees as emp on emp.EmployeeCode=RescueCertificate.EmployeeCode  where ExpireDate = @date  AND emp.Active=1";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.RescueCertificate);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.RescueCertificate);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }

        #endregion

        #region Skill Test Certificate
        /// <summary>
        /// Same expiry pattern, against ExpireDate in SkillTestCertificate for active employees.
        /// </summary>
        public void SkillTestCertificate(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.SkillTestCertificate);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT SkillTestCertificate.EmployeeCode from [dbo].[SkillTestCertificate] INNER JOIN Employees as emp on emp.EmployeeCode=SkillTestCertificate.EmployeeCode where ExpireDate = @date  AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.SkillTestCertificate);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.SkillTestCertificate);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Marine Certificate

        /// <summary>
        /// Same expiry pattern, against ExpireDate in MarineCertificate for active employees.
        /// </summary>
        public void MarineCertificate(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.MarineCertificate);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT MarineCertificate.EmployeeCode from [dbo].[MarineCertificate] INNER JOIN Employees as emp on emp.EmployeeCode=MarineCertificate.EmployeeCode where ExpireDate = @date AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.MarineCertificate);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.MarineCertificate);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Employee Criminal Investigation

        /// <summary>
        /// Same expiry pattern, against ExpireDate in EmployeeCriminalInvestigation for active
        /// employees.
        /// </summary>
        public void EmployeeCriminalInvestigation(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.EmployeeCriminalInvestigation);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT EmployeeCriminalInvestigation.EmployeeCode from [dbo].[EmployeeCriminalInvestigation]  INNER JOIN Employees as emp on emp.EmployeeCode=EmployeeCriminalInvestigation.EmployeeCode  where ExpireDate = @date AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.EmployeeCriminalInvestigation);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.EmployeeCriminalInvestigation);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Work Permission

        /// <summary>
        /// Same expiry pattern, against ExpireDate in WorkPermissions for active employees.
        /// </summary>
        public void WorkPermission(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.WorkPermission);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT WorkPermissions.EmployeeCode from [dbo].[WorkPermissions] INNER JOIN Employees as emp on emp.EmployeeCode=WorkPermissions.EmployeeCode  where ExpireDate = @date  AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.WorkPermission);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.WorkPermission);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion


        #region Residence

        /// <summary>
        /// Same expiry pattern, against ResidenceExpireDate in EmployeesExtend, where
        /// EmployeeExtendCode serves as the employee code.
        /// </summary>
        public void Residence(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.Residence);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                var sql = "SELECT EmployeesExtend.EmployeeExtendCode from [dbo].[EmployeesExtend] INNER JOIN Employees as emp on emp.EmployeeCode=EmployeesExtend.EmployeeExtendCode where ResidenceExpireDate = @date AND emp.Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = currentDate }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.Residence);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.Residence);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();

            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Retirement
        /// <summary>
        /// Notifies about active employees who turn 60 on the target date. Their BirthDate must
        /// exactly equal the shifted date minus 60 years.
        /// </summary>
        public void Retirement(DateTime checkDate)
        {
            var type = commonRepository.GeTemplateType((int)EmailTemplateTypes.Retirement);
            DateTime currentDate = checkDate.Date;
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                int duration = 0;
                if (type.NotificationTiming == 4) duration = type.Duration;
                if (type.NotificationTiming == 5) duration = type.Duration * -1;

                currentDate = currentDate.AddDays(duration);

                // AddYears(-60) from February 29 lands on February 28 when the earlier year is not
                // a leap year.
                var dateBefore60Year = currentDate.AddYears(-60);
                var sql = "SELECT EmployeeCode from [dbo].[Employees] where BirthDate = @date AND Active=1 ";
                lstEmployeeCode = db.Query<int>(sql, new { date = dateBefore60Year }).ToList();
            }
            List<int> lstEmpByNotifType = GetEmployeesByNotificationType((int)EmailTemplateTypes.Retirement);
            lstEmployeeCode = lstEmployeeCode.WhereIf(lstEmpByNotifType.Count > 0, x => lstEmpByNotifType.Contains(x)).ToList();
            List<int> lstEmpNotifSent = GetEmailSentByNotificationFlag(checkDate.Date, EmailTemplateTypes.Retirement);
            var lEmployeeCodes = lstEmployeeCode.Except(lstEmpNotifSent).ToList();
            if (lEmployeeCodes.Count > 0)
            {
                SendNotification(lEmployeeCodes, currentDate, type, string.Empty);
            }
        }
        #endregion

        #region Common
        /// <summary>
        /// Returns the employees picked by the template's NotificationTypeCondition SQL fragment,
        /// which is appended unchanged after a base query. A template with no condition gives an
        /// empty list, which callers treat as no restriction.
        /// </summary>
        public List<int> GetEmployeesByNotificationType(int notificationTemplateTypeCode)
        {
            List<int> lstEmployeeCode = new List<int>();
            using (IDbConnection db = new SqlConnection(base.ConnectionString))
            {
                var condition = db.Query<string>("SELECT NotificationTypeCondition FROM NotificationTemplateType WHERE NotificationTemplateTypeCode = @notificationTemplateTypeCode", new { notificationTemplateTypeCode }).FirstOrDefault();
                if (condition != null)
                {
                    StringBuilder sql = new StringBuilder();
                    // A fragment that refers to emp. gets the aliased query joined to divisions,
                    // departments, Positions and Sections with WHERE 1=1, so it should begin with
                    // AND. Any other fragment is appended to a bare SELECT from Employees and must
                    // bring its own WHERE.
                    if (condition.Contains("emp."))
                    {
                        sql.AppendLine(@" SELECT emp.EmployeeCode  FROM Employees emp ");
                        sql.AppendLine(" LEFT JOIN Divisions divisions ON emp.DivisionCode =divisions.DivisionCode ");
                        sql.AppendLine(" LEFT JOIN Departments departments ON emp.DepartmentCode = departments.DepartmentCode ");
                        sql.AppendLine(" LEFT JOIN Positions Positions  ON emp.PositionCode = Positions.PositionCode  ");
                        sql.AppendLine(" LEFT JOIN Sections Sections  ON emp.SectionCode = Sections.SectionCode ");
                        sql.AppendLine(" WHERE 1=1 ");
                    } else                    
                    {
                        sql.AppendLine(" SELECT EmployeeCode  FROM Employees  ");
                    }
                    // An empty but non-null condition leaves the bare query unfiltered. It then
                    // returns every employee code, so the caller's filter keeps everyone present
                    // in Employees.
                    sql.AppendLine(condition);
                    lstEmployeeCode = db.Query<int>(sql.ToString()).ToList();
                }
                    
            }
            return lstEmployeeCode;
        }

        /// <summary>
        /// Returns employee codes that already have an IsSent flag for the template type, so
        /// callers can drop them. filterByDate limits this to flags on the given day or still
        /// inside the reminder window. notificationKind, year and month each add a filter only when
        /// above zero.
        /// </summary>
        List<int> GetEmailSentByNotificationFlag(DateTime currentDate, EmailTemplateTypes emailTemplateType, byte notificationKind = 0, int year = 0, int month = 0, bool filterByDate = true)
        {
            List<int> lstEmployeeCode;
            using (IDbConnection db = new SqlConnection(_connectionString))
            {
                var sql = new StringBuilder();
                sql.Append("select EmployeeCode from NotificationFlag inner join NotificationTemplateType typeNotif  on typeNotif.NotificationTemplateTypeCode=NotificationFlag.NotificationTypeCode where NotificationTypeCode=@type and IsSent=1  ");
                if (filterByDate)
                {
                    // Example: ReminderDuration 3 and a flag on day D suppress the employee on D,
                    // D+1 and D+2. On D+3 the sum equals the date instead of exceeding it, so the
                    // employee is eligible again. A null ReminderDuration limits suppression to
                    // the same day.
                    sql.Append(" and ( CONVERT(DATE, NotificationDate)=@date   OR ( ReminderDuration IS NOT NULL  AND  DATEADD(DAY, ReminderDuration, CONVERT(DATE, NotificationDate))  > @date ) )");
                }
                if (notificationKind > 0)
                {
                    sql.Append(" and NotificationKind=@notificationKind ");
                }
                if (year > 0)
                {
                    sql.Append(" and Year([NotificationDate])=@year ");
                }
                if (month > 0)
                {
                    sql.Append(" and MONTH([NotificationDate])=@month ");
                }
                // The enum is sent as its integer value to compare with NotificationTypeCode. year
                // and month take effect only when their clauses were appended above.
                lstEmployeeCode = db.Query<int>(sql.ToString(), new
                {
                    type = emailTemplateType,
                    date = currentDate,
                    notificationKind,
                    year,
                    month
                }).ToList();
            }
            return lstEmployeeCode;
        }

        /// <summary>
        /// Delivers one template to each listed employee. For each code it applies the missing
        /// sign-in check, renders the email, English and Arabic notification bodies, resolves
        /// receivers and prepares attachments. It then starts a background thread that sends by
        /// each enabled channel and writes flags and logs. Nothing waits for the threads, so the
        /// method returns while sends are still running.
        /// </summary>
        private async void SendNotification(List<int> lstEmployeeCode, DateTime currentDate, NotificationTemplateTypeModel emailTemplateType, string timeAttendTable, byte notificationKind = 0, int? permTypeCode = null)
        {
            var body = emailTemplateType.NotificationTemplate.Select(a => a.Body).FirstOrDefault();
            var notificationBody = emailTemplateType.NotificationTemplate.Select(a => a.NotificationBody).FirstOrDefault();
            var notificationBody_Arabic = emailTemplateType.NotificationTemplate.Select(a => a.NotificationBody_Arabic).FirstOrDefault();

            // WhatsApp credentials are read once per call, not once per employee, and only when
            // the template enables WhatsApp.
            var whatsAppInstanceID = string.Empty; var whatsAppToken = string.Empty;
            if (emailTemplateType.IsSendWhatsAppNotifications)
            {
                using (IDbConnection db = new SqlConnection(_connectionString))
                {
                    whatsAppInstanceID = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='WhatsAppInstanceID'").FirstOrDefault();
                    whatsAppToken = db.Query<string>("select ConfigValue from ConfigParameter where ConfigKey='WhatsAppToken'").FirstOrDefault();
                }
            }

            foreach (var empCode in lstEmployeeCode)
            {
                // Recipient lists are declared inside the loop, so each employee's thread captures
                // its own lists.
                var toAddresses = new List<MailAddress>();
                var bccAddresses = new List<MailAddress>();
                var ccAddresses = new List<MailAddress>();
                var toUsersMobiles = new List<string>();
                var userTokens = new List<UserTokenDto>();

                if (emailTemplateType.NotificationTemplateTypeCode == (int)EmailTemplateTypes.MissingSignIn)
                {
                    // A false result skips the employee with no flag written, so the employee is
                    // considered again on the next run.
                    if (!IsSendMailForMissingSighnIn(currentDate, timeAttendTable, empCode, emailTemplateType))
                    {
                        continue;
                    }
                }

                // BodyBuilder logs and returns an empty string on failure. Because it is called
                // once per body, a failing template can be logged up to three times for one
                // employee.
                var bodyBuilder = BodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, body, empCode, timeAttendTable, permTypeCode);
                var notificationBodyBuilder = BodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, notificationBody, empCode, timeAttendTable, permTypeCode);
                var notificationBodyArBuilder = BodyBuilder(currentDate, emailTemplateType.NotificationTemplateTypeCode, notificationBody_Arabic, empCode, timeAttendTable, permTypeCode);
                FillAddressesList(toAddresses, emailTemplateType, commonRepository, empCode, bccAddresses, ccAddresses, out toUsersMobiles, out userTokens);
                // Without a To receiver, the employee gets an error flag with IsSent 0 and is
                // skipped, so it is retried on later runs.
                if (toAddresses.Count == 0)
                {
                    AddNotificationFlagError(empCode, emailTemplateType.NotificationTemplateTypeCode, notificationKind, false, false, false, "Receiver Email Not Exist.");
                    continue;
                }
                //Save Report as attachment File (Pdf) 
                List<Attachment> attachments = new List<Attachment>();
                // Probation and contract reports are attached only when EnableAttachment is set.
                // Report failures are swallowed so the mail still goes out.
                if (emailTemplateType.EnableAttachment && emailTemplateType.NotificationTemplateTypeCode == (int)EmailTemplateTypes.ExpiredProbation)
                {
                    try
                    {
                        System.Net.Mail.Attachment reportAttachment = GetExpiredProbationReport(empCode, _crystalReportThreadDto);
                        if (reportAttachment != null)
                        {
                            attachments.Add(reportAttachment);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                if (emailTemplateType.EnableAttachment && emailTemplateType.NotificationTemplateTypeCode == (int)EmailTemplateTypes.ContractRenewal)
                {
                    try
                    {
                        System.Net.Mail.Attachment reportAttachment = GetContractRenewalReport(empCode, _crystalReportThreadDto);
                        if (reportAttachment != null)
                        {
                            attachments.Add(reportAttachment);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                // The birthday report is not attached; it is saved as image files under
                // ReportPath. A failure writes an error flag but sending continues, so the
                // employee can end up with both an error flag and a success flag.
                if (emailTemplateType.EnableAttachment && emailTemplateType.NotificationTemplateTypeCode == (int)EmailTemplateTypes.BirthDay)
                {
                    try
                    {
                        SaveBirthDateFile(empCode, _crystalReportThreadDto);
                    }
                    catch (Exception ex)
                    {
                        AddNotificationFlagError(empCode, (int)EmailTemplateTypes.BirthDay, 0, false, false, false, ex.Message.ToString());
                    }
                }
                var sendSuccessByEmail = false;
                var sendWhatsApp = false; var sendFirebaseNotif = false;
                // Each employee gets its own thread. The async lambda runs as async void, so its
                // awaits continue on the thread pool after the thread itself has ended.
                Thread notificationThread = new Thread(async () => {
                    try
                    {
                        if (emailTemplateType.IsSendEmailNotifications == true)
                        {
                            var errorReason = string.Empty;
                            sendSuccessByEmail = commonRepository.SendMailWithEmbeddedImagesAsync(
                           toAddresses, bccAddresses, ccAddresses, attachments,
                           emailTemplateType.NotificationTemplate.Select(a => a.Subject).FirstOrDefault(),
                           bodyBuilder, ImagePath, emailTemplateType.SenderUserName, emailTemplateType.SenderFrom,
                           emailTemplateType.SenderPassword, emailTemplateType.SenderName, emailTemplateType.SenderPort.ToString(),
                           emailTemplateType.SenderHostName, ReportPath, emailTemplateType.EnableSsl,
                                    emailTemplateType.NotificationTemplateTypeCode, empCode, ref errorReason
                               );
                            // An email failure writes an error flag but does not stop the other
                            // channels from being tried.
                            if (!sendSuccessByEmail)
                            {
                                AddNotificationFlagError(empCode, emailTemplateType.NotificationTemplateTypeCode, notificationKind, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif, errorReason);
                            }
                        }
                        // The logged text starts as the Arabic body and is replaced by the message
                        // chosen for the last user handled in the Firebase loop.
                        var descriptionBody = notificationBodyArBuilder;
                        if (emailTemplateType.IsSendWhatsAppNotifications)
                        {
                            foreach (var mob in toUsersMobiles)
                            {
                                var whatsAppResponse = await commonRepository.SendWhatsAppMessage(whatsAppInstanceID, whatsAppToken, mob, HTMLStripper(notificationBodyArBuilder));
                                // sendWhatsApp is overwritten for each mobile, so it ends with the
                                // last number's outcome.
                                sendWhatsApp = whatsAppResponse.ToLower().Contains(@"message"":""ok");
                            }
                        }
                        if (emailTemplateType.IsSendRealTimeMobileNotifications && userTokens.Count > 0)
                        {
                            var userCodes = userTokens.Select(x => x.SecurityUserCode).ToList();
                            var firebaseNotifLst = new List<FirebaseNotificationModel>();
                            userCodes.ForEach(userCode => {
                                var userMobileLang = userTokens.FirstOrDefault(x => x.SecurityUserCode == userCode).MobileLang;
                                var firebaseNotifi = new FirebaseNotificationModel
                                {
                                    UserFcmTokenLst = userTokens.Where(x => x.SecurityUserCode == userCode).Select(x => x.Token).ToList()
                                };
                                string msg = userMobileLang.ToLower() == "ar" ? notificationBodyArBuilder : notificationBodyBuilder;
                                var sub = userMobileLang.ToLower() == "ar" ? emailTemplateType.NotificationTemplate.FirstOrDefault().Subject : emailTemplateType.NotificationTemplate.FirstOrDefault().Subject;
                                descriptionBody = msg;
                                firebaseNotifi.Status = 1;
                                firebaseNotifi.Message = msg;
                                firebaseNotifi.Title = sub;
                                firebaseNotifLst.Add(firebaseNotifi);
                            });
                            await DALTATO.Firebase.FirebaseNotification.SendNotification(firebaseNotifLst);
                            // Set only after the Firebase send returns without throwing; any
                            // exception goes to the catch below.
                            sendFirebaseNotif = true;
                        }
                        // An in-app notification is stored with the email body once the channel
                        // steps finish without an exception, whatever their results.
                        AddNotificationUser(empCode, emailTemplateType, bodyBuilder, currentDate);
                        if (sendSuccessByEmail || sendWhatsApp || sendFirebaseNotif)
                        {
                            // This IsSent row, written when any channel succeeded, is the only
                            // kind of row GetEmailSentByNotificationFlag uses to stop repeats.
                            AddNotificationFlag(empCode, emailTemplateType.NotificationTemplateTypeCode, notificationKind, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif);
                        }
                        // The service log records only WhatsApp and Firebase sends, choosing
                        // ByWhatsApp, ByFCM or Both. An email-only send is not logged here.
                        if (sendWhatsApp && !sendFirebaseNotif)
                        {
                            AddNotificationServiceLog(empCode, (int)SendByEnum.ByWhatsApp, currentDate, descriptionBody, emailTemplateType.NotificationTemplateTypeCode);
                        }
                        else if (sendFirebaseNotif && !sendWhatsApp)
                        {
                            AddNotificationServiceLog(empCode, (int)SendByEnum.ByFCM, currentDate, descriptionBody, emailTemplateType.NotificationTemplateTypeCode);
                        }
                        else if (sendFirebaseNotif && sendWhatsApp)
                        {
                            AddNotificationServiceLog(empCode, (int)SendByEnum.Both, currentDate, descriptionBody, emailTemplateType.NotificationTemplateTypeCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddNotificationFlagError(empCode, emailTemplateType.NotificationTemplateTypeCode, notificationKind, sendSuccessByEmail, sendWhatsApp, sendFirebaseNotif, ex.Message.ToString());
                    }
                });
                notificationThread.Start();
            }
        }

        /// <summary>
        /// Records a successful send with IsSent 1. NotificationDate is DateTime.Now at insert
        /// time, not the check date, so repeat suppression follows the day the thread wrote the
        /// flag.
        /// </summary>
        void AddNotificationFlag(int employeeCode, int notificationType, byte notificationKind, bool sendSuccessByEmail, bool sendWhatsApp, bool sendFirebaseNotif)
        {
            var date = DateTime.Now;
            using (IDbConnection db = new SqlConnection(base.ConnectionString))
            {
                db.Execute("insert into NotificationFlag (EmployeeCode,NotificationTypeCode,NotificationDate,NotificationKind,SendByEmail,SendByWhatsApp,SendByFirebaseNotif,IsSent) " +
                    "values(@employeeCode , @notificationType, @notificationDate,@notificationKind,@sendSuccessByEmail,@sendWhatsApp,@sendFirebaseNotif,1 )", new
                    {
                        employeeCode,
                        notificationType,
                        notificationDate = date,
                        notificationKind,
                        sendSuccessByEmail,
                        sendWhatsApp,
                        sendFirebaseNotif
                    });
            }
        }
        /// <summary>
        /// Records a failure with IsSent 0 and the reason. GetEmailSentByNotificationFlag reads
        /// only IsSent 1 rows, so a failed employee stays eligible.
        /// </summary>
        void AddNotificationFlagError(int employeeCode, int notificationType, byte notificationKind, bool sendSuccessByEmail, bool sendWhatsApp, bool sendFirebaseNotif, string errorReason)
        {
            var date = DateTime.Now;
            using (IDbConnection db = new SqlConnection(base.ConnectionString))
            {
                db.Execute("insert into NotificationFlag (EmployeeCode,NotificationTypeCode,NotificationDate,NotificationKind,SendByEmail,SendByWhatsApp,SendByFirebaseNotif,IsSent,ErrorReason) " +
                    "values(@employeeCode , @notificationType, @notificationDate,@notificationKind,@sendSuccessByEmail,@sendWhatsApp,@sendFirebaseNotif,0,@errorReason )", new
                    {
                        employeeCode,
                        notificationType,
                        notificationDate = date,
                        notificationKind,
                        sendSuccessByEmail,
                        sendWhatsApp,
                        sendFirebaseNotif,
                        errorReason
                    });
            }
        }

        /// <summary>
        /// Creates an in-app notification for the employee's security user. It maps the template
        /// code to a notification type and skips unmapped types and employees with no SecurityUser
        /// row. It inserts the Notification with the template's Arabic name as subject and
        /// CreatedBy 1, then links it to the user as unread.
        /// </summary>
        void AddNotificationUser(int employeeCode, NotificationTemplateTypeModel notificationType, string body, DateTime notificationDate)
        {
            var notificationTypeCode = GetEmailTemplateTypeCode(notificationType.NotificationTemplateTypeCode);
            if (notificationTypeCode > 0)
            {
                using (IDbConnection db = new SqlConnection(base.ConnectionString))
                {
                    var securityUserCode = db.Query<int?>("select SecurityUserCode from SecurityUser where EmployeeCode=@employeeCode", new { employeeCode }).FirstOrDefault();
                    if (securityUserCode.HasValue)
                    {
                        // SCOPE_IDENTITY returns the new Notification key from the same batch,
                        // cast to int, and Single requires exactly one row back.
                        var notificationCode = db.Query<int>("insert into Notification (NotificationTypeCode,Subject,Body,CreatedBy,CreationDate,NotificationUrl) " +
                            "values( @notificationTypeCode,@subject,@body, 1,@notificationDate,'' ); SELECT CAST(SCOPE_IDENTITY() as int)",
                            new { notificationTypeCode, subject = notificationType.Arabic_Name, body, notificationDate }).Single();

                        //insert notification user
                        db.Execute("insert into NotificationUser (NotificationCode,UserCode,IsReaded) " +
                                   " values(@notificationCode , @userCode,0)",
                            new { notificationCode, userCode = securityUserCode });
                    }
                }
            }
        }

        /// <summary>
        /// Translates an email template type to the notification type of the same name. Any type
        /// not listed here, such as SalaryApproval, returns 0, which AddNotificationUser treats as
        /// no in-app notification.
        /// </summary>
        int GetEmailTemplateTypeCode(int notificationTemplateTypeCode)
        {
            switch (notificationTemplateTypeCode)
            {
                case (int)EmailTemplateTypes.MissingSignIn:
                    return (int)NotificationTypesEnum.MissingSignIn;
                case (int)EmailTemplateTypes.MissingSignOut:
                    return (int)NotificationTypesEnum.MissingSignOut;
                case (int)EmailTemplateTypes.ComeLate:
                    return (int)NotificationTypesEnum.ComeLate;
                case (int)EmailTemplateTypes.LeaveEarly:
                    return (int)NotificationTypesEnum.LeaveEarly;
                case (int)EmailTemplateTypes.PermmissionExceed:
                    return (int)NotificationTypesEnum.PermmissionExceed;
                case (int)EmailTemplateTypes.NewHire:
                    return (int)NotificationTypesEnum.NewHire;
                case (int)EmailTemplateTypes.ExpiredProbation:
                    return (int)NotificationTypesEnum.ExpiredProbation;
                case (int)EmailTemplateTypes.Resignations:
                    return (int)NotificationTypesEnum.Resignations;
                case (int)EmailTemplateTypes.DepartmentalChange:
                    return (int)NotificationTypesEnum.DepartmentalChange;
                case (int)EmailTemplateTypes.BirthDay:
                    return (int)NotificationTypesEnum.BirthDay;
                case (int)EmailTemplateTypes.VacationBalance:
                    return (int)NotificationTypesEnum.VacationBalance;
                case (int)EmailTemplateTypes.ContractRenewal:
                    return (int)NotificationTypesEnum.ContractRenewal;
                case (int)EmailTemplateTypes.PaySlip:
                    return (int)NotificationTypesEnum.PaySlip;
                case (int)EmailTemplateTypes.IdPersonal:
                    return (int)NotificationTypesEnum.IdPersonal;
                case (int)EmailTemplateTypes.Military:
                    return (int)NotificationTypesEnum.Military;
                case (int)EmailTemplateTypes.HealthCard:
                    return (int)NotificationTypesEnum.HealthCard;
                case (int)EmailTemplateTypes.DrivingLicense:
                    return (int)NotificationTypesEnum.DrivingLicense;
                case (int)EmailTemplateTypes.MedicalInsurance:
                    return (int)NotificationTypesEnum.MedicalInsurance;
                case (int)EmailTemplateTypes.RescueCertificate:
                    return (int)NotificationTypesEnum.RescueCertificate;
                case (int)EmailTemplateTypes.SkillTestCertificate:
                    return (int)NotificationTypesEnum.SkillTestCertificate;
                case (int)EmailTemplateTypes.MarineCertificate:
                    return (int)NotificationTypesEnum.MarineCertificate;
                case (int)EmailTemplateTypes.EmployeeCriminalInvestigation:
                    return (int)NotificationTypesEnum.EmployeeCriminalInvestigation;
                case (int)EmailTemplateTypes.WorkPermission:
                    return (int)NotificationTypesEnum.WorkPermission;
                case (int)EmailTemplateTypes.Residence:
                    return (int)NotificationTypesEnum.Residence;
                case (int)EmailTemplateTypes.Retirement:
                    return (int)NotificationTypesEnum.Retirement;
                case (int)EmailTemplateTypes.AnniversaryHiringEmployee:
                    return (int)NotificationTypesEnum.AnniversaryHiringEmployee;
                case (int)EmailTemplateTypes.GeneralNotification:
                    return (int)NotificationTypesEnum.GeneralNotification;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Logs a WhatsApp or Firebase send. CreationDate receives the date passed in, which is the
        /// event or target date, not the time of sending.
        /// </summary>
        void AddNotificationServiceLog(int employeeCode, int sendBy, DateTime notificationDate, string message, int notificationTemplateTypeCode)
        {
            using (IDbConnection db = new SqlConnection(base.ConnectionString))
            {
                db.Execute("insert into NotificationServiceLog (EmployeeCode,SendBy,Message,CreationDate,NotificationTemplateTypeCode) " +
                    "values(@employeeCode , @sendBy, @message,@notificationDate,@notificationTemplateTypeCode )", new
                    {
                        employeeCode,
                        sendBy,
                        notificationDate = notificationDate,
                        message = message,
                        notificationTemplateTypeCode
                    });
            }
        }
        /// <summary>
        /// Strips HTML for WhatsApp text by deleting every shortest tag match and turning
        /// &amp;nbsp; into a space; other entities stay. Example:
        /// &lt;p&gt;Hello&amp;nbsp;there&lt;/p&gt; becomes Hello there. Because . does not match a
        /// newline, a tag split across lines stays in place, and a null body throws
        /// ArgumentNullException.
        /// </summary>
        public static string HTMLStripper(string body)
        {
            return (Regex.Replace(body, "<.*?>", string.Empty)).Replace("&nbsp;", " ");
        }

        /// <summary>
        /// Fills SalaryApprovalFields from the closing and renders the body. A null CloseDate
        /// prints as 0001-01-01. Any failure writes an error flag for employee 0 and returns an
        /// empty string.
        /// </summary>
        string ClosingBodyBuilder(DateTime currentDate, int emailTempType, string body, Closing closing)
        {
            var bodyBuilder = string.Empty;
            try
            {

                var item = new SalaryApprovalFields
                {
                    Period = closing.period.ToString(),
                    PYear = closing.PYear.ToString(),
                    CloseDate = closing.CloseDate.GetValueOrDefault().ToString("yyyy-MM-dd")
                };
                bodyBuilder = RazorParse(body, item);

            }
            catch (Exception ex)
            {
                AddNotificationFlagError(0, emailTempType, 0, false, false, false, ex.Message.ToString());
            }

            return bodyBuilder;
        }

        /// <summary>
        /// Builds the field model for the template type, fills it from the database for the
        /// employee and date, and renders the body with RazorParse. Types without a case return an
        /// empty string. Any exception writes an error flag for the employee and also returns an
        /// empty string, which is then sent as it is.
        /// </summary>
        string BodyBuilder(DateTime currentDate, int emailTempType, string body, int empCode, string timeAttendTable, int? permTypeCode)
        {
            var bodyBuilder = string.Empty;
            try
            {
                switch (emailTempType)
                {
                    case (int)EmailTemplateTypes.MissingSignIn:
                    case (int)EmailTemplateTypes.MissingSignOut:
                        var notificationObj = new MissingInOutFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // The row comes back as one comma-joined string that is split by
                            // position. In SQL Server, + with a NULL part yields NULL by default,
                            // so an employee without a section or department returns null and the
                            // name fields stay empty. A comma inside any name shifts every later
                            // position.
                            var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                 " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                notificationObj.EmployeeArabicName = empName.Split(',')[0];
                                notificationObj.EmployeeName = empName.Split(',')[1];
                                notificationObj.SectionNameAr = empName.Split(',')[2];
                                notificationObj.SectionName = empName.Split(',')[3];
                                notificationObj.DepartmentNameAr = empName.Split(',')[4];
                                notificationObj.DepartmentName = empName.Split(',')[5];
                                notificationObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }
                        // MissingSignDate is the date passed in, formatted yyyy-MM-dd.
                        notificationObj.MissingSignDate = currentDate.ToString("yyyy-MM-dd");
                        bodyBuilder = RazorParse(body, notificationObj);
                        break;
                    case (int)EmailTemplateTypes.ComeLate:
                        var comeLateObj = new LateShortTimeFields();

                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {

                            // Late minutes come from the same monthly table the rule found; no row
                            // gives 0.
                            comeLateObj.MinutesCount = conn.Query<int>("SELECT ComeLateMinutes  from " + timeAttendTable + " where  Date=@date and EmployeeCode=@code",
                                   new { date = currentDate, code = empCode }).FirstOrDefault();
                            var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                 " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                comeLateObj.EmployeeArabicName = empName.Split(',')[0];
                                comeLateObj.EmployeeName = empName.Split(',')[1];
                                comeLateObj.SectionNameAr = empName.Split(',')[2];
                                comeLateObj.SectionName = empName.Split(',')[3];
                                comeLateObj.DepartmentNameAr = empName.Split(',')[4];
                                comeLateObj.DepartmentName = empName.Split(',')[5];
                                comeLateObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }
                        comeLateObj.EventDate = currentDate.ToString("yyyy-MM-dd");
                        bodyBuilder = RazorParse(body, comeLateObj);
                        break;
                    case (int)EmailTemplateTypes.LeaveEarly:
                        var leaveEarlyObj = new LateShortTimeFields();

                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // ShortMinutes for the day fills MinutesCount; no row gives 0.
                            leaveEarlyObj.MinutesCount = conn.Query<int>("SELECT ShortMinutes  from " + timeAttendTable + " where  Date=@date and EmployeeCode=@code", new { date = currentDate, code = empCode }).FirstOrDefault();
                            var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                leaveEarlyObj.EmployeeArabicName = empName.Split(',')[0];
                                leaveEarlyObj.EmployeeName = empName.Split(',')[1];
                                leaveEarlyObj.SectionNameAr = empName.Split(',')[2];
                                leaveEarlyObj.SectionName = empName.Split(',')[3];
                                leaveEarlyObj.DepartmentNameAr = empName.Split(',')[4];
                                leaveEarlyObj.DepartmentName = empName.Split(',')[5];
                                leaveEarlyObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }

                        leaveEarlyObj.EventDate = currentDate.ToString("yyyy-MM-dd");

                        bodyBuilder = RazorParse(body, leaveEarlyObj);
                        break;
                    case (int)EmailTemplateTypes.PermmissionExceed:
                        var permissionObj = new TimePermissionFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // The permission type's Arabic name comes from the code passed by
                            // PermmissionExceed. A null code finds nothing and leaves the name
                            // null.
                            permissionObj.PermissionType = conn.Query<string>(@"SELECT Arabic_Name  from TimePermissionsTypes where   TimePermissionCode=@code",
                                      new { code = permTypeCode }).FirstOrDefault();
                            var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                       " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                permissionObj.EmployeeArabicName = empName.Split(',')[0];
                                permissionObj.EmployeeName = empName.Split(',')[1];
                                permissionObj.SectionNameAr = empName.Split(',')[2];
                                permissionObj.SectionName = empName.Split(',')[3];
                                permissionObj.DepartmentNameAr = empName.Split(',')[4];
                                permissionObj.DepartmentName = empName.Split(',')[5];
                                permissionObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }

                        bodyBuilder = RazorParse(body, permissionObj);
                        break;
                    case (int)EmailTemplateTypes.NewHire:
                        var newHireObj = new NewHireFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            var query = new StringBuilder("Select ");

                            query.Append("emp.Arabic_Name as EmployeeArabicName,");
                            query.Append("emp.Name as EmployeeName,");
                            query.Append("emp.HiringDate as HiringDate,");
                            query.Append("Sections.Arabic_Name as SectionNameAr,");
                            query.Append("Sections.Name as SectionName,");
                            query.Append("Departments.Arabic_Name as DepartmentNameAr,");
                            query.Append("Departments.Name as DepartmentName,");
                            query.Append("Convert(nvarchar, emp.EmployeeCode) as EmployeeCode,");
                            query.Append("dmEmp.Arabic_Name as DirectManagerNameAr,");
                            query.Append("dmEmp.Name as DirectManagerName");


                            query.Append(" From [dbo].[Employees] emp");
                            query.Append(" left join Sections on Sections.SectionCode = emp.SectionCode");
                            query.Append(" left join Departments on Departments.DepartmentCode = emp.DepartmentCode");
                            query.Append(" left join EmployeesExtend empExtend on empExtend.EmployeeExtendCode = emp.EmployeeCode");
                            query.Append(" left join Employees dmEmp on dmEmp.EmployeeCode = empExtend.ManagerCode");

                            query.Append(" where emp.EmployeeCode = @code");


                            // First throws if no Employees row matches, and the outer catch turns
                            // that into an error flag.
                            newHireObj = conn.Query<NewHireFields>(query.ToString(), new { code = empCode }).First();
                            // The HiringDate text is reparsed and printed as yyyy-MM-dd. A null
                            // value converts to DateTime.MinValue and prints 0001-01-01.
                            newHireObj.HiringDate = Convert.ToDateTime(newHireObj.HiringDate).ToString("yyyy-MM-dd");

                            // Collects every employee hired on that date, active or not, for the
                            // list shown in the message.
                            var allEmpNames = conn.Query<string>(@"SELECT Arabic_Name  from [dbo].[Employees] where CONVERT(DATE, HiringDate) = @date ",
                               new { employeeTemplateStatus = EmailTemplateTypes.NewHire, date = currentDate }).ToList();

                            /*****TO CONCAT EMP NAMES INTO A STRING*****/
                            string estr = allEmpNames.Aggregate(string.Empty, (current, empName) => current + empName + "" + " / ");
                            // Names are joined with ' / ' and cut at the last slash. Example:
                            // names A and B give A / B / , trimmed to A / B with a trailing space.
                            // An empty list gives index -1, so Substring throws and the body is
                            // empty.
                            int indexof = estr.LastIndexOf("/", StringComparison.Ordinal);
                            newHireObj.EmployeesList = estr.Substring(0, indexof);
                        }

                        bodyBuilder = RazorParse(body, newHireObj);
                        break;
                    case (int)EmailTemplateTypes.AnniversaryHiringEmployee:
                        var anniversaryHiringEmployeeObj = new AnniversaryHiringEmployeeFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            var query = new StringBuilder("Select ");

                            query.Append("emp.Arabic_Name as EmployeeArabicName,");
                            query.Append("emp.Name as EmployeeName,");
                            query.Append("emp.HiringDate as HiringDate,");
                            query.Append("Sections.Arabic_Name as SectionNameAr,");
                            query.Append("Sections.Name as SectionName,");
                            query.Append("Departments.Arabic_Name as DepartmentNameAr,");
                            query.Append("Departments.Name as DepartmentName,");
                            query.Append("Convert(nvarchar, emp.EmployeeCode) as EmployeeCode,");
                            query.Append("dmEmp.Arabic_Name as DirectManagerNameAr,");
                            query.Append("dmEmp.Name as DirectManagerName");


                            query.Append(" From [dbo].[Employees] emp");
                            query.Append(" left join Sections on Sections.SectionCode = emp.SectionCode");
                            query.Append(" left join Departments on Departments.DepartmentCode = emp.DepartmentCode");
                            query.Append(" left join EmployeesExtend empExtend on empExtend.EmployeeExtendCode = emp.EmployeeCode");
                            query.Append(" left join Employees dmEmp on dmEmp.EmployeeCode = empExtend.ManagerCode");

                            query.Append(" where emp.EmployeeCode = @code");
                            anniversaryHiringEmployeeObj = conn.Query<AnniversaryHiringEmployeeFields>(query.ToString(), new { code = empCode }).First();
                            // HiringDate is reformatted to yyyy-MM-dd. The anniversary body shows
                            // the original hiring date, not the pass date.
                            DateTime datetime = Convert.ToDateTime(anniversaryHiringEmployeeObj.HiringDate);
                            anniversaryHiringEmployeeObj.HiringDate = (datetime).ToString("yyyy-MM-dd");
                        }
                        bodyBuilder = RazorParse(body, anniversaryHiringEmployeeObj);
                        break;
                    case (int)EmailTemplateTypes.ExpiredProbation:
                        var probationObj = new ProbationPeriodFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            var query = new StringBuilder("Select ");

                            query.Append("emp.Arabic_Name as EmployeeArabicName,");
                            query.Append("emp.Name as EmployeeName,");
                            query.Append("Sections.Arabic_Name as SectionNameAr,");
                            query.Append("Sections.Name as SectionName,");
                            query.Append("Departments.Arabic_Name as DepartmentNameAr,");
                            query.Append("Departments.Name as DepartmentName,");
                            query.Append("Convert(nvarchar, emp.EmployeeCode) as EmployeeCode,");
                            query.Append("dmEmp.Arabic_Name as DirectManagerNameAr,");
                            query.Append("dmEmp.Name as DirectManagerName");

                            query.Append(" From [dbo].[Employees] emp");
                            query.Append(" left join Sections on Sections.SectionCode = emp.SectionCode");
                            query.Append(" left join Departments on Departments.DepartmentCode = emp.DepartmentCode");
                            query.Append(" left join EmployeesExtend empExtend on empExtend.EmployeeExtendCode = emp.EmployeeCode");
                            query.Append(" left join Employees dmEmp on dmEmp.EmployeeCode = empExtend.ManagerCode");

                            query.Append(" where emp.EmployeeCode = @code");
                            probationObj = conn.Query<ProbationPeriodFields>(query.ToString(), new { code = empCode }).First();

                            // ProbationPeriodDate is the matched probation date passed in by
                            // ExpiredProbation.
                            probationObj.ProbationPeriodDate = currentDate.ToString("yyyy-MM-dd");
                        }
                        bodyBuilder = RazorParse(body, probationObj);
                        break;
                    case (int)EmailTemplateTypes.ContractRenewal:
                        var contractObj = new ContractExpirationFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {

                            var query = new StringBuilder("Select ");

                            query.Append("emp.Arabic_Name as EmployeeArabicName,");
                            query.Append("emp.Name as EmployeeName,");
                            query.Append("Sections.Arabic_Name as SectionNameAr,");
                            query.Append("Sections.Name as SectionName,");
                            query.Append("Departments.Arabic_Name as DepartmentNameAr,");
                            query.Append("Departments.Name as DepartmentName,");
                            query.Append("Convert(nvarchar, emp.EmployeeCode) as EmployeeCode,");
                            query.Append("dmEmp.Arabic_Name as DirectManagerNameAr,");
                            query.Append("dmEmp.Name as DirectManagerName");

                            query.Append(" From [dbo].[Employees] emp");
                            query.Append(" left join Sections on Sections.SectionCode = emp.SectionCode");
                            query.Append(" left join Departments on Departments.DepartmentCode = emp.DepartmentCode");
                            query.Append(" left join EmployeesExtend empExtend on empExtend.EmployeeExtendCode = emp.EmployeeCode");
                            query.Append(" left join Employees dmEmp on dmEmp.EmployeeCode = empExtend.ManagerCode");

                            query.Append(" where emp.EmployeeCode = @code");
                            contractObj = conn.Query<ContractExpirationFields>(query.ToString(), new { code = empCode }).First();

                            // ContractExpireDate is the matched expiry date passed in by
                            // ContractRenewal.
                            contractObj.ContractExpireDate = currentDate.ToString("yyyy-MM-dd");
                        }
                        bodyBuilder = RazorParse(body, contractObj);
                        break;
                    case (int)EmailTemplateTypes.PaySlip:
                        {
                            var payslip = new PaySlipFields();
                            using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                            {
                                // The pay slip month is the highest period of the latest closing
                                // year. Example: latest PYear Y with periods up to 3 gives
                                // SalaryDueMonth 3 - Y. With no closings, both values default to
                                // 0.
                                var retmax = conn.Query<int>("SELECT Max(PYear) from [dbo].[Closing]").FirstOrDefault();
                                var period = conn.Query<byte>("SELECT Max(period) from [dbo].[Closing] where PYear = @pyear", new { pyear = retmax }).FirstOrDefault();

                                payslip.SalaryDueMonth = string.Format("{0} - {1}", period, retmax);

                                var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                    " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                                if (!string.IsNullOrEmpty(empName))
                                {
                                    payslip.EmployeeArabicName = empName.Split(',')[0];
                                    payslip.EmployeeName = empName.Split(',')[1];
                                    payslip.EmployeeCode = empName.Split(',')[6];
                                }
                            }

                            bodyBuilder = RazorParse(body, payslip);
                            break;
                        }
                    case (int)EmailTemplateTypes.Resignations:
                        var resignationObj = new ResignationFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // Adds the resignation reason's English and Arabic names at positions
                            // 7 and 8. An employee with no reason, section or department yields
                            // null and leaves every field unset.
                            var empName = conn.Query<string>(@"SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode)+','+ResignationReasons.Name+','+ResignationReasons.Arabic_Name from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode left join ResignationReasons on ResignationReasons.ResignationCode=Employees.ResignationCode where " +
                                                               " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                resignationObj.EmployeeArabicName = empName.Split(',')[0];
                                resignationObj.EmployeeName = empName.Split(',')[1];
                                resignationObj.SectionNameAr = empName.Split(',')[2];
                                resignationObj.SectionName = empName.Split(',')[3];
                                resignationObj.DepartmentNameAr = empName.Split(',')[4];
                                resignationObj.DepartmentName = empName.Split(',')[5];
                                resignationObj.EmployeeCode = empName.Split(',')[6];
                                resignationObj.ResignationName = empName.Split(',')[7];
                                resignationObj.ResignationNameAr = empName.Split(',')[8];
                            }
                        }
                        resignationObj.ResignationDate = currentDate.ToString("yyyy-MM-dd");

                        bodyBuilder = RazorParse(body, resignationObj);
                        break;
                    case (int)EmailTemplateTypes.BirthDay:
                        var birthDayObj = new BirthDayFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            var query = new StringBuilder("Select ");

                            query.Append("emp.Arabic_Name as EmployeeArabicName,");
                            query.Append("emp.Name as EmployeeName,");
                            query.Append("Sections.Arabic_Name as SectionNameAr,");
                            query.Append("Sections.Name as SectionName,");
                            query.Append("Departments.Arabic_Name as DepartmentNameAr,");
                            query.Append("Departments.Name as DepartmentName,");
                            query.Append("Convert(nvarchar, emp.EmployeeCode) as EmployeeCode,");
                            // Style 120 gives yyyy-mm-dd hh:mi:ss. SUBSTRING from position 0 for
                            // 11 characters returns only the first 10, the date part, because
                            // position 0 lies before the first character.
                            query.Append("SUBSTRING(Convert(nvarchar, emp.BirthDate, 120), 0, 11) as BirthDate");

                            query.Append(" From [dbo].[Employees] emp");
                            query.Append(" left join Sections on Sections.SectionCode = emp.SectionCode");
                            query.Append(" left join Departments on Departments.DepartmentCode = emp.DepartmentCode");
                            query.Append(" left join EmployeesExtend empExtend on empExtend.EmployeeExtendCode = emp.EmployeeCode");
                            query.Append(" left join Employees dmEmp on dmEmp.EmployeeCode = empExtend.ManagerCode");

                            query.Append(" where emp.EmployeeCode = @code");
                            birthDayObj = conn.Query<BirthDayFields>(query.ToString(), new { code = empCode }).First();


                        }
                        bodyBuilder = RazorParse(body, birthDayObj);
                        break;
                    case (int)EmailTemplateTypes.VacationBalance:
                        var vacationObj = new VacationFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // The balance is read as text for the calendar year of the date passed
                            // in.
                            vacationObj.VacationBalance = conn.Query<string>("SELECT AnnualBalance12 from [dbo].[VacationDue] where PYear = @year   and EmployeeCode=@code ",
                                new { code = empCode, year = currentDate.Year }).FirstOrDefault();
                            var empName = conn.Query<string>(@"SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                               " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                vacationObj.EmployeeArabicName = empName.Split(',')[0];
                                vacationObj.EmployeeName = empName.Split(',')[1];
                                vacationObj.SectionNameAr = empName.Split(',')[2];
                                vacationObj.SectionName = empName.Split(',')[3];
                                vacationObj.DepartmentNameAr = empName.Split(',')[4];
                                vacationObj.DepartmentName = empName.Split(',')[5];
                                vacationObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }


                        bodyBuilder = RazorParse(body, vacationObj);
                        break;
                    case (int)EmailTemplateTypes.DepartmentalChange:
                        var promotionObj = new DepartmentalChangeFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            // Because of the inner joins, every old and new section, position,
                            // level and location must exist. Otherwise no row returns, First
                            // throws, and the body is empty.
                            promotionObj = conn.Query<DepartmentalChangeFields>("SELECT oldPosition.Arabic_Name as[OldPosition],newPosition.Arabic_Name as[NewPosition],oldLevels.Arabic_Name as[OldLevel],newLevels.Arabic_Name as[NewLevel],[OldSalary],[NewSalary],oldLocation.Arabic_Name as[OldLocation],newLocation.Arabic_Name as[NewLocation],oldSections.Arabic_Name as[OldSection],newSections.Arabic_Name as [NewSection] from [dbo].[Promotions] inner join Sections as newSections on newSections.SectionCode=Promotions.NewSection inner join Sections as oldSections on oldSections.SectionCode=Promotions.OldSection INNER join Positions as newPosition on newPosition.PositionCode=Promotions.NewPosition INNER join Positions as oldPosition on oldPosition.PositionCode=Promotions.OldPosition INNER join Levels as newLevels on newLevels.LevelCode=Promotions.NewLevel INNER join Levels as oldLevels on oldLevels.LevelCode=Promotions.OldLevel INNER join Location as newLocation on newLocation.LocationCode=Promotions.NewLocation INNER join Location as oldLocation on oldLocation.LocationCode=Promotions.OldLocation where PromotionDate = @date   and EmployeeCode=@code ",
                              new { code = empCode, date = currentDate }).First();
                            var empName = conn.Query<string>(@" SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                                       " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                promotionObj.EmployeeArabicName = empName.Split(',')[0];
                                promotionObj.EmployeeName = empName.Split(',')[1];
                                promotionObj.SectionNameAr = empName.Split(',')[2];
                                promotionObj.SectionName = empName.Split(',')[3];
                                promotionObj.DepartmentNameAr = empName.Split(',')[4];
                                promotionObj.DepartmentName = empName.Split(',')[5];
                                promotionObj.EmployeeCode = empName.Split(',')[6];
                            }
                            promotionObj.PromotionDate = currentDate.ToString("yyyy-MM-dd");
                        }
                        bodyBuilder = RazorParse(body, promotionObj);

                        break;
                    case (int)EmailTemplateTypes.IdPersonal:
                    case (int)EmailTemplateTypes.Military:
                    case (int)EmailTemplateTypes.HealthCard:
                    case (int)EmailTemplateTypes.DrivingLicense:
                    case (int)EmailTemplateTypes.MedicalInsurance:
                    case (int)EmailTemplateTypes.RescueCertificate:
                    case (int)EmailTemplateTypes.SkillTestCertificate:
                    case (int)EmailTemplateTypes.MarineCertificate:
                    case (int)EmailTemplateTypes.EmployeeCriminalInvestigation:
                    case (int)EmailTemplateTypes.WorkPermission:
                    case (int)EmailTemplateTypes.Residence:
                        // Eleven document-expiry types share ExpireDateFields, so their templates
                        // use the same field names. ExpireDate is the target date the rule
                        // computed.
                        var idPersonalObj = new ExpireDateFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {
                            var empName = conn.Query<string>(@"SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                               " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                idPersonalObj.EmployeeArabicName = empName.Split(',')[0];
                                idPersonalObj.EmployeeName = empName.Split(',')[1];
                                idPersonalObj.SectionNameAr = empName.Split(',')[2];
                                idPersonalObj.SectionName = empName.Split(',')[3];
                                idPersonalObj.DepartmentNameAr = empName.Split(',')[4];
                                idPersonalObj.DepartmentName = empName.Split(',')[5];
                                idPersonalObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }
                        idPersonalObj.ExpireDate = currentDate.ToString("yyyy-MM-dd");

                        bodyBuilder = RazorParse(body, idPersonalObj);
                        break;
                    case (int)EmailTemplateTypes.Retirement:
                        var retirementObj = new RetirementFields();
                        using (IDbConnection conn = new SqlConnection(GetConnectionStringByConfig()))
                        {

                            var empName = conn.Query<string>(@"SELECT Employees.Arabic_Name +','+Employees.Name +','+Sections.Arabic_Name+','+Sections.Name +','+Departments.Arabic_Name+','+Departments.Name+','+CONVERT(NVARCHAR(20), Employees.EmployeeCode) from [dbo].[Employees] left join Sections on Sections.SectionCode=Employees.SectionCode left join Departments on Departments.DepartmentCode=Employees.DepartmentCode where " +
                                                               " EmployeeCode=@code", new { code = empCode }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(empName))
                            {
                                retirementObj.EmployeeArabicName = empName.Split(',')[0];
                                retirementObj.EmployeeName = empName.Split(',')[1];
                                retirementObj.SectionNameAr = empName.Split(',')[2];
                                retirementObj.SectionName = empName.Split(',')[3];
                                retirementObj.DepartmentNameAr = empName.Split(',')[4];
                                retirementObj.DepartmentName = empName.Split(',')[5];
                                retirementObj.EmployeeCode = empName.Split(',')[6];
                            }
                        }
                        // RetirementDate is the target date on which the rule found the employee
                        // turning 60.
                        retirementObj.RetirementDate = currentDate.ToString("yyyy-MM-dd");

                        bodyBuilder = RazorParse(body, retirementObj);
                        break;
                }
            }
            catch (Exception ex)
            {
                AddNotificationFlagError(empCode, emailTempType, 0, false, false, false, ex.Message.ToString());
            }
            return bodyBuilder;
        }
        /// <summary>
        /// Returns every mobile token of the security user linked to the employee, with the user's
        /// code and app language. An employee without a user gives an empty list.
        /// </summary>
        List<UserTokenDto> GetToken(int empCode)
        {
            using (IDbConnection conn = new SqlConnection(_connectionString))
            {
                return conn.Query<UserTokenDto>("Select SecurityUser.SecurityUserCode,Token,MobileLang from MobileToken inner join SecurityUser on SecurityUser.SecurityUserCode=MobileToken.SecurityUserCode where SecurityUser.EmployeeCode=@code", new { code = empCode }).ToList();
            }
        }
        /// <summary>
        /// Fills the To, Bcc and Cc lists from the template's receiver details, resolving each
        /// receiver type for the employee through CommonRepository. Mobiles and Firebase tokens
        /// come back through out parameters and are taken from To receivers only. Comma-separated
        /// SpecifiedEmails are added as written, and an address MailAddress cannot parse throws out
        /// of this method.
        /// </summary>
        void FillAddressesList(List<MailAddress> toAddresses, NotificationTemplateTypeModel emailTemplateType, CommonRepository commonRepository, int empCode, List<MailAddress> bccAddresses, List<MailAddress> ccAddresses, out List<string> toMobiles, out List<UserTokenDto> userToken)
        {
            toMobiles = new List<string>();
            userToken = new List<UserTokenDto>();
            foreach (var to in emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (int)EmailRecieverType.To))
            {
                var recieverDetail = commonRepository.GeEmployeeReciever(to.NotificationUserTypeCode, empCode);
                if (recieverDetail != null)
                {
                    toAddresses.Add(new MailAddress(recieverDetail.EMail, recieverDetail.Arabic_Name));
                    // The resolved receiver's mobile is added as stored, even when empty or null,
                    // and SendNotification sends a WhatsApp message to each entry.
                    toMobiles.Add(recieverDetail.Mobile);
                    // Tokens are looked up by the receiver's employee code, not by the employee
                    // the notice is about.
                    userToken.AddRange(GetToken(recieverDetail.EmployeeCode));
                }
                //Add Specified emails
                if (!string.IsNullOrEmpty(to.SpecifiedEmails))
                {
                    // The list is split on commas only, without trimming or dropping empty
                    // entries, so a trailing comma produces an empty address, which MailAddress
                    // rejects.
                    var addresses = to.SpecifiedEmails.Split(',');
                    for (int k = 0; k < addresses.Length; k++)
                    {
                        toAddresses.Add(new MailAddress(addresses[k], addresses[k]));
                    }
                }
            }

            //Bcc
            foreach (var bcc in emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (int)EmailRecieverType.Bcc))
            {
                var recieverDetail = commonRepository.GeEmployeeReciever(bcc.NotificationUserTypeCode, empCode);
                if (recieverDetail != null)
                {
                    bccAddresses.Add(new MailAddress(recieverDetail.EMail, recieverDetail.Arabic_Name));
                }
                // For template type 9 with IsSendToOldManager set, the previous manager returned
                // by GetOldEmployeeReciever is added as well. The Cc loop below does the same.
                if (emailTemplateType.NotificationTemplateTypeCode == 9 && emailTemplateType.IsSendToOldManager == true)
                {
                    var oldDirectManager = commonRepository.GetOldEmployeeReciever(bcc.NotificationUserTypeCode, empCode);
                    if (oldDirectManager != null)
                    {
                        bccAddresses.Add(new MailAddress(oldDirectManager.EMail, oldDirectManager.Arabic_Name));
                    }
                }
                //Add Specified emails
                if (!string.IsNullOrEmpty(bcc.SpecifiedEmails))
                {
                    var addresses = bcc.SpecifiedEmails.Split(',');

                    for (int k = 0; k < addresses.Length; k++)
                    {
                        bccAddresses.Add(new MailAddress(addresses[k], addresses[k]));
                    }
                }
            }

            //Cc

            foreach (var cc in emailTemplateType.NotificationRecieverDetails.Where(w => w.RecieverType == (int)EmailRecieverType.Cc))
            {
                var recieverDetail = commonRepository.GeEmployeeReciever(cc.NotificationUserTypeCode, empCode);
                if (recieverDetail != null)
                {
                    ccAddresses.Add(new MailAddress(recieverDetail.EMail, recieverDetail.Arabic_Name));
                }
                if (emailTemplateType.NotificationTemplateTypeCode == 9 && emailTemplateType.IsSendToOldManager == true)
                {
                    var oldDirectManager = commonRepository.GetOldEmployeeReciever(cc.NotificationUserTypeCode, empCode);
                    if (oldDirectManager != null)
                    {
                        ccAddresses.Add(new MailAddress(oldDirectManager.EMail, oldDirectManager.Arabic_Name));
                    }
                }
                //Add Specified emails
                if (!string.IsNullOrEmpty(cc.SpecifiedEmails))
                {
                    var addresses = cc.SpecifiedEmails.Split(',');

                    for (int k = 0; k < addresses.Length; k++)
                    {
                        ccAddresses.Add(new MailAddress(addresses[k], addresses[k]));
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a missing sign-in notice still goes out for the employee. It reads the
        /// day's shift and uses the larger of the shift's IgnoreLateTimeIfLessThan and the template
        /// Duration as a grace period in minutes. It returns true only while the shift start plus
        /// that grace is later than the time of day of currentDate. No shift, or no ShiftTimeFrom,
        /// returns false.
        /// </summary>
        bool IsSendMailForMissingSighnIn(DateTime currentDate, string timeAttendTable, int empCode, NotificationTemplateTypeModel emailTemplateType)
        {
            using (IDbConnection db = new SqlConnection(GetConnectionStringByConfig()))
            {
                var shiftCode = db.Query<int?>("SELECT ShiftCode  from " + timeAttendTable + " where  Date=@date and EmployeeCode=@code", new { date = currentDate, code = empCode }).FirstOrDefault();
                var minutes = db.Query<float?>("SELECT IgnoreLateTimeIfLessThan  from ShiftsTypes  where ShiftCode=@code", new { code = shiftCode }).FirstOrDefault();
                var shiftTimeFrom = db.Query<string>("SELECT ShiftTimeFrom  from ShiftsTypes  where ShiftCode=@code", new { code = shiftCode }).FirstOrDefault();
                // A null IgnoreLateTimeIfLessThan makes the comparison false, leaving Duration. A
                // fractional value is truncated by the int cast. Example: an ignore value of 15.5
                // with Duration 10 gives 15 minutes.
                var diffMins = (minutes > emailTemplateType.Duration ? (int?)minutes : null) ?? emailTemplateType.Duration;
                if (shiftTimeFrom != null)
                {
                    // The ShiftTimeFrom text is split on colons and its first two parts become
                    // hours and minutes. Both 08:00 and 08:00:00 give 8 hours 0 minutes; seconds
                    // are ignored.
                    var shiftTime = new TimeSpan(Convert.ToInt16(shiftTimeFrom.Split(':')[0]), Convert.ToInt16(shiftTimeFrom.Split(':')[1]), 0);
                    // Example: a shift at 08:00 with 15 minutes of grace returns true for a time
                    // of day before 08:15 and false from 08:15 on.
                    if (shiftTime.Add(new TimeSpan(0, diffMins, 0)) > currentDate.TimeOfDay)
                    {
                        return true;
                    }
                }
                return false;

            }
        }
        /// <summary>
        /// Renders report 147.rpt for one employee to PDF, then turns its first page into PNG files
        /// in ReportPath through ConvertPdfToImage. A missing report file does nothing. After
        /// closing the report, it forces a garbage collection and waits for finalizers.
        /// </summary>
        void SaveBirthDateFile(int employeeCode, CrystalReportThreadModel threadModel)
        {
            var reportName = "147.rpt";
            string reportFullPath = Path.Combine(ReportPath, reportName);
            if (File.Exists(reportFullPath))
            {
                var selectionFormula = "{Employees.EmployeeCode}=" + employeeCode;
                var formulaModel = new FormulaFieldModel
                {
                    Company = "'" + threadModel.BranchNameAr + "'",
                    UserName = "'" + threadModel.UserName + "'"
                };
                var report = CrystalReportHelperThread.ConfigureCrystalReport(reportFullPath, selectionFormula, formulaModel, threadModel, "", "", _isReadFromPayRoll);
                Stream stream = report.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
                stream.Seek(0, SeekOrigin.Begin);

                ConvertPdfToImage(stream, ReportPath, employeeCode);

                report.Close();
                report.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Loads the PDF with Spire and renders page 0 as a metafile image. It saves that image as
        /// BirthDate_1_&lt;code&gt;.png in the given folder, then crops the file into
        /// BirthDate_&lt;code&gt;.png.
        /// </summary>
        void ConvertPdfToImage(Stream stream, string reportFullPath, int employeeCode)
        {
            PdfDocument pdf = new PdfDocument();
            pdf.LoadFromStream(stream);
            var image = pdf.SaveAsImage(0, PdfImageType.Metafile);
            Bitmap map = new Bitmap(image.Size.Width * 2, image.Size.Height * 2);
            using (Graphics graph = Graphics.FromImage(map))
            {
                graph.ScaleTransform(2, 2);
                graph.DrawImage(image, new Rectangle(new Point(), image.Size),
                   new Rectangle(new Point(), image.Size), GraphicsUnit.Pixel);
            }

            var imageName = string.Format(string.Format("BirthDate_1_{0}.png", employeeCode));
            // This is plain concatenation, so the folder must end with a separator; otherwise the
            // file name is joined onto the folder's last name segment.
            String path = reportFullPath + @imageName;
            image.Save(path, ImageFormat.Png);
            image.Dispose();
            // The arguments map to cropStartY 25, cropStartX 18, cropH 1000 and cropW 1000.
            CropImage(path, 25, 18, 1000, 1000, reportFullPath, employeeCode);

        }
        /// <summary>
        /// Copies a cropW by cropH region starting at (cropStartX, cropStartY) of the saved image
        /// onto the top-left of a new canvas the size of the original, painted white under that
        /// region. The result is saved as BirthDate_&lt;code&gt;.png next to the first file.
        /// Image.FromFile keeps the source file locked until it is disposed at the end.
        /// </summary>
        void CropImage(string originalFilePath, int cropStartY, int cropStartX, int cropH, int cropW,
            string reportFullPath, int employeeCode)
        {

            var orginalImage = Image.FromFile(originalFilePath);
            using (Bitmap bmp = new Bitmap(orginalImage, orginalImage.Width, orginalImage.Height))
            {
                using (var bitMap = new Bitmap(orginalImage.Width, orginalImage.Height))
                {
                    SolidBrush whiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
                    using (Graphics graphics = Graphics.FromImage(bitMap))
                    {
                        // Only the cropW by cropH area is painted white; the rest of the canvas
                        // keeps the new bitmap's transparent pixels.
                        graphics.FillRectangle(whiteBrush, 0, 0, cropW, cropH);
                        graphics.DrawImage(bmp, new Rectangle(0, 0, cropW, cropH), new Rectangle(cropStartX, cropStartY, cropW, cropH), GraphicsUnit.Pixel);
                        graphics.Dispose();
                    }
                    var imageName = string.Format(string.Format("BirthDate_{0}.png", employeeCode));
                    var final = reportFullPath + @imageName;
                    bitMap.Save(final, ImageFormat.Png);
                    bitMap.Dispose();
                }
                bmp.Dispose();
            }
            orginalImage.Dispose();
        }
        #endregion
    }
}
