/*
 * Holds one city: its code with an Arabic and an English name.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class City
    {
        public string Arabic_Name { get; set; }
        public int CityCode { get; set; }
        public string Name { get; set; }
    }
}
