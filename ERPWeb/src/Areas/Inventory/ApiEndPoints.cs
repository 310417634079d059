/*
 * Holds the inventory area's relative route strings as compile-time constants. Each entity has one
 * bare controller segment, and the paths after it are built as segment plus "/" plus an action
 * name, so "ItemCategory" + "/GetItemCategory_Read" yields "ItemCategory/GetItemCategory_Read".
 * Every member is const, so the compiler folds each concatenation and copies the result into every
 * assembly that references it. A changed value therefore only reaches other assemblies once they
 * are rebuilt.
 */
namespace ERPWeb.Areas.Inventory
{
    public static class ApiEndPoints
    {
        public const string ItemCategory = "ItemCategory";
        public const string GetItemCategory_Read = ItemCategory + "/GetItemCategory_Read";




        public const string ItemUnit = "ItemUnit";
        public const string ItemUnit_Read = ItemUnit + "/GetItemUnit_Read";
        /// <summary>
        /// This resolves to "ItemUnit/ImportFromFile", which shares its action name with
        /// ImportItemCardFromFile ("ItemCard/ImportFromFile"), so only the segment tells the two
        /// imports apart.
        /// </summary>
        public const string ImportItemUnitFromFile = ItemUnit + "/ImportFromFile";
        public const string DownloadItemUnitTemplateFile = ItemUnit + "/DownloadTemplateFile";




        /// <summary>
        /// Only the bare segment is declared for ItemGroup, and likewise for ItemType below; no
        /// action paths are built from either in this class.
        /// </summary>
        public const string ItemGroup = "ItemGroup";




        public const string ItemType = "ItemType";



        /// <summary>
        /// Editing this segment changes all thirteen ItemCard paths below at once. Several action
        /// names differ from their constant names; for example, GetItemCardsDataForExcelTemplate
        /// resolves to "ItemCard/GetDataForExcelTemplate", so match a path by its string value
        /// rather than by the constant's name.
        /// </summary>
        public const string ItemCard = "ItemCard";
        public const string GetItemCardByStoreCode = ItemCard + "/GetItemCardByStoreCode";
        public const string GetItemCardSearch = ItemCard + "/GetItemCardSearch";
        public const string GetItemCardListSearch = ItemCard + "/GetItemCardListSearch";
        public const string GetItemUnitByCard = ItemCard + "/GetItemUnitByCard";
        public const string GetDefaultItemUnitByCard = ItemCard + "/GetDefaultItemUnitByCard";
        public const string GetNextItemCardSerialNo = ItemCard + "/GetNextSerialNo";
        public const string GetItemCardUnitByBarCode = ItemCard + "/GetItemCardUnitByBarCode";
        public const string GetItemCardUnitPrice = ItemCard + "/GetItemCardUnitPrice";
        public const string GetAllIncludeForGrid = ItemCard + "/GetAllIncludeForGrid";
        public const string GetItemCardHaveBillMaterial = ItemCard + "/GetItemCardHaveBillMaterial";
        public const string GetItemCardsByCodesList = ItemCard + "/GetItemCardsByCodesList";
        public const string GetItemCardsDataForExcelTemplate = ItemCard + "/GetDataForExcelTemplate";
        public const string ImportItemCardFromFile = ItemCard + "/ImportFromFile";





        public const string CommonList = "CommonList";
        public const string GetNatureItem = CommonList + "/GetNatureItem";
        public const string GetRecipe = CommonList + "/GetRecipe";




        public const string Store = "Store";
        /// <summary>
        /// This resolves to "Store/GetNextSerialNo". The action name GetNextSerialNo appears under
        /// the ItemCard, Store and BillMaterial segments, and the unqualified constant
        /// GetNextSerialNo further down belongs to BillMaterial only.
        /// </summary>
        public const string GetNexStoreSerialNo = Store + "/GetNextSerialNo";





        public const string BillMaterial = "BillMaterial";
        public const string GetBillMaterialSearch = BillMaterial + "/GetBillMaterialSearch";
        public const string GetNextSerialNo = BillMaterial + "/GetNextSerialNo";




        public const string TransactionType = "TransactionType";
        public const string GetTransactionType_Read = TransactionType + "/GetTransactionType_Read";




        public const string StaticLists = "StaticLists";
        /// <summary>
        /// The constant names are singular but the action names are plural, so this one resolves to
        /// "StaticLists/GetIndicatorTypes" and the next to "StaticLists/GetShownPriceTypes".
        /// </summary>
        public const string StaticListsGetIndicatorType = StaticLists + "/GetIndicatorTypes";
        public const string GetShownPriceType = StaticLists + "/GetShownPriceTypes";




