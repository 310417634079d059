/*
 * Holds a bill of materials header: the item being produced, its quantity and unit, and a list of
 * BillMaterialItemContentModel lines for the ingredients.
 */
using Models.ERP.Resources.INV;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class BillMaterialModel
    {
        /// <summary>
        /// The list is created here so lines can be added straight away without a null check, and a
        /// new bill starts active.
        /// </summary>
        public BillMaterialModel()
        {
            BillMaterialItemContent = new List<BillMaterialItemContentModel>();
            IsActive = true;
        }

        public int? BillMaterialCode { get; set; }

        public int SerialNo { get; set; }
        public System.DateTime Date { get; set; }

        [Required(ErrorMessageResourceType = typeof(BillMaterialRes), ErrorMessageResourceName = "MsgItemRequired")]
        public int ItemCardCode { get; set; }

        /// <summary>
        /// The lower bound is 1 and inclusive, so a quantity of 0.5 fails here even though a
        /// content line would accept it.
        /// </summary>
        [Range(1, double.MaxValue, ErrorMessageResourceType = typeof(BillMaterialRes), ErrorMessageResourceName = "MsgQuantityValidation")]
        public double Quantity { get; set; }

        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectItemUnit")]
        public int ItemUnitCode { get; set; }

        public int RecipeCode { get; set; }
        public bool IsActive { get; set; }

        public List<BillMaterialItemContentModel> BillMaterialItemContent { get; set; }
    }
}
