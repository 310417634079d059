/*
 * Extends QuickSearchModel with optional sales invoice criteria: from/to pairs for serial, date
 * and amount, plus customer and payment term codes.
 */
using Models.Base;
using System;

namespace Models.ERP.SAL
{
    public class SearchSalesInvoiceModel : QuickSearchModel
    {
        public int? SrchFromSerial { get; set; }
        public int? SrchToSerial { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public int? SrchCustomerCode { get; set; }
        public int? SrchPaymentTermCode { get; set; }
        public decimal? SrchFromAmount { get; set; }
        public decimal? SrchToAmount { get; set; }
    }
}
