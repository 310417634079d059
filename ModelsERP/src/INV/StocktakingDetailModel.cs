/*
 * One stock-taking line for an item in a store, carrying its StocktakingMasterCode and three
 * nullable decimal balances.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StocktakingDetailModel
    {
        public int? StocktakingMasterCode { get; set; }
        public int? StoreCode { get; set; }
        public int? ItemCode { get; set; }
        public decimal? BookBalance { get; set; }
        public decimal? ActualBalance { get; set; }
        /// <summary>
        /// Difference is a plain stored value; nothing here derives it from the two balances.
        /// </summary>
        public decimal? Difference { get; set; }
    }
}
