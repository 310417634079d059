using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MasterRequestsConditionModel
    {
        public bool IsSelected { get; set; }
        public int MasterRequestCode { get; set; }
        public int ConditionCategoryCode { get; set; } //#guess
        public string ConditionName { get; set; } //#guess
        public bool IsMandatory { get; set; } //#guess
        public int PositionConditionCode { get; set; } //#guess
    }
}
