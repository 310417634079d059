using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaUnitModel
    {
        public int FingerAreaProjectCode { get; set; }
        public int FingerAreaUnitCode { get; set; }
        public string CreatedBy { get; set; } //#guess
        public DateTime? CreationDate { get; set; } //#guess
        public int UnitCode { get; set; } //#guess
        public int UnitNumber { get; set; } //#guess
    }
}
