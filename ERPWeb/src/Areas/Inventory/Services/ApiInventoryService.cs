/*
 * Relays inventory, store, stock transaction, stocktaking, financial branch, supplier and
 * privilege requests from the web layer to the ERP web API through one injected
 * IIntegrationManager. Every method builds its call the same way. It resolves the ERP base address
 * from the current user's client at the moment of the call, names a relative route and, where
 * needed, hands a model, a key or a dictionary of named values to the manager's Get, Post, Put or
 * Delete. The manager's WebApiResponse is awaited and returned unchanged, so the caller interprets
 * status, data and errors. The class keeps no state beyond the manager and two format strings, so
 * its methods need no particular call order.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Helper;
using Microsoft.Web.Administration;
using Models.Base;
using Models.Common;
using Models.ERP.Common;
using Models.ERP.INV;
using Models.DALTATOWebClients;
using SharedKernel;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Inventory.Services
{
    /// <summary>
    /// Each public method is a single awaited call to the integration manager, with no caching,
    /// retry or reshaping of results in between. A change to a route string, dictionary key or
    /// generic type here therefore changes exactly what the ERP API is asked for. The base address
    /// is evaluated inside each call and never stored, so a change of current user or client takes
    /// effect on the next call.
    /// </summary>
    public class ApiInventoryService : IApiInventoryService
    {
        /// <summary>
        /// The only collaborator, used for every HTTP exchange. It is readonly and assigned only in
        /// the constructor, so all methods of an instance share the same manager. Nothing checks it
        /// for null, so a null injection would surface as a NullReferenceException on the first
        /// method call rather than at construction.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        /// <summary>
        /// Text pattern for DateTime values sent as named values: two-digit month, two-digit day,
        /// four-digit year, then 24-hour hours, minutes and seconds. In a .NET custom format, '/'
        /// and ':' are replaced by the current culture's date and time separators, so the exact
        /// text follows the thread culture. For day 5 of month 3 at 14:07:09, a culture using '/'
        /// and ':' gives "03/05/", the four-digit year, then " 14:07:09".
        /// </summary>
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Date-only pattern: month, day and four-digit year joined by hyphens, which a custom
        /// format treats as literal characters, so they do not change with the culture.
        /// </summary>
        private const string _dateFormat = "MM-dd-yyyy";

        /// <summary>
        /// Stores the manager as given; no other setup is needed, so the instance can be used as
        /// soon as it is constructed.
        /// </summary>
        public ApiInventoryService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }

        #region ItemCategory

        /// <summary>
        /// Paged grid read. The QuickSearchModel goes in the POST body of
        /// ItemCategory/GetItemCategory_Read, so paging and filter values travel inside that model
        /// rather than as query values, and the result arrives wrapped in a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ItemCategoryModel>>> GetItemCategory_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ItemCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory/GetItemCategory_Read", search);
        }

        /// <summary>
        /// Unfiltered list: a GET on the bare ItemCategory route with no key or named values. The
        /// overload below uses the same route plus a key and is typed for one record instead of a
        /// list.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCategoryModel>>> GetItemCategory()
        {
            return await _integrationManager.Get<IList<ItemCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory");
        }

        /// <summary>
        /// Single record by key. The key is typed as object, so any code type can be passed; how it
        /// is placed in the request is decided by the manager's Get overload that takes a key.
        /// </summary>
        public async Task<WebApiResponse<ItemCategoryModel>> GetItemCategory(object key)
        {
            return await _integrationManager.Get<ItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory", key);
        }

        /// <summary>
        /// Create: the model is the POST body on the ItemCategory route, and the response is typed
        /// as ItemCategoryModel as well.
        /// </summary>
        public async Task<WebApiResponse<ItemCategoryModel>> AddItemCategory(ItemCategoryModel model)
        {
            return await _integrationManager.Post<ItemCategoryModel, ItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory", model);
        }

        /// <summary>
        /// Update: the PUT is addressed by model.ItemCategoryCode, so that field must hold the code
        /// of the record being changed. The whole model is sent as the body.
        /// </summary>
        public async Task<WebApiResponse<ItemCategoryModel>> EditItemCategory(ItemCategoryModel model, object key)
        {
            return await _integrationManager.Put<ItemCategoryModel, ItemCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory", model, model.ItemCategoryCode);
        }

        /// <summary>
        /// Delete by key. The response data is typed as bool rather than as a model, so the caller
        /// reads the outcome from the WebApiResponse and its bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveItemCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCategory", key);
        }
        #endregion
        #region ItemUnit

        /// <summary>
        /// Paged read with the same shape as the category grid: a QuickSearchModel posted to
        /// ItemUnit/GetItemUnit_Read, with the result typed as a PagingResult of units.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ItemUnitModel>>> GetItemUnit_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<ItemUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit/GetItemUnit_Read", search);
        }
        /// <summary>
        /// All item units through a plain GET on ItemUnit, with no key and no named values.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemUnitModel>>> GetItemUnit()
        {
            return await _integrationManager.Get<IList<ItemUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit");
        }


        /// <summary>
        /// File import. The posted file data is the body of ItemUnit/ImportFromFile, and the
        /// response is typed as PostedFileDataModel too, so the same type carries both the upload
        /// and what the API returns.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> ImportItemUnitFromFile(PostedFileDataModel model)
        {
            return await _integrationManager.Post<PostedFileDataModel, PostedFileDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit/ImportFromFile", model);
        }

        /// <summary>
        /// Takes no input. The template comes back inside a PostedFileDataModel from a GET on
        /// ItemUnit/DownloadTemplateFile, the same type the import above sends.
        /// </summary>
        public async Task<WebApiResponse<PostedFileDataModel>> DownloadItemUnitTemplateFile()
        {
            return await _integrationManager.Get<PostedFileDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit/DownloadTemplateFile");
        }
        /// <summary>
        /// Single unit by key, on the same ItemUnit route that the list read above uses without a
        /// key.
        /// </summary>
        public async Task<WebApiResponse<ItemUnitModel>> GetItemUnit(object key)
        {
            return await _integrationManager.Get<ItemUnitModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit", key);
        }

        /// <summary>
        /// Create: the unit model is the POST body on ItemUnit, and the response is typed as a unit
        /// model.
        /// </summary>
        public async Task<WebApiResponse<ItemUnitModel>> AddItemUnit(ItemUnitModel model)
        {
            return await _integrationManager.Post<ItemUnitModel, ItemUnitModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit", model);
        }

        /// <summary>
        /// Update addressed by model.ItemUnitCode, so that field must identify the unit being
        /// changed. The full model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<ItemUnitModel>> EditItemUnit(ItemUnitModel model, object key)
        {
            return await _integrationManager.Put<ItemUnitModel, ItemUnitModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit", model, model.ItemUnitCode);
        }

        /// <summary>
        /// Delete by key on ItemUnit. The response data is a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveItemUnit(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemUnit", key);
        }
        #endregion
        #region ItemGroup

        /// <summary>
        /// Unfiltered group list: a GET on the bare ItemGroup route.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemGroupModel>>> GetItemGroup()
        {
            return await _integrationManager.Get<IList<ItemGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemGroup");
        }

        /// <summary>
        /// One group by key. The object key is handed to the manager's keyed Get unchanged.
        /// </summary>
        public async Task<WebApiResponse<ItemGroupModel>> GetItemGroup(object key)
        {
            return await _integrationManager.Get<ItemGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemGroup", key);
        }

        /// <summary>
        /// Create: the group model is posted to ItemGroup, and the response is typed as
        /// ItemGroupModel.
        /// </summary>
        public async Task<WebApiResponse<ItemGroupModel>> AddItemGroup(ItemGroupModel model)
        {
            return await _integrationManager.Post<ItemGroupModel, ItemGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemGroup", model);
        }

        /// <summary>
        /// Update addressed by model.ItemGroupCode, so that field must identify the group being
        /// changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<ItemGroupModel>> EditItemGroup(ItemGroupModel model, object key)
        {
            return await _integrationManager.Put<ItemGroupModel, ItemGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemGroup", model, model.ItemGroupCode);
        }

        /// <summary>
        /// Delete by key on ItemGroup, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveItemGroup(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemGroup", key);
        }
        #endregion
        #region ItemType

        /// <summary>
        /// Unfiltered type list: a GET on the bare ItemType route.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemTypeModel>>> GetItemType()
        {
            return await _integrationManager.Get<IList<ItemTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemType");
        }

        /// <summary>
        /// One item type by key through the manager's keyed Get.
        /// </summary>
        public async Task<WebApiResponse<ItemTypeModel>> GetItemType(object key)
        {
            return await _integrationManager.Get<ItemTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemType", key);
        }

        /// <summary>
        /// Create: the type model is posted to ItemType.
        /// </summary>
        public async Task<WebApiResponse<ItemTypeModel>> AddItemType(ItemTypeModel model)
        {
            return await _integrationManager.Post<ItemTypeModel, ItemTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemType", model);
        }

        /// <summary>
        /// Update addressed by model.ItemTypeCode, so that field must identify the record being
        /// changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<ItemTypeModel>> EditItemType(ItemTypeModel model, object key)
        {
            return await _integrationManager.Put<ItemTypeModel, ItemTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemType", model, model.ItemTypeCode);
        }

        /// <summary>
        /// Delete by key on ItemType, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveItemType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemType", key);
        }
        #endregion
        #region ItemCard

        /// <summary>
        /// Unfiltered card list from the bare ItemCard route. The routes below add sub-paths under
        /// ItemCard for narrower reads.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetItemCard()
        {
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard");
        }

        /// <summary>
        /// The store code goes into the dictionary under "storeCode" instead of being passed as a
        /// key, so it reaches ItemCard/GetItemCardByStoreCode as a named value. Because it is a
        /// non-nullable int, a value is always present.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetItemCardByStoreCode(int storeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode }
            };
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardByStoreCode", parameters);
        }

        /// <summary>
        /// Takes no arguments. The GET on ItemCard/GetItemCardHaveBillMaterial returns a list typed
        /// as ItemCardModel, like the full list above.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetItemCardHaveBillMaterial()
        {
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardHaveBillMaterial");
        }

        /// <summary>
        /// Another argument-free list read, on ItemCard/GetAllIncludeForGrid, typed the same way as
        /// the plain card list.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetAllIncludeForGrid()
        {
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetAllIncludeForGrid");
        }

        /// <summary>
        /// One card by key. An argument whose static type is object binds to this overload, even if
        /// it holds an ItemCardSearch at run time.
        /// </summary>
        public async Task<WebApiResponse<ItemCardModel>> GetItemCard(object key)
        {
            return await _integrationManager.Get<ItemCardModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard", key);
        }

        /// <summary>
        /// Search overload. It POSTs the ItemCardSearch to ItemCard/GetItemCardSearch and is typed
        /// for a PagingResult. Overload resolution picks it only when the argument's static type is
        /// ItemCardSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ItemCardModel>>> GetItemCard(ItemCardSearch searchModel)
        {
            return await _integrationManager.Post<ItemCardSearch, PagingResult<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardSearch", searchModel);
        }

        /// <summary>
        /// Takes the same search body as the paged overload, but posts to
        /// ItemCard/GetItemCardListSearch and is typed for a plain list with no paging wrapper.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetItemCardListSearch(ItemCardSearch searchModel)
        {
            return await _integrationManager.Post<ItemCardSearch, IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardListSearch", searchModel);
        }

        /// <summary>
        /// Create: the card model is posted to ItemCard, and the response is typed as
        /// ItemCardModel.
        /// </summary>
        public async Task<WebApiResponse<ItemCardModel>> AddItemCard(ItemCardModel model)
        {
            return await _integrationManager.Post<ItemCardModel, ItemCardModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard", model);
        }

        /// <summary>
        /// Update addressed by model.ItemCardCode, so that field must identify the card being
        /// changed. The full model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<ItemCardModel>> EditItemCard(ItemCardModel model, object key)
        {
            return await _integrationManager.Put<ItemCardModel, ItemCardModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard", model, model.ItemCardCode);
        }

        /// <summary>
        /// The nullable codes are joined into one comma-separated value under "itemCardCodes".
        /// string.Join writes a null element as an empty string, so [1, null, 3] becomes "1,,3". An
        /// empty list gives "", and a null list makes string.Join throw ArgumentNullException
        /// before any request is made.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetItemCardsByCodesList(List<int?> itemCardCodes)
        {
            var parameters = new Dictionary<string, object>
            {
                { "itemCardCodes", string.Join(",", itemCardCodes) }
            };
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardsByCodesList", parameters);
        }

        /// <summary>
        /// Counterpart for non-nullable codes that targets the same
        /// ItemCard/GetItemCardsByCodesList route under the same key, so both methods build the
        /// same request for the same codes. For example, [4, 7] is sent as "4,7".
        /// </summary>
        public async Task<WebApiResponse<IList<ItemCardModel>>> GetListItemCardsByCodes(List<int> itemCardCodes)
        {
            var parameters = new Dictionary<string, object>
            {
                { "itemCardCodes", string.Join(",", itemCardCodes) }
            };
            return await _integrationManager.Get<IList<ItemCardModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardsByCodesList", parameters);
        }

        /// <summary>
        /// Delete by key on ItemCard, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveItemCard(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard", key);
        }
        /// <summary>
        /// Reads from the CommonList route group rather than ItemCard, although the method sits in
        /// the item card region.
        /// </summary>
        public async Task<WebApiResponse<IList<NatureItemModel>>> GetNatureItem()
        {
            return await _integrationManager.Get<IList<NatureItemModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "CommonList/GetNatureItem");
        }
        /// <summary>
        /// The card code is sent as the named value "itemCardCode" to
        /// ItemCard/GetItemCardUnitByCard, and the response is typed as a list of ItemUnitModel
        /// rather than of cards.
        /// </summary>
        public async Task<WebApiResponse<IList<ItemUnitModel>>> GetItemUnitByCard(int itemCardCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "itemCardCode", itemCardCode }
            };
            return await _integrationManager.Get<IList<ItemUnitModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemUnitByCard", parameters);
        }
        /// <summary>
        /// Sends the same single named value as the unit list above, but to
        /// ItemCard/GetDefaultItemUnitByCard, and the response data is a bare int.
        /// </summary>
        public async Task<WebApiResponse<int>> GetDefaultItemUnitByCard(int itemCardCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "itemCardCode", itemCardCode }
            };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetDefaultItemUnitByCard", parameters);
        }

        /// <summary>
        /// The bar code string is put into the dictionary as given. A null or empty barCode still
        /// becomes the value of "barCode", so handling of such values is left to the manager and
        /// the API.
        /// </summary>
        public async Task<WebApiResponse<ItemCardUnitModel>> GetItemCardUnitByBarCode(string barCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "barCode", barCode }
            };
            return await _integrationManager.Get<ItemCardUnitModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardUnitByBarCode", parameters);
        }

        /// <summary>
        /// Takes no input. The route is ItemCard/GetDataForExcelTemplate, so it does not match the
        /// method name when matching against the API side.
        /// </summary>
        public async Task<WebApiResponse<ItemCardGetExcelTemplateDataModel>> GetItemCardGetExcelTemplateData()
        {
            return await _integrationManager.Get<ItemCardGetExcelTemplateDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetDataForExcelTemplate");
        }

        /// <summary>
        /// Unlike the item unit import, which is typed to return file data, this import's response
        /// is typed as a list of ItemCardExcelDataErrorsDto. Callers therefore read the outcome
        /// from that list.
        /// </summary>
        public async Task<WebApiResponse<List<ItemCardExcelDataErrorsDto>>> ImportItemCardFromFile(PostedFileDataModel model)
        {
            return await _integrationManager.Post<PostedFileDataModel, List<ItemCardExcelDataErrorsDto>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/ImportFromFile", model);
        }

        /// <summary>
        /// The next card serial is typed as string here, while the bill material serial further
        /// down is an int, so code that handles both must convert.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextItemCardSerialNo()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetNextSerialNo");
        }

        /// <summary>
        /// Three named values go to ItemCard/GetItemCardUnitPrice: the item code under
        /// "itemCardCode", the unit under "ItemUnitCode" and the price selector under "shownPrice".
        /// The dictionary keys, not the C# parameter names, are what the request carries. Renaming
        /// the parameters changes nothing on the wire, but changing a key does. The result is a
        /// double.
        /// </summary>
        public async Task<WebApiResponse<double>> GetItemCardUnitPrice(int itemCode, int itemUnit, int shownPrice)
        {
            var parameters = new Dictionary<string, object>
            {
                { "itemCardCode", itemCode },
                { "ItemUnitCode", itemUnit },
                { "shownPrice", shownPrice }
            };
            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "ItemCard/GetItemCardUnitPrice", parameters);
        }
        #endregion
        #region Store

        /// <summary>
        /// Unfiltered store list: a GET on the bare Store route.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreModel>>> GetStore()
        {
            return await _integrationManager.Get<IList<StoreModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store");
        }

        /// <summary>
        /// One store by key through the manager's keyed Get.
        /// </summary>
        public async Task<WebApiResponse<StoreModel>> GetStore(object key)
        {
            return await _integrationManager.Get<StoreModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store", key);
        }

        /// <summary>
        /// Create: the store model is posted to Store.
        /// </summary>
        public async Task<WebApiResponse<StoreModel>> AddStore(StoreModel model)
        {
            return await _integrationManager.Post<StoreModel, StoreModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store", model);
        }

        /// <summary>
        /// Update addressed by model.StoreCode, so that field must identify the store being
        /// changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<StoreModel>> EditStore(StoreModel model, object key)
        {
            return await _integrationManager.Put<StoreModel, StoreModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store", model, model.StoreCode);
        }

        /// <summary>
        /// Delete by key on Store, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveStore(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store", key);
        }

        /// <summary>
        /// parentId is nullable, and the dictionary always contains the "parentId" key. Without a
        /// parent, its value is null rather than the key being left out. The serial comes back as a
        /// string.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextStoreSerialNo(int? parentId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "parentId", parentId }
            };
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Store/GetNextSerialNo", parameters);
        }
        #endregion
        #region Bill Material

        /// <summary>
        /// Unfiltered bill material list from the bare BillMaterial route.
        /// </summary>
        public async Task<WebApiResponse<IList<BillMaterialModel>>> GetBillMaterial()
        {
            return await _integrationManager.Get<IList<BillMaterialModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial");
        }

        /// <summary>
        /// One bill material by key. An argument whose static type is object binds here rather than
        /// to the search overload below.
        /// </summary>
        public async Task<WebApiResponse<BillMaterialModel>> GetBillMaterial(object key)
        {
            return await _integrationManager.Get<BillMaterialModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial", key);
        }

        /// <summary>
        /// Search overload. It POSTs the InventorySearchModel to BillMaterial/GetBillMaterialSearch
        /// and is typed for a PagingResult instead of a plain list.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BillMaterialModel>>> GetBillMaterial(InventorySearchModel searchModel)
        {
            return await _integrationManager.Post<InventorySearchModel, PagingResult<BillMaterialModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial/GetBillMaterialSearch", searchModel);
        }

        /// <summary>
        /// Create: the bill material model is posted to BillMaterial.
        /// </summary>
        public async Task<WebApiResponse<BillMaterialModel>> AddBillMaterial(BillMaterialModel model)
        {
            return await _integrationManager.Post<BillMaterialModel, BillMaterialModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial", model);
        }

        /// <summary>
        /// Update addressed by model.BillMaterialCode, so that field must identify the record being
        /// changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<BillMaterialModel>> EditBillMaterial(BillMaterialModel model, object key)
        {
            return await _integrationManager.Put<BillMaterialModel, BillMaterialModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial", model, model.BillMaterialCode);
        }

        /// <summary>
        /// Delete by key on BillMaterial, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBillMaterial(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial", key);
        }

        /// <summary>
        /// Recipes come from the CommonList route group, not from BillMaterial, and are typed as
        /// RecipeModel.
        /// </summary>
        public async Task<WebApiResponse<IList<RecipeModel>>> GetRecipe()
        {
            return await _integrationManager.Get<IList<RecipeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "CommonList/GetRecipe");
        }

        /// <summary>
        /// Despite its general name, this method calls BillMaterial/GetNextSerialNo, and the serial
        /// is typed as int, unlike the string serials for cards, stores and suppliers.
        /// </summary>
        public async Task<WebApiResponse<int>> GetNextSerialNo()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "BillMaterial/GetNextSerialNo");
        }
        #endregion
        #region Transaction Type

        /// <summary>
        /// Paged grid read: a QuickSearchModel posted to TransactionType/GetTransactionType_Read,
        /// typed for a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<TransactionTypeModel>>> GetTransactionType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType/GetTransactionType_Read", search);
        }

        /// <summary>
        /// isNeedApprove defaults to null, and the key is always added, so a call with no arguments
        /// sends a null "isNeedApprove". A call with no arguments binds to this overload. So does
        /// GetTransactionType(true), because bool converts to bool? more specifically than to
        /// object.
        /// </summary>
        public async Task<WebApiResponse<IList<TransactionTypeModel>>> GetTransactionType(bool? isNeedApprove = null)
        {
            var parameters = new Dictionary<string, object>
            {
                { "isNeedApprove", isNeedApprove }
            };
            return await _integrationManager.Get<IList<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType", parameters);
        }

        /// <summary>
        /// A key typed as object, or an int code, binds here, because int has no implicit
        /// conversion to bool?. The key goes to the manager's keyed Get on the TransactionType
        /// route.
        /// </summary>
        public async Task<WebApiResponse<TransactionTypeModel>> GetTransactionType(object key)
        {
            return await _integrationManager.Get<TransactionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType", key);
        }

        /// <summary>
        /// Create: the transaction type model is posted to TransactionType.
        /// </summary>
        public async Task<WebApiResponse<TransactionTypeModel>> AddTransactionType(TransactionTypeModel model)
        {
            return await _integrationManager.Post<TransactionTypeModel, TransactionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType", model);
        }

        /// <summary>
        /// Update addressed by model.TransactionTypeCode, so that field must identify the record
        /// being changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<TransactionTypeModel>> EditTransactionType(TransactionTypeModel model, object key)
        {
            return await _integrationManager.Put<TransactionTypeModel, TransactionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType", model, model.TransactionTypeCode);
        }

        /// <summary>
        /// Delete by key on TransactionType, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTransactionType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionType", key);
        }
        #endregion
        #region StaticLists

        /// <summary>
        /// Lookup list read from StaticLists/GetIndicatorTypes, typed as generic LookupModel items
        /// rather than as a dedicated model.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetIndicatorType()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StaticLists/GetIndicatorTypes");
        }
        /// <summary>
        /// Second lookup list, from StaticLists/GetShownPriceTypes. Its items have the same
        /// LookupModel shape.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetShownPriceType()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StaticLists/GetShownPriceTypes");
        }
        #endregion

        #region StoreUserPrivilege

        /// <summary>
        /// The whole list of privilege models is sent as one PUT body on StoreUserPrivilege. It is
        /// addressed by userCode rather than by any code inside the models, and the response is
        /// typed as the same kind of list. An empty list is still sent.
        /// </summary>
        public async Task<WebApiResponse<List<StoreUserPrivilegeModel>>> SaveStoreUserPrivilege(List<StoreUserPrivilegeModel> model, int userCode)
        {
            return await _integrationManager.Put<List<StoreUserPrivilegeModel>, List<StoreUserPrivilegeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreUserPrivilege", model, userCode);
        }

        /// <summary>
        /// The user code is sent as a named value to StoreUserPrivilege/GetStoreIdz, and the
        /// response is typed as a List&lt;int&gt; of store ids rather than as store models.
        /// </summary>
        public async Task<WebApiResponse<List<int>>> GetStoreIdz(int userCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "userCode", userCode }
            };
            return await _integrationManager.Get<List<int>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreUserPrivilege/GetStoreIdz", parameters);
        }
        #endregion
        #region TransactionTypeUserPrivilege

        /// <summary>
        /// Same save shape as the store privileges. The full list is the PUT body on
        /// TransactionTypeUserPrivilege, and userCode is the key that addresses it.
        /// </summary>
        public async Task<WebApiResponse<List<TransactionTypeUserPrivilegeModel>>> SaveTransactionTypePrivilege(List<TransactionTypeUserPrivilegeModel> model, int userCode)
        {
            return await _integrationManager.Put<List<TransactionTypeUserPrivilegeModel>, List<TransactionTypeUserPrivilegeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionTypeUserPrivilege", model, userCode);
        }

        /// <summary>
        /// Both codes are sent as named values, "userCode" and "transactionTypeCode", and the
        /// response is typed as a single privilege model for that pair.
        /// </summary>
        public async Task<WebApiResponse<TransactionTypeUserPrivilegeModel>> GetTransactionTypeUserPrivilege(int transactionTypeCode, int userCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "userCode", userCode },
                { "transactionTypeCode", transactionTypeCode }
            };
            return await _integrationManager.Get<TransactionTypeUserPrivilegeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionTypeUserPrivilege/GetTransactionTypeUserPrivilege", parameters);
        }

        /// <summary>
        /// Here userCode is passed as the key argument of Get on the bare
        /// TransactionTypeUserPrivilege route, not as a named value. GetTransactionTypeByUser below
        /// sends the same user code as a named value to a different route, though both are typed to
        /// return transaction types.
        /// </summary>
        public async Task<WebApiResponse<IList<TransactionTypeModel>>> TransactionTypePrivilege(int userCode)
        {
            return await _integrationManager.Get<IList<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionTypeUserPrivilege", userCode);
        }

        /// <summary>
        /// The user code is sent under "userCode" to
        /// TransactionTypeUserPrivilege/GetTransactionTypeByUser.
        /// </summary>
        public async Task<WebApiResponse<IList<TransactionTypeModel>>> GetTransactionTypeByUser(int userCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "userCode", userCode }
            };
            return await _integrationManager.Get<IList<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "TransactionTypeUserPrivilege/GetTransactionTypeByUser", parameters);
        }
        #endregion
        #region StoreTransaction
        /// <summary>
        /// Unfiltered list of transaction masters from the bare StoreTransaction route.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionMasterModel>>> GetStoreTransaction()
        {
            return await _integrationManager.Get<IList<StoreTransactionMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction");
        }

        /// <summary>
        /// Takes no arguments. It reads StoreTransaction/GetAllTransactionWithOutRequest, typed the
        /// same as the plain list.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionMasterModel>>> GetAllTransactionWithOutRequest()
        {
            return await _integrationManager.Get<IList<StoreTransactionMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetAllTransactionWithOutRequest");
        }
        
        /// <summary>
        /// One transaction by key. An argument whose static type is object binds here rather than
        /// to the search overload.
        /// </summary>
        public async Task<WebApiResponse<StoreTransactionMasterModel>> GetStoreTransaction(object key)
        {
            return await _integrationManager.Get<StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction", key);
        }

        /// <summary>
        /// Search overload. It POSTs the SearchStoreTransactionModel to
        /// StoreTransaction/SearchStoreTransaction and is typed for a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<StoreTransactionMasterModel>>> GetStoreTransaction(SearchStoreTransactionModel searchModel)
        {
            return await _integrationManager.Post<SearchStoreTransactionModel, PagingResult<StoreTransactionMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/SearchStoreTransaction", searchModel);
        }

        /// <summary>
        /// Create: the master model, with whatever details it holds, is posted to StoreTransaction
        /// as one body.
        /// </summary>
        public async Task<WebApiResponse<StoreTransactionMasterModel>> AddStoreTransaction(StoreTransactionMasterModel model)
        {
            return await _integrationManager.Post<StoreTransactionMasterModel, StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction", model);
        }

        /// <summary>
        /// Update addressed by model.StoreTransactionMasterCode, so that field must identify the
        /// transaction being changed. The whole master model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<StoreTransactionMasterModel>> EditStoreTransaction(StoreTransactionMasterModel model, object key)
        {
            return await _integrationManager.Put<StoreTransactionMasterModel, StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction", model, model.StoreTransactionMasterCode);
        }

        /// <summary>
        /// The request body is a StoreTransactionSignatureModel, but the response is typed as the
        /// master model. The caller therefore gets a transaction record back, not the signature.
        /// </summary>
        public async Task<WebApiResponse<StoreTransactionMasterModel>> SaveStoreTransactionSignature(StoreTransactionSignatureModel model)
        {
            return await _integrationManager.Post<StoreTransactionSignatureModel, StoreTransactionMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/SaveStoreTransactionSignature", model);
        }

        /// <summary>
        /// Delete by key on StoreTransaction, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveStoreTransaction(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction", key);
        }

        /// <summary>
        /// The serial is requested per store and transaction type together, with both sent as named
        /// values, and it comes back as an int.
        /// </summary>
        public async Task<WebApiResponse<int>> GetTransactionSerialNo(int storeCode, int transactionTypeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "transactionTypeCode", transactionTypeCode }
            };
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetSerialNo", parameters);
        }

        /// <summary>
        /// Both dates are sent as text built with _dateTimeFormat rather than as DateTime objects,
        /// and the response data is a double from StoreTransaction/GetItemBalance.
        /// </summary>
        public async Task<WebApiResponse<double>> GetTransactionItemBalance(int storeCode, int itemCode, int itemUnit, DateTime transactionDate, DateTime? expireDate)
        {
            // The transaction date is formatted before the dictionary is built, so the text is
            // fixed by the pattern and the current culture rather than left to the manager.
            var transactionDateTimeText = transactionDate.ToString(_dateTimeFormat);
            string expireDateTimeText = null;
            // The expiry date is optional. Without a value, the text stays null and "expireDate"
            // is still added with null. With a value, it is formatted with the same pattern as the
            // transaction date.
            if (expireDate.HasValue)
            {
                expireDateTimeText = expireDate.GetValueOrDefault().ToString(_dateTimeFormat);
            }
            // Five named values in all. The keys are the names that the request carries, so they
            // must match what the API route reads.
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "itemCode", itemCode },
                { "itemUnit", itemUnit },
                { "transactionDate", transactionDateTimeText },
                { "expireDate", expireDateTimeText }
            };
            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetItemBalance", parameters);
        }

        /// <summary>
        /// Follows the same formatting step as the balance read but without an expiry date. Four
        /// named values go to StoreTransaction/GetItemWeightedAverageCost, and the result is a
        /// double.
        /// </summary>
        public async Task<WebApiResponse<double>> GetItemWeightedAverageCost(int storeCode, int itemCode, int itemUnit, DateTime transactionDate)
        {
            var transactionDateTimeText = transactionDate.ToString(_dateTimeFormat);
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "itemCode", itemCode },
                { "itemUnit", itemUnit },
                { "transactionDate", transactionDateTimeText }
            };
            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetItemWeightedAverageCost", parameters);
        }

        /// <summary>
        /// The outgoing transaction date is pre-formatted text, while the response is typed as
        /// List&lt;DateTime&gt;, so reading the returned dates is left to the manager. No format in
        /// this class applies to them.
        /// </summary>
        public async Task<WebApiResponse<List<DateTime>>> GetItemAvailableExpireDates(int storeCode, int itemCode, DateTime transactionDate)
        {
            var transactionDateTimeText = transactionDate.ToString(_dateTimeFormat);
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "itemCode", itemCode },
                { "transactionDate", transactionDateTimeText }
            };
            return await _integrationManager.Get<List<DateTime>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetItemAvailableExpireDates", parameters);
        }

        /// <summary>
        /// The purchase order code is sent as a named value, and the response is typed as a list of
        /// balance models for that order.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionsBalanceByPurchasesOrderModel>>> GetStoreTransactionsBalanceByPurchasesOrderCode(int purchasesOrderCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "purchasesOrderCode", purchasesOrderCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionsBalanceByPurchasesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionsBalanceByPurchasesOrderCode", parameters);
        }

        /// <summary>
        /// Takes the same single named value as the balance read above, but calls
        /// StoreTransaction/GetStoreTransactionDetailsForPurchasesOrder and is typed for
        /// transaction detail models.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionDetailModel>>> GetStoreTransactionDetailsForPurchasesOrder(int purchasesOrderCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "purchasesOrderCode", purchasesOrderCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionDetailsForPurchasesOrder", parameters);
        }

        /// <summary>
        /// storeCode is nullable and always added to the dictionary, so with no store the request
        /// still names "storeCode" with a null value alongside the invoice code.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionDetailModel>>> GetStoreTransactionDetailsForPurchasesInvoice(int purchasesInvoiceCode, int? storeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "purchasesInvoiceCode", purchasesInvoiceCode },
                { "storeCode", storeCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionDetailsForPurchasesInvoice", parameters);
        }

        /// <summary>
        /// Sales-side twin of the purchase order balance read, with the salesOrderCode named value
        /// and its own balance model type.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionsBalanceBySalesOrderModel>>> GetStoreTransactionsBalanceBySalesOrderCode(int salesOrderCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "salesOrderCode", salesOrderCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionsBalanceBySalesOrderModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionsBalanceBySalesOrderCode", parameters);
        }

        /// <summary>
        /// Sales-side twin of the purchase order detail read, on
        /// StoreTransaction/GetStoreTransactionDetailsForSalesOrder.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionDetailModel>>> GetStoreTransactionDetailsForSalesOrder(int salesOrderCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "salesOrderCode", salesOrderCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionDetailsForSalesOrder", parameters);
        }

        /// <summary>
        /// Sales-side twin of the purchase invoice detail read. The nullable storeCode is likewise
        /// always present, with null when not given.
        /// </summary>
        public async Task<WebApiResponse<IList<StoreTransactionDetailModel>>> GetStoreTransactionDetailsForSalesInvoice(int salesInvoiceCode, int? storeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "salesInvoiceCode", salesInvoiceCode },
                { "storeCode", storeCode }
            };
            return await _integrationManager.Get<IList<StoreTransactionDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetStoreTransactionDetailsForSalesInvoice", parameters);
        }

        /// <summary>
        /// Takes no input. A GET on StoreTransaction/GetAlarms is typed as one
        /// InventoryNotificationResultsModel rather than as a list.
        /// </summary>
        public async Task<WebApiResponse<InventoryNotificationResultsModel>> StoreTransactionGetAlarms()
        {
            return await _integrationManager.Get<InventoryNotificationResultsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "StoreTransaction/GetAlarms");
        }
        #endregion

        #region Stocktaking

        /// <summary>
        /// The paged search posts a SearchStockTakingModel to Stocktaking/Get_read. The non-paged
        /// overload below uses GET with named values on the bare Stocktaking route.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<StocktakingMasterModel>>> GetStocktaking(SearchStockTakingModel search)
        {
            return await _integrationManager.Post<SearchStockTakingModel, PagingResult<StocktakingMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking/Get_read", search);
        }

        /// <summary>
        /// All four filters are added even when empty. A null store code, a null date text, false
        /// for isQuickSearch and a null srchQuickSearch all still appear as keys.
        /// </summary>
        public async Task<WebApiResponse<IList<StocktakingMasterModel>>> GetStocktaking(int? storeCode, DateTime? stocktakingDate, bool isQuickSearch, string srchQuickSearch)
        {
            string stocktakingDateTimeText = null;
            // The date is formatted only when present. Otherwise the "stocktakingDate" value stays
            // null.
            if (stocktakingDate.HasValue)
            {
                stocktakingDateTimeText = stocktakingDate.GetValueOrDefault().ToString(_dateTimeFormat);
            }
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "stocktakingDate", stocktakingDateTimeText },
                { "isQuickSearch", isQuickSearch },
                { "srchQuickSearch", srchQuickSearch }
            };
            return await _integrationManager.Get<IList<StocktakingMasterModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking", parameters);
        }

        /// <summary>
        /// The stocktaking date is required here and always formatted. The four classification
        /// codes are nullable and are sent as null when not given.
        /// </summary>
        public async Task<WebApiResponse<IList<StocktakingDetailModel>>> GetItems(int storeCode, DateTime stocktakingDate, int? itemNatureCode, int? itemCategoryCode, int? itemGroupCode, int? itemTypeCode)
        {
            var stocktakingDateTimeText = stocktakingDate.ToString(_dateTimeFormat);
            var parameters = new Dictionary<string, object>
            {
                { "storeCode", storeCode },
                { "stocktakingDate", stocktakingDateTimeText },
                { "itemNatureCode", itemNatureCode },
                { "itemCategoryCode", itemCategoryCode },
                { "itemGroupCode", itemGroupCode },
                { "itemTypeCode", itemTypeCode }
            };
            return await _integrationManager.Get<IList<StocktakingDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking/GetItems", parameters);
        }

        /// <summary>
        /// A call with one int argument binds here, because int converts neither to
        /// SearchStockTakingModel nor to the four-argument overload.
        /// </summary>
        public async Task<WebApiResponse<StocktakingMasterModel>> GetStocktaking(object key)
        {
            return await _integrationManager.Get<StocktakingMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking", key);
        }

        /// <summary>
        /// Create: the stocktaking master model is posted to Stocktaking.
        /// </summary>
        public async Task<WebApiResponse<StocktakingMasterModel>> AddStocktaking(StocktakingMasterModel model)
        {
            return await _integrationManager.Post<StocktakingMasterModel, StocktakingMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking", model);
        }

        /// <summary>
        /// Update addressed by model.StocktakingMasterCode, so that field must identify the record
        /// being changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<StocktakingMasterModel>> EditStocktaking(StocktakingMasterModel model, object key)
        {
            return await _integrationManager.Put<StocktakingMasterModel, StocktakingMasterModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking", model, model.StocktakingMasterCode);
        }

        /// <summary>
        /// Delete by key on Stocktaking, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveStocktaking(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Stocktaking", key);
        }
        #endregion

        #region FinancialBranch

        /// <summary>
        /// Paged grid read: a QuickSearchModel posted to FinancialBranch/GetFinancialBranch_Read.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FinancialBranchModel>>> GetFinancialBranch_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<FinancialBranchModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch/GetFinancialBranch_Read", search);
        }

        /// <summary>
        /// Unfiltered branch list from the bare FinancialBranch route.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialBranchModel>>> GetFinancialBranch()
        {
            return await _integrationManager.Get<IList<FinancialBranchModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch");
        }

        /// <summary>
        /// One branch by key through the manager's keyed Get.
        /// </summary>
        public async Task<WebApiResponse<FinancialBranchModel>> GetFinancialBranch(object key)
        {
            return await _integrationManager.Get<FinancialBranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch", key);
        }

        /// <summary>
        /// Create: the branch model is posted to FinancialBranch.
        /// </summary>
        public async Task<WebApiResponse<FinancialBranchModel>> AddFinancialBranch(FinancialBranchModel model)
        {
            return await _integrationManager.Post<FinancialBranchModel, FinancialBranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch", model);
        }

        /// <summary>
        /// Update addressed by model.FinancialBranchCode, so that field must identify the branch
        /// being changed. The whole model is the PUT body.
        /// </summary>
        public async Task<WebApiResponse<FinancialBranchModel>> EditFinancialBranch(FinancialBranchModel model, object key)
        {
            return await _integrationManager.Put<FinancialBranchModel, FinancialBranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch", model, model.FinancialBranchCode);
        }

        /// <summary>
        /// Delete by key on FinancialBranch, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFinancialBranch(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "FinancialBranch", key);
        }
        #endregion
            #region SupplierGroup
        /// <summary>
        /// Paged grid read: a QuickSearchModel posted to SupplierGroup/GetSupplierGroup_Read.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SupplierGroupModel>>> GetSupplierGroup_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<SupplierGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup/GetSupplierGroup_Read", search);
        }

        /// <summary>
        /// Unfiltered supplier group list from the bare SupplierGroup route.
        /// </summary>
        public async Task<WebApiResponse<IList<SupplierGroupModel>>> GetSupplierGroup()
        {
            return await _integrationManager.Get<IList<SupplierGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup");
        }

        /// <summary>
        /// One supplier group by key through the manager's keyed Get.
        /// </summary>
        public async Task<WebApiResponse<SupplierGroupModel>> GetSupplierGroup(object key)
        {
            return await _integrationManager.Get<SupplierGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup", key);
        }

        /// <summary>
        /// rowType is passed as the key argument, not as a named value, on
        /// SupplierGroup/GetSupplierGroupByRowType. The result is typed as a list even though the
        /// call has the shape of a single-record read.
        /// </summary>
        public async Task<WebApiResponse<IList<SupplierGroupModel>>> GetSupplierGroupByRowType(int rowType)
        {
            return await _integrationManager.Get<IList<SupplierGroupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup/GetSupplierGroupByRowType", rowType);
        }

        /// <summary>
        /// Create: the supplier group model is posted to SupplierGroup.
        /// </summary>
        public async Task<WebApiResponse<SupplierGroupModel>> AddSupplierGroup(SupplierGroupModel model)
        {
            return await _integrationManager.Post<SupplierGroupModel, SupplierGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup", model);
        }

        /// <summary>
        /// Unlike the inventory edits above, this one addresses the PUT by the key argument rather
        /// than by a code read from the model, so callers must pass the record's key explicitly.
        /// </summary>
        public async Task<WebApiResponse<SupplierGroupModel>> EditSupplierGroup(SupplierGroupModel model, object key)
        {
            return await _integrationManager.Put<SupplierGroupModel, SupplierGroupModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup", model, key);
        }

        /// <summary>
        /// Delete by key on SupplierGroup, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSupplierGroup(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "SupplierGroup", key);
        }
        #endregion
            #region Supplier
        /// <summary>
        /// The paged read posts a SupplierSearch to Supplier/GetSupplierPaged. Overload resolution
        /// picks it only when the argument's static type is SupplierSearch.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SupplierModel>>> GetSupplier(SupplierSearch search)
        {
            return await _integrationManager.Post<SupplierSearch, PagingResult<SupplierModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier/GetSupplierPaged", search);
        }

        /// <summary>
        /// Unfiltered supplier list from the bare Supplier route.
        /// </summary>
        public async Task<WebApiResponse<IList<SupplierModel>>> GetSupplier()
        {
            return await _integrationManager.Get<IList<SupplierModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier");
        }

        /// <summary>
        /// One supplier by key through the manager's keyed Get.
        /// </summary>
        public async Task<WebApiResponse<SupplierModel>> GetSupplier(object key)
        {
            return await _integrationManager.Get<SupplierModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier", key);
        }

        /// <summary>
        /// The supplier serial is typed as string, like the card and store serials.
        /// </summary>
        public async Task<WebApiResponse<string>> GetNextSupplierSerialNo()
        {
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier/GetNextSerialNo");
        }

        /// <summary>
        /// Create: the supplier model is posted to Supplier.
        /// </summary>
        public async Task<WebApiResponse<SupplierModel>> AddSupplier(SupplierModel model)
        {
            return await _integrationManager.Post<SupplierModel, SupplierModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier", model);
        }

        /// <summary>
        /// Like the supplier group edit, this PUT is addressed by the key argument rather than by a
        /// field of the model, so the key must identify the supplier being changed.
        /// </summary>
        public async Task<WebApiResponse<SupplierModel>> EditSupplier(SupplierModel model, object key)
        {
            return await _integrationManager.Put<SupplierModel, SupplierModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier", model, key);
        }

        /// <summary>
        /// Delete by key on Supplier, with a bool as the response data.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveSupplier(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "Supplier", key);
        }

        /// <summary>
        /// Calls the AccountsChart route group and is typed with the fully qualified
        /// Models.ERP.GL.AccountsChartModel. The single named value, "categoryCode", is built
        /// inline instead of in a local dictionary.
        /// </summary>
        public async Task<WebApiResponse<IList<Models.ERP.GL.AccountsChartModel>>> GetAccountsChartNotMainByCategoryCode(int categoryCode)
        {
            return await _integrationManager.Get<IList<Models.ERP.GL.AccountsChartModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP),
                "AccountsChart/GetAccountsChartNotMainByCategoryCode", new Dictionary<string, object> { { "categoryCode", categoryCode } });
        }
        #endregion
    }
}
