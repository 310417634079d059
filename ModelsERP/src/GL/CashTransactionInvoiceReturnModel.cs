/*
 * Links a cash transaction to one purchase or sales invoice or return, and carries the total,
 * paid, remaining and entered amounts for that row. Each of the four computed strings picks the
 * first non-null code in this order: purchase invoice, purchase return, sales invoice, sales
 * return. It then reads the date, serial or label from the navigation property that matches that
 * code.
 */
namespace Models.ERP.GL;
public class CashTransactionInvoiceReturnModel
{
    public int? CashTransactionInvoiceReturnCode { get; set; }
    public string? Title { get; set; }
    public int CashTransactionCode { get; set; }
    public int? PurchasesInvoiceCode { get; set; }
    public int? PurchasesInvoiceReturnCode { get; set; }
    public int? SalesInvoiceCode { get; set; }
    public int? SalesInvoiceReturnCode { get; set; }

    public decimal TotalAmount { get; set; }
    public decimal PaidAmount { get; set; }
    public decimal RemainingAmount { get; set; }
    public decimal Amount { get; set; }
    public bool IsEditable { get; set; }

    /// <summary>
    /// Yields null, not empty, when the chosen code is set but its navigation property is not
    /// loaded; it is empty only when all four codes are null.
    /// </summary>
    public string? RowDateStr =>
     PurchasesInvoiceCode is not null ? PurchasesInvoice?.PurchasesInvoiceDate.ToString("yyyy-MM-dd") :
     PurchasesInvoiceReturnCode is not null ? PurchasesInvoiceReturn?.PurchasesInvoiceReturnDate.ToString("yyyy-MM-dd") :
     SalesInvoiceCode is not null ? SalesInvoice?.SalesInvoiceDate.ToString("yyyy-MM-dd") :
     SalesInvoiceReturnCode is not null ? SalesInvoiceReturn?.SalesInvoiceReturnDate.ToString("yyyy-MM-dd")
     : string.Empty;

    public string? RowSerialStr =>
     PurchasesInvoiceCode is not null ? PurchasesInvoice?.PurchasesInvoiceSerial.ToString() :
     PurchasesInvoiceReturnCode is not null ? PurchasesInvoiceReturn?.PurchasesInvoiceReturnSerial.ToString() :
     SalesInvoiceCode is not null ? SalesInvoice?.SalesInvoiceSerial.ToString() :
     SalesInvoiceReturnCode is not null ? SalesInvoiceReturn?.SalesInvoiceReturnSerial.ToString()
     : string.Empty;

    /// <summary>
    /// Depends only on the codes, not on loaded navigation properties, so it is non-null even when
    /// the date and serial are null.
    /// </summary>
    public string RowTypeStr =>
     PurchasesInvoiceCode is not null ? Models.ERP.Resources.PUR.PurchaseRes.PurchasesInvoiceLabel :
     PurchasesInvoiceReturnCode is not null ? Models.ERP.Resources.PUR.PurchaseRes.PurchasesInvoiceReturnLabel :
     SalesInvoiceCode is not null ? Models.ERP.Resources.SAL.SaleRes.SalesInvoiceLabel :
     SalesInvoiceReturnCode is not null ? Models.ERP.Resources.SAL.SaleRes.SalesInvoiceReturnLabel
     : string.Empty;

    /// <summary>
    /// A null date or serial joins as an empty segment and leaves the separators in place, giving
    /// for example "label ---  --- ".
    /// </summary>
    public string RowLabelStr => RowTypeStr + " --- " + RowSerialStr + " --- " + RowDateStr;


    public CashTransactionModel? CashTransaction { get; set; }
    public Models.ERP.PUR.PurchasesInvoiceModel? PurchasesInvoice { get; set; }
    public Models.ERP.PUR.PurchasesInvoiceReturnModel? PurchasesInvoiceReturn { get; set; }
    public Models.ERP.SAL.SalesInvoiceModel? SalesInvoice { get; set; }
    public Models.ERP.SAL.SalesInvoiceReturnModel? SalesInvoiceReturn { get; set; }
}
