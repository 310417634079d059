/*
 * Carries a consolidated purchase request code, an order date and the list of quotation detail
 * rows to compare.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.PUR
{
    public class ComparePurchasesQuotationModel
    {

        public int ConslidatedPurchasesRequestCode { get; set; }
        public DateTime PurchasesOrderDate { get; set; }

        public List<ComparePurchasesQuotationDetailModel> ComparePurchasesQuotationDetails { get; set; }
    }
}
