/*
 * One line of a store transaction, carrying its StoreTransactionMasterCode, item, unit, quantity,
 * price and expiry. StoreTransactionMasterModel keeps a list of these lines in
 * StoreTransactionDetails.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StoreTransactionDetailModel
    {
        public int? StoreTransactionMasterCode { get; set; }
        public int? StoreTransactionDetailCode { get; set; }
        public int? StoreCode { get; set; }
        public int Indicator { get; set; }
        public double? RemainingQuantity { get; set; }
        public int? ItemCode { get; set; }
        public int? UnitCode { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Quantity is a non-nullable double, so it defaults to 0, unlike the nullable
        /// RemainingQuantity.
        /// </summary>
        public double Quantity { get; set; }
        public decimal? UnitPrice { get; set; }
        public DateTime? ExpireDate { get; set; }
        /// <summary>
        /// The expiry is kept twice: as a nullable DateTime and as a string.
        /// </summary>
        public string StrExpireDate { get; set; }
        public decimal? AdditionalUnit { get; set; }
        public string NoteAr { get; set; }
        public string NoteEn { get; set; }
        /// <summary>
        /// This self-typed reference is never set here, so it stays null unless assigned.
        /// </summary>
        public StoreTransactionDetailModel StoreTransactionDetail { get; set; }
    }
}
