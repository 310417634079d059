using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using BLL.Base;
using Dapper;
using Models.AdminComm;
using Models.Base;

namespace BLL.AdminComm
{
    /// <summary>
    /// The correspondence jobs of the notification service: telling users about the authorities they
    /// were given, and reminding the users of an authority of the correspondence it has to reply to.
    /// Dates are the client's (the time zone given).
    /// </summary>
    public class TransactionNotification : BaseRepository
    {
        private readonly TimeZoneInfo _timeZoneInfo;
        private readonly string _domainName;
        private readonly AdminCommNotifier _notifier;

        public TransactionNotification(string connectionString, Languages language, TimeZoneInfo timeZoneInfo, string domainName)
            : base(connectionString, language)
        {
            _timeZoneInfo = timeZoneInfo;
            _domainName = domainName;
            _notifier = new AdminCommNotifier(connectionString, language);
        }

        private DateTime ClientNow => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _timeZoneInfo);

        /// <summary>
        /// Tells each user about every authority given to them that they were not told about (and that
        /// is not deleted or ended), then marks it told.
        /// </summary>
        public void SendNotificationUserAuthorites()
        {
            var now = ClientNow;
            List<NewUserAuthority> newAuthorities;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                newAuthorities = db.Query<NewUserAuthority>(
                    "SELECT sua.SecurityUserAuthorityCode, sua.SecurityUserCode, u.Name AS UserName, a.Name AS AuthorityName, a.Arabic_Name AS AuthorityNameAr, sua.StartDate, sua.EndDate " +
                    "FROM SecurityUserAuthority sua INNER JOIN SecurityUser u ON u.SecurityUserCode = sua.SecurityUserCode " +
                    "INNER JOIN AC_Authority a ON a.AuthorityCode = sua.AuthorityCode " +
                    "WHERE sua.NotificationSent = 0 AND sua.IsDeleted = 0 AND u.IsActive = 1 AND (sua.EndDate IS NULL OR sua.EndDate >= @today)",
                    new { today = now.Date }).ToList();
            }

