/*
 * Describes one ingredient line of a bill of materials: an item, its unit and the quantity used.
 * The parent code links the line to a BillMaterialModel, whose BillMaterialItemContent list holds
 * these lines.
 */
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class BillMaterialItemContentModel
    {
        public int? BillMaterialItemContentCode { get; set; }
        public int BillMaterialCode { get; set; }

        [Required(ErrorMessageResourceType = typeof(BillMaterialRes), ErrorMessageResourceName = "MsgItemRequired")]
        public int ItemCardCode { get; set; }

        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectItemUnit")]
        public int ItemUnitCode { get; set; }

        /// <summary>
        /// Range is inclusive at both ends, so a quantity of 0.1 passes while 0.05 is rejected with
        /// MsgQuantityValidation.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BillMaterialRes), ErrorMessageResourceName = "MsgQuantityRequired")]
        [Range(0.1, double.MaxValue, ErrorMessageResourceType = typeof(BillMaterialRes), ErrorMessageResourceName = "MsgQuantityValidation")]
        public double Quantity { get; set; }

        public string BarCode { get; set; }
    }
}
