using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A kind of candidacy employees are nominated for (CandidacyType).
    /// </summary>
    public class CandidacyTypeModel : IAuditModel
    {
        public int? CandidacyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
