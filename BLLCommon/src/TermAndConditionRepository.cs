/*
 * Keeps versions of the terms in TermsAndConditions, where the highest TermsAndConditionsId is
 * taken as the current one, and logs in UsersTermsAndCondition each time a version was mailed to a
 * user. Readers fetch the current version, one version, or pages of versions and acceptance
 * records. Writers add or edit a version and can set IsFirstLogin on every SecurityUser so that
 * the terms are shown again. HaveOldTermAndCondition and CheckAnyUserUseTermAndCondition are count
 * queries a caller can check before acting. Each write except UpdateIsFirstLoginForAllUser reports
 * through the inherited OperationResult.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;
using Models.Common.Models;

namespace BLL.Common
{
    /// <summary>
    /// The terms and conditions users accept at their first sign-in (TermsAndConditions), and the
    /// record of each acceptance mailed to a user (UsersTermsAndCondition).
    /// </summary>
    public class TermAndConditionRepository : BaseRepository
    {
        public TermAndConditionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The terms in force: the newest; null when there are none.
        /// </summary>
        public TermAndConditionModel GetTermAndCondition()
        {
            // TOP 1 with a descending id picks the highest id; for example, with ids 1, 2 and 5 it
            // returns 5.
            return DapperDataLayer.Query<TermAndConditionModel>(ConnectionString,
                    "SELECT TOP 1 [TermsAndConditionsId], [TermsAndConditions], [Arabic_TermsAndConditions], [Attachment] " +
                    "FROM [dbo].[TermsAndConditions] ORDER BY [TermsAndConditionsId] DESC")
                .FirstOrDefault();
        }

        /// <summary>
        /// One version of the terms by its id; null when there is none.
        /// </summary>
        public TermAndConditionModel GetById(int id)
        {
            // Returns any version, not only the current one.
            return DapperDataLayer.Query<TermAndConditionModel>(ConnectionString,
                    "SELECT [TermsAndConditionsId], [TermsAndConditions], [Arabic_TermsAndConditions], [Attachment] " +
                    "FROM [dbo].[TermsAndConditions] WHERE [TermsAndConditionsId] = @TermsAndConditionsId",
                    new Dictionary<string, object> { { "TermsAndConditionsId", id } })
                .FirstOrDefault();
        }

        public void AddUsersTermsAndCondition(UsersTermsAndConditionModel model)
        {
            // SendDate and both addresses come from the model as given; nothing here fills them.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[UsersTermsAndCondition] ([TermsAndConditionId], [UserCode], [FromEmeil], [ToEmeil], [SendDate]) " +
                "VALUES (@TermsAndConditionId, @UserCode, @FromEmeil, @ToEmeil, @SendDate)",
                new Dictionary<string, object>
                {
                    { "TermsAndConditionId", model.TermsAndConditionId },
                    { "UserCode", model.UserCode },
                    { "FromEmeil", model.FromEmeil },
                    { "ToEmeil", model.ToEmeil },
                    { "SendDate", model.SendDate }
                });
        }

        /// <summary>
        /// Every version of the terms, newest first.
        /// </summary>
        public PagingResult<TermAndConditionModel> GetAllTermAndCondition(PagingRequest pagingRequest)
        {
            // The whole table is read first, and ToPagingResult then works on the in-memory list,
            // so every page reads every row.
            return DapperDataLayer.Query<TermAndConditionModel>(ConnectionString,
                    "SELECT [TermsAndConditionsId], [TermsAndConditions], [Arabic_TermsAndConditions], [Attachment] " +
                    "FROM [dbo].[TermsAndConditions] ORDER BY [TermsAndConditionsId] DESC")
                .AsQueryable().ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Whether any terms were saved before.
        /// </summary>
        public bool HaveOldTermAndCondition()
        {
            // True as soon as one row exists, whether or not any user accepted it.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[TermsAndConditions]", new Dictionary<string, object>()) > 0;
        }

        /// <summary>
        /// Whether any user has accepted (was sent) the given terms.
        /// </summary>
        public bool CheckAnyUserUseTermAndCondition(int termsAndConditionsId)
        {
            // An unknown id returns false.
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[UsersTermsAndCondition] WHERE [TermsAndConditionId] = @TermsAndConditionId",
                new Dictionary<string, object> { { "TermsAndConditionId", termsAndConditionsId } }) > 0;
        }

        /// <summary>
        /// Saves new terms and returns their id.
        /// </summary>
        public int Add(TermAndConditionModel model)
        {
            // The id comes from SCOPE_IDENTITY in the same batch, so it belongs to this insert.
            int id = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[TermsAndConditions] ([TermsAndConditions], [Arabic_TermsAndConditions], [Attachment]) " +
                "VALUES (@TermsAndConditions, @Arabic_TermsAndConditions, @Attachment); SELECT CAST(SCOPE_IDENTITY() AS int)",
                TermParameters(model));
            // For example, a new id of 3 sets 1, and 0 sets 0.
            OperationResult = id > 0 ? 1 : 0;
            return id;
        }

        public void Edit(TermAndConditionModel model)
        {
            // TermParameters has no id key, so adding TermsAndConditionsId here can't raise a
            // duplicate-key error from Dictionary.Add.
            var parameters = TermParameters(model);
            parameters.Add("TermsAndConditionsId", model.TermsAndConditionsId);
            // When no row has the id, nothing is updated and OperationResult takes what Execute
            // returns.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[TermsAndConditions] SET [TermsAndConditions] = @TermsAndConditions, " +
                "[Arabic_TermsAndConditions] = @Arabic_TermsAndConditions, [Attachment] = @Attachment " +
                "WHERE [TermsAndConditionsId] = @TermsAndConditionsId", parameters);
        }

        /// <summary>
        /// Every user is asked to accept the terms again at the next sign-in.
        /// </summary>
        public void UpdateIsFirstLoginForAllUser()
        {
            // There is no WHERE, so every user row is set, including rows already at 1.
            // OperationResult is not touched and keeps its earlier value.
            DapperDataLayer.Execute(ConnectionString, "UPDATE [dbo].[SecurityUser] SET [IsFirstLogin] = 1");
        }

        /// <summary>
        /// The acceptance records of the given terms, newest first.
        /// </summary>
        public List<UsersTermsAndConditionModel> GetUserApproveTermAndCondition(int termsAndConditionsId)
        {
            // No paging; all records of the version come back, with the latest SendDate first.
            return DapperDataLayer.Query<UsersTermsAndConditionModel>(ConnectionString,
                    "SELECT [TermsAndConditionId], [UserCode], [FromEmeil], [ToEmeil], [SendDate] FROM [dbo].[UsersTermsAndCondition] " +
                    "WHERE [TermsAndConditionId] = @TermsAndConditionId ORDER BY [SendDate] DESC",
                    new Dictionary<string, object> { { "TermsAndConditionId", termsAndConditionsId } })
                .ToList();
        }

        /// <summary>
        /// The acceptance records of a user, optionally only where the user is the given employee.
        /// </summary>
        public PagingResult<UsersTermsAndConditionModel> GetUserApproveTermAndConditionForArc(PagingRequest pagingRequest, int userCode, int? employeeCode)
        {
            // A null employeeCode makes @EmployeeCode IS NULL true, so all records of the user are
            // returned. For example, userCode 7 with employeeCode 30 returns records only if user
            // 7's SecurityUser row has EmployeeCode 30, and none otherwise. The inner join drops
            // records whose UserCode has no SecurityUser row, and paging runs in memory after the
            // full read.
            return DapperDataLayer.Query<UsersTermsAndConditionModel>(ConnectionString,
                    "SELECT u.[TermsAndConditionId], u.[UserCode], u.[FromEmeil], u.[ToEmeil], u.[SendDate] " +
                    "FROM [dbo].[UsersTermsAndCondition] u INNER JOIN [dbo].[SecurityUser] s ON s.[SecurityUserCode] = u.[UserCode] " +
                    "WHERE u.[UserCode] = @UserCode AND (@EmployeeCode IS NULL OR s.[EmployeeCode] = @EmployeeCode) ORDER BY u.[SendDate] DESC",
                    new Dictionary<string, object> { { "UserCode", userCode }, { "EmployeeCode", employeeCode } })
                .AsQueryable().ToPagingResult(pagingRequest);
        }

        private static Dictionary<string, object> TermParameters(TermAndConditionModel model)
        {
            // Add and Edit both use these keys, which match their @ placeholders. A new dictionary
            // is built on each call, so the extra key Edit adds stays in that call.
            return new Dictionary<string, object>
            {
                { "TermsAndConditions", model.TermsAndConditions },
                { "Arabic_TermsAndConditions", model.Arabic_TermsAndConditions },
                { "Attachment", model.Attachment }
            };
        }
    }
}
