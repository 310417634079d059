/*
 * Holds one monthly effect type: its code, an Arabic name and a second name, and a related request
 * id.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectTypeModel
    {
        public int MonthlyEffectTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int RelatedRequestId { get; set; }
    }
}
