/*
 * Writes one audit entry through AuditingDataRepository.Log and reads it back twice: once through
 * the paged GetLogs search by user and start date, and once through GetLog by the entry's id. It
 * checks the type, the Arabic remarks, the exact date and the module code given to Log.
 */
using System;
using System.Linq;
using BLL.Logging;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Logging;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The audit log of the branch's log database, written and read by the program's own repository through SqlClient
    /// and Dapper, over the SQL Server stand-in (started by scripts/start-db.sh).
    /// </summary>
    public class AuditLogTests
    {
        private const string LogDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch_Log;User ID=sa;Password=x";

        [Fact]
        public void A_logged_entry_is_read_back_with_its_values()
        {
            var repository = new AuditingDataRepository(LogDatabase, Languages.English);
            // A random user code keeps this run's entry apart from entries left by earlier runs,
            // so the search finds exactly one.
            int userCode = new Random().Next(100000, int.MaxValue);
            var logDate = new DateTime(2024, 3, 5, 10, 20, 30);

            repository.Log(new AuditDataModel
            {
                AuditType = AuditTypes.Insert,
                Remarks = "Saved a vacation request",
                RemarksAr = "حفظ طلب إجازة",
                LogDate = logDate,
                UserCode = userCode,
                MenuCode = 12,
                IPAddress = "127.0.0.1"
            }, 3);

            var page = repository.GetLogs(new AuditDataSearch { UserCode = userCode, FromDate = logDate }, new PagingRequest { Page = 1, PageSize = 10 });

            Assert.Equal(1, page.Count);
            LogInfo entry = page.Items.Single();
            Assert.Equal(AuditTypes.Insert, entry.AuditType);
            Assert.Equal("حفظ طلب إجازة", entry.RemarksAr);
            Assert.Equal(logDate, entry.LogDate);
            // ModuleCode is the 3 passed as Log's second argument, not a field of the model.
            Assert.Equal(3, entry.ModuleCode);
            // GetLog by the id from the page must return the same remarks as the search did.
            Assert.Equal(entry.Remarks, repository.GetLog(entry.AuditDataId).Remarks);
        }
    }
}
