using System.ComponentModel.DataAnnotations;
using Models.ERP.Resources.INV;

namespace Models.ERP.Common
{
    /// <summary>
    /// A group of the inventory's suppliers; RowType 1 marks supplier groups.
    /// </summary>
    public class SupplierGroupModel
    {
        public int? SupplierGroupCode { get; set; }

        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public int RowType { get; set; }
    }
}
