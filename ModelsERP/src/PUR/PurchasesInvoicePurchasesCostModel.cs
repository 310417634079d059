/*
 * Links a purchase invoice to an additional cost type with the amount charged, holding both
 * foreign keys and their navigation models.
 */
namespace Models.ERP.PUR
{
    public class PurchasesInvoicePurchasesCostModel
    {
        public int? PurchasesInvoicePurchasesCostCode { get; set; }
        public int PurchasesInvoiceCode { get; set; }
        public int PurchasesCostCode { get; set; }        
        public decimal Amount { get; set; }        

        public PurchasesInvoiceModel PurchasesInvoice { get; set; }
        public PurchasesCostModel PurchasesCost { get; set; }
    }
}
