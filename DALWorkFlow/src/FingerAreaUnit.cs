/*
 * Ties a unit code and unit number to a finger area project, reachable by code and through the
 * FingerAreaProject reference, with creator details.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaUnit
    {
        public int FingerAreaProjectCode { get; set; }
        public int FingerAreaUnitCode { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public int UnitCode { get; set; }
        public int UnitNumber { get; set; }
        public virtual FingerAreaProject FingerAreaProject { get; set; }
    }
}
