/*
 * Lookup entry for a customer: an integer code plus Arabic and other names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_Customer
    {
        public int CustomerCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