            foreach (var authority in newAuthorities)
            {
                var users = _notifier.Users(new List<int> { authority.SecurityUserCode });
                _notifier.Notify((int)EmailTemplateTypes.SecurityEmployeeAuthority, authority.SecurityUserAuthorityCode,
                    Mapper.Map<NewUserAuthority, SecurityUserAuthorityFields>(authority), Link("/AdminComm/UserAuthorities"), now, users);
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    db.Execute("UPDATE SecurityUserAuthority SET NotificationSent = 1 WHERE SecurityUserAuthorityCode = @code",
                        new { code = authority.SecurityUserAuthorityCode });
                }
            }
        }

        /// <summary>
        /// Reminds the users of each authority of the correspondence it has to reply to, on the days the
        /// AC settings name (see IsReminderDue), at most once a day an authority and correspondence.
        /// Nothing when the reminder is not set up.
        /// </summary>
        public void SendTransactionReminder()
        {
            var now = ClientNow;
            TransactionReminderTimers timer;
            int durationDays;
            ReminderDurationCalculations calculation;
            List<PendingTransactionReply> pending;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var settings = db.Query<(string ConfigKey, string ConfigValue)>(
                    "SELECT ConfigKey, ConfigValue FROM ConfigParameter WHERE ConfigKey IN @keys",
                    new { keys = new[] { "ACTransactionReminderTimer", "ACTransactionReminderDuration", "ACCalculationOfReminderDuration" } })
                    .ToDictionary(p => p.ConfigKey, p => p.ConfigValue);
                if (!TryReadSetting(settings, "ACTransactionReminderTimer", out var timerValue)
                    || !TryReadSetting(settings, "ACTransactionReminderDuration", out durationDays))
                {
                    return;
                }
                timer = (TransactionReminderTimers)timerValue;
                calculation = TryReadSetting(settings, "ACCalculationOfReminderDuration", out var calculationValue)
                    ? (ReminderDurationCalculations)calculationValue
                    : ReminderDurationCalculations.FromTransactionExportDate;

                pending = db.Query<PendingTransactionReply>(
                    "SELECT ta.TransactionAuthorityCode, ta.TransactionCode, ta.AuthorityCode, ta.LastReminderDate, t.TransactionEncode, t.Subject, " +
                    "ra.Name AS ReleaseAuthority, pd.Name AS PriorityDegree, ISNULL(t.ReferralDate, t.TransactionDate) AS ExportDate, " +
                    "(SELECT MAX(r.CreationDate) FROM AC_TransactionReply r WHERE r.TransactionCode = ta.TransactionCode AND r.AuthorityCode = ta.AuthorityCode) AS LastReplyDate " +
                    "FROM AC_TransactionAuthority ta INNER JOIN AC_Transaction t ON t.TransactionCode = ta.TransactionCode " +
                    "LEFT JOIN AC_Authority ra ON ra.AuthorityCode = t.AuthorityCode LEFT JOIN AC_PriorityDegree pd ON pd.PriorityDegreeCode = t.PriorityDegreeCode " +
                    "WHERE ta.NeedReply = 1 AND ta.SentReply = 0 AND t.TransactionStatusCode NOT IN @finished",
                    new { finished = new List<int> { (int)TransactionStatuses.Draft, (int)TransactionStatuses.Revoked, (int)TransactionStatuses.Closed } }).ToList();
            }

            foreach (var reply in pending.Where(p => IsReminderDue(now, p.ExportDate, p.LastReplyDate, p.LastReminderDate, timer, durationDays, calculation)))
            {
                var users = _notifier.AuthorityUsers(reply.AuthorityCode, now);
                _notifier.Notify((int)EmailTemplateCodes.RequestAcReplyUpdate, reply.TransactionCode,
                    Mapper.Map<PendingTransactionReply, TransactionFields>(reply), Link("/AdminComm/IncomingTransaction"), now, users);
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    db.Execute("UPDATE AC_TransactionAuthority SET LastReminderDate = @today WHERE TransactionAuthorityCode = @code",
                        new { today = now.Date, code = reply.TransactionAuthorityCode });
                }
            }
        }

        /// <summary>
        /// Whether a reply reminder is due today. The reply period of durationDays is counted from the
        /// correspondence's export date, or from the authority's last reply when calculation says so and
        /// there is one; the period ends on that day plus durationDays. The reminder goes on the day before
        /// that end, on the end day, or on every day after it, as the timer says; never twice on one day.
        /// </summary>
        public static bool IsReminderDue(DateTime today, DateTime exportDate, DateTime? lastReplyDate, DateTime? lastReminderDate,
            TransactionReminderTimers timer, int durationDays, ReminderDurationCalculations calculation)
        {
            if (lastReminderDate.HasValue && lastReminderDate.Value.Date == today.Date)
            {
                return false;
            }
            var start = calculation == ReminderDurationCalculations.FromLastReplyDate && lastReplyDate.HasValue ? lastReplyDate.Value : exportDate;
            var expiry = start.Date.AddDays(durationDays);
            switch (timer)
            {
                case TransactionReminderTimers.BeforeTransactionExpiry:
                    return today.Date == expiry.AddDays(-1);
                case TransactionReminderTimers.AtTransactionExpiry:
                    return today.Date == expiry;
                case TransactionReminderTimers.AfterTransactionExpiry:
                    return today.Date > expiry;
                default:
                    return false;
            }
        }

        private string Link(string path)
        {
            return string.IsNullOrEmpty(_domainName) ? path : _domainName.TrimEnd('/') + path;
        }

        private static bool TryReadSetting(Dictionary<string, string> settings, string key, out int value)
        {
            value = 0;
            return settings.TryGetValue(key, out var text) && int.TryParse(text, out value) && value > 0;
        }
    }
}
