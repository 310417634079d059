/*
 * Holds one supplier's quoted line for an item, with its quantity, unit price and total, plus the
 * supplier, item and unit records and two flags. The two read-only labels join the item code with
 * the item's Arabic or English name.
 */
using Models.ERP.Common;
using Models.ERP.INV;

namespace Models.ERP.PUR
{
    public class ComparePurchasesQuotationDetailModel
    {
        public int? PurchasesQuotationDetailCode { get; set; }
        public int PurchasesQuotationCode { get; set; }
        public int SupplierCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal TotalPrice { get; set; }

        #region Navigation Properties
        public PersonModel Supplier { get; set; }
        public ItemCardModel ItemCard { get; set; }
        public ItemUnitModel ItemUnit { get; set; }
        #endregion

        public bool IsBest { get; set; }
        public bool IsSelected { get; set; }

        #region Drived Property

        public string ItemCardCodeNameAR
        {
            get
            {
                // Needs both a positive code and a loaded ItemCard, so a missing record gives an
                // empty string instead of an exception. For example, code 15 gives "15 - "
                // followed by the Arabic name, and code 0 gives "".
                if (ItemCardCode > 0 && ItemCard != null)
                    return string.Format("{0} - {1}", ItemCardCode, ItemCard.Arabic_Name);
                else
                    return "";
            }
        }

        public string ItemCardCodeNameEN
        {
            get
            {
                // Uses the same guard as the Arabic label but reads ItemCard.Name.
                if (ItemCardCode > 0 && ItemCard != null)
                    return string.Format("{0} - {1}", ItemCardCode, ItemCard.Name);
                else
                    return "";
            }
        }


        #endregion
    }

}
