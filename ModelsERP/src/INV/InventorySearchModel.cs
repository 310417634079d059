/*
 * Adds an optional item and an optional date to the shared quick-search criteria.
 */
using Models.Base;
using System;

namespace Models.ERP.INV
{
    public class InventorySearchModel : QuickSearchModel
    {
        public int? SrchItemCardCode { get; set; }
        public DateTime? SrchDate { get; set; }
    }
}
