/*
 * Extends QuickSearchModel with sales quotation criteria: from/to date and amount pairs, and
 * customer, payment term and price list codes, each nullable so it can be left unset.
 */
using Models.Base;
using System;

namespace Models.ERP.SAL
{
    public class SearchSalesQuotationModel : QuickSearchModel
    {
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public int? SrchCustomerCode { get; set; }
        public int? SrchPaymentTermCode { get; set; }
        public int? SrchPriceListCode { get; set; }
        public decimal? SrchFromAmount { get; set; }
        public decimal? SrchToAmount { get; set; }
    }
}
