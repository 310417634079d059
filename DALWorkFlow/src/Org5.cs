/*
 * Holds an organization entry with an integer code, an integer father code, names and a Closed
 * flag.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Org5
    {
        public bool Closed { get; set; }
        public string Arabic_Name { get; set; }
        public int FatherCode { get; set; }
        public string Name { get; set; }
        public int Org5Code { get; set; }
    }
}
