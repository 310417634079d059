/*
 * Reads and writes a security user's pay slip privilege. The privilege is one PaySlipPrivilegeUser
 * row holding the salary type, plus PaySlipPrivilegeLevel rows, one per level code, keyed by that
 * row's id. GetByUserCode reads the two tables with separate queries. SavePaySlipPrivilege and
 * EditPaySlipPrivilege each write both tables inside one transaction and share InsertLevels, so
 * the privilege row and its levels are committed together or not at all.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Dapper;
using Models.Attendance;
using Models.Base;

namespace BLL.Extra
{
    /// <summary>
    /// The pay slip privileges of the security users (PaySlipPrivilegeUser), each with the employee
    /// levels it opens (PaySlipPrivilegeLevel): one privilege a user.
    /// </summary>
    public class PaySlipPrivilegeRepository : BaseRepository
    {
        /// <summary>
        /// The connection string handed to the base is the one that every query and transaction
        /// below opens.
        /// </summary>
        public PaySlipPrivilegeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The salary types a pay slip privilege may open, in both languages.
        /// </summary>
        public static List<LookupModel> GetSalaryTypes()
        {
            // A new list is built on each call, so a caller that changes it affects no other
            // caller.
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = 1, LookupName = "Basic salary", LookupNameAr = "الراتب الأساسي" },
                new LookupModel { LookupCode = 2, LookupName = "Gross salary", LookupNameAr = "إجمالي الراتب" },
                new LookupModel { LookupCode = 3, LookupName = "Net salary", LookupNameAr = "صافي الراتب" }
            };
        }

        /// <summary>
        /// The user's privilege with its levels, or null when the user has none.
        /// </summary>
        public PaySlipPrivilegeModel GetByUserCode(int securityUserCode)
        {
            // The user's row is read first because its id is needed to read the levels; if several
            // rows match, the first one returned is taken.
            var model = DapperDataLayer.Query<PaySlipPrivilegeModel>(ConnectionString,
                "SELECT [PaySlipPrivilegeId], [SecurityUserCode], [SalaryTypeCode], [CreationDate], [CreatedBy], [ModifyDate], [ModifyBy] " +
                "FROM [dbo].[PaySlipPrivilegeUser] WHERE [SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).FirstOrDefault();
            if (model == null)
                return null;
            // Only LevelCode is selected, so the other properties of each level model keep their
            // defaults; the levels come sorted by code.
            model.PaySlipPrivilegeLevels = DapperDataLayer.Query<PaySlipPrivilegeLevelsModel>(ConnectionString,
                "SELECT [LevelCode] FROM [dbo].[PaySlipPrivilegeLevel] WHERE [PaySlipPrivilegeId] = @PaySlipPrivilegeId ORDER BY [LevelCode]",
                new Dictionary<string, object> { { "PaySlipPrivilegeId", model.PaySlipPrivilegeId } }).ToList();
            return model;
        }

        /// <summary>
        /// Adds the privilege with these levels; returns the new privilege's id (0 when nothing was written).
        /// </summary>
        public int SavePaySlipPrivilege(List<PaySlipPrivilegeLevelsModel> levels, PaySlipPrivilegeModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // SCOPE_IDENTITY gives the identity made by this INSERT in the same batch. It
                    // is cast to int so ExecuteScalar<int> can read it, and the id is written back
                    // onto the caller's model.
                    model.PaySlipPrivilegeId = connection.ExecuteScalar<int>(
                        "INSERT INTO [dbo].[PaySlipPrivilegeUser] ([SecurityUserCode], [SalaryTypeCode], [CreationDate], [CreatedBy]) " +
                        "VALUES (@SecurityUserCode, @SalaryTypeCode, @CreationDate, @CreatedBy); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        new { model.SecurityUserCode, model.SalaryTypeCode, model.CreationDate, model.CreatedBy }, transaction);
                    // The levels come from the levels argument, not from
                    // model.PaySlipPrivilegeLevels.
                    InsertLevels(connection, transaction, model.PaySlipPrivilegeId, levels);
                    // If the level insert throws, Commit is never reached, and disposing the
                    // uncommitted transaction rolls back the privilege row as well.
                    transaction.Commit();
                }
            }
            OperationResult = model.PaySlipPrivilegeId;
            return OperationResult;
        }

        /// <summary>
        /// Changes the privilege's salary type and replaces its levels with the model's; returns the rows
        /// of the privilege changed (0 when it no longer exists).
        /// </summary>
        public int EditPaySlipPrivilege(PaySlipPrivilegeModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    OperationResult = connection.Execute(
                        "UPDATE [dbo].[PaySlipPrivilegeUser] SET [SalaryTypeCode] = @SalaryTypeCode, [ModifyDate] = @ModifyDate, [ModifyBy] = @ModifyBy " +
                        "WHERE [PaySlipPrivilegeId] = @PaySlipPrivilegeId",
                        new { model.SalaryTypeCode, model.ModifyDate, model.ModifyBy, model.PaySlipPrivilegeId }, transaction);
                    // Levels are replaced rather than merged: all old rows are deleted and the
                    // model's list is inserted. A null or empty list therefore leaves the
                    // privilege with no levels. This step runs even when the UPDATE matched no
                    // row.
                    connection.Execute("DELETE FROM [dbo].[PaySlipPrivilegeLevel] WHERE [PaySlipPrivilegeId] = @PaySlipPrivilegeId",
                        new { model.PaySlipPrivilegeId }, transaction);
                    InsertLevels(connection, transaction, model.PaySlipPrivilegeId, model.PaySlipPrivilegeLevels);
                    transaction.Commit();
                }
            }
            // The value is the UPDATE's row count; the level rows deleted and inserted are not
            // counted.
            return OperationResult;
        }

        private static void InsertLevels(SqlConnection connection, SqlTransaction transaction, int paySlipPrivilegeId, List<PaySlipPrivilegeLevelsModel> levels)
        {
            if (levels == null || levels.Count == 0)
                return;
            // Dapper runs the INSERT once per element of the sequence. Distinct drops repeated
            // codes, so levels 3, 5, 3 insert two rows, 3 and 5.
            connection.Execute("INSERT INTO [dbo].[PaySlipPrivilegeLevel] ([PaySlipPrivilegeId], [LevelCode]) VALUES (@PaySlipPrivilegeId, @LevelCode)",
                levels.Select(p => p.LevelCode).Distinct().Select(levelCode => new { PaySlipPrivilegeId = paySlipPrivilegeId, LevelCode = levelCode }), transaction);
        }
    }
}
