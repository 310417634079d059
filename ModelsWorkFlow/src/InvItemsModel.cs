/*
 * Describes an item by its code, names and item number. UnitCode is nullable, so an item may have
 * no unit.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class InvItemsModel
    {
        public int ItemCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? UnitCode { get; set; }
        public string ItemNumber { get; set; }
    }
}