        public const string StoreUserPrivilege = "StoreUserPrivilege";
        /// <summary>
        /// This resolves to "StoreUserPrivilege/GetStoreIdz"; the action name keeps no
        /// "UserPrivilege" part.
        /// </summary>
        public const string GetUserPrivilegeStoreIdz = StoreUserPrivilege+"/GetStoreIdz";






        public const string TransactionTypeUserPrivilege = "TransactionTypeUserPrivilege";
        public const string GetTransactionTypeByUser = TransactionTypeUserPrivilege + "/GetTransactionTypeByUser";

        public const string GetTransactionTypeUserPrivilege= TransactionTypeUserPrivilege + "/GetTransactionTypeUserPrivilege";






        /// <summary>
        /// This is the base for fourteen paths in two runs, the purchases-side group and the
        /// sales-side group after the gap, so renaming this segment moves all of them. Shortened
        /// action names such as "StoreTransaction/GetSerialNo" and
        /// "StoreTransaction/GetItemBalance" do not repeat their constant names.
        /// </summary>
        public const string StoreTransaction = "StoreTransaction";
        public const string SearchStoreTransaction = StoreTransaction + "/SearchStoreTransaction";
        public const string GetAllTransactionWithOutRequest = StoreTransaction + "/GetAllTransactionWithOutRequest";
        public const string GetStoreTransactionSerialNo = StoreTransaction + "/GetSerialNo";
        public const string GetTransactionItemBalance = StoreTransaction + "/GetItemBalance";
        public const string GetItemWeightedAverageCost = StoreTransaction + "/GetItemWeightedAverageCost";
        public const string GetItemAvailableExpireDates= StoreTransaction + "/GetItemAvailableExpireDates";
        public const string SaveStoreTransactionSignature = StoreTransaction + "/SaveStoreTransactionSignature";
        public const string GetStoreTransactionsBalanceByPurchasesOrderCode = StoreTransaction + "/GetStoreTransactionsBalanceByPurchasesOrderCode";
        public const string GetStoreTransactionDetailsForPurchasesOrder = StoreTransaction + "/GetStoreTransactionDetailsForPurchasesOrder";
        public const string GetStoreTransactionDetailsForPurchasesInvoice = StoreTransaction + "/GetStoreTransactionDetailsForPurchasesInvoice";



        public const string GetStoreTransactionsBalanceBySalesOrderCode = StoreTransaction + "/GetStoreTransactionsBalanceBySalesOrderCode";
        public const string GetStoreTransactionDetailsForSalesOrder = StoreTransaction + "/GetStoreTransactionDetailsForSalesOrder";
        public const string GetStoreTransactionDetailsForSalesInvoice = StoreTransaction + "/GetStoreTransactionDetailsForSalesInvoice";
        public const string StoreTransactionGetAlarms = StoreTransaction + "/GetAlarms";



        public const string Stocktaking = "Stocktaking";
        public const string SearchStocktaking = Stocktaking + "/SearchStocktaking";
        public const string GetItemsStocktaking = Stocktaking + "/GetItems";
        /// <summary>
        /// This resolves to "Stocktaking/Get_read"; unlike the other read paths, the constant name
        /// carries no entity prefix.
        /// </summary>
        public const string Get_read = Stocktaking + "/Get_read";




        public const string FinancialBranch = "FinancialBranch";
        public const string FinancialBranch_Read = FinancialBranch + "/GetFinancialBranch_Read";





        public const string PurchasesQuotation = "PurchasesQuotation";
        public const string GetPurchasesQuotation_Read = PurchasesQuotation + "/GetPurchasesQuotation_Read";
        public const string GetPurchasesQuotationDetails = PurchasesQuotation + "/GetPurchasesQuotationDetails";
        public const string GetByConslidatedCodeForCompare = PurchasesQuotation + "/GetByConslidatedCodeForCompare";




        public const string PurchasesOrder = "PurchasesOrder";
        public const string GetPurchasesOrderDetails = PurchasesOrder + "/GetPurchasesOrderDetails";
        public const string GetPurchasesOrderSearch = PurchasesOrder + "/GetPurchasesOrderSearch";
        public const string SavePurchasesOrderSignature = PurchasesOrder + "/SavePurchasesOrderSignature";
        public const string SaveFromCompare = PurchasesOrder + "/SaveFromCompare";





        /// <summary>
        /// This path is written as one full literal instead of segment plus action, because this
        /// class declares no ConslidatedPurchasesRequest segment to build it from.
        /// </summary>
        public const string UpdateHasPurchasesOrder = "ConslidatedPurchasesRequest/UpdateHasPurchasesOrder";






    }
}
