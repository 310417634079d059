namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MonthlyEffectsRequest
    {
        public int MonthlyEffectTypeCode { get; set; }
        public virtual WF_FactorType WF_FactorType { get; set; } //#guess?object
        public decimal Amount { get; set; } //#guess
        public int BandCode { get; set; } //#guess
        public int CalculatedByCode { get; set; } //#guess
        public bool IsFixed { get; set; } //#guess
        public string Period { get; set; } //#guess
        public string PYEAR { get; set; } //#guess
    }
}
