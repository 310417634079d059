/*
 * Holds an item's actual balance, which may be null, for an optional store, with a reference back
 * to the item.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class INV_StoreItemsData
    {
        public Nullable<int> StoreCode { get; set; }
        public int ItemCode { get; set; }
        public Nullable<decimal> ActualBalance { get; set; }
        public virtual INV_Items INV_Items { get; set; }
    }
}
