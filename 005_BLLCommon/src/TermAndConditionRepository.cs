using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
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
            return DapperDataLayer.Query<TermAndConditionModel>(ConnectionString,
                    "SELECT [TermsAndConditionsId], [TermsAndConditions], [Arabic_TermsAndConditions], [Attachment] " +
                    "FROM [dbo].[TermsAndConditions] WHERE [TermsAndConditionsId] = @TermsAndConditionsId",
                    new Dictionary<string, object> { { "TermsAndConditionsId", id } })
                .FirstOrDefault();
        }

        public void AddUsersTermsAndCondition(UsersTermsAndConditionModel model)
        {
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
    }
}
