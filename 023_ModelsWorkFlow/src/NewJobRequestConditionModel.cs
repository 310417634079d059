using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewJobRequestConditionModel
    {
        public bool IsSelected { get; set; }
        public int MasterRequestCode { get; set; }
        public int ConditionCategoryCode { get; set; } //#guess
        public int ConditionCode { get; set; } //#guess
        public string ConditionName { get; set; } //#guess
    }
}
