/*
 * Defines an additional purchase cost type that posts to a ledger account: required bilingual
 * names, a required account code with its navigation model, default and active flags, descriptions
 * and audit data. Invoices link to these types through PurchasesInvoicePurchasesCostModel, which
 * adds the amount charged.
 */
using Models.Base.Resources;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesCostModel
    {
        /// <summary>
        /// The constructor creates the audit block and marks the cost active, so Audit is non-null
        /// and IsActive is true until a caller changes them.
        /// </summary>
        public PurchasesCostModel()
        {
            Audit = new Base.CreateModifyModel();
            IsActive = true;
        }
        public int? PurchasesCostCode { get; set; }

        /// <summary>
        /// Names are required and capped at 150 characters, with labels and messages resolved from
        /// InventoryCommonRes.
        /// </summary>
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.NameExceededMaxLength))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.Arabic_NameLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameRequired))]
        [MaxLength(150, ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.Arabic_NameExceededMaxLength))]
        public string Arabic_Name { get; set; }

        /// <summary>
        /// AccountsChartCode holds the key while AccountsChartNavigation carries the related
        /// account model; the two are set independently here, so code that changes one has to keep
        /// the other in step.
        /// </summary>
        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.AccountsChartCodeLabel))]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.AccountsChartCodeRequired))]
        public int AccountsChartCode { get; set; }
        public GL.AccountsChartListModel AccountsChartNavigation { get; set; }

        [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.MsgDefault))]
        public bool IsDefault { get; set; }
        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.IsVisibleLabel))]
        public bool IsActive { get; set; }

        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionEnLabel))]
        public string DescriptionEn { get; set; }
        [Display(ResourceType = typeof(ItemCardRes), Name = nameof(ItemCardRes.DescriptionArLabel))]
        public string DescriptionAr { get; set; }

        public Base.CreateModifyModel Audit { get; set; }
    }
}
