using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org6Model
    {
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int Org6Code { get; set; } //#guess
    }
}
