/*
 * Carries an item unit's Name and Arabic_Name with a nullable ItemUnitCode that stays null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class ItemUnitModel
    {
        public string Arabic_Name { get; set; }
        public int? ItemUnitCode { get; set; }
        public string Name { get; set; }
    }
}
