using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A nominee of a voting as a voter sees it (IsSelected: the voter's vote), or a vote cast
    /// (VotingCandidate); the results carry the nominee's VotesCount.
    /// </summary>
    public class VotingCandidateModel : IAuditModel
    {
        public int? VotingCandidateCode { get; set; }
        public int VoteSettingID { get; set; }
        public int SecurityUserCode { get; set; }
        public int EmployeeCandidacyCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SectionName { get; set; }
        public bool IsSelected { get; set; }
        public int VotesCount { get; set; }
    }
}
