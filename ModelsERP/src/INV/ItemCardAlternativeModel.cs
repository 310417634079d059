/*
 * Links one item card to another item that can stand in for it; the owning item is ItemCardCode
 * and the substitute is AlternativeItemCardCode.
 */
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.INV
{
    public class ItemCardAlternativeModel
    {
        public int ItemCardAlternativeCode { get; set; }
        public int ItemCardCode { get; set; }

        [Required(ErrorMessageResourceType = typeof(ItemCardRes), ErrorMessageResourceName = "MsgSelectItemCardAlternative")]
        public int AlternativeItemCardCode { get; set; }
    }
}
