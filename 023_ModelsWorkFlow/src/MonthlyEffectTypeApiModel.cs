using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectTypeApiModel
    {
        public int MonthlyEffectTypeCode { get; set; }
    }
}
