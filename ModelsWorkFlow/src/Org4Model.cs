/*
 * Holds one Org4 unit: a string Org4Code, two names and an int FatherCode.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class Org4Model
    {
        public string Org4Code { get; set; }
        public string Arabic_Name { get; set; }
        public int FatherCode { get; set; }
        public string Name { get; set; }
    }
}
