using System;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using BLL.AdminComm;
using BLL.WorkFlow;
using Dapper;
using Models.Base;
using NotificationService;
using Xunit;

// The service's mappings are process-wide: its test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Notification.Tests
{
    /// <summary>
    /// Which pending items two reminder loops of the service act on, over the seeded branch database through the SQL
    /// Server stand-in (`bash scripts/start-db.sh start`): the workflow's up-level reminder and the correspondence
    /// reply reminder. Rows made here are coded 92xx.
    /// </summary>
    public class ReminderSelectionTests : IClassFixture<ReminderSelectionTests.ServiceMappings>
    {
        // The connection string the service builds (NotificationThreads), on this machine.
        private const string BranchDatabase = "data source=127.0.0.1;initial catalog=ERP_Branch;persist security info=True;user id=daltato;password=YOUR_PASSWORD; MultipleActiveResultSets=True;App=EntityFramework;Enlist=false;";

        /// <summary>
        /// The service's AutoMapper mappings, which its constructor sets up once a process (another test class may
        /// have made a service already); cleared after this class so that a service made later can set them again, and
        /// the employees this class made removed.
        /// </summary>
        public sealed class ServiceMappings : IDisposable
        {
            public ServiceMappings()
            {
                try
                {
                    new NotificationThreads().Dispose();
                }
                catch (InvalidOperationException)
                {
                }
            }

            public void Dispose()
            {
                Mapper.Reset();
                // The employees made here are active: left behind, they would join the site's lists of all employees.
                Execute("DELETE FROM SecurityUserSection WHERE SecurityUserSectionCode = 9202; DELETE FROM SecurityUser WHERE SecurityUserCode IN (9201, 9202); " +
                        "DELETE FROM Employees WHERE EmployeeCode IN (9201, 9202)");
            }
        }

        private static void Execute(string sql, object parameters = null)
        {
            using (var db = new SqlConnection(BranchDatabase))
            {
                db.Execute(sql, parameters);
            }
        }

        [Fact]
        public void UpLevelReminderIsQueuedForTheManagerOfAnApproverLateBeyondTheSetHours()
        {
            // Approver 9201 in section 92 with manager 9202 (direct manager, user type 4, over the section, as the
            // seeded setup of vacation requests names); vacation 9201 has waited on the approver 80 hours, vacation
            // 9202 10 hours.
            Execute("DELETE FROM WF_EmailNotification WHERE PendingOnEmployeeCode = 9201; " +
                    "DELETE FROM WF_VacationRequestSignature WHERE VacationRequestId IN (9201, 9202); DELETE FROM WF_VacationRequest WHERE VacationRequestId IN (9201, 9202); " +
                    "DELETE FROM SecurityUserSection WHERE SecurityUserSectionCode = 9202; DELETE FROM SecurityUser WHERE SecurityUserCode IN (9201, 9202); " +
                    "DELETE FROM Employees WHERE EmployeeCode IN (9201, 9202)");
            Execute("INSERT INTO Employees (EmployeeCode, Name, Arabic_Name, SectionCode, Active) VALUES (9201, 'Approver 9201', 'Approver 9201', '92', 1), (9202, 'Manager 9202', 'Manager 9202', '92', 1); " +
                    "INSERT INTO SecurityUser (SecurityUserCode, UserName, Name, EmployeeCode, UserTypeCode, IsActive) VALUES (9201, 'u9201', 'Approver 9201', 9201, 1, 1), (9202, 'u9202', 'Manager 9202', 9202, 4, 1); " +
                    "INSERT INTO SecurityUserSection (SecurityUserSectionCode, SecurityUserCode, SectionCode) VALUES (9202, 9202, '92')");
            Execute("INSERT INTO WF_VacationRequest (VacationRequestId, EmployeeId, AddDate, DepartmentApproval) VALUES (9201, 9202, @late, 0), (9202, 9202, @recent, 0); " +
                    "INSERT INTO WF_VacationRequestSignature (VacationRequestSignatureId, VacationRequestId, UserId, StepNumber, Approved, Turn) VALUES (9201, 9201, 9201, 1, 0, 0), (9202, 9202, 9201, 1, 0, 0)",
                new { late = DateTime.Now.AddHours(-80), recent = DateTime.Now.AddHours(-10) });

            new WorkFlowNotificationRepository(BranchDatabase, Languages.enu, TimeZoneInfo.Utc).SendReminderUpLevel();

            using (var db = new SqlConnection(BranchDatabase))
            {
                var queued = db.Query<(int SendToUserCode, int RequestTypeCode, string RequestCodes, int PendingCount)>(
                    "SELECT SendToUserCode, RequestTypeCode, RequestCodes, PendingCount FROM WF_EmailNotification WHERE SendToLevel = 2 AND PendingOnEmployeeCode = 9201").ToList();
                var row = Assert.Single(queued);
                Assert.Equal((9202, 12, "9201", 1), row);
            }
        }

        [Fact]
        public void AutoApprovalSignsPermissionRequestsPendingForTheSetDaysAndNotRecentOnes()
        {
            // Permission requests auto-approved after 3 days (the setup of request type 2): 9211 has waited 4 days on
            // user 9201, 9212 one day.
            Execute("DELETE FROM WF_PermissionRequestSignature WHERE PermissionRequestId IN (9211, 9212); DELETE FROM WF_PermissionRequest WHERE PermissionRequestId IN (9211, 9212)");
            Execute("INSERT INTO WF_PermissionRequest (PermissionRequestId, EmployeeId, AddDate, DepartmentApproval, TrackCode) VALUES (9211, 9202, @late, 0, 2), (9212, 9202, @recent, 0, 2); " +
                    "INSERT INTO WF_PermissionRequestSignature (PermissionRequestSignatureId, PermissionRequestId, UserId, StepNumber, Approved, Turn, ChangeDate) VALUES (9211, 9211, 9201, 1, 0, 0, @late), (9212, 9212, 9201, 1, 0, 0, @recent)",
                new { late = DateTime.Now.AddDays(-4), recent = DateTime.Now.AddDays(-1) });
            Execute("UPDATE WF_SendEmailSetup SET AutoApprovalRequest = 1, AutoApprovalDaysCount = 3 WHERE RequestTypeId = 2");

            new WorkFlowNotificationRepository(BranchDatabase, Languages.enu, TimeZoneInfo.Utc).AutoApprovalRequest();

            using (var db = new SqlConnection(BranchDatabase))
            {
                var approved = db.Query<(long, int)>("SELECT r.PermissionRequestId, r.DepartmentApproval FROM WF_PermissionRequest r INNER JOIN WF_PermissionRequestSignature s ON s.PermissionRequestId = r.PermissionRequestId " +
                                                     "WHERE r.PermissionRequestId IN (9211, 9212) AND s.Approved = 1 AND s.Turn = 1").ToList();
                Assert.Equal(new[] { (9211L, 1) }, approved);
            }
        }

        [Fact]
        public void ReplyReminderGoesForCorrespondenceWhoseReplyPeriodIsOverAndNotForFinishedOrRecentOnes()
        {
            // The seeded settings: every day after a 3-day reply period counted from the export date. Authority 9201
            // must reply to 9201 (exported 5 days ago), 9202 (1 day ago) and 9203 (5 days ago, closed).
            Execute("DELETE FROM AC_TransactionAuthority WHERE TransactionCode IN (9201, 9202, 9203); DELETE FROM AC_Transaction WHERE TransactionCode IN (9201, 9202, 9203); " +
                    "DELETE FROM AC_Authority WHERE AuthorityCode = 9201; DELETE FROM NotificationUser WHERE UserCode = 9203; " +
                    "DELETE FROM SecurityUserAuthority WHERE SecurityUserAuthorityCode = 9203; DELETE FROM SecurityUser WHERE SecurityUserCode = 9203");
            Execute("INSERT INTO AC_Authority (AuthorityCode, Name, Arabic_Name) VALUES (9201, 'Authority 9201', 'Authority 9201'); " +
                    "INSERT INTO SecurityUser (SecurityUserCode, UserName, Name, IsActive) VALUES (9203, 'u9203', 'Authority user 9203', 1); " +
                    "INSERT INTO SecurityUserAuthority (SecurityUserAuthorityCode, SecurityUserCode, AuthorityCode, NotificationSent, IsDeleted) VALUES (9203, 9203, 9201, 1, 0)");
            Execute("INSERT INTO AC_Transaction (TransactionCode, TransactionEncode, Subject, TransactionDate, TransactionStatusCode) VALUES " +
                    "(9201, 'T-9201', 'Overdue', @old, @sent), (9202, 'T-9202', 'Recent', @recent, @sent), (9203, 'T-9203', 'Closed', @old, @closed); " +
                    "INSERT INTO AC_TransactionAuthority (TransactionAuthorityCode, TransactionCode, AuthorityCode, NeedReply, SentReply) VALUES (9201, 9201, 9201, 1, 0), (9202, 9202, 9201, 1, 0), (9203, 9203, 9201, 1, 0)",
                new { old = DateTime.UtcNow.AddDays(-5), recent = DateTime.UtcNow.AddDays(-1), sent = (int)TransactionStatuses.Sent, closed = (int)TransactionStatuses.Closed });

            new TransactionNotification(BranchDatabase, Languages.enu, TimeZoneInfo.Utc, "http://127.0.0.1").SendTransactionReminder();

            using (var db = new SqlConnection(BranchDatabase))
            {
                var reminded = db.Query<int>("SELECT TransactionCode FROM AC_TransactionAuthority WHERE TransactionCode IN (9201, 9202, 9203) AND LastReminderDate IS NOT NULL").ToList();
                Assert.Equal(new[] { 9201 }, reminded);
                var noticed = db.Query<int>("SELECT n.EntityCode FROM Notification n INNER JOIN NotificationUser nu ON nu.NotificationCode = n.NotificationCode WHERE nu.UserCode = 9203").ToList();
                Assert.Equal(new[] { 9201 }, noticed);
            }
        }
    }
}
