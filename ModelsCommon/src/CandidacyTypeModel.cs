using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CandidacyTypeModel
    {
        public int? CandidacyTypeCode { get; set; }
    }
}
