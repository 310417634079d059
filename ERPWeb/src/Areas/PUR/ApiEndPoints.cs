/*
 * Holds relative request paths for calls to a web API, as compile-time string constants grouped by
 * purchasing area. Most paths take the form "Controller/Action". The bare names, such as
 * PurchasesInvoice or PaymentTerm, carry only a controller segment. None starts with a slash, so
 * whatever joins them to a base address decides the separator.
 */
using System.Web;

namespace ERPWeb.Areas.PUR
{
    /// <summary>
    /// Being const, each value is copied into the compiled code of every assembly that reads it, so
    /// changing a path means rebuilding those callers as well, not only this class.
    /// </summary>
    public static class ApiEndPoints
    {
        // COMMON LISTS
        public const string GetPurchasesInvoiceStatus = "CommonList/GetPurchasesInvoiceStatus";
        public const string GetPurchasesQuotationCompareTypes = "CommonList/GetPurchasesQuotationCompareTypes";

        // PURCHASES QUOTATION
        public const string PurchasesQuotation = "PurchasesQuotation";
        public const string GetPurchasesQuotation_Read = "PurchasesQuotation/GetPurchasesQuotation_Read";
        public const string GetPurchasesQuotationDetails = "PurchasesQuotation/GetPurchasesQuotationDetails";

        // PURCHASES INVOICE
        public const string PurchasesInvoice = "PurchasesInvoice";
    
        public const string GetPurchasesInvoiceDetails = "PurchasesInvoice/GetPurchasesInvoiceDetails";
        public const string GetPurchasesInvoiceSearch = "PurchasesInvoice/GetPurchasesInvoiceSearch";
        public const string InitializePurchasesInvoice = "PurchasesInvoice/InitializePurchasesInvoice";
        public const string GetPurchasesInvoiceSerial = "PurchasesInvoice/GetPurchasesInvoiceSerial";
        public const string GetOrderDetailsAsInvoiceDetails = "PurchasesInvoice/GetOrderDetailsAsInvoiceDetails";
        /// <summary>
        /// The constant's name differs from the action it targets: it resolves to the generic
        /// GetList action of the PurchasesInvoice controller.
        /// </summary>
        public const string GetPurchasesInvoiceList = "PurchasesInvoice/GetList";
        public const string ChangeInvoiceStatus = "PurchasesInvoice/ChangeInvoiceStatus";
        public const string SaveInvoiceJournalHeader = "PurchasesInvoice/SaveInvoiceJournalHeader";
        public const string CancelInvoiceJournalHeader = "PurchasesInvoice/CancelInvoiceJournalHeader";
        public const string GetSupplierUnPaidInvoices = "PurchasesInvoice/GetSupplierUnPaidInvoices";


        // PURCHASES INVOICE RETURN
        public const string PurchasesInvoiceReturn = "PurchasesInvoiceReturn";
   
        public const string GetPurchasesInvoiceReturnDetails = "PurchasesInvoiceReturn/GetPurchasesInvoiceReturnDetails";
        public const string GetPurchasesInvoiceReturnSearch = "PurchasesInvoiceReturn/GetPurchasesInvoiceReturnSearch";
        public const string GetPurchasesInvoiceForReturn = "PurchasesInvoiceReturn/GetPurchasesInvoiceForReturn";
        public const string ChangeInvoiceReturnStatus = "PurchasesInvoiceReturn/ChangeInvoiceReturnStatus";
        public const string SaveInvoiceReturnJournalHeader = "PurchasesInvoiceReturn/SaveInvoiceReturnJournalHeader";
        public const string CancelInvoiceReturnJournalHeader = "PurchasesInvoiceReturn/CancelInvoiceReturnJournalHeader";
        public const string GetSupplierUnPaidInvoiceReturns = "PurchasesInvoiceReturn/GetSupplierUnPaidInvoiceReturns";


        // PURCHASES ORDER
        public const string PurchasesOrder = "PurchasesOrder";
        public const string GetPurchasesOrderDetails = "PurchasesOrder/GetPurchasesOrderDetails";
        public const string GetPurchasesOrderSearch = "PurchasesOrder/GetPurchasesOrderSearch";
        /// <summary>
        /// Listed with the purchase-order paths, yet it addresses the ConslidatedPurchasesRequest
        /// controller, spelled as it stands, so altering that segment changes which controller
        /// receives the call.
        /// </summary>
        public const string UpdateHasPurchasesOrder = "ConslidatedPurchasesRequest/UpdateHasPurchasesOrder";
        public const string SavePurchasesOrderSignature = "PurchasesOrder/SavePurchasesOrderSignature";
        public const string GetPurchasesOrderWithoutInvoices = "PurchasesOrder/GetPurchasesOrderWithoutInvoices";
        /// <summary>
        /// Also grouped with the order paths though it targets the PurchasesQuotation controller;
        /// SaveFromCompare, below it, is the matching purchase-order path.
        /// </summary>
        public const string GetByConslidatedCodeForCompare = "PurchasesQuotation/GetByConslidatedCodeForCompare";
        public const string SaveFromCompare = "PurchasesOrder/SaveFromCompare";

        // PAYMENT TERM
        public const string PaymentTerm = "PaymentTerm";
        public const string GetPaymentTermPaged = "PaymentTerm/GetPaymentTermPaged";
        /// <summary>
        /// PaymentTerm and PurchasesCost each expose the same trio: a paged read, a GetList action
        /// and a default-item check.
        /// </summary>
        public const string GetPaymentTermList = "PaymentTerm/GetList";
        public const string PaymentTermCheckIfThereIsOtherDefaultItem = "PaymentTerm/CheckIfThereIsOtherDefaultItem";

        // PURCHASES COST
        public const string PurchasesCost = "PurchasesCost";
        public const string GetPurchasesCostPaged = "PurchasesCost/GetPurchasesCostPaged";
        public const string GetPurchasesCostList = "PurchasesCost/GetList";
        public const string PurchasesCostCheckIfThereIsOtherDefaultItem = "PurchasesCost/CheckIfThereIsOtherDefaultItem";

        // EINVOICE SETTING

        public const string EInvoiceSetting = "EInvoiceSetting";

        // PURCHASES SETTING

        public const string PurchasesSetting = "PurchasesSetting";
    }
   
}
