/*
 * Describes a payment term with required English and Arabic names, optional descriptions, and
 * default and active flags. Labels and validation messages come from resource classes, and the
 * constructor prepares the audit data and the active flag.
 */
using Models.Base.Resources;
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PaymentTermModel
    {
        /// <summary>
        /// A new term starts active with an empty audit block, while IsDefault keeps the bool
        /// default of false, so a term is default only when set explicitly.
        /// </summary>
        public PaymentTermModel()
        {
            Audit = new Base.CreateModifyModel();
            IsActive = true;
        }
        public int? PaymentTermCode { get; set; }

        /// <summary>
        /// Both names are required and limited to 150 characters; Required by default also rejects
        /// empty or whitespace-only strings.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameExceededMaxLength))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Arabic_NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameExceededMaxLength))]
        public string Arabic_Name { get; set; }
        [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.MsgDefault))]
        public bool IsDefault { get; set; }
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.IsVisibleLabel))]
        public bool IsActive { get; set; }
        /// <summary>
        /// The descriptions carry no validation attributes, so null or text of any length passes
        /// model validation.
        /// </summary>
        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionEnLabel))]
        public string DescriptionEn { get; set; }
        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionArLabel))]
        public string DescriptionAr { get; set; }

        public Base.CreateModifyModel Audit { get; set; }
    }
}
