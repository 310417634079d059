using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A quality standard (QualityStandard) that candidates are rated on.
    /// </summary>
    public class QualityStandardModel : IAuditModel
    {
        public int? QualityStandardCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
