/*
 * Holds the path strings for the sales area, grouped by resource: a base segment such as
 * "SalesInvoice", and action paths built as base + "/" + action, so GetSalesInvoiceSerial is
 * "SalesInvoice/GetSalesInvoiceSerial". Every member is const, so each concatenation is folded at
 * compile time. Each value is usable anywhere a constant expression is required. The class is
 * static and holds no state.
 */
namespace ERPWeb.Areas.SAL;

public static class ApiEndPoints
{
    /// <summary>
    /// The two status paths share this base segment and differ only in the action part.
    /// </summary>
    public const string CommonList = "CommonList";
    public const string GetSalesQuotationStatus = CommonList + "/" + "GetSalesQuotationStatus";
    public const string GetSalesInvoiceStatus = CommonList + "/" + "GetSalesInvoiceStatus";

    /// <summary>
    /// No path is built from this segment here, so the bare "SalesSetting" is the whole value.
    /// </summary>
    public const string SalesSetting = "SalesSetting";

    public const string DiscountType = "DiscountType";
    public const string GetDiscountTypePaged = DiscountType + "/" + "GetDiscountTypePaged";
    /// <summary>
    /// "GetList" is the action name for DiscountType, PriceList and SalesInvoice alike. Only the
    /// prefix tells them apart, e.g. "DiscountType/GetList" versus "PriceList/GetList".
    /// </summary>
    public const string GetDiscountTypeList = DiscountType + "/" + "GetList";
    public const string DiscountTypeCheckExistDefaultItem = DiscountType + "/" + "CheckIfExistDefaultItem";
    /// <summary>
    /// The derived constants refer to the base constant rather than repeating the literal, so
    /// renaming PriceList changes all four PriceList paths together. Const values are copied into
    /// assemblies that use them, so those assemblies must be rebuilt to see a change.
    /// </summary>
    public const string PriceList = "PriceList";
    public const string GetPriceListSearch = PriceList + "/" + "GetPriceListSearch";
    public const string GetPriceListList = PriceList + "/" + "GetList";
    public const string PriceListDownloadTemplateFile = PriceList + "/" + "DownloadTemplateFile";
    public const string GetNewestItemPriceFromPriceList = PriceList + "/" + "GetNewestItemPriceFromPriceList";

    public const string SalesQuotation = "SalesQuotation";
    public const string GetSalesQuotationSearch = SalesQuotation + "/" + "GetSalesQuotationSearch";
    public const string GetSalesQuotationsList = SalesQuotation + "/" + "GetSalesQuotationsList";
    public const string ChangeQuotationStatus = SalesQuotation + "/" + "ChangeQuotationStatus";

    public const string SalesOrder = "SalesOrder";
    public const string GetSalesOrderSearch = SalesOrder + "/" + "GetSalesOrderSearch";
    public const string GetSalesOrdersList = SalesOrder + "/" + "GetSalesOrdersList";
    public const string GetSalesOrderDetails = SalesOrder + "/" + "GetSalesOrderDetails";
    public const string GetSalesOrderWithoutInvoices = SalesOrder + "/" + "GetSalesOrderWithoutInvoices";

    /// <summary>
    /// Every invoice action, including both journal-header actions and the unpaid lookup, hangs off
    /// this one segment.
    /// </summary>
    public const string SalesInvoice = "SalesInvoice";
    public const string GetSalesInvoiceDetails = SalesInvoice + "/" + "GetSalesInvoiceDetails";
    public const string GetSalesInvoiceSearch = SalesInvoice + "/" + "GetSalesInvoiceSearch";
    public const string InitializeSalesInvoice = SalesInvoice + "/" + "InitializeSalesInvoice";
    public const string GetSalesInvoiceSerial = SalesInvoice + "/" + "GetSalesInvoiceSerial";
    public const string GetOrderDetailsAsInvoiceDetails = SalesInvoice + "/" + "GetOrderDetailsAsInvoiceDetails";
    public const string GetSalesInvoiceList = SalesInvoice + "/" + "GetList";
    public const string ChangeInvoiceStatus = SalesInvoice + "/" + "ChangeInvoiceStatus";
    public const string SaveInvoiceJournalHeader = SalesInvoice + "/" + "SaveInvoiceJournalHeader";
    public const string CancelInvoiceJournalHeader = SalesInvoice + "/" + "CancelInvoiceJournalHeader";
    public const string GetCustomerUnPaidInvoices = SalesInvoice + "/" + "GetCustomerUnPaidInvoices";

    public const string SalesInvoiceReturn = "SalesInvoiceReturn";
    public const string GetSalesInvoiceReturnDetails = SalesInvoiceReturn + "/" + "GetSalesInvoiceReturnDetails";
    public const string GetSalesInvoiceReturnSearch = SalesInvoiceReturn + "/" + "GetSalesInvoiceReturnSearch";
    public const string GetSalesInvoiceForReturn = SalesInvoiceReturn + "/" + "GetSalesInvoiceForReturn";
    public const string ChangeInvoiceReturnStatus = SalesInvoiceReturn + "/" + "ChangeInvoiceReturnStatus";
    public const string SaveInvoiceReturnJournalHeader = SalesInvoiceReturn + "/" + "SaveInvoiceReturnJournalHeader";
    /// <summary>
    /// The expression wraps onto a second line but is built the same way as the single-line paths.
    /// </summary>
    public const string CancelInvoiceReturnJournalHeader =
        SalesInvoiceReturn + "/" + "CancelInvoiceReturnJournalHeader";
    public const string GetCustomerUnPaidInvoiceReturns =
        SalesInvoiceReturn + "/" + "GetCustomerUnPaidInvoiceReturns";

    #region SalesDashboard

    /// <summary>
    /// The dashboard paths use their own segment, so they sit apart from the invoice and order
    /// paths.
    /// </summary>
    public const string DashboardSales = "DashboardSales";
    public const string GetMaxItemsSales = DashboardSales + "/" + "GetMaxItemsSales";
    public const string GetMinItemsSales = DashboardSales + "/" + "GetMinItemsSales";

    #endregion SalesDashboard
}
