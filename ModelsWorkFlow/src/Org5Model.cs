/*
 * Holds one Org5 unit: an int Org5Code, two names and an int FatherCode.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org5Model
    {
        public string Arabic_Name { get; set; }
        public int FatherCode { get; set; }
        public string Name { get; set; }
        public int Org5Code { get; set; }
    }
}
