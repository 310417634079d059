/*
 * Every call here is forwarded through the one injected integration manager, and the target base
 * address is looked up from the current user's client at the moment of each call, so one instance
 * can serve different users without holding per-user state. Records follow a common pattern: POST
 * to the resource route creates, PUT with a separate key updates, DELETE with a key removes and
 * yields a bool, and GET reads either the whole list or one record by key. Searches and paged
 * reads go out as POST bodies, while single scalar filters are packed into a small dictionary
 * under fixed parameter names. Every call targets the ERP back end except the consolidated-request
 * flag update, which goes to the workflow base address.
 */
using Models.Base;
using Models.ERP.GL;
using Models.ERP.PUR;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.DALTATOWebClients;
using ERPWeb.Areas.PUR.IServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using ERPWeb.Helper;

namespace ERPWeb.Areas.PUR.Services
{
    /// <summary>
    /// Thin client for the backend purchasing API (the ERP back end of the current user's client).
    /// Each method picks the verb, the route from ApiEndPoints and the payload, and returns the
    /// integration manager's response wrapper unchanged.
    /// </summary>
    public class ApiServicePUR : IApiServicePUR
    {
        #region Constructors

        /// <summary>
        /// The only field. It is assigned once in the constructor and used by every method, so all
        /// traffic and its error handling go through this one object.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// The manager comes from the caller or container and is stored without a null check, so a
        /// null argument only shows up later as a NullReferenceException on the first API call.
        /// </summary>
        public ApiServicePUR(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }
        #endregion

        #region COMMON LISTS

        public async Task<WebApiResponse<IList<LookupModel>>> GetPurchasesInvoiceStatus()
        {
            // CommonHelper.CurrentUser is read on every call rather than cached, so the request
            // always goes to the ERP address of whoever is signed in at that moment.
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceStatus, true, true);
        }

        #endregion COMMON LISTS

        #region EINVOICE SETTING

