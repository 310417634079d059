/*
 * Represents a sales invoice header: customer, cost center, payment term, date, currency and
 * exchange rate, two-language descriptions, five invoice-level tax slots, discount and total
 * amounts, status and audit data. Its validation and display attributes draw their text from
 * resource classes. The invoice lines sit in SalesInvoiceDetails, and TotalItemsPrice reads their
 * stored TotalPrice values, so each line's CalculateTotalPrice must run before that sum means
 * anything. Linked journal headers and cash transactions are held as lists, and whether a journal
 * is linked is read from JournalHeaderCode. None of the header totals, discounts or taxes are
 * computed here.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.PUR;
using Models.ERP.Resources.Common;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.PUR;
using Models.ERP.Resources.SAL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceModel
{
    public int? SalesInvoiceCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.SerialNoLabel))]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.SerialNoRequired))]
    public int SalesInvoiceSerial { get; set; }

    /// <summary>
    /// Null on a direct invoice; the Save action asks for it only when the invoice is made from a sales order.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.SalesOrderLabel))]
    public int? SalesOrderCode { get; set; }

    /// <summary>
    /// Null when the invoice takes no price list.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.PriceListLabel))]
    public int? PriceListCode { get; set; }

    [Display(ResourceType = typeof(PersonRes), Name = nameof(PersonRes.CustomerLabel))]
    [Required(ErrorMessageResourceType = typeof(PersonRes), ErrorMessageResourceName = nameof(PersonRes.CustomerLabel))]
    public int CustomerCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.CostCentersChartsLabel))]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CostCentersChartsLabel))]
    public int CostCenterChartCode { get; set; }

    [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PaymentTermLabel))]
    [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.PaymentTermLabel))]
    public int PaymentTermCode { get; set; }

    [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.DateLabel))]
    [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
    [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = nameof(CommonRes.DateLabel))]
    public DateTime SalesInvoiceDate { get; set; }

    [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.JournalDescriptionLabel))]
    [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.DescriptionMaxLength))]
    public string? DescriptionEn { get; set; }

    [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.JournalArabicDescriptionLabel))]
    [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.DescriptionArabicMaxLength))]
    public string? DescriptionAr { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.CurrencyLabel))]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CurrencyCodeRequired))]
    [Range(0, 255, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CurrencyCodeRequired))]
    public byte CurrencyCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.ExchangeRate))]
    public decimal ExchangeRate { get; set; }

    /// <summary>
    /// The invoice-level tax slots mirror the line slots: slot one has a non-nullable code, and
    /// slots two to five take null when unused. Only codes and values are kept at this level, not
    /// rates.
    /// </summary>
    public int Tax1TypeCode { get; set; }
    public decimal Tax1TypeValue { get; set; }
    public int? Tax2TypeCode { get; set; }
    public decimal Tax2TypeValue { get; set; }
    public int? Tax3TypeCode { get; set; }
    public decimal Tax3TypeValue { get; set; }
    public int? Tax4TypeCode { get; set; }
    public decimal Tax4TypeValue { get; set; }
    public int? Tax5TypeCode { get; set; }
    public decimal Tax5TypeValue { get; set; }
    /// <summary>
    /// InvoiceItemsDiscountValue, InvoiceDiscountRate, InvoiceDiscountValue, TotalAdditionalCosts,
    /// NetPrice and TotalPrice are plain stored amounts. Nothing in this class derives one from
    /// another, so whoever changes one must update the others.
    /// </summary>
    public decimal InvoiceItemsDiscountValue { get; set; }
    public decimal InvoiceDiscountRate { get; set; }
    public decimal InvoiceDiscountValue { get; set; }
    public decimal TotalAdditionalCosts { get; set; }
    public decimal NetPrice { get; set; }
    public decimal TotalPrice { get; set; }
    public decimal PaidAmount { get; set; }
    /// <summary>
    /// Status is a raw byte whose values are not named in this class; StatusDate and StatusBy sit
    /// beside it.
    /// </summary>
    public byte Status { get; set; }
    public DateTime StatusDate { get; set; }
    public int StatusBy { get; set; }
    public int ConstSalesOrderCode { get; set; }

    public SalesOrderModel? SalesOrder { get; set; }
    public PriceListModel? PriceList { get; set; }
    public PersonModel? Customer { get; set; }
    public CostCenterChartModel? CostCenterChart { get; set; }
    public PaymentTermModel? PaymentTerm { get; set; }
    public TaxesTypeModel? Tax1Type { get; set; }
    public TaxesTypeModel? Tax2Type { get; set; }
    public TaxesTypeModel? Tax3Type { get; set; }
    public TaxesTypeModel? Tax4Type { get; set; }
    public TaxesTypeModel? Tax5Type { get; set; }
    /// <summary>
    /// The line list may be null as well as empty, and TotalItemsPrice treats both cases the same.
    /// </summary>
    public List<SalesInvoiceDetailModel>? SalesInvoiceDetails { get; set; }
    public List<SalesInvoiceJournalHeaderModel>? SalesInvoiceJournalHeaders { get; set; }
    public List<CashTransactionInvoiceReturnModel>? CashTransactionSalesInvoices { get; set; }
    /// <summary>
    /// A single line held apart from SalesInvoiceDetails; it is not counted in TotalItemsPrice.
    /// </summary>
    public SalesInvoiceDetailModel? SalesInvoiceDetail { get; set; }
    public SalesSettingModel? SalesSetting { get; set; }

    /// <summary>
    /// Sums the stored TotalPrice of every line and converts the decimal result to double. It
    /// returns null, not zero, when the list is null or empty. Example: lines with totals 28.5 and
    /// 11.5 give 40.0.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.TotalItemsPriceLabel))]
    public double? TotalItemsPrice
    {
        get
        {
            if (SalesInvoiceDetails is not null && SalesInvoiceDetails.Count > 0)
            {
                return Convert.ToDouble(SalesInvoiceDetails.Sum(p => p.TotalPrice));
            }

            return null;
        }
    }

    /// <summary>
    /// IsEditable, IsDetails and IsSalesOrder are plain flags set by callers and are not derived
    /// from other fields.
    /// </summary>
    public bool IsEditable { get; set; }
    public int JournalHeaderCode { get; set; }
    /// <summary>
    /// True only for a positive code, so the default of zero reads as no linked journal header.
    /// </summary>
    public bool IsJournalHeaderExist => JournalHeaderCode > 0;
    public bool IsDetails { get; set; }
    public bool IsSalesOrder { get; set; }

    public CreateModifyModel? Audit { get; set; }
    /// <summary>
    /// Null whenever Audit is null.
    /// </summary>
    public int? CreatedBy => Audit?.CreatedBy;

    /// <summary>
    /// Formats the date as yyyy-MM-dd and appends Customer.Name with no separator. It is null when
    /// Customer is not loaded, even if CustomerCode is set.
    /// </summary>
    public string? SalesInvoiceDisplayName => Customer is not null
        ? SalesInvoiceDate.ToString("yyyy-MM-dd") + Customer.Name
        : null;

    /// <summary>
    /// Same as SalesInvoiceDisplayName, but appends Customer.Arabic_Name.
    /// </summary>
    public string? SalesInvoiceDisplayAr_Name => Customer is not null
        ? SalesInvoiceDate.ToString("yyyy-MM-dd") + Customer.Arabic_Name
        : null;
}
