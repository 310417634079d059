/*
 * Represents a sales invoice return header that points to its sales invoice by code. It carries
 * the customer, date, currency and exchange rate, two-language descriptions, five tax slots,
 * discount and total amounts, status and audit data. Its lines sit in SalesInvoiceReturnDetails,
 * and TotalItemsPrice sums their stored TotalPrice values, so each line's CalculateTotalPrice runs
 * first. Unlike the invoice header, it has no cost center, payment term, price list or
 * additional-cost fields at this level. The header amounts are stored, not computed.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.Resources.Common;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.SAL;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.ERP.SAL;

public class SalesInvoiceReturnModel
{
    public int? SalesInvoiceReturnCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.SerialNoLabel))]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.SerialNoRequired))]
    public int SalesInvoiceReturnSerial { get; set; }

    /// <summary>
    /// The invoice being returned. SalesInvoice holds its loaded object and may be null while this
    /// code is set.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.SalesInvoiceLabel))]
    [Required(ErrorMessageResourceType = typeof(SaleRes), ErrorMessageResourceName = nameof(SaleRes.SalesInvoiceLabel))]
    public int SalesInvoiceCode { get; set; }

    [Display(ResourceType = typeof(PersonRes), Name = nameof(PersonRes.CustomerLabel))]
    [Required(ErrorMessageResourceType = typeof(PersonRes), ErrorMessageResourceName = nameof(PersonRes.CustomerLabel))]
    public int CustomerCode { get; set; }

    [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.DateLabel))]
    [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
    [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = nameof(CommonRes.DateLabel))]
    public DateTime SalesInvoiceReturnDate { get; set; }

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
    /// Tax slot one has a non-nullable code, and slots two to five take null codes when unused.
    /// Only codes and values are kept here, not rates.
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
    /// InvoiceDiscountRate, InvoiceDiscountValue, NetPrice and TotalPrice are stored amounts; no
    /// member here derives one from another.
    /// </summary>
    public decimal InvoiceDiscountRate { get; set; }
    public decimal InvoiceDiscountValue { get; set; }
    public decimal NetPrice { get; set; }
    public decimal TotalPrice { get; set; }
    public decimal PaidAmount { get; set; }
    /// <summary>
    /// Status is a raw byte whose values are not named here; StatusDate and StatusBy sit beside it.
    /// </summary>
    public byte Status { get; set; }
    public DateTime StatusDate { get; set; }
    public int StatusBy { get; set; }
    public int ConstSalesInvoiceCode { get; set; }

    public SalesInvoiceModel? SalesInvoice { get; set; }
    public PersonModel? Customer { get; set; }
    public TaxesTypeModel? Tax1Type { get; set; }
    public TaxesTypeModel? Tax2Type { get; set; }
    public TaxesTypeModel? Tax3Type { get; set; }
    public TaxesTypeModel? Tax4Type { get; set; }
    public TaxesTypeModel? Tax5Type { get; set; }
    public List<SalesInvoiceReturnDetailModel>? SalesInvoiceReturnDetails { get; set; }
    public List<SalesInvoiceReturnJournalHeaderModel>? SalesInvoiceReturnJournalHeaders { get; set; }
    public List<CashTransactionInvoiceReturnModel>? CashTransactionSalesInvoiceReturns { get; set; }
    /// <summary>
    /// A single return line held apart from the list and left out of TotalItemsPrice.
    /// </summary>
    public SalesInvoiceReturnDetailModel? SalesInvoiceReturnDetail { get; set; }
    public SalesSettingModel? SalesSetting { get; set; }

    /// <summary>
    /// Sums the stored TotalPrice of every return line as a double. It returns null, not zero, when
    /// the list is null or empty. Example: two lines of 29.7 and 10.3 give 40.0.
    /// </summary>
    [Display(ResourceType = typeof(SaleRes), Name = nameof(SaleRes.TotalItemsPriceLabel))]
    public double? TotalItemsPrice
    {
        get
        {
            if (SalesInvoiceReturnDetails is not null && SalesInvoiceReturnDetails.Count > 0)
            {
                return Convert.ToDouble(SalesInvoiceReturnDetails.Sum(p => p.TotalPrice));
            }

            return null;
        }
    }

    public bool IsEditable { get; set; }
    public int JournalHeaderCode { get; set; }
    /// <summary>
    /// True only for a positive code; the default of zero means no journal header is linked.
    /// </summary>
    public bool IsJournalHeaderExist => JournalHeaderCode > 0;

    public CreateModifyModel? Audit { get; set; }
    /// <summary>
    /// Null whenever Audit is null.
    /// </summary>
    public int? CreatedBy => Audit?.CreatedBy;

    /// <summary>
    /// Gives the yyyy-MM-dd date text followed directly by Customer.Name, or null when Customer is
    /// not loaded.
    /// </summary>
    public string? SalesInvoiceReturnDisplayName => Customer is not null
        ? SalesInvoiceReturnDate.ToString("yyyy-MM-dd") + Customer.Name
        : null;

    /// <summary>
    /// Same pattern, with Customer.Arabic_Name.
    /// </summary>
    public string? SalesInvoiceReturnDisplayAr_Name => Customer is not null
        ? SalesInvoiceReturnDate.ToString("yyyy-MM-dd") + Customer.Arabic_Name
        : null;
}
