/*
 * Defines one unit an item card is measured in: its conversion factor, its purchase and sell
 * prices, and whether it is the default unit.
 */
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class ItemCardUnitModel
    {
        public int ItemCardUnitCode { get; set; }
        public int ItemCardCode { get; set; }
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectItemUnit")]
        public int ItemUnitCode { get; set; }
        /// <summary>
        /// A plain flag on each row; nothing in this class limits how many rows of one card may set
        /// it.
        /// </summary>
        public bool IsDefault { get; set; }
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgEnterFactor")]
        public double Factor { get; set; }
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgEnterPurchasePrice")]
        public double PurchasePrice { get; set; }
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgEnterSellPrice")]
        public double SellPrice { get; set; }

        /// <summary>
        /// Filled only when the unit's own record is loaded; ItemUnitCode holds the link.
        /// </summary>
        public ItemUnitModel ItemUnit { get; set; }
    }
}
