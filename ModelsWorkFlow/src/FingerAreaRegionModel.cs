/*
 * Describes a finger area region by its nullable code, creator, creation date and the list of its
 * points.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaRegionModel
    {
        public int? FingerAreaRegionCode { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public List<FingerAreaRegionPointModel> FingerAreaRegionPoints { get; set; }
    }
}
