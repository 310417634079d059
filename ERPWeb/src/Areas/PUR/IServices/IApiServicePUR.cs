/*
 * Declares the contract for purchasing operations: e-invoice and purchases settings, payment
 * terms, purchase costs, quotations, orders, invoices and invoice returns. Every method is
 * asynchronous and wraps its payload in WebApiResponse, so callers await a Task and then read the
 * typed result from that wrapper. Most entities share one shape: a paged or searched read, a list
 * read, a single read by key, add, edit and remove. Area-specific actions such as status changes
 * and journal-header save or cancel sit alongside that shape.
 */
using Models.Base;
using Models.ERP.GL;
using Models.ERP.PUR;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.PUR.IServices
{
    public interface IApiServicePUR
    {
        #region COMMON LISTS

        /// <summary>
        /// This is the only lookup in the common-lists region; the quotation compare-types lookup
        /// is declared with the quotation methods, though its path constant sits under COMMON
        /// LISTS.
        /// </summary>
        Task<WebApiResponse<IList<LookupModel>>> GetPurchasesInvoiceStatus();

   
        #endregion COMMON LISTS

        #region EINVOICE SETTING

        /// <summary>
        /// Each settings area has a save and a get, and the get takes no key or search argument,
        /// returning one model.
        /// </summary>
        Task<WebApiResponse<EInvoiceSettingModel>> SaveEInvoiceSetting(EInvoiceSettingModel model);
        Task<WebApiResponse<EInvoiceSettingModel>> GetEInvoiceSetting();

        #endregion EINVOICE SETTING

        #region PURCHASES SETTING

        Task<WebApiResponse<PurchasesSettingModel>> SavePurchasesSetting(PurchasesSettingModel model);
        Task<WebApiResponse<PurchasesSettingModel>> GetPurchasesSetting();

        #endregion PURCHASES SETTING

        #region PAYMENTTERM

        Task<WebApiResponse<PaymentTermModel>> AddPaymentTerm(PaymentTermModel model);
        /// <summary>
        /// The code is nullable, so the check can be issued for an item that has no code yet; the
        /// answer comes back as the bool payload of the response.
        /// </summary>
        Task<WebApiResponse<bool>> PaymentTermCheckIfThereIsOtherDefaultItem(int? paymentTermCode);
        /// <summary>
        /// The key is typed object, so any value, null included, compiles; whether it must be an
        /// int code is left to the implementing class.
        /// </summary>
        Task<WebApiResponse<PaymentTermModel>> EditPaymentTerm(PaymentTermModel model, object key);
        /// <summary>
        /// The parameterless overload returns the whole unpaged list, the object-key overload
        /// returns one item, and GetPaymentTerm_Read returns one page for a QuickSearchModel.
        /// </summary>
        Task<WebApiResponse<IList<PaymentTermModel>>> GetPaymentTerm();
        Task<WebApiResponse<PaymentTermModel>> GetPaymentTerm(object key);
        Task<WebApiResponse<PagingResult<PaymentTermModel>>> GetPaymentTerm_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<PaymentTermModel>>> GetPaymentTermList();
        Task<WebApiResponse<bool>> RemovePaymentTerm(object key);

        #endregion PAYMENTTERM

        #region PURCHASESCOST

        Task<WebApiResponse<PurchasesCostModel>> AddPurchasesCost(PurchasesCostModel model);
        /// <summary>
        /// Same shape as the payment-term members above, with PurchasesCost models and a nullable
        /// purchase-cost code.
        /// </summary>
        Task<WebApiResponse<bool>> PurchasesCostCheckIfThereIsOtherDefaultItem(int? purchasesCostCode);
        Task<WebApiResponse<PurchasesCostModel>> EditPurchasesCost(PurchasesCostModel model, object key);
        Task<WebApiResponse<IList<PurchasesCostModel>>> GetPurchasesCost();
        Task<WebApiResponse<PurchasesCostModel>> GetPurchasesCost(object key);
        Task<WebApiResponse<PagingResult<PurchasesCostModel>>> GetPurchasesCost_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<PurchasesCostModel>>> GetPurchasesCostList();
        Task<WebApiResponse<bool>> RemovePurchasesCost(object key);

        #endregion PURCHASESCOST

        #region PURCHASES QUOTATION

        Task<WebApiResponse<PagingResult<PurchasesQuotationModel>>> GetPurchasesQuotation(SearchPurchasesQuotationModel search);
        Task<WebApiResponse<PurchasesQuotationModel>> GetPurchasesQuotation(object key);
        Task<WebApiResponse<PurchasesQuotationModel>> AddPurchasesQuotation(PurchasesQuotationModel purchasesQuotationCode);
        Task<WebApiResponse<PurchasesQuotationModel>> EditPurchasesQuotation(PurchasesQuotationModel model, object key);
        Task<WebApiResponse<bool>> RemovePurchasesQuotation(object key);
        Task<WebApiResponse<List<PurchasesQuotationDetailModel>>> GetPurchasesQuotationDetails(int? purchasesQuotationCode);
        /// <summary>
        /// Returns a list of comparison detail rows for one nullable id; its ApiEndPoints path is
        /// under the PurchasesQuotation controller.
        /// </summary>
        Task<WebApiResponse<List<ComparePurchasesQuotationDetailModel>>> GetByConslidatedCodeForCompare(int? id);
        Task<WebApiResponse<IList<PurchasesQuotationCompareTypeModel>>> GetPurchasesQuotationCompareTypes();

        #endregion PURCHASES QUOTATION

        #region PURCHASES ORDER

        Task<WebApiResponse<PagingResult<PurchasesOrderModel>>> GetPurchasesOrder_Read(SearchPurchasesOrderModel search);
        Task<WebApiResponse<IList<PurchasesOrderModel>>> GetPurchasesOrder();
        Task<WebApiResponse<PurchasesOrderModel>> GetPurchasesOrder(object key);
        Task<WebApiResponse<PurchasesOrderModel>> AddPurchasesOrder(PurchasesOrderModel purchasesOrder);
        /// <summary>
        /// Takes the consolidated-request code and the flag value directly and returns only a bool
        /// payload, not a model.
        /// </summary>
        Task<WebApiResponse<bool>> UpdateHasPurchasesOrder(int conslidatedPurchasesRequestCode, bool hasPurchasesOrder);
        Task<WebApiResponse<PurchasesOrderModel>> EditPurchasesOrder(PurchasesOrderModel model, object key);
        Task<WebApiResponse<bool>> RemovePurchasesOrder(object key);
        Task<WebApiResponse<List<PurchasesOrderDetailModel>>> GetPurchasesOrderDetails(int purchasesOrderCode);
        Task<WebApiResponse<bool>> SavePurchasesOrderSignature(PurchaseOrderSignatureModel model);
        Task<WebApiResponse<ComparePurchasesQuotationModel>> SaveFromCompare(ComparePurchasesQuotationModel model);
        Task<WebApiResponse<List<PurchasesOrderModel>>> GetPurchasesOrderWithoutInvoices(int purchasesOrderCode);

        #endregion PURCHASES ORDER

        #region PURCHASES INVOICE

        /// <summary>
        /// Returns a paged search result, in contrast to the parameterless GetPurchasesInvoice,
        /// which returns every invoice as an IList.
        /// </summary>
        Task<WebApiResponse<PagingResult<PurchasesInvoiceModel>>> GetPurchasesInvoice_Read(SearchPurchasesInvoiceModel search);
        Task<WebApiResponse<IList<PurchasesInvoiceModel>>> GetPurchasesInvoice();
        /// <summary>
        /// Filters by supplier and an optional status; a null status is passed through as null, and
        /// what it then selects is decided by the implementation.
        /// </summary>
        Task<WebApiResponse<List<PurchasesInvoiceListModel>>> GetPurchasesInvoiceList(int supplierCode, int? status);
        Task<WebApiResponse<PurchasesInvoiceModel>> GetPurchasesInvoice(object key);
        Task<WebApiResponse<PurchasesInvoiceModel>> AddPurchasesInvoice(PurchasesInvoiceModel purchasesInvoice);
        Task<WebApiResponse<PurchasesInvoiceModel>> EditPurchasesInvoice(PurchasesInvoiceModel model, object key);
        Task<WebApiResponse<bool>> RemovePurchasesInvoice(object key);
        Task<WebApiResponse<List<PurchasesInvoiceDetailModel>>> GetPurchasesInvoiceDetails(int purchasesInvoiceCode);
        Task<WebApiResponse<PurchasesInvoiceModel>> InitializePurchasesInvoice();
        /// <summary>
        /// Order details come back as PurchasesInvoiceDetailModel rows, the same type
        /// GetPurchasesInvoiceDetails returns.
        /// </summary>
        Task<WebApiResponse<List<PurchasesInvoiceDetailModel>>> GetOrderDetailsAsInvoiceDetails(int purchasesOrderCode);
        /// <summary>
        /// These three take the whole invoice model rather than a key and return a model through
        /// the response.
        /// </summary>
        Task<WebApiResponse<PurchasesInvoiceModel>> ChangeInvoiceStatus(PurchasesInvoiceModel model);
        Task<WebApiResponse<PurchasesInvoiceModel>> SaveInvoiceJournalHeader(PurchasesInvoiceModel model);
        Task<WebApiResponse<PurchasesInvoiceModel>> CancelInvoiceJournalHeader(PurchasesInvoiceModel model);
        /// <summary>
        /// Takes a cash transaction code, not a supplier code. It returns the same
        /// CashTransactionInvoiceReturnModel row type as GetSupplierUnPaidInvoiceReturns.
        /// </summary>
        Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetSupplierUnPaidInvoices(int cashTransactionCode);

        #endregion PURCHASES INVOICE

        #region PURCHASES RETURN INVOICE

        /// <summary>
        /// Return searches reuse SearchPurchasesInvoiceModel, so the invoice search criteria also
        /// drive the paged return read.
        /// </summary>
        Task<WebApiResponse<PagingResult<PurchasesInvoiceReturnModel>>> GetPurchasesInvoiceReturn_Read(SearchPurchasesInvoiceModel search);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> GetPurchasesInvoiceReturn(object key);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> AddPurchasesInvoiceReturn(PurchasesInvoiceReturnModel purchasesInvoice);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> EditPurchasesInvoiceReturn(PurchasesInvoiceReturnModel model, object key);
        Task<WebApiResponse<bool>> RemovePurchasesInvoiceReturn(object key);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> GetPurchasesInvoiceForReturn(int purchasesInvoiceCode);
        /// <summary>
        /// Status change and journal-header save and cancel mirror the invoice methods, each taking
        /// and returning a return model.
        /// </summary>
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> ChangeInvoiceReturnStatus(PurchasesInvoiceReturnModel model);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> SaveInvoiceReturnJournalHeader(PurchasesInvoiceReturnModel model);
        Task<WebApiResponse<PurchasesInvoiceReturnModel>> CancelInvoiceReturnJournalHeader(PurchasesInvoiceReturnModel model);
        Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetSupplierUnPaidInvoiceReturns(int cashTransactionCode);

        #endregion PURCHASES RETURN INVOICE
    }
}
