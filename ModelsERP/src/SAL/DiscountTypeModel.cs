/*
 * Holds one discount type for entry and display: bilingual names and descriptions, a default flag,
 * an active flag, a fixed value and a rate, plus audit data. Name and Arabic_Name are required and
 * capped at 150 characters through DataAnnotations attributes. Their labels and error messages are
 * looked up in resource classes by key.
 */
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.SAL
{
    public class DiscountTypeModel
    {
        /// <summary>
        /// Audit starts as a new object so it is not null. IsActive starts true, so a new discount
        /// type is active unless a caller clears it.
        /// </summary>
        public DiscountTypeModel()
        {
            Audit = new CreateModifyModel();
            IsActive = true;

        }

        public int? DiscountTypeCode { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(CommonRes), Name = "MsgDefault")]
        public bool IsDefault { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "IsVisibleLabel")]
        public bool IsActive { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DescriptionEnLabel")]
        public string DescriptionEn { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DescriptionArLabel")]
        public string DescriptionAr { get; set; }

        /// <summary>
        /// Value and Rate are separate decimals with no range checks here; both start at zero until
        /// set.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DiscountValue")]
        public decimal Value { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DiscountRate")]
        public decimal Rate { get; set; }

        public CreateModifyModel Audit { get; set; }
    }
}
