/*
 * For one item and unit of a purchases order, holds nullable double Quantity and
 * RemainingQuantity, with the Unit text beside UnitCode.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StoreTransactionsBalanceByPurchasesOrderModel
    {
        public int? PurchasesOrderCode { get; set; }
        public int? ItemCode { get; set; }
        public int? UnitCode { get; set; }
        public string Unit { get; set; }
        public double? Quantity { get; set; }
        public double? RemainingQuantity { get; set; }
    }
}
