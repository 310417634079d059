/*
 * Holds purchasing settings: a flag for receipt permission before invoice, the number of tax
 * columns in a purchase invoice, optional discount and inventory ledger accounts, and a financial
 * branch. The constructor creates the audit data.
 */
using Models.Base.Resources;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.PUR;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.PUR
{
    public class PurchasesSettingModel
    {
        public PurchasesSettingModel()
        {
            Audit = new Base.CreateModifyModel();
        }
        public int? PurchasesSettingCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.IsReceiptPermissionBeforeInvoiceLabel))]
        public bool IsReceiptPermissionBeforeInvoice { get; set; }

        /// <summary>
        /// Range limits the count to 1 through 5, matching the five tax code/value pairs on the
        /// invoice and return models; any value outside that range fails validation with the range
        /// message.
        /// </summary>
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.TaxColumnsCountInPurchasesInvoiceLabel))]
        [Range(1, 5, ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.TaxColumnsCountInPurchasesInvoiceValueRangeValidation))]
        public int TaxColumnsCountInPurchasesInvoice { get; set; }

        /// <summary>
        /// The account and branch codes are nullable, so each may be left unset.
        /// </summary>
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PurchasesInvoiceDiscountAccountsChartCodeLabel))]
        public int? InvoiceDiscountAccountsChartCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PurchasesInventoryAccountsChartCodeLabel))]
        public int? PurchasesInventoryAccountsChartCode { get; set; }        

        [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.FinancialBranchCodeLabel))]
        public int? FinancialBranchCode { get; set; }

        public Base.CreateModifyModel Audit { get; set; }

    }
}
