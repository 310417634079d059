/*
 * Declares the asynchronous contract the sales area relies on for status lookups, settings,
 * discount types, price lists, quotations, orders, invoices, invoice returns and dashboard charts.
 * Every member returns a Task of WebApiResponse<T>, so a caller awaits the call and reads the
 * payload T from the wrapper. The record groups mostly share one shape. A _Read method takes a
 * search model and returns a PagingResult page, and a parameterless overload returns the full
 * list. An overload taking an object key returns one record, Add and Edit send a model and get one
 * back, and Remove reports a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Base;
using Models.ERP.SAL;
using Models.ERP.GL;
using DALTATO.Integration.Dto;
using SharedKernel;
using DALTATOArchitectureBase.Paging;
using Models.Dashboard;

namespace ERPWeb.Areas.SAL.IServices;

public interface IApiServiceSAL
{
    #region CommonList

    /// <summary>
    /// Both status lookups take no arguments and return plain LookupModel lists, not paged results.
    /// </summary>
    Task<WebApiResponse<List<LookupModel>>> GetSalesQuotationStatus();
    Task<WebApiResponse<List<LookupModel>>> GetSalesInvoiceStatus();

    #endregion CommonList

    #region SalesSetting

    Task<WebApiResponse<SalesSettingModel>> SaveSalesSetting(SalesSettingModel model);
    /// <summary>
    /// Unlike the other getters, this one takes no key or code.
    /// </summary>
    Task<WebApiResponse<SalesSettingModel>> GetSalesSetting();

    #endregion SalesSetting

    #region DiscountType

    Task<WebApiResponse<DiscountTypeModel>> AddDiscountType(DiscountTypeModel model);
    /// <summary>
    /// The code is nullable, so the check can be made with no code at all; the bool carries the
    /// answer.
    /// </summary>
    Task<WebApiResponse<bool>> DiscountTypeCheckExistDefaultItem(int? discountTypeCode);
    /// <summary>
    /// The edited model and the key naming the record travel separately. Because the key is typed
    /// object, the compiler cannot catch a key of the wrong type.
    /// </summary>
    Task<WebApiResponse<DiscountTypeModel>> EditDiscountType(DiscountTypeModel model, object key);
    Task<WebApiResponse<List<DiscountTypeModel>>> GetDiscountType();
    /// <summary>
    /// Overload resolution picks this keyed form for any single argument, since every value
    /// converts to object; calling with no argument selects the list form.
    /// </summary>
    Task<WebApiResponse<DiscountTypeModel>> GetDiscountType(object key);
    /// <summary>
    /// Paging here uses the generic QuickSearchModel, while price lists, quotations, orders and
    /// invoices use their own search models.
    /// </summary>
    Task<WebApiResponse<PagingResult<DiscountTypeModel>>> GetDiscountType_Read(QuickSearchModel search);
    Task<WebApiResponse<List<DiscountTypeModel>>> GetDiscountTypeList();
    Task<WebApiResponse<bool>> RemoveDiscountType(object key);

    #endregion DiscountType

    #region PriceList

    Task<WebApiResponse<PriceListModel>> AddPriceList(PriceListModel model);
    Task<WebApiResponse<PriceListModel>> EditPriceList(PriceListModel model, object key);
    Task<WebApiResponse<List<PriceListModel>>> GetPriceList();
    Task<WebApiResponse<PriceListModel>> GetPriceList(object key);
    Task<WebApiResponse<PagingResult<PriceListModel>>> GetPriceList_Read(SearchPriceListModel search);
    /// <summary>
    /// When a call through this interface omits isAll, true is sent. Default values come from the
    /// type the call is made through, so an implementation's own default is not used here.
    /// </summary>
    Task<WebApiResponse<List<PriceListModel>>> GetPriceListList(bool isAll = true);
    Task<WebApiResponse<PostedFileDataModel>> PriceListDownloadTemplateFile();
    Task<WebApiResponse<bool>> RemovePriceList(object key);
    /// <summary>
    /// All three codes are required ints, and the payload is a bare decimal, not a model.
    /// </summary>
    Task<WebApiResponse<decimal>> GetNewestItemPriceFromPriceList(int priceListCode, int itemCode, int unitCode);

    #endregion PriceList

    #region SalesQuotation

    Task<WebApiResponse<PagingResult<SalesQuotationModel>>> GetSalesQuotation_Read(SearchSalesQuotationModel search);
    Task<WebApiResponse<List<SalesQuotationModel>>> GetSalesQuotation();
    /// <summary>
    /// The customer code is required while the status is nullable, so callers may leave the status
    /// out by passing null.
    /// </summary>
    Task<WebApiResponse<List<SalesQuotationModel>>> GetSalesQuotationList(int customerCode, int? status);
    Task<WebApiResponse<SalesQuotationModel>> GetSalesQuotation(object key);
    Task<WebApiResponse<SalesQuotationModel>> AddSalesQuotation(SalesQuotationModel model);
    Task<WebApiResponse<SalesQuotationModel>> EditSalesQuotation(SalesQuotationModel model, object key);
    Task<WebApiResponse<bool>> RemoveSalesQuotation(object key);
    /// <summary>
    /// The status change sends the whole model and gets a model back, with no separate key.
    /// </summary>
    Task<WebApiResponse<SalesQuotationModel>> ChangeQuotationStatus(SalesQuotationModel model);

    #endregion SalesQuotation

    #region SalesOrder

    Task<WebApiResponse<PagingResult<SalesOrderModel>>> GetSalesOrder_Read(SearchSalesOrderModel search);
    Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrder();
    Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrderList(int customerCode);
    Task<WebApiResponse<SalesOrderModel>> GetSalesOrder(object key);
    Task<WebApiResponse<SalesOrderModel>> AddSalesOrder(SalesOrderModel model);
    Task<WebApiResponse<SalesOrderModel>> EditSalesOrder(SalesOrderModel model, object key);
    Task<WebApiResponse<bool>> RemoveSalesOrder(object key);
    /// <summary>
    /// Both order lookups take the same salesOrderCode. This one returns order models; the next
    /// returns detail lines.
    /// </summary>
    Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrderWithoutInvoices(int salesOrderCode);
    Task<WebApiResponse<List<SalesOrderDetailModel>>> GetSalesOrderDetails(int salesOrderCode);

    #endregion SalesOrder

    #region SalesInvoice

    Task<WebApiResponse<PagingResult<SalesInvoiceModel>>> GetSalesInvoice_Read(SearchSalesInvoiceModel search);
    Task<WebApiResponse<List<SalesInvoiceModel>>> GetSalesInvoice();
    /// <summary>
    /// The list comes back as SalesInvoiceListModel, a different type from the SalesInvoiceModel
    /// that GetSalesInvoice() returns.
    /// </summary>
    Task<WebApiResponse<List<SalesInvoiceListModel>>> GetSalesInvoiceList(int customerCode , int? status);
    Task<WebApiResponse<SalesInvoiceModel>> GetSalesInvoice(object key);
    Task<WebApiResponse<SalesInvoiceModel>> AddSalesInvoice(SalesInvoiceModel salesInvoice);
    Task<WebApiResponse<SalesInvoiceModel>> EditSalesInvoice(SalesInvoiceModel model, object key);
    Task<WebApiResponse<bool>> RemoveSalesInvoice(object key);
    Task<WebApiResponse<List<SalesInvoiceDetailModel>>> GetSalesInvoiceDetails(int salesInvoiceCode);
    /// <summary>
    /// Takes no input and returns an invoice model.
    /// </summary>
    Task<WebApiResponse<SalesInvoiceModel>> InitializeSalesInvoice();
    /// <summary>
    /// Takes an order code but returns lines typed as invoice details, not order details.
    /// </summary>
    Task<WebApiResponse<List<SalesInvoiceDetailModel>>> GetOrderDetailsAsInvoiceDetails(int salesOrderCode);
    Task<WebApiResponse<SalesInvoiceModel>> ChangeInvoiceStatus(SalesInvoiceModel model);
    /// <summary>
    /// Saving and cancelling the journal header both take the full invoice model and return a
    /// model, with no key.
    /// </summary>
    Task<WebApiResponse<SalesInvoiceModel>> SaveInvoiceJournalHeader(SalesInvoiceModel model);
    Task<WebApiResponse<SalesInvoiceModel>> CancelInvoiceJournalHeader(SalesInvoiceModel model);
    /// <summary>
    /// The unpaid invoice lookup and the unpaid return lookup share this
    /// CashTransactionInvoiceReturnModel payload and are both keyed by cashTransactionCode.
    /// </summary>
    Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetCustomerUnPaidInvoices(int cashTransactionCode);

    #endregion SalesInvoice

    #region SalesInvoiceReturn

    /// <summary>
    /// Paging through returns reuses the invoice search model, SearchSalesInvoiceModel.
    /// </summary>
    Task<WebApiResponse<PagingResult<SalesInvoiceReturnModel>>> GetSalesInvoiceReturn_Read(
        SearchSalesInvoiceModel search);

    Task<WebApiResponse<SalesInvoiceReturnModel>> GetSalesInvoiceReturn(object key);
    Task<WebApiResponse<SalesInvoiceReturnModel>> AddSalesInvoiceReturn(SalesInvoiceReturnModel salesInvoice);
    Task<WebApiResponse<SalesInvoiceReturnModel>> EditSalesInvoiceReturn(SalesInvoiceReturnModel model, object key);
    Task<WebApiResponse<bool>> RemoveSalesInvoiceReturn(object key);
    /// <summary>
    /// Given an invoice code, the result is typed as a return model.
    /// </summary>
    Task<WebApiResponse<SalesInvoiceReturnModel>> GetSalesInvoiceForReturn(int salesInvoiceCode);
    Task<WebApiResponse<SalesInvoiceReturnModel>> ChangeInvoiceReturnStatus(SalesInvoiceReturnModel model);
    Task<WebApiResponse<SalesInvoiceReturnModel>> SaveInvoiceReturnJournalHeader(SalesInvoiceReturnModel model);
    Task<WebApiResponse<SalesInvoiceReturnModel>> CancelInvoiceReturnJournalHeader(SalesInvoiceReturnModel model);
    Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetCustomerUnPaidInvoiceReturns(
        int cashTransactionCode);

    #endregion SalesInvoiceReturn

    #region SalesDashboard

    /// <summary>
    /// The default count is 10 for both dashboard calls, so GetMaxItemsSales(5) asks for 10 items
    /// for financial year code 5.
    /// </summary>
    Task<WebApiResponse<List<ChartModel>>> GetMaxItemsSales(int financialYearCode, int requestedCount = 10);
    Task<WebApiResponse<List<ChartModel>>> GetMinItemsSales(int financialYearCode, int requestedCount = 10);

    #endregion SalesDashboard
}
