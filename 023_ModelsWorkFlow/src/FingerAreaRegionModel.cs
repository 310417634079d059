using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaRegionModel
    {
        public int? FingerAreaRegionCode { get; set; }
        public string CreatedBy { get; set; } //#guess
        public DateTime? CreationDate { get; set; } //#guess
        public List<FingerAreaRegionPointModel> FingerAreaRegionPoints { get; set; } //#guess?collection
    }
}
