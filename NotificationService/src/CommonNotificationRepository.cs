using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Common.Constant;

namespace NotificationService
{
    /// <summary>
    /// The reminders of the notification service that belong to no module: the orientation an employee
    /// has to go through after being hired. Dates are the client's (the time zone given).
    /// </summary>
    public class CommonNotificationRepository : BaseRepository
    {
        private readonly TimeZoneInfo _timeZoneInfo;

        public CommonNotificationRepository(string connectionString, Languages languageId, TimeZoneInfo timeZoneInfo)
            : base(connectionString, languageId)
        {
            _timeZoneInfo = timeZoneInfo;
        }

        /// <summary>
        /// Reminds each user, by an in-application notice, of every open orientation their employee has
        /// to go through and has not closed (see IsOrientationReminderDue).
        /// </summary>
        public void SendReminderOrientation()
        {
            var now = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _timeZoneInfo);
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                var rows = db.Query<OrientationReminderRow>(
                    "SELECT o.OrientationCode, o.Name, o.Arabic_Name, o.DisplayFromHiringDate, u.SecurityUserCode, e.HiringDate, eo.ClosingDate, " +
                    "(SELECT MAX(n.CreationDate) FROM Notification n INNER JOIN NotificationUser nu ON nu.NotificationCode = n.NotificationCode " +
                    "WHERE n.NotificationTypeCode = @type AND n.EntityCode = o.OrientationCode AND nu.UserCode = u.SecurityUserCode) AS LastReminderDate " +
                    "FROM Orientation o INNER JOIN Employees e ON e.Active = 1 " +
                    "INNER JOIN SecurityUser u ON u.EmployeeCode = e.EmployeeCode AND u.IsActive = 1 " +
                    "LEFT JOIN EmployeeOrientation eo ON eo.OrientationCode = o.OrientationCode AND eo.EmployeeCode = e.EmployeeCode " +
                    "WHERE o.IsClosed = 0 AND e.HiringDate >= o.DisplayFromHiringDate",
                    new { type = (int)NotificationTypeEnum.Orientation }).ToList();

                foreach (var row in rows.Where(p => IsOrientationReminderDue(p.HiringDate, p.DisplayFromHiringDate, p.ClosingDate, p.LastReminderDate, now)))
                {
                    var title = LanguageId == Languages.Arabic ? row.Arabic_Name : row.Name;
                    var notificationCode = db.Query<int>(
                        "INSERT INTO Notification (NotificationTypeCode, EntityCode, Subject, Body, CreatedBy, CreationDate, NotificationUrl) " +
                        "VALUES (@type, @orientationCode, @title, @title, 1, @now, @url); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        new { type = (int)NotificationTypeEnum.Orientation, orientationCode = row.OrientationCode, title, now, url = "/EmployeOrientation" }).Single();
                    db.Execute("INSERT INTO NotificationUser (NotificationCode, UserCode, IsReaded) VALUES (@notificationCode, @userCode, 0)",
                        new { notificationCode, userCode = row.SecurityUserCode });
                }
            }
        }

        /// <summary>
        /// An orientation is due for a reminder to an employee hired on or after the day it is shown from,
        /// until they close it, once a day.
        /// </summary>
        public static bool IsOrientationReminderDue(DateTime? hiringDate, DateTime displayFromHiringDate, DateTime? closingDate, DateTime? lastReminderDate, DateTime today)
        {
            if (!hiringDate.HasValue || hiringDate.Value.Date < displayFromHiringDate.Date || closingDate.HasValue)
            {
                return false;
            }
            return !lastReminderDate.HasValue || lastReminderDate.Value.Date < today.Date;
        }
    }
}
