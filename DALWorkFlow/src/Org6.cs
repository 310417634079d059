namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Org6
    {
        public bool Closed { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int Org6Code { get; set; } //#guess
    }
}
