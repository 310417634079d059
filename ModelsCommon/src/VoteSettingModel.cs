using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// The voting of a month of a candidacy round (VoteSetting): users vote from FromDate to ToDate.
    /// </summary>
    public class VoteSettingModel : IAuditModel
    {
        public int? CandidacySetupCode { get; set; }
        public int CandidacyTypeCode { get; set; }
        public int? VoteSettingID { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
