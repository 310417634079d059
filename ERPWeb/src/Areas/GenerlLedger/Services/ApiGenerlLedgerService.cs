/*
 * Wraps the general-ledger operations of a remote web API as typed async methods, each making
 * exactly one request through the injected IIntegrationManager and returning its WebApiResponse
 * unchanged. Every method first resolves the target API from
 * ERPWeb.Helper.CommonHelper.CurrentUser.Client using the ClientApi.ERP key, then adds a fixed
 * relative path such as "AccountsChart" or "JournalHeader/SaveDraft". Reads use Get with no
 * argument, a record key, or a name-to-value dictionary; creates, searches, posting actions and
 * file imports use Post; edits use Put with the key taken from the edited model; removals use
 * Delete and yield a bool. Methods that accept a date turn it into text with one shared format
 * before it goes into the parameter dictionary. The class holds no state besides the manager, so
 * its methods can be called independently and in any order.
 */
using Models.Base;
using Models.ERP.Common;
using Models.ERP.GL;
using SharedKernel;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.GenerlLedger.Services
{
    /// <summary>
    /// Implements IServices.IApiGenerlLedgerService by forwarding each call to the API. The class
    /// must supply a public method for every interface member with a matching signature, so a
    /// signature change on either side needs the same change on the other. Endpoint paths are
    /// string literals inside each method; changing one changes only where that single request
    /// goes.
    /// </summary>
    public class ApiGenerlLedgerService : IServices.IApiGenerlLedgerService
    {
        #region Constructor
        /// <summary>
        /// The only dependency. No method here wraps its call in try/catch, so whatever the manager
        /// throws reaches the caller through the returned task.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// Shared text layout for every DateTime sent as a parameter: two-digit month, two-digit
        /// day, four-digit year, then a 24-hour time, so half past seven in the evening becomes
        /// 19:30:00. ToString is called without a culture argument, so in .NET the "/" and ":"
        /// placeholders take the current culture's date and time separators rather than being fixed
        /// characters.
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Stores the manager as given; no argument check is made here, so the value is first
        /// dereferenced when a method sends its request.
        /// </summary>
        public ApiGenerlLedgerService(IIntegrationManager integrationManager)
        {
            // The field is readonly, so every call made through one service instance goes through
            // this same manager.
            _integrationManager = integrationManager;
        }
        #endregion

        #region CostCenterChart

        /// <summary>
        /// Creates a cost-center chart entry by posting the model as the request body to
        /// "CostCenterChart". The reply is deserialized as a CostCenterChartModel, so the caller
        /// receives the record as the server sends it back. The API target is resolved from the
        /// current user at call time, so that user's client must be available before the method
        /// runs.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartModel>> AddCostCenterChart(CostCenterChartModel model)
        {
            // The five trailing arguments (true, true, false, null, false) are passed identically
            // by every call in this class; their meaning belongs to IIntegrationManager, so a new
            // method should pass the same values unless it needs different manager behaviour.
            return await _integrationManager.Post<CostCenterChartModel, CostCenterChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart", model, true, true, false, null, false);
        }
        /// <summary>
        /// Updates an entry with a PUT to "CostCenterChart". The key sent with the request is
        /// model.CostCenterChartCode, so the model must already carry the code of the record being
        /// changed.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartModel>> EditCostCenterChart(CostCenterChartModel model, object key)
        {
            return await _integrationManager.Put<CostCenterChartModel, CostCenterChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart", model, model.CostCenterChartCode, true, true, false, null, false);
        }
        /// <summary>
        /// Reads the full cost-center chart list from the bare "CostCenterChart" path, using the
        /// Get overload that takes neither a key nor a parameter dictionary.
        /// </summary>
        public async Task<WebApiResponse<IList<CostCenterChartModel>>> GetCostCenterChart()
        {
            return await _integrationManager.Get<IList<CostCenterChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart", true, true, false, null, false);
        }
        /// <summary>
        /// Same path as the list call; the overload that takes a key asks for a single entry
        /// instead. The key is typed object and is handed to the manager unchanged.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartModel>> GetCostCenterChart(object key)
        {
            return await _integrationManager.Get<CostCenterChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart", key, true, true, false, null, false);
        }
        /// <summary>
        /// Asks the server for the next serial number under a parent entry. The reply is a whole
        /// CostCenterChartModel rather than a bare number, so the caller reads the serial from that
        /// model.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartModel>> GetNextCostCenterChartSerialNo(int? parentId)
        {
            // parentId is nullable, so the dictionary can hold null under "parentId"; how a null
            // entry is placed in the request is decided by the manager. The key text is the
            // parameter name the endpoint receives, so renaming it changes the request.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "parentId", parentId } };
            return await _integrationManager.Get<CostCenterChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart/GetNextCostCenterChartSerialNo", param, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes the entry with the given key. The bool inside the response is whatever the
        /// endpoint reports; transport failures surface from the manager rather than as false here.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCostCenterChart(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart", key, true, true, false, null, false);
        }
        /// <summary>
        /// Reads from the separate "GetCostCenterChartsNotMain" action; any filtering happens on
        /// the server, none here, and the element type is the same as the full list's.
        /// </summary>
        public async Task<WebApiResponse<IList<CostCenterChartModel>>> GetCostCenterChartsNotMain()
        {
            return await _integrationManager.Get<IList<CostCenterChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChart/GetCostCenterChartsNotMain", true, true, false, null, false);
        }
        #endregion

        #region AccountsChart

        /// <summary>
        /// Same create pattern as cost-center charts, against the "AccountsChart" path; the posted
        /// body and the reply share the AccountsChartModel type.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartModel>> AddAccountsChart(AccountsChartModel model)
        {
            return await _integrationManager.Post<AccountsChartModel, AccountsChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.AccountsChartCode, so the model must carry the code of the account
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartModel>> EditAccountsChart(AccountsChartModel model, object key)
        {
            return await _integrationManager.Put<AccountsChartModel, AccountsChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart", model, model.AccountsChartCode, true, true, false, null, false);
        }
        /// <summary>
        /// Full account chart list from the bare "AccountsChart" path.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChart()
        {
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart", true, true, false, null, false);
        }
        /// <summary>
        /// Subset read from the "GetAccountsChartNotMain" action; the server decides which accounts
        /// are included and the reply uses the same model type as the full list.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChartNotMain()
        {
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetAccountsChartNotMain", true, true, false, null, false);
        }
        /// <summary>
        /// Single account by key from the same base path as the list.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartModel>> GetAccountsChart(object key)
        {
            return await _integrationManager.Get<AccountsChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart", key, true, true, false, null, false);
        }
        /// <summary>
        /// Next serial under a parent account. The action is named "GetNextAccountsChartSerialNo"
        /// while this method orders the words differently, so search by the path string when
        /// tracing the call to its endpoint.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartModel>> GetAccountsChartNextSerialNo(int? parentId)
        {
            // Same single-entry dictionary as the cost-center version, with a nullable parentId;
            // only the endpoint differs.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "parentId", parentId } };
            return await _integrationManager.Get<AccountsChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetNextAccountsChartSerialNo", param, true, true, false, null, false);
        }
        /// <summary>
        /// Removes an account by key through DELETE on the base path; the bool comes from the
        /// endpoint.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveAccountsChart(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart", key, true, true, false, null, false);
        }
        /// <summary>
        /// Follow-list lookup served by the AccountsChart controller path; the reply elements are
        /// FollowListModel, not account models.
        /// </summary>
        public async Task<WebApiResponse<IList<FollowListModel>>> GetFollowList()
        {
            return await _integrationManager.Get<IList<FollowListModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetFollowList", true, true, false, null, false);
        }
        /// <summary>
        /// Cost-center status values, also fetched from an "AccountsChart/..." path rather than
        /// from "CostCenterChart".
        /// </summary>
        public async Task<WebApiResponse<IList<CostCenterStatusModel>>> GetCostCenterStatus()
        {
            return await _integrationManager.Get<IList<CostCenterStatusModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetCostCenterStatus", true, true, false, null, false);
        }
        /// <summary>
        /// Vendor subset of the account chart; the server picks the rows, and the reply has the
        /// same element type as the other account lists.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetVendorsAccountsChartNotMain()
        {
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetVendorsAccountsChartNotMain", true, true, false, null, false);
        }

        /// <summary>
        /// Customer subset, fetched from its own action; callers choose a subset only by choosing
        /// which of these methods to call.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetCustomersAccountsChartNotMain()
        {
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetCustomersAccountsChartNotMain", true, true, false, null, false);
        }
        /// <summary>
        /// Accounts that fall in neither the customer nor the vendor subset, as decided by the
        /// server; no parameters are sent.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetNotCustomersNotVendorsAccountsChartNotMain()
        {
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetNotCustomersNotVendorsAccountsChartNotMain", true, true, false, null, false);
        }
        #endregion

        #region CommonList

        /// <summary>
        /// Lookup list of account chart categories from the CommonList controller path; the items
        /// are generic LookupModel entries.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetAccountsChartCategories()
        {
            return await _integrationManager.Get<IList<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CommonList/GetAccountsChartCategories", true, true, false, null, false);
        }

        /// <summary>
        /// Journal status lookup, same CommonList pattern and the same LookupModel item type.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetJournalStatus()
        {
            return await _integrationManager.Get<IList<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CommonList/GetJournalStatus", true, true, false, null, false);
        }
        /// <summary>
        /// Lookup of cash transaction target types from CommonList.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetCashTransactionTargetType()
        {
            return await _integrationManager.Get<IList<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CommonList/GetCashTransactionTargetType", true, true, false, null, false);
        }
        /// <summary>
        /// Lookup of cash transaction types from CommonList. A separate list of
        /// CashTransactionTypeModel comes from GetCashTransactionTypesList, which uses another path
        /// and another item type.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetCashTransactionType()
        {
            return await _integrationManager.Get<IList<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CommonList/GetCashTransactionType", true, true, false, null, false);
        }


        #endregion


        #region AccountsChartCategory
        /// <summary>
        /// Reads the account chart subset for one category, sending CategoryCode under the
        /// lowercase key "categoryCode"; only the dictionary key reaches the request, not the
        /// parameter's spelling.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartModel>>> GetAccountsChartNotMainByCategoryCode(int? CategoryCode)
        {
            // CategoryCode is nullable, so null can be stored here and the manager decides how it
            // is sent.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "categoryCode", CategoryCode } };
            return await _integrationManager.Get<IList<AccountsChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetAccountsChartNotMainByCategoryCode", param, true, true, false, null, false);
        }

        /// <summary>
        /// Returns LookupModel items from the "GetCategoryCodeByAccountChartCode" action; the
        /// method name and the action name differ, so trace by the path string.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetCategoriesByAccountChartCode(int accountChartCode)
        {
            // accountChartCode is a non-nullable int, so a value is always present in the
            // dictionary; 0 is sent as 0.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "accountChartCode", accountChartCode } };
            return await _integrationManager.Get<IList<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChart/GetCategoryCodeByAccountChartCode", param, true, true, false, null, false);
        }
        #endregion

        #region JournalType Services
        /// <summary>
        /// Paged journal-type grid. The QuickSearchModel goes in the POST body and the reply is a
        /// PagingResult, so the page size and filters travel in the body rather than as query
        /// parameters.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<JournalTypeModel>>> GetJournalType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<JournalTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType/GetJournalTypePaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full journal-type list from the bare "JournalType" path.
        /// </summary>
        public async Task<WebApiResponse<IList<JournalTypeModel>>> GetJournalType()
        {
            return await _integrationManager.Get<IList<JournalTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType", true, true, false, null, false);
        }

        /// <summary>
        /// Uploads file data as a PostedFileDataModel to "JournalType/ImportFromFile"; the reply
        /// uses the same type.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> ImportJournalTypeFromFile(PostedFileDataModel model)
        {
            return await _integrationManager.Post<PostedFileDataModel, PostedFileDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType/ImportFromFile", model, true, true, false, null, false);
        }
        /// <summary>
        /// Template download through GET; the reply is deserialized into a PostedFileDataModel
        /// rather than read as a raw stream.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> DownloadJournalTypeTemplateFile()
        {
            return await _integrationManager.Get<PostedFileDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType/DownloadTemplateFile", true, true, false, null, false);
        }
        /// <summary>
        /// Single journal type by key from the base path.
        /// </summary>
        public async Task<WebApiResponse<JournalTypeModel>> GetJournalType(object key)
        {
            return await _integrationManager.Get<JournalTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a journal type by posting the model; the reply is read as the same model type.
        /// </summary>
        public async Task<WebApiResponse<JournalTypeModel>> AddJournalType(JournalTypeModel model)
        {
            return await _integrationManager.Post<JournalTypeModel, JournalTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.JournalTypeCode, so the model must hold the code of the journal type
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<JournalTypeModel>> EditJournalType(JournalTypeModel model, object key)
        {
            return await _integrationManager.Put<JournalTypeModel, JournalTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType", model, model.JournalTypeCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a journal type by key; the bool comes from the endpoint.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJournalType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType", key, true, true, false, null, false);
        }
        /// <summary>
        /// The next journal-type serial arrives as a string, unlike the chart serial calls that
        /// return a full model; no parameters are sent.
        /// </summary>
        public async Task<WebApiResponse<string>> GetJournalTypeNextSerialNo()
        {
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType/GetJournalTypeNextSerialNo", true, true, false, null, false);
        }
        /// <summary>
        /// List from the "JournalType/GetList" action, a different endpoint from the bare-path list
        /// returned by GetJournalType().
        /// </summary>
        public async Task<WebApiResponse<IList<JournalTypeModel>>> GetJournalTypeList()
        {
            return await _integrationManager.Get<IList<JournalTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalType/GetList", true, true, false, null, false);
        }
        #endregion

        #region TaxesType
        /// <summary>
        /// Paged tax-type grid. Unlike most paged actions here, the path "TaxesType/TaxesTypePaged"
        /// has no "Get" prefix, so copy it exactly.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<TaxesTypeModel>>> GetTaxesType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<TaxesTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType/TaxesTypePaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full tax-type list as an IList from the bare path.
        /// </summary>
        public async Task<WebApiResponse<IList<TaxesTypeModel>>> GetTaxesType()
        {
            return await _integrationManager.Get<IList<TaxesTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType", true, true, false, null, false);
        }
        /// <summary>
        /// Returns a concrete List rather than an IList, from the "GetList" action; the generic
        /// argument decides the deserialized type.
        /// </summary>
        public async Task<WebApiResponse<List<TaxesTypeModel>>> GetTaxesTypeList()
        {
            return await _integrationManager.Get<List<TaxesTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType/GetList", true, true, false, null, false);
        }
        /// <summary>
        /// Single tax type by key.
        /// </summary>
        public async Task<WebApiResponse<TaxesTypeModel>> GetTaxesType(object key)
        {
            return await _integrationManager.Get<TaxesTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a tax type by posting the model; the reply is read as the same model type.
        /// </summary>
        public async Task<WebApiResponse<TaxesTypeModel>> AddTaxesType(TaxesTypeModel model)
        {
            return await _integrationManager.Post<TaxesTypeModel, TaxesTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.TaxesTypeCode, so the model must carry the code of the tax type being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<TaxesTypeModel>> EditTaxesType(TaxesTypeModel model, object key)
        {
            return await _integrationManager.Put<TaxesTypeModel, TaxesTypeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType", model, model.TaxesTypeCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a tax type by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTaxesType(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType", key, true, true, false, null, false);
        }
        /// <summary>
        /// Tax types returned by the "GetTaxTypesForPurchases" action, also as a concrete List; no
        /// parameters are sent.
        /// </summary>
        public async Task<WebApiResponse<List<TaxesTypeModel>>> GetTaxTypesForPurchases()
        {
            return await _integrationManager.Get<List<TaxesTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "TaxesType/GetTaxTypesForPurchases", true, true, false, null, false);
        }

        #endregion

        #region Safe
        /// <summary>
        /// Paged safe grid. The argument is a SafeSearchModel while the Post body type is
        /// QuickSearchModel; the compiler accepts this because SafeSearchModel converts implicitly
        /// to QuickSearchModel, and the manager receives the object through that type.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<SafeModel>>> GetSafe_Read(SafeSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<SafeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe/GetSafePaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full safe list from the bare "Safe" path.
        /// </summary>
        public async Task<WebApiResponse<IList<SafeModel>>> GetSafe()
        {
            return await _integrationManager.Get<IList<SafeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe", true, true, false, null, false);
        }

        /// <summary>
        /// Imports safes from file data, following the same shape as the journal-type import.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> ImportSafeFromFile(PostedFileDataModel model)
        {
            return await _integrationManager.Post<PostedFileDataModel, PostedFileDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe/ImportFromFile", model, true, true, false, null, false);
        }
        /// <summary>
        /// Safe import template, read through GET into a PostedFileDataModel.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> DownloadSafeTemplateFile()
        {
            return await _integrationManager.Get<PostedFileDataModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe/DownloadTemplateFile", true, true, false, null, false);
        }
        /// <summary>
        /// Single safe by key.
        /// </summary>
        public async Task<WebApiResponse<SafeModel>> GetSafe(object key)
        {
            return await _integrationManager.Get<SafeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a safe by posting the model; the reply is read as a SafeModel.
        /// </summary>
        public async Task<WebApiResponse<SafeModel>> AddSafe(SafeModel model)
        {
            return await _integrationManager.Post<SafeModel, SafeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.SafeCode, so the model must carry the code of the safe being edited.
        /// </summary>
        public async Task<WebApiResponse<SafeModel>> EditSafe(SafeModel model, object key)
        {
            return await _integrationManager.Put<SafeModel, SafeModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe", model, model.SafeCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a safe by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSafe(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe", key, true, true, false, null, false);
        }
        /// <summary>
        /// List from the "Safe/GetList" action, separate from the bare-path list.
        /// </summary>
        public async Task<WebApiResponse<IList<SafeModel>>> GetSafeList()
        {
            return await _integrationManager.Get<IList<SafeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe/GetList", true, true, false, null, false);
        }
        /// <summary>
        /// Balance of one safe, returned as a double, so the amount is a binary floating-point
        /// number rather than a decimal.
        /// </summary>
        public async Task<WebApiResponse<double>> GetSafeBalance(int safeCode)
        {
            // safeCode is non-nullable, so a value is always sent under "safeCode".
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "safeCode", safeCode } };
            return await _integrationManager.Get<double>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Safe/GetSafeBalance", param, true, true, false, null, false);
        }

        #endregion

        #region Bank
        /// <summary>
        /// Paged bank grid; the search model goes in the POST body.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<BankModel>>> GetBank_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<BankModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank/GetBankPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full bank list from the bare "Bank" path.
        /// </summary>
        public async Task<WebApiResponse<IList<BankModel>>> GetBank()
        {
            return await _integrationManager.Get<IList<BankModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank", true, true, false, null, false);
        }
        /// <summary>
        /// Single bank by key.
        /// </summary>
        public async Task<WebApiResponse<BankModel>> GetBank(object key)
        {
            return await _integrationManager.Get<BankModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a bank by posting the model; the reply is read as a BankModel.
        /// </summary>
        public async Task<WebApiResponse<BankModel>> AddBank(BankModel model)
        {
            return await _integrationManager.Post<BankModel, BankModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.BankCode, so the model must carry the code of the bank being edited.
        /// </summary>
        public async Task<WebApiResponse<BankModel>> EditBank(BankModel model, object key)
        {
            return await _integrationManager.Put<BankModel, BankModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank", model, model.BankCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a bank by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBank(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank", key, true, true, false, null, false);
        }
        /// <summary>
        /// The "GetList" action returns BankListModel items, a different type from the BankModel
        /// items of the bare-path list.
        /// </summary>
        public async Task<WebApiResponse<IList<BankListModel>>> GetBankList()
        {
            return await _integrationManager.Get<IList<BankListModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank/GetList", true, true, false, null, false);
        }

        /// <summary>
        /// One bank account by its code from "Bank/GetBankAccountByCode"; the reply type is
        /// BanksAccountModel.
        /// </summary>
        public async Task<WebApiResponse<BanksAccountModel>> GetBankAccount(int? bankAccountCode)
        {
            // bankAccountCode is nullable here, so null can be stored under the key.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "bankAccountCode", bankAccountCode } };
            return await _integrationManager.Get<BanksAccountModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank/GetBankAccountByCode", param, true, true, false, null, false);
        }
        /// <summary>
        /// Balance of one bank account as a double, read from the same controller path.
        /// </summary>
        public async Task<WebApiResponse<double>> GetBankAccountBalance(int bankAccountCode)
        {
            // Unlike GetBankAccount, the code here is non-nullable, so a value is always sent.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "bankAccountCode", bankAccountCode } };
            return await _integrationManager.Get<double>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Bank/GetBankAccountBalance", param, true, true, false, null, false);
        }
        #endregion

        #region General Preparation
        /// <summary>
        /// Reads the general preparation settings as a list from the bare "GeneralPreparation"
        /// path.
        /// </summary>
        public async Task<WebApiResponse<IList<GeneralPreparationModel>>> GetGeneralPreparation()
        {
            return await _integrationManager.Get<IList<GeneralPreparationModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "GeneralPreparation", true, true, false, null, false);
        }

        /// <summary>
        /// Saves through POST to the same path the read uses, so one endpoint name serves both; the
        /// reply is a single model, not the list the read returns.
        /// </summary>
        public async Task<WebApiResponse<GeneralPreparationModel>> SaveGeneralPreparation(GeneralPreparationModel model)
        {
            return await _integrationManager.Post<GeneralPreparationModel, GeneralPreparationModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "GeneralPreparation", model, true, true, false, null, false);
        }
        #endregion


        #region JournalHeader
        /// <summary>
        /// Non-paged journal header search; the search model goes in the POST body and the reply is
        /// a plain list.
        /// </summary>
        public async Task<WebApiResponse<IList<JournalHeaderModel>>> SearchJournalHeaders(SearchJournalHeaderModel search)
        {
            return await _integrationManager.Post<SearchJournalHeaderModel, IList<JournalHeaderModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/SearchJournalHeadersList", search, true, true, false, null, false);
        }
        /// <summary>
        /// Paged variant of the same search, sent to "JournalHeader/JournalHeaderPaged" with the
        /// same search model type.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<JournalHeaderModel>>> GetJournalHeader_Read(SearchJournalHeaderModel search)
        {
            return await _integrationManager.Post<SearchJournalHeaderModel, DALTATOArchitectureBase.Paging.PagingResult<JournalHeaderModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/JournalHeaderPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full journal header list from the bare path.
        /// </summary>
        public async Task<WebApiResponse<IList<JournalHeaderModel>>> GetJournalHeader()
        {
            return await _integrationManager.Get<IList<JournalHeaderModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader", true, true, false, null, false);
        }
        /// <summary>
        /// Single journal header by key.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> GetJournalHeader(object key)
        {
            return await _integrationManager.Get<JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a journal header by posting the model to the base path.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> AddJournalHeader(JournalHeaderModel model)
        {
            return await _integrationManager.Post<JournalHeaderModel, JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader", model, true, true, false, null, false);
        }

        /// <summary>
        /// Draft save uses the same model type as a normal add, but posts it to
        /// "JournalHeader/SaveDraft"; the method picks the endpoint, not a flag in the model.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> AddJournalHeaderDraft(JournalHeaderModel model)
        {
            return await _integrationManager.Post<JournalHeaderModel, JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/SaveDraft", model, true, true, false, null, false);
        }

        /// <summary>
        /// PUT keyed by model.JournalHeaderCode, so the model must carry the code of the header
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> EditJournalHeader(JournalHeaderModel model, object key)
        {
            return await _integrationManager.Put<JournalHeaderModel, JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader", model, model.JournalHeaderCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a journal header by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveJournalHeader(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader", key, true, true, false, null, false);
        }
        /// <summary>
        /// Reversal is a GET carrying the header code in the parameter dictionary, with no request
        /// body; the reply is read as a JournalHeaderModel.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> ReverseJournalEntry(int journalHeaderCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "journalHeaderCode", journalHeaderCode } };
            return await _integrationManager.Get<JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/ReverseJournalEntry", param, true, true, false, null, false);
        }

        /// <summary>
        /// Repeat uses the same GET-with-parameter shape as reversal, against its own action.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderModel>> RepeatJournalEntry(int journalHeaderCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "journalHeaderCode", journalHeaderCode } };
            return await _integrationManager.Get<JournalHeaderModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/RepeatJournalEntry", param, true, true, false, null, false);
        }

        /// <summary>
        /// Fetches the next serial for a journal type within a financial branch, optionally tied to
        /// a date. All three values go into one dictionary; the date is sent under
        /// "financialYearDate" even though the parameter is named CurrentDate.
        /// </summary>
        public async Task<WebApiResponse<string>> GetJournalTypeFinancialBranchSerial(int financialBranchCode, int journalTypeCode, DateTime? CurrentDate)
        {
            // Stays null when no date is given, so the dictionary entry for the date is then null.
            string formatedJournalDate = null;
            // Only a present date is formatted; reading Value without this check would throw
            // InvalidOperationException for an empty nullable.
            if (CurrentDate.HasValue)
                formatedJournalDate = CurrentDate.Value.ToString(_dateTimeFormat);
            // Example: branch 2, type 5 and no date give a dictionary holding 2, 5 and null.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialBranchCode", financialBranchCode }, { "journalTypeCode", journalTypeCode }, { "financialYearDate", formatedJournalDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/GetJournalTypeFinancialBranchSerial", param, true, true, false, null, false);
        }

        /// <summary>
        /// Next journal header serial for the financial year containing the given date, or with a
        /// null date when none is passed.
        /// </summary>
        public async Task<WebApiResponse<string>> GetJournalHeaderSerial(DateTime? journalDate)
        {
            // Null by default; replaced only when a date is supplied.
            string formatedDate = null;
            if (journalDate.HasValue)
                formatedDate = journalDate.Value.ToString(_dateTimeFormat);
            // Only one key is sent; the format string gives text such as 19:30:00 for the time
            // part.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearDate", formatedDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/GetJournalHeaderSerial", param, true, true, false, null, false);
        }
        /// <summary>
        /// Financial branch list read from the "FinancialBranch" path through the same ERP API
        /// target as the ledger calls.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialBranchModel>>> GetFinancialBranchFromGenerlLedger()
        {
            return await _integrationManager.Get<IList<FinancialBranchModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialBranch", true, true, false, null, false);
        }
        #endregion

        #region CashTransaction
        /// <summary>
        /// Full cash transaction list from the bare "CashTransaction" path.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> GetCashTransaction()
        {
            return await _integrationManager.Get<IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction", true, true, false, null, false);
        }
        /// <summary>
        /// Paged cash transaction search; the search model goes in the POST body.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>> SearchCashTransactionsPaged(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction/SearchCashTransactionsPaged", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Non-paged variant of the same search, returning a plain list.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> SearchCashTransactions(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction/SearchCashTransactions", srchCashTransaction, true, true, false, null, false);
        }
        /// <summary>
        /// Single cash transaction by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> GetCashTransaction(object key)
        {
            return await _integrationManager.Get<CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a cash transaction by posting the model.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> AddCashTransaction(CashTransactionModel model)
        {
            return await _integrationManager.Post<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CashTransactionCode, so the model must carry the code of the
        /// transaction being edited.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> EditCashTransaction(CashTransactionModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction", model, model.CashTransactionCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a cash transaction by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCashTransaction(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction", key, true, true, false, null, false);
        }


        /// <summary>
        /// The serial arrives as an int and takes no date, unlike the voucher serial methods, which
        /// send a date and receive a string.
        /// </summary>
        public async Task<WebApiResponse<int>> GetCashTransactionSerial()
        {
            return await _integrationManager.Get<int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction/GetCashTransactionSerial", true, true, false, null, false);
        }

        /// <summary>
        /// Cash transaction types as CashTransactionTypeModel items, a different shape from the
        /// LookupModel list from CommonList.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionTypeModel>>> GetCashTransactionTypesList()
        {
            return await _integrationManager.Get<List<CashTransactionTypeModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction/GetCashTransactionTypesList", true, true, false, null, false);
        }
        /// <summary>
        /// Cash transaction reasons list; the reply is a concrete List.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransReasonModel>>> GetCashTransReasonsList()
        {
            return await _integrationManager.Get<List<CashTransReasonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CashTransaction/GetCashTransReasonsList", true, true, false, null, false);
        }


        #endregion

        #region Posting And Unposting

        /// <summary>
        /// Posts every journal header at once. The body is null, so Post&lt;object, bool&gt; sends
        /// no payload, and the bool comes from the endpoint.
        /// </summary>
        public async Task<WebApiResponse<bool>> JournalHeaderPostAll()
        {
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/JournalHeaderPostAll", null, true, true, false, null, false);
        }
        /// <summary>
        /// Posts only the headers described by the model; the reply is read as the same model type,
        /// so the caller inspects the result there.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderPostingModel>> JournalHeaderPostSelected(JournalHeaderPostingModel model)
        {
            return await _integrationManager.Post<JournalHeaderPostingModel, JournalHeaderPostingModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/JournalHeaderPostSelected", model, true, true, false, null, false);
        }
        /// <summary>
        /// Cancels posting for all headers, again with a null body.
        /// </summary>
        public async Task<WebApiResponse<bool>> JournalHeaderPostCancelAll()
        {
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/JournalHeaderPostCancelAll", null, true, true, false, null, false);
        }
        /// <summary>
        /// Cancels posting for the headers described by the model, mirroring the selective posting
        /// call.
        /// </summary>
        public async Task<WebApiResponse<JournalHeaderPostingModel>> JournalHeaderPostCancelSelected(JournalHeaderPostingModel model)
        {
            return await _integrationManager.Post<JournalHeaderPostingModel, JournalHeaderPostingModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "JournalHeader/JournalHeaderPostCancelSelected", model, true, true, false, null, false);
        }

        /// <summary>
        /// Chooses the voucher controller from the model's transaction type, then posts the model
        /// to that controller's posting action. The body and the reply share
        /// FinancialTransactionPostingModel.
        /// </summary>
        public async Task<WebApiResponse<FinancialTransactionPostingModel>> FinancialTransactionPosting(FinancialTransactionPostingModel model)
        {
            // Starts empty so that the switch can leave it unchanged for codes it does not match.
            string url = string.Empty;
            // The int code is cast to CashTransactionTypeEnum; an int-to-enum cast never throws,
            // so a code with no matching named member simply reaches default.
            switch ((global::Models.Base.CashTransactionTypeEnum)model.CashTransactionTypeCode)
            {
                // Example: a code equal to Receipt sends the request to
                // "VoucherReceipt/CashTransactionsPosting".
                case global::Models.Base.CashTransactionTypeEnum.Receipt:
                    url = "VoucherReceipt/CashTransactionsPosting";
                    break;
                case global::Models.Base.CashTransactionTypeEnum.Payment:
                    url = "VoucherPayment/CashTransactionsPosting";
                    break;
                case global::Models.Base.CashTransactionTypeEnum.Transfer:
                    url = "VoucherTransfer/CashTransactionsPosting";
                    break;
                // Any other code leaves url empty, and the request below is still sent with that
                // empty path.
                default:
                    break;
            }
            // The path is the only value that depends on the switch; the base API and the manager
            // arguments are the same for all three cases.
            return await _integrationManager.Post<FinancialTransactionPostingModel, FinancialTransactionPostingModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), url, model, true, true, false, null, false);
        }

        /// <summary>
        /// Reverses posting for cash transactions, choosing the controller exactly as
        /// FinancialTransactionPosting does but calling each controller's
        /// "CashTransactionsUnposting" action.
        /// </summary>
        public async Task<WebApiResponse<CancelFinancialTransactionPostingModel>> CancelFinancialTransactionPosting(CancelFinancialTransactionPostingModel model)
        {
            // Empty until a case below assigns a path.
            string url = string.Empty;
            // Same cast as the posting method, so the same codes map to the same three
            // controllers.
            switch ((global::Models.Base.CashTransactionTypeEnum)model.CashTransactionTypeCode)
            {
                // Example: a code equal to Payment would go to
                // "VoucherPayment/CashTransactionsUnposting" under the next case; Receipt goes
                // here.
                case global::Models.Base.CashTransactionTypeEnum.Receipt:
                    url = "VoucherReceipt/CashTransactionsUnposting";
                    break;
                case global::Models.Base.CashTransactionTypeEnum.Payment:
                    url = "VoucherPayment/CashTransactionsUnposting";
                    break;
                case global::Models.Base.CashTransactionTypeEnum.Transfer:
                    url = "VoucherTransfer/CashTransactionsUnposting";
                    break;
                // An unmatched code leaves the path empty and the request is still sent.
                default:
                    break;
            }
            // Body and reply share CancelFinancialTransactionPostingModel.
            return await _integrationManager.Post<CancelFinancialTransactionPostingModel, CancelFinancialTransactionPostingModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), url, model, true, true, false, null, false);
        }


        #endregion
        #region FinancialYear

        /// <summary>
        /// Paged financial-year grid; its rows are FinancialYearGridModel, a different type from
        /// the FinancialYearModel used elsewhere in this region.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<FinancialYearGridModel>>> GetFinancialYear_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<FinancialYearGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears/GetFinancialYearPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full financial-year list from the bare "FinancialYears" path.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialYearModel>>> GetFinancialYear()
        {
            return await _integrationManager.Get<IList<FinancialYearModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears", true, true, false, null, false);
        }
        /// <summary>
        /// Single year by key, returned as FinancialYearGetModel rather than FinancialYearModel.
        /// </summary>
        public async Task<WebApiResponse<FinancialYearGetModel>> GetFinancialYear(object key)
        {
            return await _integrationManager.Get<FinancialYearGetModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears", key, true, true, false, null, false);
        }
        /// <summary>
        /// Reads from the "SaveGet" action through GET with no parameters; the reply is a
        /// FinancialYearGetModel.
        /// </summary>
        public async Task<WebApiResponse<FinancialYearGetModel>> SaveGetFinancialYear()
        {
            return await _integrationManager.Get<FinancialYearGetModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears/SaveGet", true, true, false, null, false);
        }
        /// <summary>
        /// Creates a financial year by posting the model.
        /// </summary>
        public async Task<WebApiResponse<FinancialYearModel>> AddFinancialYear(FinancialYearModel model)
        {
            return await _integrationManager.Post<FinancialYearModel, FinancialYearModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.FinancialYearCode, so the model must carry the code of the year being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<FinancialYearModel>> EditFinancialYear(FinancialYearModel model, object key)
        {
            return await _integrationManager.Put<FinancialYearModel, FinancialYearModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears", model, model.FinancialYearCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a financial year by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFinancialYear(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears", key, true, true, false, null, false);
        }
        /// <summary>
        /// List from the "GetList" action, separate from the bare-path list.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialYearModel>>> GetFinancialYearList()
        {
            return await _integrationManager.Get<IList<FinancialYearModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears/GetList", true, true, false, null, false);
        }
        /// <summary>
        /// Finds the financial year for a date. Unlike the serial methods, the date goes under the
        /// key "CurrentDate", matching this action rather than "financialYearDate".
        /// </summary>
        public async Task<WebApiResponse<FinancialYearModel>> getFinancialYearByDate(DateTime? CurrentDate)
        {
            // Null unless a date is provided.
            string formatedJournalDate = null;
            if (CurrentDate.HasValue)
                formatedJournalDate = CurrentDate.Value.ToString(_dateTimeFormat);
            // A null date leaves null as the only value in the dictionary.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "CurrentDate", formatedJournalDate } };
            return await _integrationManager.Get<FinancialYearModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears/GetFinancialYearByDate", param, true, true, false, null, false);
        }

        /// <summary>
        /// Suspend periods for one financial year; the reply items are
        /// FinancialYearsSuspendPeriodWithAddedNameModel, and the code is non-nullable so it is
        /// always sent.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialYearsSuspendPeriodWithAddedNameModel>>> GetFinancialYearsSuspendPeriodList(int financialYearCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearCode", financialYearCode } };
            return await _integrationManager.Get<IList<FinancialYearsSuspendPeriodWithAddedNameModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "FinancialYears/GetFinancialYearsSuspendPeriod", param, true, true, false, null, false);
        }

        #endregion
        #region AccountsChartLevel

        /// <summary>
        /// Paged grid of account chart levels from
        /// "AccountsChartLevel/GetChartofAccountsLevelPaged".
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<AccountsChartLevelModel>>> GetChartofAccountsLevel_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<AccountsChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel/GetChartofAccountsLevelPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full level list from the bare "AccountsChartLevel" path.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartLevelModel>>> GetChartofAccountsLevel()
        {
            return await _integrationManager.Get<IList<AccountsChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel", true, true, false, null, false);
        }
        /// <summary>
        /// Single level by key.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartLevelModel>> GetChartofAccountsLevel(object key)
        {
            return await _integrationManager.Get<AccountsChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a level by posting the model.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartLevelModel>> AddChartofAccountsLevel(AccountsChartLevelModel model)
        {
            return await _integrationManager.Post<AccountsChartLevelModel, AccountsChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.AccountsChartLevelCode, so the model must carry the code of the level
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartLevelModel>> EditChartofAccountsLevel(AccountsChartLevelModel model, object key)
        {
            return await _integrationManager.Put<AccountsChartLevelModel, AccountsChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel", model, model.AccountsChartLevelCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a level by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveChartofAccountsLevel(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel", key, true, true, false, null, false);
        }
        /// <summary>
        /// Level list from the "GetList" action.
        /// </summary>
        public async Task<WebApiResponse<IList<AccountsChartLevelModel>>> GetChartofAccountsLevelList()
        {
            return await _integrationManager.Get<IList<AccountsChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel/GetList", true, true, false, null, false);
        }

        /// <summary>
        /// GET to the "SaveGet" action of the level controller, returning one
        /// AccountsChartLevelModel; no parameters are sent.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartLevelModel>> SaveGetChartofAccountsLevel()
        {
            return await _integrationManager.Get<AccountsChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "AccountsChartLevel/SaveGet", true, true, false, null, false);
        }

        #endregion
        #region Expense

        /// <summary>
        /// Paged expense grid; its rows are ExpenseGridModel rather than ExpenseModel.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ExpenseGridModel>>> GetExpense_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ExpenseGridModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense/GetExpensePaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full expense list from the bare "Expense" path.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseModel>>> GetExpense()
        {
            return await _integrationManager.Get<IList<ExpenseModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense", true, true, false, null, false);
        }
        /// <summary>
        /// Single expense by key.
        /// </summary>
        public async Task<WebApiResponse<ExpenseModel>> GetExpense(object key)
        {
            return await _integrationManager.Get<ExpenseModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates an expense by posting the model.
        /// </summary>
        public async Task<WebApiResponse<ExpenseModel>> AddExpense(ExpenseModel model)
        {
            return await _integrationManager.Post<ExpenseModel, ExpenseModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.ExpenseCode, so the model must carry the code of the expense being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<ExpenseModel>> EditExpense(ExpenseModel model, object key)
        {
            return await _integrationManager.Put<ExpenseModel, ExpenseModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense", model, model.ExpenseCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes an expense by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveExpense(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense", key, true, true, false, null, false);
        }
        /// <summary>
        /// Expense list from the "GetList" action.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseModel>>> GetExpenseList()
        {
            return await _integrationManager.Get<IList<ExpenseModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense/GetList", true, true, false, null, false);
        }

        /// <summary>
        /// Expenses under one category, read from "Expense/GetByParentId".
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseModel>>> GetExpenseByCategoryCode(int? categoryCode)
        {
            // The category code is sent under the key "parentId", not "categoryCode", because that
            // is the name this action receives; a null code is stored as null.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "parentId", categoryCode } };
            return await _integrationManager.Get<IList<ExpenseModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense/GetByParentId", param, true, true, false, null, false);
        }

        /// <summary>
        /// Returns the single account chart entry linked to an expense; the reply is one
        /// AccountsChartModel, not a list.
        /// </summary>
        public async Task<WebApiResponse<AccountsChartModel>> GetAccountsByExpenseCode(int? expenseCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "expenseCode", expenseCode } };
            return await _integrationManager.Get<AccountsChartModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Expense/GetAccountsByExpenseCode", param, true, true, false, null, false);
        }
        #endregion
        #region ExpensesCategory
        /// <summary>
        /// Paged grid of expense categories.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ExpensesCategoryModel>>> GetExpensesCategory_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<ExpensesCategoryModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory/GetExpensesCategoryPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full category list from the bare path.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpensesCategoryModel>>> GetExpensesCategory()
        {
            return await _integrationManager.Get<IList<ExpensesCategoryModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory", true, true, false, null, false);
        }
        /// <summary>
        /// Single category by key.
        /// </summary>
        public async Task<WebApiResponse<ExpensesCategoryModel>> GetExpensesCategory(object key)
        {
            return await _integrationManager.Get<ExpensesCategoryModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a category by posting the model.
        /// </summary>
        public async Task<WebApiResponse<ExpensesCategoryModel>> AddExpensesCategory(ExpensesCategoryModel model)
        {
            return await _integrationManager.Post<ExpensesCategoryModel, ExpensesCategoryModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.ExpensesCategoryCode, so the model must carry the code of the
        /// category being edited.
        /// </summary>
        public async Task<WebApiResponse<ExpensesCategoryModel>> EditExpensesCategory(ExpensesCategoryModel model, object key)
        {
            return await _integrationManager.Put<ExpensesCategoryModel, ExpensesCategoryModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory", model, model.ExpensesCategoryCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a category by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveExpensesCategory(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory", key, true, true, false, null, false);
        }
        /// <summary>
        /// Category list from the "GetList" action.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpensesCategoryModel>>> GetExpensesCategoryList()
        {
            return await _integrationManager.Get<IList<ExpensesCategoryModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory/GetList", true, true, false, null, false);
        }

        /// <summary>
        /// Asks the server whether another category is marked as the default item; the nullable
        /// code is sent so the server can tell which category is being checked, and the answer
        /// comes back as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIfThereIsOtherDefaultItem(int? expensesCategoryCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "expensesCategoryCode", expensesCategoryCode } };
            return await _integrationManager.Get<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpensesCategory/CheckIfThereIsOtherDefaultItem", param, true, true, false, null, false);
        }
        #endregion



        #region CostCenterChartLevel

        /// <summary>
        /// Paged grid of cost-center chart levels.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CostCenterChartLevelModel>>> GetCostCenterChartLevel_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<CostCenterChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel/GetCostCenterChartLevelPaged", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full level list from the bare "CostCenterChartLevel" path.
        /// </summary>
        public async Task<WebApiResponse<IList<CostCenterChartLevelModel>>> GetCostCenterChartLevel()
        {
            return await _integrationManager.Get<IList<CostCenterChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel", true, true, false, null, false);
        }
        /// <summary>
        /// Single level by key.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartLevelModel>> GetCostCenterChartLevel(object key)
        {
            return await _integrationManager.Get<CostCenterChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a level by posting the model.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartLevelModel>> AddCostCenterChartLevel(CostCenterChartLevelModel model)
        {
            return await _integrationManager.Post<CostCenterChartLevelModel, CostCenterChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CostCenterChartLevelCode, so the model must carry the code of the
        /// level being edited.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartLevelModel>> EditCostCenterChartLevel(CostCenterChartLevelModel model, object key)
        {
            return await _integrationManager.Put<CostCenterChartLevelModel, CostCenterChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel", model, model.CostCenterChartLevelCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a level by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCostCenterChartLevel(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel", key, true, true, false, null, false);
        }
        /// <summary>
        /// Level list from the "GetList" action.
        /// </summary>
        public async Task<WebApiResponse<IList<CostCenterChartLevelModel>>> GetCostCenterChartLevelList()
        {
            return await _integrationManager.Get<IList<CostCenterChartLevelModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel/GetList", true, true, false, null, false);
        }
        /// <summary>
        /// GET to this controller's "SaveGet" action, mirroring the account-chart level version.
        /// </summary>
        public async Task<WebApiResponse<CostCenterChartLevelModel>> SaveGetCostCenterChartLevel()
        {
            return await _integrationManager.Get<CostCenterChartLevelModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CostCenterChartLevel/SaveGet", true, true, false, null, false);
        }

        #endregion


        #region Supplier

        /// <summary>
        /// Full supplier list from the bare "Supplier" path; suppliers use the general PersonModel
        /// type.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonModel>>> GetSupplier()
        {
            return await _integrationManager.Get<IList<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier", true, true, false, null, false);
        }
        /// <summary>
        /// Single supplier by key.
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> GetSupplier(object key)
        {
            return await _integrationManager.Get<PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier", key, true, true, false, null, false);
        }

        /// <summary>
        /// Paged supplier search; the PersonSearch model goes in the POST body.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<PersonModel>>> GetSupplierPaged(PersonSearch searchModel)
        {
            return await _integrationManager.Post<PersonSearch, DALTATOArchitectureBase.Paging.PagingResult<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier/GetSupplierPaged", searchModel, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a supplier by posting a PersonModel.
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> AddSupplier(PersonModel model)
        {
            return await _integrationManager.Post<PersonModel, PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.PersonCode, the same key property the customer edit uses.
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> EditSupplier(PersonModel model, object key)
        {
            return await _integrationManager.Put<PersonModel, PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier", model, model.PersonCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a supplier by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSupplier(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier", key, true, true, false, null, false);
        }
        /// <summary>
        /// The next supplier serial arrives as a string; no parameters are sent.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextSupplierSerialNo()
        {
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier/GetNextSerialNo", true, true, false, null, false);
        }

        /// <summary>
        /// Reads from "Supplier/GetSupplier", a separate action from the bare "Supplier" path used
        /// by GetSupplier(); both replies hold PersonModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonModel>>> GetSuppliersList()
        {
            return await _integrationManager.Get<IList<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Supplier/GetSupplier", true, true, false, null, false);
        }
        #endregion

        #region SupplierGroup
        /// <summary>
        /// Paged supplier groups; the action is literally named "GetSupplierGroup_Read".
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<PersonGroupModel>>> GetSupplierGroup_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup/GetSupplierGroup_Read", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full supplier group list from the bare path; groups use PersonGroupModel.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonGroupModel>>> GetSupplierGroup()
        {
            return await _integrationManager.Get<IList<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup", true, true, false, null, false);
        }
        /// <summary>
        /// Single supplier group by key.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> GetSupplierGroup(object key)
        {
            return await _integrationManager.Get<PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a supplier group by posting the model.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> AddSupplierGroup(PersonGroupModel model)
        {
            return await _integrationManager.Post<PersonGroupModel, PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.PersonGroupCode, shared with the customer group edit.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> EditSupplierGroup(PersonGroupModel model, object key)
        {
            return await _integrationManager.Put<PersonGroupModel, PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup", model, model.PersonGroupCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a supplier group by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSupplierGroup(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup", key, true, true, false, null, false);
        }
        /// <summary>
        /// Group list from the "GetSupplierGroups" action.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonGroupModel>>> GetSupplierGroups()
        {
            return await _integrationManager.Get<IList<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "SupplierGroup/GetSupplierGroups", true, true, false, null, false);
        }
        #endregion

        #region Customer

        /// <summary>
        /// Full customer list; customers share PersonModel with suppliers, and only the path tells
        /// them apart.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonModel>>> GetCustomer()
        {
            return await _integrationManager.Get<IList<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer", true, true, false, null, false);
        }
        /// <summary>
        /// Single customer by key.
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> GetCustomer(object key)
        {
            return await _integrationManager.Get<PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer", key, true, true, false, null, false);
        }
        /// <summary>
        /// Paged customer search with the same PersonSearch body type as suppliers.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<PersonModel>>> GetCustomerPaged(PersonSearch searchModel)
        {
            return await _integrationManager.Post<PersonSearch, DALTATOArchitectureBase.Paging.PagingResult<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer/GetCustomerPaged", searchModel, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a customer by posting a PersonModel to "Customer".
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> AddCustomer(PersonModel model)
        {
            return await _integrationManager.Post<PersonModel, PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.PersonCode, so the model must carry the code of the customer being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<PersonModel>> EditCustomer(PersonModel model, object key)
        {
            return await _integrationManager.Put<PersonModel, PersonModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer", model, model.PersonCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a customer by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCustomer(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer", key, true, true, false, null, false);
        }
        /// <summary>
        /// The next customer serial arrives as a string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextCustomerSerialNo()
        {
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer/GetNextSerialNo", true, true, false, null, false);
        }
        /// <summary>
        /// Reads from "Customer/GetCustomer", separate from the bare-path list.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonModel>>> GetCustomersList()
        {
            return await _integrationManager.Get<IList<PersonModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "Customer/GetCustomer", true, true, false, null, false);
        }
        #endregion

        #region CustomerGroup
        /// <summary>
        /// Paged customer groups; this controller names the action "GetSearchCustomerGroup", unlike
        /// the supplier group's "GetSupplierGroup_Read".
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<PersonGroupModel>>> GetCustomerGroup_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, DALTATOArchitectureBase.Paging.PagingResult<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup/GetSearchCustomerGroup", search, true, true, false, null, false);
        }
        /// <summary>
        /// Full customer group list from the bare path.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonGroupModel>>> GetCustomerGroup()
        {
            return await _integrationManager.Get<IList<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup", true, true, false, null, false);
        }
        /// <summary>
        /// Single customer group by key.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> GetCustomerGroup(object key)
        {
            return await _integrationManager.Get<PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a customer group by posting the model.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> AddCustomerGroup(PersonGroupModel model)
        {
            return await _integrationManager.Post<PersonGroupModel, PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.PersonGroupCode, so the model must carry the code of the group being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<PersonGroupModel>> EditCustomerGroup(PersonGroupModel model, object key)
        {
            return await _integrationManager.Put<PersonGroupModel, PersonGroupModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup", model, model.PersonGroupCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a customer group by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCustomerGroup(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup", key, true, true, false, null, false);
        }

        /// <summary>
        /// Group list from the "GetCustomerGroups" action.
        /// </summary>
        public async Task<WebApiResponse<IList<PersonGroupModel>>> GetCustomerGroups()
        {
            return await _integrationManager.Get<IList<PersonGroupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "CustomerGroup/GetCustomerGroups", true, true, false, null, false);
        }

        #endregion

        #region VoucherReceipt
        /// <summary>
        /// Receipt vouchers are read as CashTransactionModel items; only the "VoucherReceipt" path
        /// separates them from general cash transactions.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherReceipt()
        {
            return await _integrationManager.Get<IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt", true, true, false, null, false);
        }

        /// <summary>
        /// Paged receipt search; the body is the same SearchCashTransactionModel used by cash
        /// transactions.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>> SearchVoucherReceiptPaged(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt/SearchVoucherReceiptsPaged", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Non-paged receipt search returning a plain list.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherReceipts(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt/SearchVoucherReceipts", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Single receipt by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> GetVoucherReceipt(object key)
        {
            return await _integrationManager.Get<CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a receipt by posting a CashTransactionModel to "VoucherReceipt".
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> AddVoucherReceipt(CashTransactionModel model)
        {
            return await _integrationManager.Post<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CashTransactionCode, so the model must carry the code of the receipt
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> EditVoucherReceipt(CashTransactionModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt", model, model.CashTransactionCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a receipt by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveVoucherReceipt(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt", key, true, true, false, null, false);
        }

        /// <summary>
        /// Receipts of one person and reason that the server reports as not fully paid; the reply
        /// is a concrete List.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionModel>>> GetNotFullPaidVoucherReceipt(int personCode, int cashTransReasonCode)
        {
            // Both codes are non-nullable ints, so both keys are always present in the dictionary.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "personCode", personCode }, { "cashTransReasonCode", cashTransReasonCode } };
            return await _integrationManager.Get<List<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt/GetCashTransactionsNotFullPaid", param, true, true, false, null, false);
        }

        /// <summary>
        /// Next receipt serial for the financial year of the given date, returned as a string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetVoucherReceiptSerial(DateTime? voucherReceiptDate)
        {
            // Null unless a date is supplied.
            string formatedDate = null;
            if (voucherReceiptDate.HasValue)
                formatedDate = voucherReceiptDate.Value.ToString(_dateTimeFormat);
            // Sent under "financialYearDate", the same key the journal, payment, expense-due and
            // transfer serial calls use.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearDate", formatedDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherReceipt/GetVoucherReceiptSerial", param, true, true, false, null, false);
        }
        #endregion 
        #region VoucherPayment
        /// <summary>
        /// Payment vouchers read as CashTransactionModel items from the "VoucherPayment" path.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherPayment()
        {
            return await _integrationManager.Get<IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment", true, true, false, null, false);
        }


        /// <summary>
        /// Paged payment search with the shared cash-transaction search body.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>> SearchVoucherPaymentPaged(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment/SearchVoucherPaymentsPaged", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Non-paged payment search.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherPayments(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment/SearchVoucherPayments", srchCashTransaction, true, true, false, null, false);
        }
        /// <summary>
        /// Single payment by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> GetVoucherPayment(object key)
        {
            return await _integrationManager.Get<CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a payment by posting a CashTransactionModel.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> AddVoucherPayment(CashTransactionModel model)
        {
            return await _integrationManager.Post<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CashTransactionCode, so the model must carry the code of the payment
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> EditVoucherPayment(CashTransactionModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment", model, model.CashTransactionCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a payment by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveVoucherPayment(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment", key, true, true, false, null, false);
        }

        /// <summary>
        /// Payments of one person and reason not fully paid, from the payment controller's action
        /// of the same name as the receipt one.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionModel>>> GetNotFullPaidVoucherPayment(int personCode, int cashTransReasonCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "personCode", personCode }, { "cashTransReasonCode", cashTransReasonCode } };
            return await _integrationManager.Get<List<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment/GetCashTransactionsNotFullPaid", param, true, true, false, null, false);
        }
        /// <summary>
        /// Next payment serial for the date's financial year, as a string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetVoucherPaymentSerial(DateTime? voucherPaymentDate)
        {
            string formatedDate = null;
            // Only a present date is formatted; otherwise null is sent.
            if (voucherPaymentDate.HasValue)
                formatedDate = voucherPaymentDate.Value.ToString(_dateTimeFormat);
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearDate", formatedDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherPayment/GetVoucherPaymentSerial", param, true, true, false, null, false);
        }
        #endregion



        #region ExpenseDue 

        /// <summary>
        /// Full expense-due list from the bare "ExpenseDue" path.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDue()
        {
            return await _integrationManager.Get<IList<ExpenseDueModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue", true, true, false, null, false);
        }

        /// <summary>
        /// List from "GetExpenseDueList", separate from the bare-path list.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDueList()
        {
            return await _integrationManager.Get<IList<ExpenseDueModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue/GetExpenseDueList", true, true, false, null, false);
        }
        /// <summary>
        /// List from "GetExpenseDueListAll"; the difference from the previous list is decided by
        /// the server.
        /// </summary>
        public async Task<WebApiResponse<IList<ExpenseDueModel>>> GetExpenseDueListAll()
        {
            return await _integrationManager.Get<IList<ExpenseDueModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue/GetExpenseDueListAll", true, true, false, null, false);
        }

        /// <summary>
        /// Paged expense-due search; the body type is SearchExpenseDueModel.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<ExpenseDueModel>>> SearchExpenseDuesPaged(SearchExpenseDueModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchExpenseDueModel, DALTATOArchitectureBase.Paging.PagingResult<ExpenseDueModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue/SearchExpenseDuesPaged", srchCashTransaction, true, true, false, null, false);
        }
        /// <summary>
        /// Single expense due by key.
        /// </summary>
        public async Task<WebApiResponse<ExpenseDueModel>> GetExpenseDue(object key)
        {
            return await _integrationManager.Get<ExpenseDueModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates an expense due by posting the model.
        /// </summary>
        public async Task<WebApiResponse<ExpenseDueModel>> AddExpenseDue(ExpenseDueModel model)
        {
            return await _integrationManager.Post<ExpenseDueModel, ExpenseDueModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.ExpenseDueCode, so the model must carry the code of the entry being
        /// edited.
        /// </summary>
        public async Task<WebApiResponse<ExpenseDueModel>> EditExpenseDue(ExpenseDueModel model, object key)
        {
            return await _integrationManager.Put<ExpenseDueModel, ExpenseDueModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue", model, model.ExpenseDueCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes an expense due by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveExpenseDue(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue", key, true, true, false, null, false);
        }
        /// <summary>
        /// Next expense-due serial for the date's financial year, as a string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetExpenseDueSerial(DateTime? ExpenseDueDate)
        {
            string formatedDate = null;
            // Formats only when a value is present, with the shared layout.
            if (ExpenseDueDate.HasValue)
                formatedDate = ExpenseDueDate.Value.ToString(_dateTimeFormat);
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearDate", formatedDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "ExpenseDue/GetExpenseDueSerial", param, true, true, false, null, false);
        }
        #endregion 

        #region VoucherTransfer

        /// <summary>
        /// Transfer vouchers read as CashTransactionModel items from the "VoucherTransfer" path.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> GetVoucherTransfer()
        {
            return await _integrationManager.Get<IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer", true, true, false, null, false);
        }

        /// <summary>
        /// Paged transfer search.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>> SearchVoucherTransferPaged(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer/SearchVoucherTransfersPaged", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Non-paged transfer search.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionModel>>> SearcVoucherTransfers(SearchCashTransactionModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchCashTransactionModel, IList<CashTransactionModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer/SearchVoucherTransfers", srchCashTransaction, true, true, false, null, false);
        }
        /// <summary>
        /// Single transfer by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> GetVoucherTransfer(object key)
        {
            return await _integrationManager.Get<CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates a transfer by posting a CashTransactionModel.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> AddVoucherTransfer(CashTransactionModel model)
        {
            return await _integrationManager.Post<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CashTransactionCode, so the model must carry the code of the transfer
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionModel>> EditVoucherTransfer(CashTransactionModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionModel, CashTransactionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer", model, model.CashTransactionCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes a transfer by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveVoucherTransfer(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer", key, true, true, false, null, false);
        }

        /// <summary>
        /// Parameterless overload: GETs "VoucherTransfer/GetVoucherTransferSerial" with no
        /// dictionary and reads the reply as an int.
        /// </summary>
        public async Task<WebApiResponse<int>> GetVoucherTransferSerial()
        {
            return await _integrationManager.Get<int>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer/GetVoucherTransferSerial", true, true, false, null, false);
        }


        /// <summary>
        /// Overload of the same name and path that sends a date and reads the reply as a string.
        /// Overload resolution picks by arguments, so GetVoucherTransferSerial() calls the int
        /// version and GetVoucherTransferSerial(null) calls this one.
        /// </summary>
        public async Task<WebApiResponse<string>> GetVoucherTransferSerial(DateTime? voucherReceiptDate)
        {
            // Null unless a date is supplied.
            string formatedDate = null;
            if (voucherReceiptDate.HasValue)
                formatedDate = voucherReceiptDate.Value.ToString(_dateTimeFormat);
            // Sent under "financialYearDate" like the other voucher serial calls.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearDate", formatedDate } };
            return await _integrationManager.Get<string>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "VoucherTransfer/GetVoucherTransferSerial", param, true, true, false, null, false);
        }

        #endregion

        #region OpeningBalance

        /// <summary>
        /// Paged opening-balance search; the body type is SearchOpeningBalanceModel.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<OpeningBalanceModel>>> SearchOpeningBalancesPaged(SearchOpeningBalanceModel srchCashTransaction)
        {
            return await _integrationManager.Post<SearchOpeningBalanceModel, DALTATOArchitectureBase.Paging.PagingResult<OpeningBalanceModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance/SearchOpeningBalancesPaged", srchCashTransaction, true, true, false, null, false);
        }

        /// <summary>
        /// Single opening balance by key; no unpaged list method exists in this region.
        /// </summary>
        public async Task<WebApiResponse<OpeningBalanceModel>> GetOpeningBalance(object key)
        {
            return await _integrationManager.Get<OpeningBalanceModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates an opening balance by posting the model.
        /// </summary>
        public async Task<WebApiResponse<OpeningBalanceModel>> AddOpeningBalance(OpeningBalanceModel model)
        {
            return await _integrationManager.Post<OpeningBalanceModel, OpeningBalanceModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance", model, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.OpeningBalanceCode, so the model must carry the code of the entry
        /// being edited.
        /// </summary>
        public async Task<WebApiResponse<OpeningBalanceModel>> EditOpeningBalance(OpeningBalanceModel model, object key)
        {
            return await _integrationManager.Put<OpeningBalanceModel, OpeningBalanceModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance", model, model.OpeningBalanceCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes an opening balance by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveOpeningBalance(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance", key, true, true, false, null, false);
        }

        /// <summary>
        /// Posts opening balances with a null body; the endpoint decides which balances it covers
        /// and returns a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> OpeningBalancesPosting()
        {
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance/OpeningBalancesPosting", null, true, true, false, null, false);
        }

        /// <summary>
        /// Reverses that posting, also with a null body.
        /// </summary>
        public async Task<WebApiResponse<bool>> OpeningBalancesUnposting()
        {
            return await _integrationManager.Post<object, bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance/OpeningBalancesUnposting", null, true, true, false, null, false);
        }
        #endregion

        #region SpecialFunctions
        /// <summary>
        /// Category lookup for one account, served by the OpeningBalance controller path; the reply
        /// is a concrete List of LookupModel.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetCategoryDataByAccountsChartCode(int accountsChartCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "accountsChartCode", accountsChartCode } };
            return await _integrationManager.Get<List<LookupModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance/GetCategoryDataByAccountsChartCode", param, true, true, false, null, false);
        }

        /// <summary>
        /// Asks whether opening balances already have journal entries; no parameters are sent and
        /// the answer is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> GetIsOpeningBalancesHasJournalEntries()
        {
            return await _integrationManager.Get<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "OpeningBalance/GetIsOpeningBalancesHasJournalEntries", true, true, false, null, false);
        }
        #endregion

        #region InvoiceCollection

        /// <summary>
        /// Full invoice collection list; the items are CashTransactionInvoiceReturnModel.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> GetInvoiceCollection()
        {
            return await _integrationManager.Get<IList<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection", true, true, false, null, false);
        }

        /// <summary>
        /// Paged search; the action path is "SearchCashTransactionInvoiceReturnsPaged", and the
        /// invoice payment controller uses the same action name.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionInvoiceReturnModel>>> SearchInvoiceCollectionPaged(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn)
        {
            return await _integrationManager.Post<SearchCashTransactionInvoiceReturnModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection/SearchCashTransactionInvoiceReturnsPaged", srchCashTransactionInvoiceReturn, true, true, false, null, false);
        }

        /// <summary>
        /// Non-paged search returning a plain list.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> SearcInvoiceCollections(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn)
        {
            return await _integrationManager.Post<SearchCashTransactionInvoiceReturnModel, IList<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection/SearchCashTransactionInvoiceReturns", srchCashTransactionInvoiceReturn, true, true, false, null, false);
        }
        /// <summary>
        /// Single invoice collection by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionInvoiceReturnModel>> GetInvoiceCollection(object key)
        {
            return await _integrationManager.Get<CashTransactionInvoiceReturnModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates several entries in one request: the whole list is the POST body and the reply is
        /// read back as a list of the same type.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> AddInvoiceCollection(List<CashTransactionInvoiceReturnModel> models)
        {
            return await _integrationManager.Post<List<CashTransactionInvoiceReturnModel>, List<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection", models, true, true, false, null, false);
        }
        /// <summary>
        /// Edits one entry at a time, with PUT keyed by model.CashTransactionInvoiceReturnCode,
        /// even though creation takes a list.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionInvoiceReturnModel>> EditInvoiceCollection(CashTransactionInvoiceReturnModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionInvoiceReturnModel, CashTransactionInvoiceReturnModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection", model, model.CashTransactionInvoiceReturnCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes one entry by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveInvoiceCollection(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoiceCollection", key, true, true, false, null, false);
        }
        #endregion

        #region InvoicePayment

        /// <summary>
        /// Full invoice payment list from the "InvoicePayment" path, with the same item type as
        /// invoice collections.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> GetInvoicePayment()
        {
            return await _integrationManager.Get<IList<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment", true, true, false, null, false);
        }

        /// <summary>
        /// Paged search with the same body and action name as the collection version, under the
        /// payment path.
        /// </summary>
        public async Task<WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<CashTransactionInvoiceReturnModel>>> SearchInvoicePaymentPaged(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn)
        {
            return await _integrationManager.Post<SearchCashTransactionInvoiceReturnModel, DALTATOArchitectureBase.Paging.PagingResult<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment/SearchCashTransactionInvoiceReturnsPaged", srchCashTransactionInvoiceReturn, true, true, false, null, false);
        }
        /// <summary>
        /// Non-paged search.
        /// </summary>
        public async Task<WebApiResponse<IList<CashTransactionInvoiceReturnModel>>> SearcInvoicePayments(SearchCashTransactionInvoiceReturnModel srchCashTransactionInvoiceReturn)
        {
            return await _integrationManager.Post<SearchCashTransactionInvoiceReturnModel, IList<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment/SearchCashTransactionInvoiceReturns", srchCashTransactionInvoiceReturn, true, true, false, null, false);
        }
        /// <summary>
        /// Single invoice payment by key.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionInvoiceReturnModel>> GetInvoicePayment(object key)
        {
            return await _integrationManager.Get<CashTransactionInvoiceReturnModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment", key, true, true, false, null, false);
        }
        /// <summary>
        /// Creates several payments in one POST; the list is the body and the reply is a list.
        /// </summary>
        public async Task<WebApiResponse<List<CashTransactionInvoiceReturnModel>>> AddInvoicePayment(List<CashTransactionInvoiceReturnModel> models)
        {
            return await _integrationManager.Post<List<CashTransactionInvoiceReturnModel>, List<CashTransactionInvoiceReturnModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment", models, true, true, false, null, false);
        }
        /// <summary>
        /// PUT keyed by model.CashTransactionInvoiceReturnCode for a single payment.
        /// </summary>
        public async Task<WebApiResponse<CashTransactionInvoiceReturnModel>> EditInvoicePayment(CashTransactionInvoiceReturnModel model, object key)
        {
            return await _integrationManager.Put<CashTransactionInvoiceReturnModel, CashTransactionInvoiceReturnModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment", model, model.CashTransactionInvoiceReturnCode, true, true, false, null, false);
        }
        /// <summary>
        /// Deletes one payment by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveInvoicePayment(object key)
        {
            return await _integrationManager.Delete<bool>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "InvoicePayment", key, true, true, false, null, false);
        }
        #endregion
        #region GenerlLedger Dashboard
        /// <summary>
        /// Chart data for the customers with the highest balances in one financial year.
        /// requestedCount defaults to 10, so callers that omit it request 10 rows; any value given
        /// is sent unchanged under "requestedCount".
        /// </summary>
        public async Task<WebApiResponse<List<global::Models.Dashboard.ChartModel>>> GetTopCustomersIndebtedness(int financialYearCode, int requestedCount = 10)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearCode", financialYearCode }, { "requestedCount", requestedCount } };
            return await _integrationManager.Get<List<global::Models.Dashboard.ChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "DashboardGL/GetTopCustomersIndebtedness", param, true, true, false, null, false);
        }
        /// <summary>
        /// Supplier counterpart of the previous call, with the same two parameters and the same
        /// default of 10.
        /// </summary>
        public async Task<WebApiResponse<List<global::Models.Dashboard.ChartModel>>> GetTopSuppliersCreditBalances(int financialYearCode, int requestedCount = 10)
        {
            // Both values are non-nullable ints, so both keys are always sent.
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearCode", financialYearCode }, { "requestedCount", requestedCount } };
            return await _integrationManager.Get<List<global::Models.Dashboard.ChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "DashboardGL/GetTopSuppliersCreditBalances", param, true, true, false, null, false);
        }
        /// <summary>
        /// Expense category totals for one financial year, returned as chart points; no count is
        /// sent.
        /// </summary>
        public async Task<WebApiResponse<List<global::Models.Dashboard.ChartModel>>> GetExpensesCategoryTotals(int financialYearCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearCode", financialYearCode } };
            return await _integrationManager.Get<List<global::Models.Dashboard.ChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "DashboardGL/GetExpensesCategoryTotals", param, true, true, false, null, false);
        }
        /// <summary>
        /// Bank totals for one financial year, in the same ChartModel list shape the other
        /// dashboard calls use.
        /// </summary>
        public async Task<WebApiResponse<List<global::Models.Dashboard.ChartModel>>> GetBanksTotals(int financialYearCode)
        {
            Dictionary<string, dynamic> param = new Dictionary<string, dynamic> { { "financialYearCode", financialYearCode } };
            return await _integrationManager.Get<List<global::Models.Dashboard.ChartModel>>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(global::Models.DALTATOWebClients.ClientApi.ERP), "DashboardGL/GetBanksTotals", param, true, true, false, null, false);
        }

        #endregion
    }
}
