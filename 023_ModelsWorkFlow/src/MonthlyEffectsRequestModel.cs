using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectsRequestModel
    {
        public decimal Amount { get; set; }
        public int BandCode { get; set; }
        public int CalculatedByCode { get; set; }
        public string CalculatedByName { get; set; }
        public bool IsFixed { get; set; }
        public string Period { get; set; }
        public string PYear { get; set; }
    }
}
