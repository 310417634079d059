namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaUnit
    {
        public int FingerAreaProjectCode { get; set; }
        public int FingerAreaUnitCode { get; set; }
        public string CreatedBy { get; set; } //#guess
        public DateTime? CreationDate { get; set; } //#guess
        public int UnitCode { get; set; } //#guess
        public int UnitNumber { get; set; } //#guess
        public virtual FingerAreaProject FingerAreaProject { get; set; } //#guess?nav
    }
}
