/*
 * Holds the optional filters for an item card search, added to the shared quick-search criteria.
 */
using Models.Base;

namespace Models.ERP.INV
{
    public class ItemCardSearch : QuickSearchModel
    {
        /// <summary>
        /// A string here, unlike the int? item code filter in InventorySearchModel.
        /// </summary>
        public string SrchItemCardCode { get; set; }
        public string SrchItemCardName { get; set; }
        public string SrchBarCode { get; set; }
        /// <summary>
        /// Every filter is nullable, so an unset filter stands apart from a zero or false value.
        /// </summary>
        public int? SrchNatureItemCode { get; set; }
        public int? SrchItemCategoryCode { get; set; }
        public int? SrchItemGroupCode { get; set; }
        public int? SrchItemTypeCode { get; set; }
        public bool? SrchHaveExpireDate { get; set; }
        public bool? SrchHaveBillMaterial { get; set; }
        public int? SrchStoreCode { get; set; }
    }
}
