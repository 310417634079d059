using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BLL.Common;
using BLL.Dashboard.Inventory;
using BLL.WorkFlow;
using DALTATOWebClients;
using Models.Base;
using Models.Common;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The logins that follow an Entity Framework query, the Run SQL history, the inventory dashboard and the back-up
    /// statement, through the program's own repositories over the SQL Server stand-in.
    /// </summary>
    public class StandInLoginAndBackUpTests
    {
        /// <summary>
        /// Every test's direct reads and repositories use this connection, which names ERP_Branch.
        /// </summary>
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        /// <summary>
        /// A static constructor runs once, before the first test of the class, so whatever
        /// Mappings.Initialize sets up is in place for every test.
        /// </summary>
        static StandInLoginAndBackUpTests()
        {
            Mappings.Initialize();
        }

        [Fact]
        public void After_an_entity_framework_query_a_login_without_a_database_reaches_the_branch_database()
        {
            // The Entity Framework query comes first so that the login without a database, further
            // down, follows it.
            var directions = new DirectionRepository(BranchDatabase, Languages.English);
            Assert.NotNull(directions.GetDirections());
            directions.Dispose();

            // The Run SQL screen's history, written and read over a connection that names no database.
            string query = "SELECT " + Guid.NewGuid().ToString("N").Substring(0, 8) + " AS run";
            // This connection string has no Initial Catalog, yet the row is then found over the
            // ERP_Branch connection.
            var history = new SqlInterfaceTabelNameRepository("Data Source=127.0.0.1,1433;User ID=sa;Password=x", Languages.English);
            history.AddSqlInterfaceHistory(new SqlInterfaceHistoryModel { Quary = query, RunDate = DateTime.Now, RunBy = 1 });
            using (var db = new SqlConnection(BranchDatabase))
            {
                db.Open();
                var command = new SqlCommand("SELECT COUNT(*) FROM SqlInterfaceHistory WHERE Quary = @q", db);
                command.Parameters.AddWithValue("@q", query);
                Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        [Fact]
        public void The_inventory_dashboard_counts_the_months_transactions_by_type()
        {
            // The range covers December 2026; the expected counts depend on transactions already
            // stored in that month.
            var counts = new InventoryDashboardRepository(BranchDatabase, Languages.English).GetStoreTransaction(
                new Models.Dashboard.DashboardModelSearch { FromDate = new DateTime(2026, 12, 1), ToDate = new DateTime(2026, 12, 31) });

            // Single also fails if a type name is missing or appears twice.
            Assert.Equal(2, counts.Single(c => c.TransactionTypeName == "Receipt").TypeStoreCount);
            Assert.Equal(1, counts.Single(c => c.TransactionTypeName == "Transfer").TypeStoreCount);
        }

        [Fact]
        public void A_back_up_statement_writes_the_databases_dump_into_the_named_file_and_a_missing_folder_fails()
        {
            // A fresh folder per run keeps the dump file from clashing with an earlier one.
            string folder = Path.Combine(Path.GetTempPath(), "t30-backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "ERP_Branch.Bak");
            var repository = new DatabaseConfigurationRepository(BranchDatabase);

            // The path is written after a backslash inside the quotes, and the file is still
            // created at that path.
            repository.UpdateDatabase("BACKUP DATABASE [ERP_Branch] To DISK ='\\" + file + "'");
            Assert.True(new FileInfo(file).Length > 0);
            // PGDMP is the header that opens a pg_dump custom-format archive.
            Assert.Equal("PGDMP", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 5));
            // Deleting the folder means the second back-up points into a folder that no longer
            // exists.
            Directory.Delete(folder, true);

            var missing = Assert.Throws<SqlException>(() => repository.UpdateDatabase("BACKUP DATABASE [ERP_Branch] To DISK ='" + file + "'"));
            Assert.Equal(3201, missing.Number);
        }
    }
}
