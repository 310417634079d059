/*
 * Describes one line of a purchase quotation: the item, its unit, the quantity, the unit price and
 * the line total, with an IsBest flag on the line.
 */
using Models.ERP.INV;
using Models.ERP.Resources.PUR;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesQuotationDetailModel
    {
        public int? PurchasesQuotationDetailCode { get; set; }
        public int PurchasesQuotationCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        public decimal Quantity { get; set; }

        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = "MsgUnitPriceRequired")]
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Stored as given; nothing here derives it from Quantity and UnitPrice.
        /// </summary>
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// Flat display names beside the ItemCard and ItemUnit objects, usable when those are not
        /// loaded.
        /// </summary>
        public string ItemName { get; set; }
        public string UnitName { get; set; }

        public ItemCardModel ItemCard { get; set; }
        public ItemUnitModel ItemUnit { get; set; }
        /// <summary>
        /// Points back to the owning quotation, so a quotation and its lines reference each other
        /// when both are set.
        /// </summary>
        public PurchasesQuotationModel PurchasesQuotation { get; set; }

        public bool IsBest { get; set; }
    }
}
