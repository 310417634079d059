/*
 * Records and reports the votes users cast for the nominees of a voting, the nominees being the
 * employee candidacies of the voting's round. The voting is resolved through
 * VoteSettingRepository: by year, month and optional type when a search gives them, else the one
 * open today. Nominees are read fresh from EmployeeCandidacy, then marked in memory with the
 * voter's choices or with vote totals. Casting votes replaces everything the user had cast in the
 * open voting.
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
    /// The votes users cast for the nominees of a voting (VotingCandidate): a nominee is an
    /// employee candidacy of the voting's candidacy round.
    /// </summary>
    public class VotingCandidateRepository : BaseRepository
    {
        public VotingCandidateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Whether a voting is open today.
        /// </summary>
        public bool CheckVotingSetting()
        {
            return new VoteSettingRepository(ConnectionString, LanguageId).GetCurrentVoteSetting() != null;
        }

        /// <summary>
        /// The nominees of the voting, each marked IsSelected when the voter voted for them.
        /// </summary>
        public List<VotingCandidateModel> GetVotingCandidateDetails(IdealEmployeeSearch search)
        {
            // No matching voting gives an empty list rather than nominees of no voting.
            VoteSettingModel voteSetting = FindVoteSetting(search);
            if (voteSetting == null)
            {
                return new List<VotingCandidateModel>();
            }
            // Only the candidacy codes of this voter's votes are kept, to test against each
            // nominee.
            List<int> votes = Votes(voteSetting.VoteSettingID.Value, search.SrchUserId).Select(p => p.EmployeeCandidacyCode).ToList();
            List<VotingCandidateModel> nominees = Nominees(voteSetting);
            nominees.ForEach(p => p.IsSelected = votes.Contains(p.EmployeeCandidacyCode));
            return nominees;
        }

        /// <summary>
        /// The nominees of the voting with the number of votes each has, most votes first.
        /// </summary>
        public List<VotingCandidateModel> GetVotingResultDetails(IdealEmployeeSearch search)
        {
            VoteSettingModel voteSetting = FindVoteSetting(search);
            if (voteSetting == null)
            {
                return new List<VotingCandidateModel>();
            }
            // GROUP BY makes each candidacy code appear once, so the dictionary keys cannot clash.
            var counts = DapperDataLayer.Query<VotingCandidateModel>(ConnectionString,
                    "SELECT [EmployeeCandidacyCode], COUNT(1) AS [VotesCount] FROM [dbo].[VotingCandidate] WHERE [VoteSettingID] = @VoteSettingID GROUP BY [EmployeeCandidacyCode]",
                    new Dictionary<string, object> { { "VoteSettingID", voteSetting.VoteSettingID } })
                .ToDictionary(p => p.EmployeeCandidacyCode, p => p.VotesCount);
            List<VotingCandidateModel> nominees = Nominees(voteSetting);
            // Nominees nobody voted for get 0; votes for candidacies outside the round do not
            // appear.
            nominees.ForEach(p => p.VotesCount = counts.TryGetValue(p.EmployeeCandidacyCode, out int count) ? count : 0);
            // Ties in votes fall back to employee name order.
            return nominees.OrderByDescending(p => p.VotesCount).ThenBy(p => p.EmployeeName).ToList();
        }

        /// <summary>
        /// The votes the user cast in the voting open today.
        /// </summary>
        public List<VotingCandidateModel> GetVotingCandidatesByUser(int securityUserCode)
        {
            VoteSettingModel voteSetting = new VoteSettingRepository(ConnectionString, LanguageId).GetCurrentVoteSetting();
            return voteSetting == null ? new List<VotingCandidateModel>() : Votes(voteSetting.VoteSettingID.Value, securityUserCode);
        }

        /// <summary>
        /// Replaces the user's votes in the voting open today by the selected nominees.
        /// OperationResult is the rows written; 0 when no voting is open.
        /// </summary>
        public void AddRange(List<VotingCandidateModel> votingCandidates, int securityUserCode)
        {
            // No open voting leaves the stored votes untouched.
            VoteSettingModel voteSetting = new VoteSettingRepository(ConnectionString, LanguageId).GetCurrentVoteSetting();
            if (voteSetting == null)
            {
                OperationResult = 0;
                return;
            }
            var parameters = new Dictionary<string, object> { { "VoteSettingID", voteSetting.VoteSettingID }, { "SecurityUserCode", securityUserCode } };
            // Deleting first makes the call a replacement: a null list, or one with nothing
            // selected, just clears the user's votes.
            int rows = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[VotingCandidate] WHERE [VoteSettingID] = @VoteSettingID AND [SecurityUserCode] = @SecurityUserCode", parameters);
            // Only selected entries are inserted, one statement each; a nominee listed twice is
            // inserted twice.
            foreach (var candidate in (votingCandidates ?? new List<VotingCandidateModel>()).Where(p => p.IsSelected))
            {
                rows += DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[VotingCandidate] ([VoteSettingID], [SecurityUserCode], [EmployeeCandidacyCode]) VALUES (@VoteSettingID, @SecurityUserCode, @EmployeeCandidacyCode)",
                    new Dictionary<string, object>(parameters) { { "EmployeeCandidacyCode", candidate.EmployeeCandidacyCode } });
            }
            // The count adds deleted and inserted rows; e.g. replacing two old votes with three
            // new ones gives 5.
            OperationResult = rows;
        }

        private VoteSettingModel FindVoteSetting(IdealEmployeeSearch search)
        {
            var voteSettings = new VoteSettingRepository(ConnectionString, LanguageId);
            if (search.SrchYear.HasValue && search.SrchMonth.HasValue)
            {
                // GetAll(null) lists every voting newest first. When several rounds vote in that
                // month and no type is given, the first in that order is taken.
                return voteSettings.GetAll(null).FirstOrDefault(p => p.Year == search.SrchYear && p.Month == search.SrchMonth
                    && (!search.SrchCandidacyTypeCode.HasValue || p.CandidacyTypeCode == search.SrchCandidacyTypeCode));
            }
            return voteSettings.GetCurrentVoteSetting();
        }

        /// <summary>
        /// IsSelected is set to true in SQL because every row read here is a vote the user cast.
        /// </summary>
        private List<VotingCandidateModel> Votes(int voteSettingId, int securityUserCode)
        {
            return DapperDataLayer.Query<VotingCandidateModel>(ConnectionString,
                    "SELECT [VotingCandidateCode], [VoteSettingID], [SecurityUserCode], [EmployeeCandidacyCode], CAST(1 AS bit) AS [IsSelected] " +
                    "FROM [dbo].[VotingCandidate] WHERE [VoteSettingID] = @VoteSettingID AND [SecurityUserCode] = @SecurityUserCode",
                    new Dictionary<string, object> { { "VoteSettingID", voteSettingId }, { "SecurityUserCode", securityUserCode } })
                .ToList();
        }

        private List<VotingCandidateModel> Nominees(VoteSettingModel voteSetting)
        {
            // The same column name serves employees and sections, in Arabic or default form.
            string name = LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]";
            // VoteSettingID is echoed from the parameter into each row. The inner join drops
            // candidacies without an employee, while a missing section leaves SectionName null.
            return DapperDataLayer.Query<VotingCandidateModel>(ConnectionString,
                    "SELECT @VoteSettingID AS [VoteSettingID], c.[EmployeeCandidacyCode], c.[EmployeeCode], e." + name + " AS [EmployeeName], s." + name + " AS [SectionName] " +
                    "FROM [dbo].[EmployeeCandidacy] c INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = c.[EmployeeCode] " +
                    "LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = c.[SectionCode] " +
                    "WHERE c.[CandidacySetupCode] = @CandidacySetupCode ORDER BY e." + name,
                    new Dictionary<string, object> { { "VoteSettingID", voteSetting.VoteSettingID }, { "CandidacySetupCode", voteSetting.CandidacySetupCode } })
                .ToList();
        }
    }
}
