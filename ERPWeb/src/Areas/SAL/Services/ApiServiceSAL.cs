/*
 * Acts as the web tier's client for the sales (SAL) back-end API: each method forwards one request
 * through the injected IIntegrationManager and hands back its WebApiResponse as is, with no checks
 * or reshaping. Every call looks up the base address again from CommonHelper.CurrentUser.Client
 * with ClientApi.SAL, so a current user with a client must exist whenever a method runs. Plain
 * resource routes serve CRUD, Post with a search model feeds paged grids, and Get with a
 * named-parameter dictionary serves filtered lists, lookups and dashboard figures. Only the
 * manager is stored, so calls need no set order.
 */
using Models.Base;
using Models.ERP.GL;
using Models.ERP.SAL;
using SharedKernel;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.DALTATOWebClients;
using ERPWeb.Areas.SAL.IServices;
using Models.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;

namespace ERPWeb.Areas.SAL.Services
{
    /// <summary>
    /// Implements IApiServiceSAL so callers depend on the interface. Each method is one awaited
    /// call with no state between calls, so it can be invoked in any order or concurrently, as far
    /// as the shared manager allows.
    /// </summary>
    public class ApiServiceSAL : IApiServiceSAL
    {
        #region Constructors

        /// <summary>
        /// The single transport every method goes through. It is set once in the constructor and
        /// never reassigned.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        private const string _dateFormat = "MM-dd-yyyy";

        /// <summary>
        /// The manager is stored as given, with no null check here, so a null argument only
        /// surfaces on the first method call.
        /// </summary>
        public ApiServiceSAL(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }
        #endregion

        #region Define Lookup Codes And DataSrouces

