using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaModel
    {
        public int? FingerAreaCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; } //#guess
        public DateTime? CreationDate { get; set; } //#guess
        public List<FingerAreaPointModel> FingerAreaPoints { get; set; } //#guess?collection
        public List<FingerAreaProjectDetailModel> FingerAreaProjectDetails { get; set; } //#guess
        public List<int> ListRemovedEmployeesFromArea { get; set; } //#guess?collection
    }
}
