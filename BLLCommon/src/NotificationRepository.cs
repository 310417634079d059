using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The in-site notifications of the users (Notification, NotificationUser) that the layout
    /// shows as badges.
    /// </summary>
    public class NotificationRepository : BaseRepository
    {
        private const string AdminCommPages = "n.[NotificationUrl] LIKE '/AdminComm/%'";
        private const string PerformancePages = "(n.[NotificationUrl] LIKE '/Appraisal/%' OR n.[NotificationUrl] LIKE '/PMS/%')";

        public NotificationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Stores the notification and one unread row for each of its users; OperationResult is
        /// the number of rows written.
        /// </summary>
        public void Add(NotificationModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    int notificationCode = connection.Query<int>(
                        "INSERT INTO [dbo].[Notification] ([NotificationTypeCode], [EntityCode], [Subject], [Body], [CreatedBy], [CreationDate], [NotificationUrl]) " +
                        "VALUES (@NotificationTypeCode, @EntityCode, @Subject, @Body, @CreatedBy, @CreationDate, @NotificationUrl); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        new { model.NotificationTypeCode, model.EntityCode, model.Subject, model.Body, model.CreatedBy, model.CreationDate, model.NotificationUrl },
                        transaction).Single();
                    int rows = 1;
                    foreach (var user in model.NotificationUsers ?? new List<NotificationUserModel>())
                    {
                        rows += connection.Execute(
                            "INSERT INTO [dbo].[NotificationUser] ([NotificationCode], [UserCode], [IsReaded]) VALUES (@NotificationCode, @UserCode, @IsReaded)",
                            new { NotificationCode = notificationCode, user.UserCode, user.IsReaded }, transaction);
                    }
                    transaction.Commit();
                    OperationResult = rows;
                }
            }
        }

        /// <summary>
        /// Stores each notification as Add does; OperationResult is the number of rows written in all.
        /// </summary>
        public void AddRange(List<NotificationModel> models)
        {
            int rows = 0;
            foreach (var model in models)
            {
                Add(model);
                rows += OperationResult;
            }
            OperationResult = rows;
        }

        /// <summary>
        /// The user's unread notifications other than those of the administrative communication and
        /// the performance system, one a type (the newest) with the number unread of that type.
        /// </summary>
        public List<NotificationModel> GetActiveNotifications(int securityUserCode)
        {
            return GetUnreadByType(securityUserCode, "NOT " + AdminCommPages + " AND NOT " + PerformancePages);
        }

        /// <summary>
        /// The user's unread notifications of the administrative communication, one a type.
        /// </summary>
        public List<NotificationModel> GetACActionNotifications(int securityUserCode)
        {
            return GetUnreadByType(securityUserCode, AdminCommPages);
        }

        /// <summary>
        /// The user's unread notifications of the performance system (appraisal), one a type.
        /// </summary>
        public List<NotificationModel> GetulPerformanceSystemNotifications(int securityUserCode)
        {
            return GetUnreadByType(securityUserCode, PerformancePages);
        }

        /// <summary>
        /// The number of the user's unread notifications of transaction enquiries.
        /// </summary>
        public int GetEnquiryTransactionNotificationCount(int securityUserCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT COUNT(*) FROM [dbo].[Notification] n INNER JOIN [dbo].[NotificationUser] nu ON nu.[NotificationCode] = n.[NotificationCode] " +
                    "WHERE nu.[UserCode] = @UserCode AND nu.[IsReaded] = 0 AND n.[NotificationTypeCode] = @NotificationTypeCode",
                    new Dictionary<string, object> { { "UserCode", securityUserCode }, { "NotificationTypeCode", (int)EmailTemplateCodes.TransactionEnquiryAdded } })
                .FirstOrDefault();
        }

        /// <summary>
        /// One page of the user's notifications, newest first, read or unread only when the search
        /// gives a status; count is the number of all that match.
        /// </summary>
        public List<NotificationModel> GetAll(NotificationSearch search, int skip, int take, out int count)
        {
            var parameters = new Dictionary<string, object>
            {
                { "UserCode", search.UserCode },
                { "FilterRead", search.NotificationStatus.HasValue },
                { "IsReaded", search.IsReaded },
                { "Skip", skip },
                { "Take", take }
            };
            const string where = "FROM [dbo].[Notification] n INNER JOIN [dbo].[NotificationUser] nu ON nu.[NotificationCode] = n.[NotificationCode] " +
                                 "WHERE nu.[UserCode] = @UserCode AND (@FilterRead = 0 OR nu.[IsReaded] = @IsReaded)";
            count = DapperDataLayer.Query<int>(ConnectionString, "SELECT COUNT(*) " + where, parameters).FirstOrDefault();
            return DapperDataLayer.Query<NotificationModel>(ConnectionString,
                    "SELECT n.[NotificationCode], n.[NotificationTypeCode], n.[EntityCode], n.[Subject], n.[Body], n.[CreatedBy], n.[CreationDate], n.[NotificationUrl], nu.[IsReaded] " +
                    where + " ORDER BY n.[CreationDate] DESC OFFSET @Skip ROWS FETCH NEXT @Take ROWS ONLY",
                    parameters)
                .ToList();
        }

        /// <summary>
        /// Marks every notification of the type as opened (seen in the list) for the user.
        /// </summary>
        public void MarkAllAsOpened(int notificationTypeCode, int userCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE nu SET nu.[IsOpened] = 1 FROM [dbo].[NotificationUser] nu INNER JOIN [dbo].[Notification] n ON n.[NotificationCode] = nu.[NotificationCode] " +
                "WHERE nu.[UserCode] = @UserCode AND n.[NotificationTypeCode] = @NotificationTypeCode AND nu.[IsOpened] = 0",
                new Dictionary<string, object> { { "UserCode", userCode }, { "NotificationTypeCode", notificationTypeCode } });
        }

        /// <summary>
        /// Marks the user's copy of the notification as read at readDate.
        /// </summary>
        public void MarkAsRead(int notificationCode, int userCode, System.DateTime readDate)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[NotificationUser] SET [IsReaded] = 1, [ReadDate] = @ReadDate WHERE [NotificationCode] = @NotificationCode AND [UserCode] = @UserCode",
                new Dictionary<string, object> { { "NotificationCode", notificationCode }, { "UserCode", userCode }, { "ReadDate", readDate } });
        }

        /// <summary>
        /// Marks the user's unread notifications of the type as read at readDate.
        /// </summary>
        public void MarkAsReadByType(int notificationTypeCode, int userCode, System.DateTime readDate)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE nu SET nu.[IsReaded] = 1, nu.[ReadDate] = @ReadDate FROM [dbo].[NotificationUser] nu INNER JOIN [dbo].[Notification] n ON n.[NotificationCode] = nu.[NotificationCode] " +
                "WHERE nu.[UserCode] = @UserCode AND n.[NotificationTypeCode] = @NotificationTypeCode AND nu.[IsReaded] = 0",
                new Dictionary<string, object> { { "UserCode", userCode }, { "NotificationTypeCode", notificationTypeCode }, { "ReadDate", readDate } });
        }

        /// <summary>
        /// The codes of the notifications of the type about the entity (e.g. one orientation).
        /// </summary>
        public List<int> GetNotificationCodeListByEntityCodeAndType(int entityCode, int notificationTypeCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT [NotificationCode] FROM [dbo].[Notification] WHERE [EntityCode] = @EntityCode AND [NotificationTypeCode] = @NotificationTypeCode",
                    new Dictionary<string, object> { { "EntityCode", entityCode }, { "NotificationTypeCode", notificationTypeCode } })
                .ToList();
        }

        /// <summary>
        /// The newest notification of one of the types about the entity, 0 when there is none.
        /// </summary>
        public int GetNotificationCodeByEntityCodeAndType(int entityCode, int[] notificationTypeCodes)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                    "SELECT MAX([NotificationCode]) FROM [dbo].[Notification] WHERE [EntityCode] = @EntityCode AND [NotificationTypeCode] IN @NotificationTypeCodes",
                    new Dictionary<string, object> { { "EntityCode", entityCode }, { "NotificationTypeCodes", notificationTypeCodes } })
                .FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// The newest of the notifications that was sent to the user, or null when none was.
        /// </summary>
        public int? GetNotificationCodeFromNotificationUsers(List<int> notificationCodes, int userCode)
        {
            if (notificationCodes == null || notificationCodes.Count == 0)
            {
                return null;
            }
            return DapperDataLayer.Query<int?>(ConnectionString,
                    "SELECT MAX([NotificationCode]) FROM [dbo].[NotificationUser] WHERE [UserCode] = @UserCode AND [NotificationCode] IN @NotificationCodes",
                    new Dictionary<string, object> { { "UserCode", userCode }, { "NotificationCodes", notificationCodes } })
                .FirstOrDefault();
        }

        private List<NotificationModel> GetUnreadByType(int securityUserCode, string pages)
        {
            return DapperDataLayer.Query<NotificationModel>(ConnectionString,
                    "WITH unread AS (SELECT n.[NotificationTypeCode], n.[EntityCode], n.[Subject], n.[Body], n.[CreatedBy], n.[CreationDate], n.[NotificationUrl], " +
                    "ROW_NUMBER() OVER (PARTITION BY n.[NotificationTypeCode] ORDER BY n.[CreationDate] DESC) AS rn, " +
                    "COUNT(*) OVER (PARTITION BY n.[NotificationTypeCode]) AS NotificationsCount " +
                    "FROM [dbo].[Notification] n INNER JOIN [dbo].[NotificationUser] nu ON nu.[NotificationCode] = n.[NotificationCode] " +
                    "WHERE nu.[UserCode] = @UserCode AND nu.[IsReaded] = 0 AND " + pages + ") " +
                    "SELECT [NotificationTypeCode], [EntityCode], [Subject], [Body], [CreatedBy], [CreationDate], [NotificationUrl], [NotificationsCount] " +
                    "FROM unread WHERE rn = 1 ORDER BY [CreationDate] DESC",
                    new Dictionary<string, object> { { "UserCode", securityUserCode } })
                .ToList();
        }
    }
}
