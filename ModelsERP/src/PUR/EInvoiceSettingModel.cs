/*
 * Holds the electronic invoicing settings: a registration number, a Client_Id and a Client_Secret,
 * plus an audit block created up front. Each of the three strings is required and validated by
 * data annotations, with its label and error messages taken from InventoryCommonRes.
 */
using Models.Base.Resources;
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class EInvoiceSettingModel
    {
        /// <summary>
        /// Creating the audit block here means Audit is not null on a fresh instance, so callers
        /// can fill its fields without a null check.
        /// </summary>
        public EInvoiceSettingModel()
        {
            Audit = new Base.CreateModifyModel();
        }
        public int? EInvoiceSettingCode { get; set; }

        /// <summary>
        /// Required rejects null, empty or whitespace-only strings by default, and MaxLength caps
        /// the value at 500 characters.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.RegistrationNumberLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.RegistrationNumberRequired))]
        [MaxLength(500, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.RegistrationNumberExceededMaxLength))]
        public string RegistrationNumber { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Client_IdLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Client_IdRequired))]
        [MaxLength(500, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Client_IdExceededMaxLength))]
        public string Client_Id { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Client_SecretLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Client_SecretRequired))]
        [MaxLength(500, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Client_SecretExceededMaxLength))]
        public string Client_Secret { get; set; }

        public Base.CreateModifyModel Audit { get; set; }

    }
}
