/*
 * Describes a stock item by code, item number and names, with a unit code, an optional category
 * code and references to its unit and to its store balance data.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class INV_Items
    {
        public int UnitCode { get; set; }
        public Nullable<int> CategoryCode { get; set; }
        public int ItemCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ItemNumber { get; set; }
        public virtual INV_ItemUnits INV_ItemUnits { get; set; }
        public virtual INV_StoreItemsData INV_StoreItemsData { get; set; }
    }
}