        /// <summary>
        /// Returns the status lookup used for quotations. Like every call in this class it passes
        /// the same two trailing true flags to the manager, so a change to their meaning affects
        /// all sales calls at once.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetSalesQuotationStatus()
        {
            return await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "CommonList/GetSalesQuotationStatus", true, true);
        }
        /// <summary>
        /// Same route shape as the quotation statuses, only the final segment differs. The result
        /// is a LookupModel list that callers can bind directly.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetSalesInvoiceStatus()
        {
            return await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "CommonList/GetSalesInvoiceStatus", true, true);
        }
        #endregion

        #region SalesSetting
        /// <summary>
        /// Reads the sales settings as one object from the bare "SalesSetting" route, with no key,
        /// so the back end decides which settings record applies.
        /// </summary>
        public async Task<WebApiResponse<SalesSettingModel>> GetSalesSetting()
        {
            return await _integrationManager.Get<SalesSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesSetting", true, true);
        }
        /// <summary>
        /// Posts the whole settings model to the same route it is read from and returns the model
        /// the back end sends back. Callers should use that returned copy rather than the one they
        /// sent.
        /// </summary>
        public async Task<WebApiResponse<SalesSettingModel>> SaveSalesSetting(SalesSettingModel model)
        {
            return await _integrationManager.Post<SalesSettingModel, SalesSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesSetting", model, true, true);
        }
        #endregion

        #region DiscountType
        /// <summary>
        /// Paged grid read: the search model is posted as the request body and a PagingResult comes
        /// back. Filtering and paging are done by the back end, not here.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<DiscountTypeModel>>> GetDiscountType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<DiscountTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType/GetDiscountTypePaged", search, true, true);

        }
        /// <summary>
        /// Unpaged read of the whole discount type resource through a plain Get with no parameters.
        /// </summary>
        public async Task<WebApiResponse<List<DiscountTypeModel>>> GetDiscountType()
        {
            return await _integrationManager.Get<List<DiscountTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType", true, true);

        }
        /// <summary>
        /// Single-record read: the key goes to the manager's keyed Get overload along with the
        /// resource name. The key is typed object, so any code type the back end accepts can be
        /// passed.
        /// </summary>
        public async Task<WebApiResponse<DiscountTypeModel>> GetDiscountType(object key)
        {
            return await _integrationManager.Get<DiscountTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType", key, true, true);

        }
        /// <summary>
        /// Creates a record by posting the model. The returned model carries whatever the back end
        /// filled in, such as a generated code.
        /// </summary>
        public async Task<WebApiResponse<DiscountTypeModel>> AddDiscountType(DiscountTypeModel model)
        {
            return await _integrationManager.Post<DiscountTypeModel, DiscountTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType", model, true, true);
        }

        /// <summary>
        /// The record key handed to Put is read from model.DiscountTypeCode, so the model must
        /// already carry its code. For example, a model with DiscountTypeCode 7 is sent as record
        /// 7.
        /// </summary>
        public async Task<WebApiResponse<DiscountTypeModel>> EditDiscountType(DiscountTypeModel model, object key)
        {
            return await _integrationManager.Put<DiscountTypeModel, DiscountTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType", model, model.DiscountTypeCode, true, true);
        }

        /// <summary>
        /// Deletes by key. The bool in the response is what the back end reports, and the transport
        /// outcome lives in the WebApiResponse wrapper.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveDiscountType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType", key, true, true);
        }

        /// <summary>
        /// Reads from the GetList sub-route instead of the bare resource, so its contents can
        /// differ from GetDiscountType().
        /// </summary>
        public async Task<WebApiResponse<List<DiscountTypeModel>>> GetDiscountTypeList()
        {
            return await _integrationManager.Get<List<DiscountTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType/GetList", true, true);

        }
        /// <summary>
        /// Wraps the nullable code in a one-entry dictionary so the manager sends it as the named
        /// parameter "discountTypeCode". A null code is put into the dictionary as null, not left
        /// out.
        /// </summary>
        public async Task<WebApiResponse<bool>> DiscountTypeCheckExistDefaultItem(int? discountTypeCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"discountTypeCode", discountTypeCode},

                               };

            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DiscountType/CheckIfExistDefaultItem",
                                                    formData, true, true);
        }
        #endregion

        #region PriceList 
        /// <summary>
        /// The search argument is passed where a QuickSearchModel is expected, so
        /// SearchPriceListModel must be assignable to it. The request is declared as
        /// QuickSearchModel, not the derived type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PriceListModel>>> GetPriceList_Read(SearchPriceListModel search)
        {

            return await _integrationManager.Post<QuickSearchModel, PagingResult<PriceListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList/GetPriceListSearch", search, true, true);
        }
        /// <summary>
        /// Reads every price list from the bare resource route with no filter.
        /// </summary>
        public async Task<WebApiResponse<List<PriceListModel>>> GetPriceList()
        {
            return await _integrationManager.Get<List<PriceListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList", true, true);
        }
        /// <summary>
        /// Reads one price list by key through the keyed Get overload.
        /// </summary>
        public async Task<WebApiResponse<PriceListModel>> GetPriceList(object key)
        {
            return await _integrationManager.Get<PriceListModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList", key, true, true);
        }
        /// <summary>
        /// Creates a price list and returns the back end's version of the saved model.
        /// </summary>
        public async Task<WebApiResponse<PriceListModel>> AddPriceList(PriceListModel model)
        {
            return await _integrationManager.Post<PriceListModel, PriceListModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList", model, true, true);
        }

        /// <summary>
        /// As with the other edits, the record key sent with Put is taken from model.PriceListCode.
        /// </summary>
        public async Task<WebApiResponse<PriceListModel>> EditPriceList(PriceListModel model, object key)
        {
            return await _integrationManager.Put<PriceListModel, PriceListModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList", model, model.PriceListCode, true, true);
        }
        /// <summary>
        /// Deletes a price list by key. The returned bool is the back end's answer.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePriceList(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList", key, true, true);
        }
        /// <summary>
        /// isAll defaults to true, so a call with no argument sends isAll=true. Callers must pass
        /// false explicitly to narrow the list.
        /// </summary>
        public async Task<WebApiResponse<List<PriceListModel>>> GetPriceListList(bool isAll = true)
        {
            var formData = new Dictionary<string, object>
                               {
                                    {"isAll", isAll},
                               };
            return await _integrationManager.Get<List<PriceListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList/GetList", formData, true, true);
        }
        /// <summary>
        /// Fetches a PostedFileDataModel from the template route. The file content is built by the
        /// back end and only passed through here.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> PriceListDownloadTemplateFile()
        {
            return await _integrationManager.Get<PostedFileDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList/DownloadTemplateFile", true, true);
        }
        /// <summary>
        /// All three codes are required ints and go out as named parameters. For example, (3, 120,
        /// 2) sends priceListCode=3, itemCode=120, unitCode=2 and gets back one decimal price.
        /// </summary>
        public async Task<WebApiResponse<decimal>> GetNewestItemPriceFromPriceList(int priceListCode, int itemCode, int unitCode)
        {
            var formData = new Dictionary<string, object>
                                {
                                    { "priceListCode", priceListCode},
                                    { "itemCode",itemCode },
                                    {"unitCode",unitCode }
                                };
            return await _integrationManager.Get<decimal>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "PriceList/GetNewestItemPriceFromPriceList",
                                                    formData, true, true);
        }
        #endregion

        #region SalesQuotation
        /// <summary>
        /// Paged quotation search posted as a QuickSearchModel. SearchSalesQuotationModel must
        /// therefore be assignable to that type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SalesQuotationModel>>> GetSalesQuotation_Read(SearchSalesQuotationModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SalesQuotationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation/GetSalesQuotationSearch", search, true, true);

        }
        /// <summary>
        /// Reads every quotation from the bare resource route with no filter.
        /// </summary>
        public async Task<WebApiResponse<List<SalesQuotationModel>>> GetSalesQuotation()
        {
            return await _integrationManager.Get<List<SalesQuotationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation", true, true);

        }
        /// <summary>
        /// Reads one quotation by key through the keyed Get overload.
        /// </summary>
        public async Task<WebApiResponse<SalesQuotationModel>> GetSalesQuotation(object key)
        {
            return await _integrationManager.Get<SalesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation", key, true, true);

        }
        /// <summary>
        /// Creates a quotation and returns the model the back end saved.
        /// </summary>
        public async Task<WebApiResponse<SalesQuotationModel>> AddSalesQuotation(SalesQuotationModel model)
        {
            return await _integrationManager.Post<SalesQuotationModel, SalesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation", model, true, true);
        }

        /// <summary>
        /// The Put key comes from model.SalesQuotationCode, so that code must be set on the model
        /// before the call.
        /// </summary>
        public async Task<WebApiResponse<SalesQuotationModel>> EditSalesQuotation(SalesQuotationModel model, object key)
        {
            return await _integrationManager.Put<SalesQuotationModel, SalesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation", model, model.SalesQuotationCode, true, true);
        }

        /// <summary>
        /// Deletes a quotation by key. The returned bool is whatever the back end reports.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSalesQuotation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation", key, true, true);
        }

        /// <summary>
        /// customerCode is always sent. status is nullable and is placed into the dictionary as
        /// given, so a null status still appears as a named entry with a null value.
        /// </summary>
        public async Task<WebApiResponse<List<SalesQuotationModel>>> GetSalesQuotationList(int customerCode, int? status)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"customerCode",customerCode},
                                   {"status",status},

                               };

            return await _integrationManager.Get<List<SalesQuotationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation/GetSalesQuotationsList",
                                                    formData, true, true);
        }
        /// <summary>
        /// Status changes go to their own route as a Post of the whole model, not through
        /// EditSalesQuotation. The back end reads the new status from the model.
        /// </summary>
        public async Task<WebApiResponse<SalesQuotationModel>> ChangeQuotationStatus(SalesQuotationModel model)
        {
            return await _integrationManager.Post<SalesQuotationModel, SalesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesQuotation/ChangeQuotationStatus", model, true, true);
        }

        #endregion

        #region SalesOrder
        /// <summary>
        /// Paged order search, passed through the QuickSearchModel type parameter like the
        /// quotation and price list searches.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SalesOrderModel>>> GetSalesOrder_Read(SearchSalesOrderModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SalesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder/GetSalesOrderSearch", search, true, true);
        }
        /// <summary>
        /// Reads every sales order from the bare resource route.
        /// </summary>
        public async Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrder()
        {
            return await _integrationManager.Get<List<SalesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder", true, true);
        }
        /// <summary>
        /// Reads one sales order by key through the keyed Get overload.
        /// </summary>
        public async Task<WebApiResponse<SalesOrderModel>> GetSalesOrder(object key)
        {
            return await _integrationManager.Get<SalesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder", key, true, true);
        }
        /// <summary>
        /// Creates a sales order and returns the saved model from the back end.
        /// </summary>
        public async Task<WebApiResponse<SalesOrderModel>> AddSalesOrder(SalesOrderModel model)
        {
            return await _integrationManager.Post<SalesOrderModel, SalesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder", model, true, true);
        }

        /// <summary>
        /// The Put key comes from model.SalesOrderCode, so the model must carry its code.
        /// </summary>
        public async Task<WebApiResponse<SalesOrderModel>> EditSalesOrder(SalesOrderModel model, object key)
        {
            return await _integrationManager.Put<SalesOrderModel, SalesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder", model, model.SalesOrderCode, true, true);
        }

        /// <summary>
        /// Deletes a sales order by key. The returned bool is the back end's answer.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSalesOrder(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder", key, true, true);
        }

        /// <summary>
        /// Sends only customerCode as a named parameter. Unlike the quotation and invoice lists,
        /// there is no status filter here.
        /// </summary>
        public async Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrderList(int customerCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"customerCode",customerCode},
                               };

            return await _integrationManager.Get<List<SalesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder/GetSalesOrdersList",
                                                    formData, true, true);
        }
        /// <summary>
        /// Takes a single order code but returns a list. The code is sent as the named parameter
        /// "salesOrderCode".
        /// </summary>
        public async Task<WebApiResponse<List<SalesOrderModel>>> GetSalesOrderWithoutInvoices(int salesOrderCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"salesOrderCode",salesOrderCode},
                               };

            return await _integrationManager.Get<List<SalesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder/GetSalesOrderWithoutInvoices",
                                                    formData, true, true);
        }
        /// <summary>
        /// The order code is passed as a bare key argument, not wrapped in a dictionary, so it goes
        /// through the same overload as the keyed single-record reads.
        /// GetOrderDetailsAsInvoiceDetails sends the same kind of code as a named parameter
        /// instead.
        /// </summary>
        public async Task<WebApiResponse<List<SalesOrderDetailModel>>> GetSalesOrderDetails(int salesOrderCode)
        {
            return await _integrationManager.Get<List<SalesOrderDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesOrder/GetSalesOrderDetails",
                                                    salesOrderCode, true, true);
        }
        #endregion

        #region Sales Invoice
        /// <summary>
        /// Unlike the order and quotation searches, the request type parameter here is the concrete
        /// SearchSalesInvoiceModel, so the body is declared with the invoice search type.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SalesInvoiceModel>>> GetSalesInvoice_Read(SearchSalesInvoiceModel search)
        {
            return await _integrationManager.Post<SearchSalesInvoiceModel, PagingResult<SalesInvoiceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetSalesInvoiceSearch", search, true, true);

        }
        /// <summary>
        /// Reads every invoice from the bare resource route with no filter.
        /// </summary>
        public async Task<WebApiResponse<List<SalesInvoiceModel>>> GetSalesInvoice()
        {
            return await _integrationManager.Get<List<SalesInvoiceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice", true, true);

        }
        /// <summary>
        /// Returns SalesInvoiceListModel rows, not full invoice models. The nullable status is sent
        /// as given, null included, next to customerCode.
        /// </summary>
        public async Task<WebApiResponse<List<SalesInvoiceListModel>>> GetSalesInvoiceList(int customerCode, int? status)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"customerCode",customerCode},
                                   {"status",status},

                               };

            return await _integrationManager.Get<List<SalesInvoiceListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetList",
                                                    formData, true, true);
        }
        /// <summary>
        /// Gets a pre-filled SalesInvoiceModel from the back end. Callers can use it as the
        /// starting state of a new invoice form instead of building one locally.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> InitializeSalesInvoice()
        {
            return await _integrationManager.Get<SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/InitializeSalesInvoice", true, true);
        }
        /// <summary>
        /// Returns an int serial from the back end. Nothing is reserved or stored here, so two
        /// callers may receive the same value.
        /// </summary>
        public async Task<WebApiResponse<int>> GetSalesInvoiceSerial()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetSalesInvoiceSerial", true, true);
        }

        /// <summary>
        /// Reads one invoice by key through the keyed Get overload.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> GetSalesInvoice(object key)
        {
            return await _integrationManager.Get<SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice", key, true, true);

        }
        /// <summary>
        /// Creates an invoice and returns the model the back end saved.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> AddSalesInvoice(SalesInvoiceModel model)
        {
            return await _integrationManager.Post<SalesInvoiceModel, SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice", model, true, true);
        }

        /// <summary>
        /// The Put key comes from model.SalesInvoiceCode, not from the key argument's own value.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> EditSalesInvoice(SalesInvoiceModel model, object key)
        {
            return await _integrationManager.Put<SalesInvoiceModel, SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice", model, model.SalesInvoiceCode, true, true);
        }

        /// <summary>
        /// Deletes an invoice by key. The returned bool is what the back end reports.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSalesInvoice(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice", key, true, true);
        }
        /// <summary>
        /// Like GetSalesOrderDetails, the invoice code goes in as the bare key argument rather than
        /// a named parameter.
        /// </summary>
        public async Task<WebApiResponse<List<SalesInvoiceDetailModel>>> GetSalesInvoiceDetails(int salesInvoiceCode)
        {
            return await _integrationManager.Get<List<SalesInvoiceDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetSalesInvoiceDetails",
                                                    salesInvoiceCode, true, true);
        }
        /// <summary>
        /// Uses the invoice route but sends an order code as "salesOrderCode". The back end returns
        /// that order's lines already shaped as invoice detail rows, ready to load into an invoice.
        /// </summary>
        public async Task<WebApiResponse<List<SalesInvoiceDetailModel>>> GetOrderDetailsAsInvoiceDetails(int salesOrderCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"salesOrderCode",salesOrderCode}
                               };
            return await _integrationManager.Get<List<SalesInvoiceDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetOrderDetailsAsInvoiceDetails", formData, true, true);
        }
        /// <summary>
        /// The whole invoice model is posted to a dedicated status route. The back end reads the
        /// target status from it.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> ChangeInvoiceStatus(SalesInvoiceModel model)
        {
            return await _integrationManager.Post<SalesInvoiceModel, SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/ChangeInvoiceStatus", model, true, true);
        }

        /// <summary>
        /// Journal header save and cancel are two separate Post routes, each taking the full
        /// invoice model and returning the updated one.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> SaveInvoiceJournalHeader(SalesInvoiceModel model)
        {
            return await _integrationManager.Post<SalesInvoiceModel, SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/SaveInvoiceJournalHeader", model, true, true);
        }
        /// <summary>
        /// Mirror of SaveInvoiceJournalHeader on the cancel route, with the same request and
        /// response types.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceModel>> CancelInvoiceJournalHeader(SalesInvoiceModel model)
        {
            return await _integrationManager.Post<SalesInvoiceModel, SalesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/CancelInvoiceJournalHeader", model, true, true);
        }

        /// <summary>
        /// Keyed by a cash transaction code, not a customer code. It returns
        /// CashTransactionInvoiceReturnModel rows, the same type GetCustomerUnPaidInvoiceReturns
        /// returns.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetCustomerUnPaidInvoices(int cashTransactionCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"cashTransactionCode",cashTransactionCode}
                               };
            return await _integrationManager.Get<List<CashTransactionInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoice/GetCustomerUnPaidInvoices",
                                                    formData, true, true);
        }
        #endregion

        #region SalesInvoiceReturn
        /// <summary>
        /// Reuses SearchSalesInvoiceModel as the search body for returns, so invoice and return
        /// grids share one search shape.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SalesInvoiceReturnModel>>> GetSalesInvoiceReturn_Read(SearchSalesInvoiceModel search)
        {
            return await _integrationManager.Post<SearchSalesInvoiceModel, PagingResult<SalesInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/GetSalesInvoiceReturnSearch", search, true, true);

        }
        /// <summary>
        /// Reads one invoice return by key through the keyed Get overload.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> GetSalesInvoiceReturn(object key)
        {
            return await _integrationManager.Get<SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn", key, true, true);

        }
        /// <summary>
        /// Creates an invoice return and returns the model the back end saved.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> AddSalesInvoiceReturn(SalesInvoiceReturnModel model)
        {
            return await _integrationManager.Post<SalesInvoiceReturnModel, SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn", model, true, true);
        }

        /// <summary>
        /// The Put key comes from model.SalesInvoiceReturnCode, so the model must carry its code.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> EditSalesInvoiceReturn(SalesInvoiceReturnModel model, object key)
        {
            return await _integrationManager.Put<SalesInvoiceReturnModel, SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn", model, model.SalesInvoiceReturnCode, true, true);
        }

        /// <summary>
        /// Deletes an invoice return by key. The returned bool is the back end's answer.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSalesInvoiceReturn(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn", key, true, true);
        }
        /// <summary>
        /// Sends an invoice code and receives a SalesInvoiceReturnModel, so a new return starts
        /// from the invoice the back end loads for that code.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> GetSalesInvoiceForReturn(int salesInvoiceCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"salesInvoiceCode",salesInvoiceCode}
                               };
            return await _integrationManager.Get<SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/GetSalesInvoiceForReturn",
                                                    formData, true, true);
        }
        /// <summary>
        /// Return status changes go to their own Post route, which takes and returns the full
        /// return model.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> ChangeInvoiceReturnStatus(SalesInvoiceReturnModel model)
        {
            return await _integrationManager.Post<SalesInvoiceReturnModel, SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/ChangeInvoiceReturnStatus", model, true, true);
        }

        /// <summary>
        /// Save and cancel of the return's journal header follow the same pattern as the invoice
        /// ones, on the return routes.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> SaveInvoiceReturnJournalHeader(SalesInvoiceReturnModel model)
        {
            return await _integrationManager.Post<SalesInvoiceReturnModel, SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/SaveInvoiceReturnJournalHeader", model, true, true);
        }
        /// <summary>
        /// Cancel counterpart of SaveInvoiceReturnJournalHeader, posting the full return model.
        /// </summary>
        public async Task<WebApiResponse<SalesInvoiceReturnModel>> CancelInvoiceReturnJournalHeader(SalesInvoiceReturnModel model)
        {
            return await _integrationManager.Post<SalesInvoiceReturnModel, SalesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/CancelInvoiceReturnJournalHeader", model, true, true);
        }

        /// <summary>
        /// Counterpart of GetCustomerUnPaidInvoices for returns: same parameter name and same row
        /// type, but a different route.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetCustomerUnPaidInvoiceReturns(int cashTransactionCode)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"cashTransactionCode",cashTransactionCode}
                               };
            return await _integrationManager.Get<List<CashTransactionInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "SalesInvoiceReturn/GetCustomerUnPaidInvoiceReturns",
                                                    formData, true, true);
        }

        #endregion

        #region DashboardSales
        /// <summary>
        /// requestedCount defaults to 10. For example, GetMaxItemsSales(5) sends
        /// financialYearCode=5 and requestedCount=10, and gets back chart points from the back end.
        /// </summary>
        public async Task<WebApiResponse<List<ChartModel>>> GetMaxItemsSales(int financialYearCode, int requestedCount = 10)
        {
            var formData = new Dictionary<string, object>
            {
                {"financialYearCode", financialYearCode},
                {"requestedCount", requestedCount}
            };
            return await _integrationManager.Get<List<ChartModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DashboardSales/GetMaxItemsSales", formData, true, true);
        }
        /// <summary>
        /// Same parameters and defaults as GetMaxItemsSales. Only the route differs, so both charts
        /// can be asked for the same year and count.
        /// </summary>
        public async Task<WebApiResponse<List<ChartModel>>> GetMinItemsSales(int financialYearCode, int requestedCount = 10)
        {
            var formData = new Dictionary<string, object>
            {
                {"financialYearCode", financialYearCode},
                {"requestedCount", requestedCount}
            };
            return await _integrationManager.Get<List<ChartModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.SAL), "DashboardSales/GetMinItemsSales", formData, true, true);
        }
        #endregion
    }
}
