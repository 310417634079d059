/*
 * Holds one barcode for one unit of one item card, keyed by the ItemCardCode and ItemUnitCode
 * pair.
 */
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class ItemCardUnitBarCodeModel
    {
        public int ItemCardUnitBarCodeId { get; set; }
        public int ItemCardCode { get; set; }
        public int ItemUnitCode { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings by default, so "   " fails with
        /// MsgEnterBarCode.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgEnterBarCode")]
        public string BarCode { get; set; }
    }
}
