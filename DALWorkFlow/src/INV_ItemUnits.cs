/*
 * Holds an item unit: its integer code with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class INV_ItemUnits
    {
        public int UnitCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
