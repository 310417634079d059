/*
 * One item line of a store transaction request: the item, its unit and the quantity asked for,
 * with the nullable quantity supplied and the item's average cost.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class StoreTransactionRequestsDetailsModel
    {
        public int ItemCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal? QuantitySupplied { get; set; }
        public int StoreTransactionRequestDetailCode { get; set; }
        public string ItemName { get; set; }
        public string UnitName { get; set; }
        public int MasterRequestCode { get; set; }
        public double AverageCost { get; set; }
        public string ItemNumber { get; set; }
        public int? ItemUnitCode { get; set; }
        /// <summary>
        /// Back reference to the request whose detail list holds this line.
        /// </summary>
        public StoreTransactionRequestsModel WF_StoreTransactionRequests { get; set; }
    }
}
