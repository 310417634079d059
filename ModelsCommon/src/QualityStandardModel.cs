using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class QualityStandardModel
    {
        public int? QualityStandardCode { get; set; }
    }
}
