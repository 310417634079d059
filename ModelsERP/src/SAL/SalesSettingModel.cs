/*
 * Holds the sales settings: whether a disbursement permission comes before the invoice, the number
 * of tax columns in a sales invoice, optional discount, sales-inventory and financial-branch
 * codes, and audit data.
 */
#region

using Models.Base;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.SAL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.ERP.SAL;

public class SalesSettingModel
{
    /// <summary>
    /// Audit starts as a fresh CreateModifyModel, so a new settings object has a non-null audit
    /// record.
    /// </summary>
    public SalesSettingModel()
    {
        Audit = new CreateModifyModel();
    }

    public int? SalesSettingCode { get; set; }

    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.IsDisbursementPermissionBeforeInvoiceLabel))]
    public bool IsDisbursementPermissionBeforeInvoice { get; set; }

    /// <summary>
    /// Validated to the range 1 through 5, matching the five tax slots on the invoice and its
    /// lines. The default of 0 fails that range.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.TaxColumnsCountInSalesInvoiceLabel))]
    [Range(1, 5, ErrorMessageResourceType = typeof(SaleRes), ErrorMessageResourceName = nameof(SaleRes.TaxColumnsCountInSalesInvoiceValueRangeValidation))]
    public int TaxColumnsCountInSalesInvoice { get; set; }

    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.SalesInvoiceDiscountAccountsChartCodeLabel))]
    public int? InvoiceDiscountAccountsChartCode { get; set; }

    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.SalesInventoryAccountsChartCodeLabel))]
    public int? SalesInventoryAccountsChartCode { get; set; }

    [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.FinancialBranchCodeLabel))]
    public int? FinancialBranchCode { get; set; }

    public CreateModifyModel Audit { get; set; }
}
