/*
 * Declares the inventory area's asynchronous service contract, grouped per entity: item
 * categories, units, groups, types and cards, stores, bill materials, transaction types, user
 * privileges, store transactions, stocktaking, financial branches, suppliers and supplier groups.
 * Every method returns a Task of WebApiResponse wrapping its payload, so callers await the call
 * and then read the wrapped result. Most entities follow one pattern: a parameterless read for the
 * whole list, a read by an untyped object key, Add taking a model, Edit taking the model and its
 * key separately, and Remove returning a bool payload instead of a model. Paged reads take a
 * search model and return a PagingResult.
 */
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.ERP.Common;
using Models.ERP.INV;
using SharedKernel;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Inventory.IServices
{
    public interface IApiInventoryService
    {

        /// <summary>
        /// The paged read takes a QuickSearchModel, the same search type used by the ItemUnit,
        /// TransactionType, FinancialBranch and SupplierGroup _Read methods.
        /// </summary>
        Task<WebApiResponse<PagingResult<ItemCategoryModel>>>
        GetItemCategory_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<ItemCategoryModel>>>
        GetItemCategory();
        /// <summary>
        /// The key is typed object, so any value binds here; a call with no argument picks the list
        /// overload above instead.
        /// </summary>
        Task<WebApiResponse<ItemCategoryModel>>
        GetItemCategory(object key);
        Task<WebApiResponse<ItemCategoryModel>>
        AddItemCategory(ItemCategoryModel itemCategory);
        Task<WebApiResponse<ItemCategoryModel>>
        EditItemCategory(ItemCategoryModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveItemCategory(object key);





        Task<WebApiResponse<PagingResult<ItemUnitModel>>>
        GetItemUnit_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<ItemUnitModel>>>
        GetItemUnit();
        /// <summary>
        /// Import and template download both exchange a PostedFileDataModel, and the download takes
        /// no input. ImportItemCardFromFile instead returns a list of ItemCardExcelDataErrorsDto.
        /// </summary>
        Task<WebApiResponse<PostedFileDataModel>>
        ImportItemUnitFromFile(PostedFileDataModel model);
        Task<WebApiResponse<PostedFileDataModel>> DownloadItemUnitTemplateFile();
        Task<WebApiResponse<ItemUnitModel>>
        GetItemUnit(object key);
        Task<WebApiResponse<ItemUnitModel>>
        AddItemUnit(ItemUnitModel itemUnit);
        Task<WebApiResponse<ItemUnitModel>>
        EditItemUnit(ItemUnitModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveItemUnit(object key);




        Task<WebApiResponse<IList<ItemGroupModel>>>
        GetItemGroup();
        Task<WebApiResponse<ItemGroupModel>>
        GetItemGroup(object key);
        Task<WebApiResponse<ItemGroupModel>>
        AddItemGroup(ItemGroupModel itemGroup);
        Task<WebApiResponse<ItemGroupModel>>
        EditItemGroup(ItemGroupModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveItemGroup(object key);





        Task<WebApiResponse<IList<ItemTypeModel>>>
        GetItemType();
        Task<WebApiResponse<ItemTypeModel>>
        GetItemType(object key);
        Task<WebApiResponse<ItemTypeModel>>
        AddItemType(ItemTypeModel itemType);
        Task<WebApiResponse<ItemTypeModel>>
        EditItemType(ItemTypeModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveItemType(object key);





        Task<WebApiResponse<IList<ItemCardModel>>>
        GetItemCardHaveBillMaterial();
        Task<WebApiResponse<IList<ItemCardModel>>>
        GetItemCard();
        Task<WebApiResponse<IList<ItemCardModel>>>
        GetItemCardByStoreCode(int storeCode);
        Task<WebApiResponse<IList<ItemCardModel>>>
        GetAllIncludeForGrid();
        /// <summary>
        /// Overload choice depends on the argument's compile-time type. An argument typed
        /// ItemCardSearch binds to the paged search overload below as the more specific match,
        /// while the same object held in a variable typed object binds here as a key. The same
        /// holds for the BillMaterial, StoreTransaction, Stocktaking and Supplier overload pairs.
        /// </summary>
        Task<WebApiResponse<ItemCardModel>>
        GetItemCard(object key);
        Task<WebApiResponse<PagingResult<ItemCardModel>>>
        GetItemCard(ItemCardSearch searchModel);
        Task<WebApiResponse<IList<ItemCardModel>>>
        GetItemCardListSearch(ItemCardSearch searchModel);
        Task<WebApiResponse<ItemCardModel>>
        AddItemCard(ItemCardModel itemCard);
        Task<WebApiResponse<ItemCardModel>>
        EditItemCard(ItemCardModel model, object key);
        /// <summary>
        /// There are two lookups by code list: this one accepts nullable codes in a
        /// List&lt;int?&gt;, and the next takes a List&lt;int&gt;. Both return item card lists.
        /// </summary>
        Task<WebApiResponse<IList<ItemCardModel>>> GetItemCardsByCodesList(List<int?> itemCardCodes);
        Task<WebApiResponse<IList<ItemCardModel>>> GetListItemCardsByCodes(List<int> itemCardCodes);
        Task<WebApiResponse<bool>>
        RemoveItemCard(object key);




        Task<WebApiResponse<IList<NatureItemModel>>>
        GetNatureItem();
        Task<WebApiResponse<IList<ItemUnitModel>>>
        GetItemUnitByCard(int itemCardCode);
        /// <summary>
        /// This returns a bare int rather than an ItemUnitModel, unlike GetItemUnitByCard above,
        /// which returns the list of units.
        /// </summary>
        Task<WebApiResponse<int>>
        GetDefaultItemUnitByCard(int itemCardCode);
        Task<WebApiResponse<ItemCardUnitModel>>
        GetItemCardUnitByBarCode(string barCode);
        Task<WebApiResponse<ItemCardGetExcelTemplateDataModel>> GetItemCardGetExcelTemplateData();
        Task<WebApiResponse<List<ItemCardExcelDataErrorsDto>>> ImportItemCardFromFile(PostedFileDataModel model);





        /// <summary>
        /// Serial numbers are typed differently across the contract. The item card, store and
        /// supplier next numbers come back as strings, while GetNextSerialNo and
        /// GetTransactionSerialNo return int.
        /// </summary>
        Task<WebApiResponse<string>>
        GetNextItemCardSerialNo();





        Task<WebApiResponse<IList<StoreModel>>>
        GetStore();
        Task<WebApiResponse<StoreModel>>
        GetStore(object key);
        Task<WebApiResponse<StoreModel>>
        AddStore(StoreModel store);
        Task<WebApiResponse<StoreModel>>
        EditStore(StoreModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveStore(object key);
        /// <summary>
        /// parentId is nullable but has no default, so callers must always pass it, null included.
        /// </summary>
        Task<WebApiResponse<string>>
        GetNextStoreSerialNo(int? parentId);





        Task<WebApiResponse<IList<BillMaterialModel>>>
        GetBillMaterial();
        Task<WebApiResponse<BillMaterialModel>>
        GetBillMaterial(object key);
        Task<WebApiResponse<PagingResult<BillMaterialModel>>>
        GetBillMaterial(InventorySearchModel searchModel);
        Task<WebApiResponse<BillMaterialModel>>
        AddBillMaterial(BillMaterialModel billMaterial);
        Task<WebApiResponse<BillMaterialModel>>
        EditBillMaterial(BillMaterialModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveBillMaterial(object key);




        Task<WebApiResponse<IList<RecipeModel>>>
        GetRecipe();
        Task<WebApiResponse<int>>
        GetNextSerialNo();





        Task<WebApiResponse<PagingResult<TransactionTypeModel>>>
        GetTransactionType_Read(QuickSearchModel search);
        /// <summary>
        /// When a call could match this overload or the object-key one, a call with no arguments,
        /// true, false or null binds here. That is because bool? converts to object but not the
        /// other way round, so bool? is the better target. GetTransactionType(5) binds to the
        /// object overload, since int does not convert to bool?.
        /// </summary>
        Task<WebApiResponse<IList<TransactionTypeModel>>>
        GetTransactionType(bool? isNeedApprove = null);
        Task<WebApiResponse<TransactionTypeModel>>
        GetTransactionType(object key);
        Task<WebApiResponse<TransactionTypeModel>>
        AddTransactionType(TransactionTypeModel itemUnit);
        Task<WebApiResponse<TransactionTypeModel>>
        EditTransactionType(TransactionTypeModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveTransactionType(object key);




        Task<WebApiResponse<IList<LookupModel>>>
        GetIndicatorType();
        Task<WebApiResponse<IList<LookupModel>>>
        GetShownPriceType();





        /// <summary>
        /// This saves a whole list of privileges for one user code in one call and returns a list;
        /// GetStoreIdz reads back a List&lt;int&gt; for the same user code.
        /// </summary>
        Task<WebApiResponse<List<StoreUserPrivilegeModel>>>
        SaveStoreUserPrivilege(List<StoreUserPrivilegeModel> model, int userCode);

        Task<WebApiResponse<List<int>>>
        GetStoreIdz(int userCode);





        Task<WebApiResponse<List<TransactionTypeUserPrivilegeModel>>>
        SaveTransactionTypePrivilege(List<TransactionTypeUserPrivilegeModel> model, int userCode);
        /// <summary>
        /// This has the same parameter and return type as GetTransactionTypeByUser below, so only
        /// the method name tells them apart at a call site.
        /// </summary>
        Task<WebApiResponse<IList<TransactionTypeModel>>>
        TransactionTypePrivilege(int userCode);
        Task<WebApiResponse<IList<TransactionTypeModel>>>
        GetTransactionTypeByUser(int userCode);
        Task<WebApiResponse<TransactionTypeUserPrivilegeModel>>
        GetTransactionTypeUserPrivilege(int transactionTypeCode,
            int userCode);






        Task<WebApiResponse<IList<StoreTransactionMasterModel>>>
        GetStoreTransaction();
        Task<WebApiResponse<IList<StoreTransactionMasterModel>>>
        GetAllTransactionWithOutRequest();
        Task<WebApiResponse<StoreTransactionMasterModel>>
        GetStoreTransaction(object key);
        Task<WebApiResponse<PagingResult<StoreTransactionMasterModel>>>
        GetStoreTransaction(SearchStoreTransactionModel searchModel);
        Task<WebApiResponse<StoreTransactionMasterModel>>
        AddStoreTransaction(StoreTransactionMasterModel model);
        Task<WebApiResponse<StoreTransactionMasterModel>>
        EditStoreTransaction(StoreTransactionMasterModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveStoreTransaction(object key);
        Task<WebApiResponse<int>>
        GetTransactionSerialNo(int storeCode, int transactionTypeCode);
        /// <summary>
        /// The balance takes a nullable expireDate that must still be passed explicitly because it
        /// has no default. The weighted average cost below takes no expiry date, and
        /// GetItemAvailableExpireDates returns the dates as a List&lt;DateTime&gt;.
        /// </summary>
        Task<WebApiResponse<double>>
        GetTransactionItemBalance(int storeCode, int itemCode, int itemUnit, DateTime transactionDate, DateTime? expireDate);
        Task<WebApiResponse<double>>
        GetItemCardUnitPrice(int itemCode, int itemUnit, int shownPrice);
        Task<WebApiResponse<double>>
        GetItemWeightedAverageCost(int storeCode, int itemCode, int itemUnit, DateTime transactionDate);
        Task<WebApiResponse<List<DateTime>>> GetItemAvailableExpireDates(int storeCode, int itemCode, DateTime transactionDate);

        Task<WebApiResponse<StoreTransactionMasterModel>>
        SaveStoreTransactionSignature(StoreTransactionSignatureModel model);
        Task<WebApiResponse<IList<StoreTransactionsBalanceByPurchasesOrderModel>>>
        GetStoreTransactionsBalanceByPurchasesOrderCode(int purchasesOrderCode);
        Task<WebApiResponse<IList<StoreTransactionDetailModel>>>
        GetStoreTransactionDetailsForPurchasesOrder(int purchasesOrderCode);
        /// <summary>
        /// storeCode is nullable but not optional, so callers must supply a value or null; the
        /// sales-invoice counterpart has the same shape.
        /// </summary>
        Task<WebApiResponse<IList<StoreTransactionDetailModel>>>
        GetStoreTransactionDetailsForPurchasesInvoice(int purchasesInvoiceCode, int? storeCode);





        Task<WebApiResponse<IList<StoreTransactionsBalanceBySalesOrderModel>>>
        GetStoreTransactionsBalanceBySalesOrderCode(int salesOrderCode);
        Task<WebApiResponse<IList<StoreTransactionDetailModel>>>
        GetStoreTransactionDetailsForSalesOrder(int salesOrderCode);
        Task<WebApiResponse<IList<StoreTransactionDetailModel>>>
        GetStoreTransactionDetailsForSalesInvoice(int salesInvoiceCode,int? storeCode);
        Task<WebApiResponse<InventoryNotificationResultsModel>>
        StoreTransactionGetAlarms();





        /// <summary>
        /// Unlike most entities here, stocktaking has no parameterless list read; its search
        /// overload takes a SearchStockTakingModel.
        /// </summary>
        Task<WebApiResponse<PagingResult<StocktakingMasterModel>>>
        GetStocktaking(SearchStockTakingModel search);
        Task<WebApiResponse<StocktakingMasterModel>>
        GetStocktaking(object key);
        Task<WebApiResponse<StocktakingMasterModel>>
        AddStocktaking(StocktakingMasterModel model);
        Task<WebApiResponse<StocktakingMasterModel>>
        EditStocktaking(StocktakingMasterModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveStocktaking(object key);
        /// <summary>
        /// storeCode and stocktakingDate are required. The four nature, category, group and type
        /// codes are nullable and have no defaults, so each must be passed, null included.
        /// </summary>
        Task<WebApiResponse<IList<StocktakingDetailModel>>>
        GetItems(int storeCode, DateTime stocktakingDate,
            int? itemNatureCode, int? itemCategoryCode, int? itemGroupCode, int? itemTypeCode);




        Task<WebApiResponse<PagingResult<FinancialBranchModel>>>
        GetFinancialBranch_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<FinancialBranchModel>>>
        GetFinancialBranch();
        Task<WebApiResponse<FinancialBranchModel>>
        GetFinancialBranch(object key);
        Task<WebApiResponse<FinancialBranchModel>>
        AddFinancialBranch(FinancialBranchModel financialBranchCode);
        Task<WebApiResponse<FinancialBranchModel>>
        EditFinancialBranch(FinancialBranchModel model, object key);
        Task<WebApiResponse<bool>>
        RemoveFinancialBranch(object key);







            #region SupplierGroup
        Task<WebApiResponse<PagingResult<SupplierGroupModel>>> GetSupplierGroup_Read(QuickSearchModel search);
        Task<WebApiResponse<IList<SupplierGroupModel>>> GetSupplierGroup();
        Task<WebApiResponse<SupplierGroupModel>> GetSupplierGroup(object key);
        /// <summary>
        /// This filters supplier groups by an int rowType rather than by a search model.
        /// </summary>
        Task<WebApiResponse<IList<SupplierGroupModel>>> GetSupplierGroupByRowType(int rowType);
        Task<WebApiResponse<SupplierGroupModel>> AddSupplierGroup(SupplierGroupModel model);
        Task<WebApiResponse<SupplierGroupModel>> EditSupplierGroup(SupplierGroupModel model, object key);
        Task<WebApiResponse<bool>> RemoveSupplierGroup(object key);
        #endregion
            #region Supplier
        Task<WebApiResponse<PagingResult<SupplierModel>>> GetSupplier(SupplierSearch search);
        Task<WebApiResponse<IList<SupplierModel>>> GetSupplier();
        Task<WebApiResponse<SupplierModel>> GetSupplier(object key);
        Task<WebApiResponse<string>> GetNextSupplierSerialNo();
        Task<WebApiResponse<SupplierModel>> AddSupplier(SupplierModel model);
        Task<WebApiResponse<SupplierModel>> EditSupplier(SupplierModel model, object key);
        Task<WebApiResponse<bool>> RemoveSupplier(object key);
        /// <summary>
        /// The return type is written with its full namespace because Models.ERP.GL is not among
        /// this file's using directives.
        /// </summary>
        Task<WebApiResponse<IList<Models.ERP.GL.AccountsChartModel>>> GetAccountsChartNotMainByCategoryCode(int categoryCode);
        #endregion
    }
}
