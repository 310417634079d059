/*
 * Holds one point id that belongs to a finger area region by its code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaRegionPoint
    {
        public int FingerAreaRegionPointId { get; set; }
        public int FingerAreaRegionCode { get; set; }
    }
}
