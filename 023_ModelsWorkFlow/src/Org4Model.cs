using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org4Model
    {
        public string Org4Code { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public int FatherCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
