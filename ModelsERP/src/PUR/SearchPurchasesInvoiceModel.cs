/*
 * Adds purchase invoice filters to the shared quick-search criteria: serial, date and amount
 * ranges, a supplier and a payment term.
 */
using Models.Base;
using System;

namespace Models.ERP.PUR
{
    public class SearchPurchasesInvoiceModel : QuickSearchModel
    {
        /// <summary>
        /// Each range is a From and To pair of nullable values, so either end can be left unset on
        /// its own.
        /// </summary>
        public int? SrchFromSerial { get; set; }
        public int? SrchToSerial { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public int? SrchSupplierCode { get; set; }
        public int? SrchPaymentTermCode { get; set; }
        public decimal? SrchFromAmount { get; set; }
        public decimal? SrchToAmount { get; set; }
    }
}
