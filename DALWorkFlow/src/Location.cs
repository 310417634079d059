/*
 * Holds a location: its integer code with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Location
    {
        public int LocationCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
