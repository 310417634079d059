/*
 * Adds purchase quotation filters to the shared quick-search criteria: a supplier, a consolidated
 * request, and quotation and shipment date ranges.
 */
using Models.Base;
using System;

namespace Models.ERP.PUR
{
    public class SearchPurchasesQuotationModel : QuickSearchModel
    {
        public int? SupplierCode { get; set; }
        public int? ConslidatedPurchasesRequestCode { get; set; }
        /// <summary>
        /// Each From and To date is nullable on its own, so either end of a range can be left
        /// unset.
        /// </summary>
        public DateTime? FromPurchasesQuotationDate { get; set; }
        public DateTime? ToPurchasesQuotationDate { get; set; }
        public DateTime? FromShipmentDate { get; set; }
        public DateTime? ToShipmentDate { get; set; }
    }
}
