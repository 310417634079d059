/*
 * Adds an amount to the master request with the same MasterRequestCode. The amount is tied to a
 * factor type, band, effect type and calculation code, and to the PYEAR (short) and Period (byte)
 * it applies to.
 */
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
        public double Amount { get; set; }
        public int BandCode { get; set; }
        public int CalculatedByCode { get; set; }
        public bool IsFixed { get; set; }
        public byte Period { get; set; }
        public short PYEAR { get; set; }
    }
}