        /// <summary>
        /// The e-invoice setting is a single object with no key. Saving is a POST to the same route
        /// that GetEInvoiceSetting reads from with GET.
        /// </summary>
        public async Task<WebApiResponse<EInvoiceSettingModel>> SaveEInvoiceSetting(EInvoiceSettingModel model)
        {
            return await _integrationManager.Post<EInvoiceSettingModel, EInvoiceSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.EInvoiceSetting, model, true, true);
        }
        public async Task<WebApiResponse<EInvoiceSettingModel>> GetEInvoiceSetting()
        {
            // Same route as the save above. Only the verb differs, and no key or filter is sent.
            return await _integrationManager.Get<EInvoiceSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.EInvoiceSetting, true, true);
        }

        #endregion EINVOICE SETTING

        #region PURCHASES SETTING

        /// <summary>
        /// This follows the same single-object pattern as the e-invoice setting: POST to save and
        /// GET on the same route to read.
        /// </summary>
        public async Task<WebApiResponse<PurchasesSettingModel>> SavePurchasesSetting(PurchasesSettingModel model)
        {
            return await _integrationManager.Post<PurchasesSettingModel, PurchasesSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesSetting, model, true, true);
        }
        public async Task<WebApiResponse<PurchasesSettingModel>> GetPurchasesSetting()
        {
            // A parameterless GET on the route that SavePurchasesSetting posts to.
            return await _integrationManager.Get<PurchasesSettingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesSetting, true, true);
        }

        #endregion PURCHASES SETTING

        #region PAYMENTTERM

        /// <summary>
        /// This is the create path. The model is posted to the resource route with no key, and the
        /// model the back end sends back is returned inside the wrapper.
        /// </summary>
        public async Task<WebApiResponse<PaymentTermModel>> AddPaymentTerm(PaymentTermModel model)
        {
            return await _integrationManager.Post<PaymentTermModel, PaymentTermModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTerm, model, true, true);
        }
        public async Task<WebApiResponse<bool>> PaymentTermCheckIfThereIsOtherDefaultItem(int? paymentTermCode)
        {
            // The dictionary key string is the parameter name the back end binds to, so changing
            // it silently breaks the check. A null code is put into the dictionary as is.
            var formData = new Dictionary<string, object>
                               {
                                   {"paymentTermCode", paymentTermCode},
                               };
            // This is the dictionary overload of Get, unlike the keyless and keyed overloads used
            // elsewhere. The answer comes back as a bool inside the wrapper.
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTermCheckIfThereIsOtherDefaultItem, formData, true, true);
        }
        public async Task<WebApiResponse<PaymentTermModel>> EditPaymentTerm(PaymentTermModel model, object key)
        {
            // The update is a PUT that carries the model as the body and the record key as a
            // separate argument. Callers pass the code of the term being edited as that key.
            return await _integrationManager.Put<PaymentTermModel, PaymentTermModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTerm, model, key, true, true);
        }
        public async Task<WebApiResponse<IList<PaymentTermModel>>> GetPaymentTerm()
        {
            // With no key, the resource route returns the full list. The keyed overload below uses
            // the same route to fetch one record.
            return await _integrationManager.Get<IList<PaymentTermModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTerm, true, true);
        }
        public async Task<WebApiResponse<PaymentTermModel>> GetPaymentTerm(object key)
        {
            // This overload adds the key to the same route as the list call, so it returns a
            // single term instead of a list.
            return await _integrationManager.Get<PaymentTermModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTerm, key, true, true);
        }
        public async Task<WebApiResponse<PagingResult<PaymentTermModel>>> GetPaymentTerm_Read(QuickSearchModel search)
        {
            // The paged read is a POST because the QuickSearchModel, including its paging request,
            // travels as the body. The result is a PagingResult rather than a plain list.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PaymentTermModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPaymentTermPaged, search, true, true);
        }
        public async Task<WebApiResponse<IList<PaymentTermModel>>> GetPaymentTermList()
        {
            // This uses its own GetPaymentTermList route rather than the resource route that
            // GetPaymentTerm() reads. Both yield an IList of PaymentTermModel.
            return await _integrationManager.Get<IList<PaymentTermModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPaymentTermList, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePaymentTerm(object key)
        {
            // The delete goes by key only. Success or failure of the removal is reported as the
            // bool payload inside the wrapper.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PaymentTerm, key, true, true);
        }

        #endregion PAYMENTTERM

        #region PURCHASESCOST

        /// <summary>
        /// Purchases cost mirrors payment term call for call, with the same verbs and shapes on its
        /// own PurchasesCost routes.
        /// </summary>
        public async Task<WebApiResponse<PurchasesCostModel>> AddPurchasesCost(PurchasesCostModel model)
        {
            return await _integrationManager.Post<PurchasesCostModel, PurchasesCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCost, model, true, true);
        }
        public async Task<WebApiResponse<bool>> PurchasesCostCheckIfThereIsOtherDefaultItem(int? purchasesCostCode)
        {
            // The back end reads this value under the name purchasesCostCode. A null code is
            // placed in the dictionary unchanged.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesCostCode", purchasesCostCode},
                               };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCostCheckIfThereIsOtherDefaultItem, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesCostModel>> EditPurchasesCost(PurchasesCostModel model, object key)
        {
            // A PUT with the model body and a separate key, as in EditPaymentTerm.
            return await _integrationManager.Put<PurchasesCostModel, PurchasesCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCost, model, key, true, true);
        }
        public async Task<WebApiResponse<IList<PurchasesCostModel>>> GetPurchasesCost()
        {
            return await _integrationManager.Get<IList<PurchasesCostModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCost, true, true);
        }
        /// <summary>
        /// A keyed GET on the same route as the parameterless list read above.
        /// </summary>
        public async Task<WebApiResponse<PurchasesCostModel>> GetPurchasesCost(object key)
        {
            return await _integrationManager.Get<PurchasesCostModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCost, key, true, true);
        }
        public async Task<WebApiResponse<PagingResult<PurchasesCostModel>>> GetPurchasesCost_Read(QuickSearchModel search)
        {
            // Posts the search model, with its paging request, to the paged route and returns one
            // page.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PurchasesCostModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesCostPaged, search, true, true);
        }
        public async Task<WebApiResponse<IList<PurchasesCostModel>>> GetPurchasesCostList()
        {
            // The list comes from a route separate from the resource route used by
            // GetPurchasesCost().
            return await _integrationManager.Get<IList<PurchasesCostModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesCostList, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePurchasesCost(object key)
        {
            // The delete goes by key and returns a bool payload.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesCost, key, true, true);
        }

        #endregion PURCHASESCOST

        #region PURCHASES QUOTATION

        public async Task<WebApiResponse<PagingResult<PurchasesQuotationModel>>> GetPurchasesQuotation(SearchPurchasesQuotationModel search)
        {
            // This overload and the next one share the name. Because the other one takes object, a
            // call with a SearchPurchasesQuotationModel binds here as the more specific match, and
            // the call is a paged POST search rather than a keyed GET.
            return await _integrationManager.Post<SearchPurchasesQuotationModel, PagingResult<PurchasesQuotationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesQuotation_Read, search, true, true);
        }
        public async Task<WebApiResponse<PurchasesQuotationModel>> GetPurchasesQuotation(object key)
        {
            // The keyed read of one quotation. Any argument that is not a
            // SearchPurchasesQuotationModel binds to this overload.
            return await _integrationManager.Get<PurchasesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesQuotation, key, true, true);
        }
        public async Task<WebApiResponse<PurchasesQuotationModel>> AddPurchasesQuotation(PurchasesQuotationModel purchasesQuotationCode)
        {
            // Despite its name, the parameter is the whole model to create, and it is posted as
            // the body to the quotation resource route.
            return await _integrationManager.Post<PurchasesQuotationModel, PurchasesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesQuotation, purchasesQuotationCode, true, true);
        }
        public async Task<WebApiResponse<PurchasesQuotationModel>> EditPurchasesQuotation(PurchasesQuotationModel model, object key)
        {
            // A PUT with the model body and a separate key, as in the other edit methods.
            return await _integrationManager.Put<PurchasesQuotationModel, PurchasesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesQuotation, model, key, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePurchasesQuotation(object key)
        {
            // The delete goes by key and returns a bool payload.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesQuotation, key, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesQuotationDetailModel>>> GetPurchasesQuotationDetails(int? purchasesQuotationCode)
        {
            // Detail lines are fetched by a separate call keyed by purchasesQuotationCode, not by
            // the keyed quotation read, so callers needing both make two requests.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesQuotationCode", purchasesQuotationCode},
                               };
            return await _integrationManager.Get<List<PurchasesQuotationDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesQuotationDetails, formData, true, true);
        }
        /// <summary>
        /// The id is sent under the parameter name id. The result is a list of compare detail
        /// models, not quotation detail models.
        /// </summary>
        public async Task<WebApiResponse<List<ComparePurchasesQuotationDetailModel>>> GetByConslidatedCodeForCompare(int? id)
        {
            var formData = new Dictionary<string, object>
                               {
                                   {"id", id},
                               };
            return await _integrationManager.Get<List<ComparePurchasesQuotationDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetByConslidatedCodeForCompare, formData, true, true);
        }
        public async Task<WebApiResponse<IList<PurchasesQuotationCompareTypeModel>>> GetPurchasesQuotationCompareTypes()
        {
            // A parameterless lookup of the compare types, returned as a list.
            return await _integrationManager.Get<IList<PurchasesQuotationCompareTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesQuotationCompareTypes, true, true);
        }

        #endregion PURCHASES QUOTATION

        #region PURCHASES ORDER

        public async Task<WebApiResponse<PagingResult<PurchasesOrderModel>>> GetPurchasesOrder_Read(SearchPurchasesOrderModel search)
        {
            // The order search posts a SearchPurchasesOrderModel and returns one PagingResult
            // page.
            return await _integrationManager.Post<SearchPurchasesOrderModel, PagingResult<PurchasesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesOrderSearch, search, true, true);
        }
        public async Task<WebApiResponse<IList<PurchasesOrderModel>>> GetPurchasesOrder()
        {
            // With no key, the order resource route returns every order as a plain list without
            // paging.
            return await _integrationManager.Get<IList<PurchasesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesOrder, true, true);
        }
        public async Task<WebApiResponse<PurchasesOrderModel>> GetPurchasesOrder(object key)
        {
            // The same route with a key returns a single order.
            return await _integrationManager.Get<PurchasesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesOrder, key, true, true);
        }
        public async Task<WebApiResponse<PurchasesOrderModel>> AddPurchasesOrder(PurchasesOrderModel purchasesOrder)
        {
            // The create path posts the order to the resource route without a key and returns the
            // back end's model.
            return await _integrationManager.Post<PurchasesOrderModel, PurchasesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesOrder, purchasesOrder, true, true);
        }
        public async Task<WebApiResponse<bool>> UpdateHasPurchasesOrder(int conslidatedPurchasesRequestCode, bool hasPurchasesOrder)
        {
            // The flag lives on the consolidated request, which the workflow back end keeps.
            var formData = new Dictionary<string, object>
                               {
                                   {"conslidatedPurchasesRequestCode", conslidatedPurchasesRequestCode},
                                   {"hasPurchasesOrder", hasPurchasesOrder},
                               };
            // This is the only call that uses the DALTATOWfAPIBaseUrl base instead of the ERP one.
            // It also uses the single-type Post overload with the dictionary as payload, and both
            // values are non-nullable, so both are always sent.
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.DALTATOWfAPIBaseUrl), ApiEndPoints.UpdateHasPurchasesOrder, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesOrderModel>> EditPurchasesOrder(PurchasesOrderModel model, object key)
        {
            // A PUT with the model body and a separate key, as in the other edit methods.
            return await _integrationManager.Put<PurchasesOrderModel, PurchasesOrderModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesOrder, model, key, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePurchasesOrder(object key)
        {
            // The delete goes by key and returns a bool payload.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesOrder, key, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesOrderDetailModel>>> GetPurchasesOrderDetails(int purchasesOrderCode)
        {
            // The order code is a non-nullable int here, so unlike the quotation detail call a
            // code is always sent.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesOrderCode", purchasesOrderCode},
                               };
            return await _integrationManager.Get<List<PurchasesOrderDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesOrderDetails, formData, true, true);
        }
        public async Task<WebApiResponse<bool>> SavePurchasesOrderSignature(PurchaseOrderSignatureModel model)
        {
            // The signature model is posted to its own route, and only a bool comes back, not the
            // updated order.
            return await _integrationManager.Post<PurchaseOrderSignatureModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.SavePurchasesOrderSignature, model, true, true);
        }
        public async Task<WebApiResponse<ComparePurchasesQuotationModel>> SaveFromCompare(ComparePurchasesQuotationModel model)
        {
            // Posts the comparison model to the SaveFromCompare route on the ERP back end and
            // returns the comparison model it sends back.
            return await _integrationManager.Post<ComparePurchasesQuotationModel, ComparePurchasesQuotationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.SaveFromCompare, model, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesOrderModel>>> GetPurchasesOrderWithoutInvoices(int purchasesOrderCode)
        {
            // The call takes one order code but returns a list of orders. The selection is made by
            // the back end's GetPurchasesOrderWithoutInvoices route.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesOrderCode", purchasesOrderCode},
                               };
            return await _integrationManager.Get<List<PurchasesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesOrderWithoutInvoices, formData, true, true);
        }

        #endregion PURCHASES ORDER

        #region PURCHASES INVOICE

        public async Task<WebApiResponse<PagingResult<PurchasesInvoiceModel>>> GetPurchasesInvoice_Read(SearchPurchasesInvoiceModel search)
        {
            // The invoice search posts a SearchPurchasesInvoiceModel and returns one page.
            return await _integrationManager.Post<SearchPurchasesInvoiceModel, PagingResult<PurchasesInvoiceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceSearch, search, true, true);
        }
        public async Task<WebApiResponse<IList<PurchasesInvoiceModel>>> GetPurchasesInvoice()
        {
            // With no key, the invoice resource route returns every invoice as a plain list.
            return await _integrationManager.Get<IList<PurchasesInvoiceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoice, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesInvoiceListModel>>> GetPurchasesInvoiceList(int supplierCode, int? status)
        {
            // supplierCode is a non-nullable int and is always set, while status is nullable and
            // may go into the dictionary as null.
            var formData = new Dictionary<string, object>
                               {
                                   {"supplierCode", supplierCode},
                                   {"status", status},
                               };
            return await _integrationManager.Get<List<PurchasesInvoiceListModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceList, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> GetPurchasesInvoice(object key)
        {
            // The same resource route with a key returns one invoice.
            return await _integrationManager.Get<PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoice, key, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> AddPurchasesInvoice(PurchasesInvoiceModel purchasesInvoice)
        {
            // The create path posts the invoice to the resource route and returns the back end's
            // model.
            return await _integrationManager.Post<PurchasesInvoiceModel, PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoice, purchasesInvoice, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> EditPurchasesInvoice(PurchasesInvoiceModel model, object key)
        {
            // A PUT with the model body and a separate key, as in the other edit methods.
            return await _integrationManager.Put<PurchasesInvoiceModel, PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoice, model, key, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePurchasesInvoice(object key)
        {
            // The delete goes by key and returns a bool payload.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoice, key, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesInvoiceDetailModel>>> GetPurchasesInvoiceDetails(int purchasesInvoiceCode)
        {
            // Detail lines come from their own route, keyed by purchasesInvoiceCode.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesInvoiceCode", purchasesInvoiceCode},
                               };
            return await _integrationManager.Get<List<PurchasesInvoiceDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceDetails, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> InitializePurchasesInvoice()
        {
            // A GET with no key or filter on the InitializePurchasesInvoice route returns a single
            // invoice model. This differs from GetPurchasesInvoice(key), which reads an existing
            // record.
            return await _integrationManager.Get<PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.InitializePurchasesInvoice, true, true);
        }
        public async Task<WebApiResponse<List<PurchasesInvoiceDetailModel>>> GetOrderDetailsAsInvoiceDetails(int purchasesOrderCode)
        {
            // An order code goes in and invoice detail models come out. The mapping from order
            // lines to invoice lines is done by the back end route, not here.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesOrderCode", purchasesOrderCode},
                               };
            return await _integrationManager.Get<List<PurchasesInvoiceDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetOrderDetailsAsInvoiceDetails, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> ChangeInvoiceStatus(PurchasesInvoiceModel model)
        {
            // The status change is a POST of the whole invoice model to a dedicated route, not a
            // PUT on the resource route. The model the back end sends back is returned.
            return await _integrationManager.Post<PurchasesInvoiceModel, PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.ChangeInvoiceStatus, model, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> SaveInvoiceJournalHeader(PurchasesInvoiceModel model)
        {
            // Posting the journal header is a separate POST with the whole invoice model. It is
            // independent of the status change call above.
            return await _integrationManager.Post<PurchasesInvoiceModel, PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.SaveInvoiceJournalHeader, model, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceModel>> CancelInvoiceJournalHeader(PurchasesInvoiceModel model)
        {
            // Cancelling the journal header posts the same model type to its own route and returns
            // the back end's copy.
            return await _integrationManager.Post<PurchasesInvoiceModel, PurchasesInvoiceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.CancelInvoiceJournalHeader, model, true, true);
        }
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetSupplierUnPaidInvoices(int cashTransactionCode)
        {
            // The lookup is keyed by cash transaction code, not supplier code. The result uses the
            // same CashTransactionInvoiceReturnModel type as the unpaid returns call at the end of
            // this class.
            var formData = new Dictionary<string, object>
                               {
                                   {"cashTransactionCode", cashTransactionCode},
                               };
            return await _integrationManager.Get<List<CashTransactionInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetSupplierUnPaidInvoices, formData, true, true);
        }

        #endregion PURCHASES INVOICE

        #region PURCHASES RETURN INVOICE

        public async Task<WebApiResponse<PagingResult<PurchasesInvoiceReturnModel>>> GetPurchasesInvoiceReturn_Read(SearchPurchasesInvoiceModel search)
        {
            // This reuses SearchPurchasesInvoiceModel for the search, but the route is the return
            // search route, so the page holds return models.
            return await _integrationManager.Post<SearchPurchasesInvoiceModel, PagingResult<PurchasesInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceReturnSearch, search, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> GetPurchasesInvoiceReturn(object key)
        {
            // The keyed GET on the return resource route returns one return invoice.
            return await _integrationManager.Get<PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoiceReturn, key, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> AddPurchasesInvoiceReturn(PurchasesInvoiceReturnModel purchasesInvoice)
        {
            // The create path posts the return to its resource route and returns the back end's
            // model.
            return await _integrationManager.Post<PurchasesInvoiceReturnModel, PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoiceReturn, purchasesInvoice, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> EditPurchasesInvoiceReturn(PurchasesInvoiceReturnModel model, object key)
        {
            // A PUT with the model body and a separate key, as in the other edit methods.
            return await _integrationManager.Put<PurchasesInvoiceReturnModel, PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoiceReturn, model, key, true, true);
        }
        public async Task<WebApiResponse<bool>> RemovePurchasesInvoiceReturn(object key)
        {
            // The delete goes by key and returns a bool payload.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.PurchasesInvoiceReturn, key, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> GetPurchasesInvoiceForReturn(int purchasesInvoiceCode)
        {
            // The code sent here is an invoice code, not a return code, and the result is a return
            // model that the back end builds for that invoice.
            var formData = new Dictionary<string, object>
                               {
                                   {"purchasesInvoiceCode", purchasesInvoiceCode},
                               };
            return await _integrationManager.Get<PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetPurchasesInvoiceForReturn, formData, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> ChangeInvoiceReturnStatus(PurchasesInvoiceReturnModel model)
        {
            // This is the return counterpart of ChangeInvoiceStatus, with the whole return model
            // posted to a dedicated route.
            return await _integrationManager.Post<PurchasesInvoiceReturnModel, PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.ChangeInvoiceReturnStatus, model, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> SaveInvoiceReturnJournalHeader(PurchasesInvoiceReturnModel model)
        {
            // This is the return counterpart of SaveInvoiceJournalHeader.
            return await _integrationManager.Post<PurchasesInvoiceReturnModel, PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.SaveInvoiceReturnJournalHeader, model, true, true);
        }
        public async Task<WebApiResponse<PurchasesInvoiceReturnModel>> CancelInvoiceReturnJournalHeader(PurchasesInvoiceReturnModel model)
        {
            // This is the return counterpart of CancelInvoiceJournalHeader.
            return await _integrationManager.Post<PurchasesInvoiceReturnModel, PurchasesInvoiceReturnModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.CancelInvoiceReturnJournalHeader, model, true, true);
        }
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> GetSupplierUnPaidInvoiceReturns(int cashTransactionCode)
        {
            // The result type is the same as in GetSupplierUnPaidInvoices, but the route is
            // different, so which records come back is decided by the back end endpoint.
            var formData = new Dictionary<string, object>
                               {
                                   {"cashTransactionCode", cashTransactionCode},
                               };
            return await _integrationManager.Get<List<CashTransactionInvoiceReturnModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), ApiEndPoints.GetSupplierUnPaidInvoiceReturns, formData, true, true);
        }

        #endregion PURCHASES RETURN INVOICE
    }
}
