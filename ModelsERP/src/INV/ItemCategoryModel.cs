/*
 * Holds an item category: its code, its English and Arabic names, and audit data. The constructor
 * creates the Audit object, so it is never null right after construction unless a caller replaces
 * it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using Models.Base;

namespace Models.ERP.INV
{
    public class ItemCategoryModel
    {
        public ItemCategoryModel()
        {
            this.Audit = new CreateModifyModel();
        }
        /// <summary>
        /// Nullable, so a category model can exist with no code assigned.
        /// </summary>
        public Nullable<int> ItemCategoryCode { get; set; }
        /// <summary>
        /// Both names are required and capped at 250 characters, with labels and messages from the
        /// inventory resources.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameExceededMaxLength))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Arabic_NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameRequired))]
        [MaxLength(250, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameExceededMaxLength))]
        public string Arabic_Name { get; set; }

        public CreateModifyModel Audit { get; set; }
    }
}
