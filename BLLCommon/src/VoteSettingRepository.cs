/*
 * Reads and writes the votings of candidacy rounds, joining each VoteSetting row to its round to
 * get the candidacy type. Every read goes through Query with a fixed WHERE fragment and returns
 * the newest year and month first. Add and Edit first refuse a month already taken by any round of
 * the same candidacy type. In that case they set OperationResult to -1, which callers read after
 * the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The votings of the candidacy rounds (VoteSetting), one a month of a round.
    /// </summary>
    public class VoteSettingRepository : BaseRepository
    {
        /// <summary>
        /// The trailing space lets Query append WHERE. The inner join leaves out any voting whose
        /// round row is missing.
        /// </summary>
        private const string Select =
            "SELECT v.[VoteSettingID], v.[CandidacySetupCode], s.[CandidacyTypeCode], v.[Year], v.[Month], v.[FromDate], v.[ToDate] " +
            "FROM [dbo].[VoteSetting] v INNER JOIN [dbo].[CandidacySetup] s ON s.[CandidacySetupCode] = v.[CandidacySetupCode] ";

        public VoteSettingRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The votings of the round (of every round when none is given), newest first.
        /// </summary>
        public List<VoteSettingModel> GetAll(int? candidacySetupCode)
        {
            // A null code makes the condition true for every row.
            return Query("(@CandidacySetupCode IS NULL OR v.[CandidacySetupCode] = @CandidacySetupCode)",
                new Dictionary<string, object> { { "CandidacySetupCode", candidacySetupCode } });
        }

        public VoteSettingModel GetById(int voteSettingId)
        {
            return Query("v.[VoteSettingID] = @VoteSettingID", new Dictionary<string, object> { { "VoteSettingID", voteSettingId } }).FirstOrDefault();
        }

        /// <summary>
        /// The voting open today, or null.
        /// </summary>
        public VoteSettingModel GetCurrentVoteSetting()
        {
            // Both ends are inclusive and compared with today's midnight. When votings overlap,
            // the one with the latest year and month is returned.
            return Query("v.[FromDate] <= @Today AND v.[ToDate] >= @Today", new Dictionary<string, object> { { "Today", DateTime.Today } }).FirstOrDefault();
        }

        /// <summary>
        /// Whether the round has another voting for the same month.
        /// </summary>
        public bool CheckDuplicateVoteSettingRequest(VoteSettingModel model)
        {
            // Excluding the model's own id lets an edited voting keep its month without finding
            // itself.
            return Query("v.[CandidacySetupCode] = @CandidacySetupCode AND v.[Year] = @Year AND v.[Month] = @Month",
                    new Dictionary<string, object> { { "CandidacySetupCode", model.CandidacySetupCode }, { "Year", model.Year }, { "Month", model.Month } })
                .Any(p => p.VoteSettingID != model.VoteSettingID);
        }

        /// <summary>
        /// Adds the voting and returns its id; OperationResult is -1, and nothing is added, when a
        /// round of the same candidacy type votes in that month already.
        /// </summary>
        public int Add(VoteSettingModel model)
        {
            // This check is wider than CheckDuplicateVoteSettingRequest: it looks across every
            // round of the candidacy type, not only this round.
            if (MonthHasVoteSetting(model))
            {
                OperationResult = -1;
                return 0;
            }
            // SCOPE_IDENTITY returns the id generated by this insert, cast to int for the scalar
            // read.
            int id = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[VoteSetting] ([CandidacySetupCode], [Year], [Month], [FromDate], [ToDate]) " +
                "VALUES (@CandidacySetupCode, @Year, @Month, @FromDate, @ToDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                Parameters(model));
            OperationResult = id > 0 ? 1 : 0;
            return id;
        }

        public void Edit(VoteSettingModel model)
        {
            if (MonthHasVoteSetting(model))
            {
                OperationResult = -1;
                return;
            }
            // OperationResult is the number of rows updated, 0 when no voting has that id.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[VoteSetting] SET [CandidacySetupCode] = @CandidacySetupCode, [Year] = @Year, [Month] = @Month, " +
                "[FromDate] = @FromDate, [ToDate] = @ToDate WHERE [VoteSettingID] = @VoteSettingID",
                Parameters(model));
        }

        private bool MonthHasVoteSetting(VoteSettingModel model)
        {
            // The candidacy type is looked up from the round; a null round code is passed as 0.
            int candidacyTypeCode = new CandidacySetupRepository(ConnectionString, LanguageId).GetTypeForCandidacySetup(model.CandidacySetupCode.GetValueOrDefault());
            return Query("s.[CandidacyTypeCode] = @CandidacyTypeCode AND v.[Year] = @Year AND v.[Month] = @Month",
                    new Dictionary<string, object> { { "CandidacyTypeCode", candidacyTypeCode }, { "Year", model.Year }, { "Month", model.Month } })
                .Any(p => p.VoteSettingID != model.VoteSettingID);
        }

        /// <summary>
        /// The fragment is spliced into the SQL text, while values travel as parameters.
        /// </summary>
        private List<VoteSettingModel> Query(string where, Dictionary<string, object> parameters)
        {
            return DapperDataLayer.Query<VoteSettingModel>(ConnectionString,
                    Select + "WHERE " + where + " ORDER BY v.[Year] DESC, v.[Month] DESC", parameters)
                .ToList();
        }

        private static Dictionary<string, object> Parameters(VoteSettingModel model)
        {
            return new Dictionary<string, object>
            {
                { "VoteSettingID", model.VoteSettingID },
                { "CandidacySetupCode", model.CandidacySetupCode },
                { "Year", model.Year },
                { "Month", model.Month },
                { "FromDate", model.FromDate },
                { "ToDate", model.ToDate }
            };
        }
    }
}
