/*
 * Describes one line of a purchase order: the item, its unit, the quantity, the unit price and the
 * line total, plus a status with its date, user and comment.
 */
using Models.ERP.GL;
using Models.ERP.INV;
using Models.ERP.Resources.PUR;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesOrderDetailModel
    {
        public Nullable<int> PurchasesOrderDetailCode { get; set; }
        public int PurchasesOrderCode { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        public decimal Quantity { get; set; }

        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = "MsgUnitPriceRequired")]
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Stored as given; nothing here computes it from Quantity and UnitPrice, yet
        /// PurchasesOrderModel.TotalItemsPrice sums this field.
        /// </summary>
        public decimal TotalPrice { get; set; }

        public byte Status { get; set; }
        public Nullable<System.DateTime> StatusDate { get; set; }
        public Nullable<int> StatusBy { get; set; }
        public string StatusComment { get; set; }

        /// <summary>
        /// Flat display names kept beside the ItemCard and ItemUnit objects below, so a line can
        /// show names without loading them.
        /// </summary>
        public string ItemCardName { get; set; }
        public string ItemUnitName { get; set; }

        public ItemCardModel ItemCard { get; set; }
        public ItemUnitModel ItemUnit { get; set; }
        /// <summary>
        /// Points back to the owning order, so an order and its lines form a reference cycle when
        /// both sides are set.
        /// </summary>
        public PurchasesOrderModel PurchasesOrder { get; set; }
    }
}
