/*
 * Carries a sales invoice code with English and Arabic names for listing.
 */
namespace Models.ERP.SAL;

public class SalesInvoiceListModel
{
    public int SalesInvoiceCode { get; set; }
    public string? Name { get; set; }
    public string? Arabic_Name { get; set; }
}
