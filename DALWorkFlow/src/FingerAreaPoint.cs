/*
 * Holds one point id that belongs to a finger area by its code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaPoint
    {
        public int FingerAreaPointId { get; set; }
        public int FingerAreaCode { get; set; }
    }
}
