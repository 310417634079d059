/*
 * Holds one airline entry: a required code with English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirlineModel
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int AirlineCode { get; set; }
    }
}
