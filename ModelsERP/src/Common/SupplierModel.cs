/*
 * Carries a supplier with its serial, its names, an active flag and a row type, plus its contact
 * people. Name is required, and its error message comes from InventoryCommonRes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Models.ERP.Resources.INV;

namespace Models.ERP.Common
{
    /// <summary>
    /// A supplier of the inventory (RowType 1) with its contact people.
    /// </summary>
    public class SupplierModel
    {
        public int? SupplierCode { get; set; }
        public string SupplierSerial { get; set; }

        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        public string Name { get; set; }

        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public int RowType { get; set; }
        /// <summary>
        /// Starts as an empty list, so contacts can be added to a new supplier without a null
        /// check, and an empty list means the supplier has no contacts.
        /// </summary>
        public List<SupplierContactDataModel> SupplierContactData { get; set; } = new List<SupplierContactDataModel>();
    }
}
