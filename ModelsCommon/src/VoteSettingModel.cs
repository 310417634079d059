using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class VoteSettingModel
    {
        public int? CandidacySetupCode { get; set; }
        public int CandidacyTypeCode { get; set; }
        public int? VoteSettingID { get; set; }
        public int Year { get; set; }
    }
}
