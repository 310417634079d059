namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Condition
    {
        public string Arabic_Name { get; set; } //#guess
        public int ConditioncategoryCode { get; set; } //#guess
        public int ConditionCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
