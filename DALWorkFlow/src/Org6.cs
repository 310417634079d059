/*
 * Holds an organization entry with an integer code, names and a Closed flag, without a father
 * code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Org6
    {
        public bool Closed { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int Org6Code { get; set; }
    }
}
