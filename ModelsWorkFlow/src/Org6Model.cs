/*
 * Holds one Org6 unit: an int Org6Code and two names, with no FatherCode.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org6Model
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int Org6Code { get; set; }
    }
}
