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
    /// The employee transaction job of the notification service: reminding the user a pending employee
    /// transaction waits at. Dates are the client's (the time zone given).
    /// </summary>
    public class EmpTransactionNotification : BaseRepository
    {
        private readonly TimeZoneInfo _timeZoneInfo;
        private readonly string _domainName;
        private readonly AdminCommNotifier _notifier;

        public EmpTransactionNotification(string connectionString, Languages language, TimeZoneInfo timeZoneInfo, string domainName)
            : base(connectionString, language)
        {
            _timeZoneInfo = timeZoneInfo;
            _domainName = domainName;
            _notifier = new AdminCommNotifier(connectionString, language);
        }

        /// <summary>
        /// Reminds the receiver of each pending employee transaction that has waited at them for the days
        /// of the AC setting ACEmpTransactionReminderDuration (see IsReminderDue). Nothing when it is not set.
        /// </summary>
        public void SendEmpTransactionReminder()
        {
            var now = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _timeZoneInfo);
            List<PendingEmpTransaction> pending;
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var setting = db.Query<string>("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey = @key",
                    new { key = "ACEmpTransactionReminderDuration" }).FirstOrDefault();
                if (!int.TryParse(setting, out var reminderDays) || reminderDays <= 0)
                {
                    return;
                }

                pending = db.Query<PendingEmpTransaction>(
                    "SELECT et.EmpTransactionCode, et.Subject, et.TransactionDate, et.LastReminderDate, emp.Name AS EmployeeName, " +
                    "tt.Name AS TransactionTypeName, pd.Name AS PriorityDegreeName, h.ToUserCode, h.ChangeDate AS WaitingSince " +
                    "FROM AC_EmpTransaction et INNER JOIN Employees emp ON emp.EmployeeCode = et.EmployeeCode " +
                    "LEFT JOIN AC_TransactionType tt ON tt.TransactionTypeCode = et.TransactionTypeCode " +
                    "LEFT JOIN AC_PriorityDegree pd ON pd.PriorityDegreeCode = et.PriorityDegreeCode " +
                    "CROSS APPLY (SELECT TOP 1 th.ToUserCode, th.ChangeDate FROM AC_EmpTransactionHistory th " +
                    "WHERE th.EmpTransactionCode = et.EmpTransactionCode ORDER BY th.ChangeDate DESC) h " +
                    "WHERE et.EmpTransactionStatusCode = @pending",
                    new { pending = (int)EmpTransactionStatus.Pending }).ToList();

                pending = pending.Where(p => IsReminderDue(now, p.WaitingSince, p.LastReminderDate, reminderDays)).ToList();
            }

            foreach (var transaction in pending)
            {
                var users = _notifier.Users(new List<int> { transaction.ToUserCode });
                _notifier.Notify((int)EmailTemplateCodes.NotificationNewEmpTrans, transaction.EmpTransactionCode,
                    Mapper.Map<PendingEmpTransaction, EmpTransactionFields>(transaction),
                    string.IsNullOrEmpty(_domainName) ? "/AdminComm/EmpTransaction" : _domainName.TrimEnd('/') + "/AdminComm/EmpTransaction", now, users);
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    db.Execute("UPDATE AC_EmpTransaction SET LastReminderDate = @today WHERE EmpTransactionCode = @code",
                        new { today = now.Date, code = transaction.EmpTransactionCode });
                }
            }
        }

        /// <summary>
        /// Whether a transaction waiting at its receiver since waitingSince is due for a reminder today:
        /// once it has waited reminderDays whole days, then every day, never twice on one day.
        /// </summary>
        public static bool IsReminderDue(DateTime today, DateTime waitingSince, DateTime? lastReminderDate, int reminderDays)
        {
            if (lastReminderDate.HasValue && lastReminderDate.Value.Date == today.Date)
            {
                return false;
            }
            return (today.Date - waitingSince.Date).TotalDays >= reminderDays;
        }
    }
}
