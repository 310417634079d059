using BLL.Appraisal.AppServices;
using BLL.Base;
using BLL.Common;
using Dapper;
using EASendMail;
using Models.Base;
using Models.Common;
using NotificationService.Appraisal.Models;
using RazorEngine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace NotificationService.Appraisal.BLL
{
    /// <summary>
    /// The evaluation jobs of the notification service, on the appraisal tables of a branch: opening the
    /// reviews of the periods that start, adding the employees a running period is missing, telling
    /// managers of the elements their employees sent them, reminding employees of the reviews they have
    /// open, and, once a period has ended (or when HR blocks evaluations), carrying the attendance points
    /// into the attendance category and calculating the staff incentive. Dates are the client's.
    /// </summary>
    public class EvaluationRepositry : BaseRepository
    {
        private const byte PeriodNotStarted = 0;
        private const byte PeriodStarted = 1;
        private const byte PeriodFinished = 3;
        private const short SetupTableCalculation = 1;

        private readonly TimeZoneInfo _timeZoneInfo;
        private readonly string _domainName;

        public EvaluationRepositry(string connectionString, Languages languageId, TimeZoneInfo timeZoneInfo, string domainName) : base(connectionString, languageId)
        {
            _timeZoneInfo = timeZoneInfo;
            _domainName = domainName;
        }

        private DateTime ClientNow => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _timeZoneInfo);

        #region Opening reviews

        /// <summary>
        /// Opens the reviews of every period that is due to start (see IsPeriodDueToStart) and marks the
        /// period started once they are open.
        /// </summary>
        public void StartEvaluation(DateTime currentDate)
        {
            foreach (var period in GetPeriods().Where(p => IsPeriodDueToStart(p.Status, p.PeriodFromDate, p.PeriodToDate, currentDate)))
            {
                if (OpenReviews(period))
                {
                    using (IDbConnection db = new SqlConnection(ConnectionString))
                    {
                        db.Execute("UPDATE [Appraisal].[EvaluationPeriod] SET Status = @started WHERE EvaluationPeriodCode = @code AND Status = @notStarted",
                            new { started = PeriodStarted, notStarted = PeriodNotStarted, code = period.EvaluationPeriodCode });
                    }
                }
            }
        }

        /// <summary>
        /// Opens a review for the employees a running period has none for yet (hired or moved into its
        /// scope after it started).
        /// </summary>
        public void StartAddEmployeeNotEvaluated(DateTime currentDate)
        {
            foreach (var period in GetPeriods().Where(p => p.Status == PeriodStarted && IsRunning(p, currentDate)))
            {
                OpenReviews(period);
            }
        }

        /// <summary>
        /// A period starts on its first day, while it is not started and has not ended.
        /// </summary>
        public static bool IsPeriodDueToStart(byte status, DateTime periodFromDate, DateTime periodToDate, DateTime currentDate)
        {
            return status == PeriodNotStarted && periodFromDate.Date <= currentDate.Date && currentDate.Date <= periodToDate.Date;
        }

        /// <summary>
        /// The review service opens one review (with its weighted categories) for each employee of the
        /// evaluation type that has none in the period; it works on its own connection only.
        /// </summary>
        private bool OpenReviews(EvaluationPeriodRow period)
        {
            var reviews = new UpdateEvaluationDataService(null, null, null, null, null, null, null, null);
            return reviews.UpdateEmployeeEvaluation(ConnectionString, period.EvaluationTypeCode, period.EvaluationPeriodCode);
        }

        #endregion

        #region Notices

        /// <summary>
        /// Tells the direct manager of each employee whose evaluation elements were prepared (the element
        /// set has details) and not yet sent to the manager, then marks the set sent.
        /// </summary>
        public void SendNotifToMangerForPushElements()
        {
            var now = ClientNow;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var sets = db.Query<(int SetCode, int EmployeeCode, int PeriodCode, int? ManagerCode, string EmployeeName, string EmployeeNameAR)>(
                    "SELECT e.EvaluationTypeEmployeeElementCode, e.EmployeeCode, e.EvaluationPeriodCode, ex.ManagerCode, emp.Name, emp.Arabic_Name " +
                    "FROM [Appraisal].[EvaluationTypeEmployeeElement] e INNER JOIN [Appraisal].[EvaluationPeriod] p ON p.EvaluationPeriodCode = e.EvaluationPeriodCode " +
                    "INNER JOIN Employees emp ON emp.EmployeeCode = e.EmployeeCode LEFT JOIN EmployeesExtend ex ON ex.EmployeeExtendCode = e.EmployeeCode " +
                    "WHERE e.IsSentToManger = 0 AND p.Status = @started " +
                    "AND EXISTS (SELECT 1 FROM [Appraisal].[EvaluationTypeEmployeeElementDetail] d WHERE d.EvaluationTypeEmployeeElementCode = e.EvaluationTypeEmployeeElementCode)",
                    new { started = PeriodStarted }).ToList();

                var periods = GetPeriods().ToDictionary(p => p.EvaluationPeriodCode);
                foreach (var set in sets)
                {
                    if (set.ManagerCode.HasValue && periods.TryGetValue(set.PeriodCode, out var period))
                    {
                        var fields = Fields(period);
                        fields.EmployeeName = set.EmployeeName;
                        fields.EmployeeNameAR = set.EmployeeNameAR;
                        Notify((int)EmailTemplateCodes.AppraisalPushElements, set.SetCode, fields, "/Appraisal/EvaluationEmployeeElement", now,
                            UsersOfEmployees(new List<int> { set.ManagerCode.Value }));
                    }
                    db.Execute("UPDATE [Appraisal].[EvaluationTypeEmployeeElement] SET IsSentToManger = 1, SendToMangerDate = @now WHERE EvaluationTypeEmployeeElementCode = @code",
                        new { now, code = set.SetCode });
                }
            }
        }

        /// <summary>
        /// Reminds the employees with an open review in a running period, on the period's notice days
        /// (see IsNotificationDay), once a day.
        /// </summary>
        public void SendNotificationToEmployeesInEvaluation()
        {
            var now = ClientNow;
            foreach (var period in GetPeriods().Where(p => p.Status == PeriodStarted && IsRunning(p, now) && IsNotificationDay(p.StartNotificationDate, p.RepetitionRate, now)))
            {
                List<int> employeeCodes;
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    var alreadyToday = db.Query<int>(
                        "SELECT COUNT(1) FROM Notification WHERE NotificationTypeCode = @type AND EntityCode = @code AND CONVERT(DATE, CreationDate) = @today",
                        new { type = (int)EmailTemplateTypes.PerformanceAppraisal, code = period.EvaluationPeriodCode, today = now.Date }).Single();
                    if (alreadyToday > 0)
                    {
                        continue;
                    }
                    employeeCodes = db.Query<int>(
                        "SELECT EmployeeCode FROM [Appraisal].[EmployeeEvaluation] WHERE EvaluationPeriodCode = @code AND Status = 0 AND NotEvaluated = 0 AND BlockEvaluate = 0",
                        new { code = period.EvaluationPeriodCode }).ToList();
                }
                Notify((int)EmailTemplateTypes.PerformanceAppraisal, period.EvaluationPeriodCode, Fields(period), "/Appraisal/EmployeeEvaluation", now, UsersOfEmployees(employeeCodes));
            }
        }

        /// <summary>
        /// The notice days of a period: its start-notice day and then every repetitionRate days after it
        /// (only that day when there is no rate). No notice without a start-notice day.
        /// </summary>
        public static bool IsNotificationDay(DateTime? startNotificationDate, double? repetitionRate, DateTime currentDate)
        {
            if (!startNotificationDate.HasValue || currentDate.Date < startNotificationDate.Value.Date)
            {
                return false;
            }
            var days = (int)(currentDate.Date - startNotificationDate.Value.Date).TotalDays;
            var every = (int)Math.Round(repetitionRate.GetValueOrDefault());
            return every <= 0 ? days == 0 : days % every == 0;
        }

        #endregion

        #region After the period

        /// <summary>
        /// Carries the attendance points into the reviews of every period that has ended.
        /// </summary>
        public void ProcessAttendanceEvaluation(DateTime currentDate)
        {
            foreach (var period in GetPeriods().Where(p => p.Status != PeriodNotStarted && p.PeriodToDate.Date < currentDate.Date))
            {
                ProcessAttendanceByEvaluationPeriodCode(ReviewCodes(period.EvaluationPeriodCode), period.EvaluationTypeCode, period.EvaluationPeriodCode);
            }
        }

        /// <summary>
        /// Sets the result of the attendance category (the type's category calculated from the
        /// attendance setup) of each review given: its target weight times the share of the default
        /// points the employee kept in the period's attendance points.
        /// </summary>
        public void ProcessAttendanceByEvaluationPeriodCode(List<int> employeeEvaluationCodes, int evaluationTypeCode, int evaluationPeriodCode)
        {
            if (employeeEvaluationCodes == null || employeeEvaluationCodes.Count == 0)
            {
                return;
            }
            var now = ClientNow;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var categoryCodes = db.Query<int>(
                    "SELECT tc.AppraisalCategoryCode FROM [Appraisal].[EvaluationTypeCategory] tc INNER JOIN [Appraisal].[AppraisalCategory] c ON c.AppraisalCategoryCode = tc.AppraisalCategoryCode " +
                    "WHERE tc.EvaluationTypeCode = @evaluationTypeCode AND c.CalculationMethodCode = @setupTable",
                    new { evaluationTypeCode, setupTable = SetupTableCalculation }).ToList();
                if (categoryCodes.Count == 0)
                {
                    return;
                }

                var points = db.Query<(int EmployeeCode, double Points, double DefaultPoints)>(
                    "SELECT EmployeeCode, SUM(Points), SUM(DefaultPoints) FROM [Appraisal].[TimeAttendanceEvaluation] " +
                    "WHERE EvaluationTypeCode = @evaluationTypeCode AND EvaluationPeriodCode = @evaluationPeriodCode GROUP BY EmployeeCode",
                    new { evaluationTypeCode, evaluationPeriodCode }).ToDictionary(p => p.EmployeeCode);

                var categories = db.Query<(int CategoryCode, int EmployeeCode, double TargetPercentage)>(
                    "SELECT ec.EmployeeEvaluationCategoryCode, ev.EmployeeCode, ec.TargetPercentage FROM [Appraisal].[EmployeeEvaluationCategory] ec " +
                    "INNER JOIN [Appraisal].[EmployeeEvaluation] ev ON ev.EmployeeEvaluationCode = ec.EmployeeEvaluationCode " +
                    "WHERE ec.EmployeeEvaluationCode IN @employeeEvaluationCodes AND ec.AppraisalCategoryCode IN @categoryCodes",
                    new { employeeEvaluationCodes, categoryCodes }).ToList();

                foreach (var category in categories.Where(p => points.ContainsKey(p.EmployeeCode)))
                {
                    var employeePoints = points[category.EmployeeCode];
                    db.Execute("UPDATE [Appraisal].[EmployeeEvaluationCategory] SET ActualPercentage = @actual, ModifiedBy = 1, ModificationDate = @now WHERE EmployeeEvaluationCategoryCode = @code",
                        new { actual = AttendancePercentage(category.TargetPercentage, employeePoints.Points, employeePoints.DefaultPoints), now, code = category.CategoryCode });
                }
            }
        }

        /// <summary>
        /// The attendance category's result: target times points kept over default points, never below
        /// zero nor above the target; the full target when there are no default points.
        /// </summary>
        public static double AttendancePercentage(double targetPercentage, double points, double defaultPoints)
        {
            if (defaultPoints <= 0)
            {
                return targetPercentage;
            }
            return Math.Round(Math.Max(0, Math.Min(targetPercentage, targetPercentage * points / defaultPoints)), 2);
        }

        /// <summary>
        /// Calculates the staff incentive of every ended period whose type has a curve and has none
        /// calculated yet.
        /// </summary>
        public void CalcStaffIncentiveEvaluation(DateTime currentDate)
        {
            foreach (var period in GetPeriods().Where(p => p.Status != PeriodNotStarted && p.CurveCode.HasValue && p.PeriodToDate.Date < currentDate.Date))
            {
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    var calculated = db.Query<int>(
                        "SELECT COUNT(1) FROM [Appraisal].[CalcAnnualWorkIncentive] WHERE EvaluationTypeCode = @type AND EvaluationPeriodCode = @period AND CurveCode = @curve",
                        new { type = period.EvaluationTypeCode, period = period.EvaluationPeriodCode, curve = period.CurveCode.Value }).Single();
                    if (calculated > 0)
                    {
                        continue;
                    }
                }
                CalcStaffIncentiveByEvaluationPeriodCode(ReviewCodes(period.EvaluationPeriodCode), period.EvaluationTypeCode, period.EvaluationPeriodCode);
            }
        }

        /// <summary>
        /// Calculates (again) the staff incentive of the evaluated employees of the reviews given, on the
        /// curve of their evaluation type: the level their result falls in gives the incentive percentage
        /// of their bonus salary, in proportion to the part of the year they worked. Nothing when the type
        /// has no curve or an incentive request was already raised for the period.
        /// </summary>
        public void CalcStaffIncentiveByEvaluationPeriodCode(List<int> employeeEvaluationCodes, int evaluationTypeCode, int evaluationPeriodCode)
        {
            if (employeeEvaluationCodes == null || employeeEvaluationCodes.Count == 0)
            {
                return;
            }
            var now = ClientNow;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var curveCode = db.Query<int?>("SELECT CurveCode FROM [Appraisal].[EvaluationType] WHERE EvaluationTypeCode = @evaluationTypeCode",
                    new { evaluationTypeCode }).FirstOrDefault();
                if (!curveCode.HasValue)
                {
                    return;
                }
                var requested = db.Query<int>(
                    "SELECT COUNT(1) FROM [Appraisal].[CalcAnnualWorkIncentive] WHERE EvaluationTypeCode = @evaluationTypeCode AND EvaluationPeriodCode = @evaluationPeriodCode AND CurveCode = @curveCode AND AddRequest = 1",
                    new { evaluationTypeCode, evaluationPeriodCode, curveCode }).Single();
                if (requested > 0)
                {
                    return;
                }

                var levels = db.Query<AppraisalLevelRow>(
                    "SELECT l.AppraisallevelCode, l.MinValuePercentage, l.MaxValuePercentage, l.IncentivePercentageForSalary FROM [Appraisal].[Curvedlevel] cl " +
                    "INNER JOIN [Appraisal].[Appraisallevel] l ON l.AppraisallevelCode = cl.AppraisallevelCode WHERE cl.CurveCode = @curveCode",
                    new { curveCode }).ToList();
                var evaluations = db.Query<IncentiveEvaluationRow>(
                    "SELECT ev.EmployeeEvaluationCode, ev.EmployeeCode, ev.Percentage, emp.HiringDate FROM [Appraisal].[EmployeeEvaluation] ev " +
                    "INNER JOIN Employees emp ON emp.EmployeeCode = ev.EmployeeCode WHERE ev.EmployeeEvaluationCode IN @employeeEvaluationCodes AND ev.NotEvaluated = 0",
                    new { employeeEvaluationCodes }).ToList();
                var salaries = db.Query<(int EmployeeCode, double Amount)>(
                    "SELECT sd.EmployeeCode, sd.Amount FROM [dbo].[Salary_Details] sd INNER JOIN [dbo].[Basis] b ON b.BandCode = sd.BandCode WHERE b.BonusSystemOnly = 1")
                    .GroupBy(p => p.EmployeeCode).ToDictionary(p => p.Key, p => p.Sum(s => s.Amount));

                foreach (var evaluation in evaluations)
                {
                    var level = FindLevel(levels, evaluation.Percentage);
                    if (level == null)
                    {
                        continue;
                    }
                    var yearShare = evaluation.HiringDate.HasValue ? WorkedShareOfYear(evaluation.HiringDate.Value, now) : 0;
                    var incentivePercentage = level.IncentivePercentageForSalary.GetValueOrDefault();
                    var value = salaries.TryGetValue(evaluation.EmployeeCode, out var salary) ? IncentiveValue(salary, yearShare, incentivePercentage) : 0;

                    db.Execute("DELETE FROM [Appraisal].[CalcAnnualWorkIncentive] WHERE EvaluationTypeCode = @evaluationTypeCode AND EvaluationPeriodCode = @evaluationPeriodCode AND CurveCode = @curveCode AND EmployeeCode = @employeeCode",
                        new { evaluationTypeCode, evaluationPeriodCode, curveCode, employeeCode = evaluation.EmployeeCode });
                    db.Execute("INSERT INTO [Appraisal].[CalcAnnualWorkIncentive] (EvaluationTypeCode, EvaluationPeriodCode, CurveCode, EmployeeCode, AppraisallevelCode, IncentivePercentageForSalary, " +
                               "DurationWorkDuringYear, Salary, CalculatedIncentiveValue, NewIncentiveValue, CreationDate, CreatedBy, CreationDateHijri, AddRequest) " +
                               "VALUES (@evaluationTypeCode, @evaluationPeriodCode, @curveCode, @employeeCode, @levelCode, @incentivePercentage, @yearShare, @salary, @value, @value, @now, 1, @hijri, 0)",
                        new
                        {
                            evaluationTypeCode, evaluationPeriodCode, curveCode, employeeCode = evaluation.EmployeeCode, levelCode = level.AppraisallevelCode,
                            incentivePercentage, yearShare, salary, value, now, hijri = DALTATO.Utilities.DateTimeUtilities.ConvertDateToHijri(now, 0)
                        });
                }
            }
        }

        /// <summary>
        /// The curve level a result falls in: from its minimum up to (not including) its maximum, the top
        /// level including its maximum. Null without a result.
        /// </summary>
        public static AppraisalLevelRow FindLevel(IList<AppraisalLevelRow> levels, double? percentage)
        {
            if (percentage == null || levels.Count == 0)
            {
                return null;
            }
            var value = percentage.Value;
            var top = levels.Max(p => p.MaxValuePercentage);
            return levels.FirstOrDefault(p => value >= p.MinValuePercentage && value < p.MaxValuePercentage)
                   ?? levels.FirstOrDefault(p => value == p.MaxValuePercentage && p.MaxValuePercentage == top);
        }

        /// <summary>
        /// The part of a (360-day) year worked since hiring, at most 1, to two decimals.
        /// </summary>
        public static float WorkedShareOfYear(DateTime hiringDate, DateTime currentDate)
        {
            var share = ((currentDate - hiringDate).TotalDays + 1) / 360;
            return share >= 1 ? 1 : (float)Math.Round(Math.Max(0, share), 2);
        }

        /// <summary>
        /// Salary times the share of the year worked, as a percentage base, times the level's incentive
        /// percentage; to two decimals.
        /// </summary>
        public static double IncentiveValue(double salary, double workedShareOfYear, double incentivePercentageForSalary)
        {
            return Math.Round(salary * workedShareOfYear / 100 * incentivePercentageForSalary, 2);
        }

        #endregion

        #region Data

        private List<EvaluationPeriodRow> GetPeriods()
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                return db.Query<EvaluationPeriodRow>(
                    "SELECT p.EvaluationPeriodCode, p.EvaluationTypeCode, p.PeriodFromDate, p.PeriodToDate, p.Status, p.StartNotificationDate, p.RepetitionRate, " +
                    "t.Name, t.Arabic_Name, CASE WHEN t.IsCurveCode = 1 THEN t.CurveCode END AS CurveCode " +
                    "FROM [Appraisal].[EvaluationPeriod] p INNER JOIN [Appraisal].[EvaluationType] t ON t.EvaluationTypeCode = p.EvaluationTypeCode " +
                    "WHERE p.Status <> @finished", new { finished = PeriodFinished }).ToList();
            }
        }

        private List<int> ReviewCodes(int evaluationPeriodCode)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                return db.Query<int>("SELECT EmployeeEvaluationCode FROM [Appraisal].[EmployeeEvaluation] WHERE EvaluationPeriodCode = @evaluationPeriodCode",
                    new { evaluationPeriodCode }).ToList();
            }
        }

        private static bool IsRunning(EvaluationPeriodRow period, DateTime currentDate)
        {
            return period.PeriodFromDate.Date <= currentDate.Date && currentDate.Date <= period.PeriodToDate.Date;
        }

        private static EvaluationNotificationFields Fields(EvaluationPeriodRow period)
        {
            return new EvaluationNotificationFields
            {
                EvaluationName = period.Name,
                EvaluationNameAR = period.Arabic_Name,
                PeriodFromDate = period.PeriodFromDate.ToString("yyyy-MM-dd"),
                PeriodToDate = period.PeriodToDate.ToString("yyyy-MM-dd")
            };
        }

        private List<NotificationUserRow> UsersOfEmployees(List<int> employeeCodes)
        {
            if (employeeCodes.Count == 0)
            {
                return new List<NotificationUserRow>();
            }
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                return db.Query<NotificationUserRow>(
                    "SELECT SecurityUserCode, EmployeeCode, Name, Email, RecieveEmailNotifications FROM SecurityUser WHERE IsActive = 1 AND EmployeeCode IN @employeeCodes",
                    new { employeeCodes }).ToList();
            }
        }

        /// <summary>
        /// An in-application notice (Notification and a NotificationUser row a user) with the branch's
        /// template of the type, and a mail to those who take notices by mail. Nothing without a
        /// template or a user.
        /// </summary>
        private void Notify(int notificationTypeCode, int entityCode, EvaluationNotificationFields fields, string path, DateTime now, List<NotificationUserRow> users)
        {
            if (users.Count == 0)
            {
                return;
            }
            var template = new EmailTemplateRepository(ConnectionString, LanguageId).GetEmailTemplate(notificationTypeCode);
            if (template == null)
            {
                return;
            }
            var body = Razor.Parse("@model " + typeof(EvaluationNotificationFields).FullName + Environment.NewLine + template.Body, fields);
            var url = string.IsNullOrEmpty(_domainName) ? path : _domainName.TrimEnd('/') + path;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var notificationCode = db.Query<int>(
                    "INSERT INTO Notification (NotificationTypeCode, EntityCode, Subject, Body, CreatedBy, CreationDate, NotificationUrl) " +
                    "VALUES (@notificationTypeCode, @entityCode, @subject, @body, 1, @now, @url); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    new { notificationTypeCode, entityCode, subject = template.Subject, body, now, url }).Single();
                foreach (var user in users)
                {
                    db.Execute("INSERT INTO NotificationUser (NotificationCode, UserCode, IsReaded) VALUES (@notificationCode, @userCode, 0)",
                        new { notificationCode, userCode = user.SecurityUserCode });
                }
            }

            var to = users.Where(p => p.RecieveEmailNotifications && !string.IsNullOrEmpty(p.Email)).Select(p => p.Email).Distinct().ToList();
            if (to.Count == 0)
            {
                return;
            }
            try
            {
                var settings = new ConfigParameterRepository(ConnectionString, Languages.English).GetByCategory((int)ConfigParameterCategories.SmtpConfiguration);
                string Setting(string key) => settings.FirstOrDefault(p => p.ConfigKey == key)?.ConfigValue;
                var mail = new SmtpMail("TryIt") { From = Setting("MailUserName"), Subject = template.Subject };
                to.ForEach(address => mail.To.Add(address));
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "Evaluation notice mail", false);
            }
        }

        #endregion
    }
}
