namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MonthlyEffectsRequest
    {
        public int MasterRequestCode { get; set; }
        public int FactorTypeCode { get; set; }
        public int MonthlyEffectTypeCode { get; set; }
        public virtual WF_FactorType WF_FactorType { get; set; }
        public decimal Amount { get; set; }
        public int BandCode { get; set; }
        public int CalculatedByCode { get; set; }
        public bool IsFixed { get; set; }
        public string Period { get; set; }
        public string PYEAR { get; set; }
    }
}
