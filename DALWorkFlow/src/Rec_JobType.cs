namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Rec_JobType
    {
        public string Arabic_Name { get; set; } //#guess
        public int JobTypeCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
