using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org5Model
    {
        public string Arabic_Name { get; set; } //#guess
        public int FatherCode { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int Org5Code { get; set; } //#guess
    }
}
