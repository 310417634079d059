/*
 * Lightweight row for listing purchase invoices by code with English and Arabic names.
 */
namespace Models.ERP.PUR
{
    public class PurchasesInvoiceListModel
    {
        public int PurchasesInvoiceCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
