/*
 * Names an item unit by its UnitCode, Name and Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class InvItemUnitsModel
    {
        public int UnitCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
