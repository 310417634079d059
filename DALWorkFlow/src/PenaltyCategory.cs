namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class PenaltyCategory
    {
        public int PenaltyCategoryCode { get; set; } //#guess
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
