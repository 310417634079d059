namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Location
    {
        public int LocationCode { get; set; } //#guess
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
