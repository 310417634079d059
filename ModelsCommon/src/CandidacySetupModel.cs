using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CandidacySetupModel
    {
        public int AnnualMonthly { get; set; }
        public int? CandidacySetupCode { get; set; }
        public int Year { get; set; }
    }
}
