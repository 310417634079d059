/*
 * Carries a price list for editing: bilingual names and descriptions, an active flag, an optional
 * uploaded file with its name, and its detail lines, plus audit data. Names are required and
 * capped at 150 characters through DataAnnotations attributes whose messages come from resource
 * classes.
 */
using Models.Base;
using Models.ERP.Resources.INV;
using SharedKernel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.SAL
{
    public class PriceListModel
    {
        /// <summary>
        /// Audit is created up front and IsActive starts true. PriceListDetails is not created, so
        /// it stays null until assigned.
        /// </summary>
        public PriceListModel()
        {
            Audit = new CreateModifyModel();
            IsActive = true;

        }

        public int? PriceListCode { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "IsVisibleLabel")]
        public bool IsActive { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DescriptionEnLabel")]
        public string DescriptionEn { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = "DescriptionArLabel")]
        public string DescriptionAr { get; set; }

        public PostedFileDataModel PostedFile { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// The list holds all detail lines, while PriceListDetail holds a single line. IsDetails is
        /// a plain flag carried alongside them.
        /// </summary>
        public List<PriceListDetailModel> PriceListDetails { get; set; }
        public PriceListDetailModel PriceListDetail { get; set; }
        public CreateModifyModel Audit { get; set; }
        public bool IsDetails { get; set; }
    }
}
