/*
 * Carries a purchase invoice between layers: header fields validated by data annotations, five tax
 * code/value pairs, discount, cost and payment totals, status fields, and the related order,
 * supplier, cost center, payment term, tax types and settings. Child collections hold line
 * details, additional costs, journal headers and cash transactions. Read-only properties derive
 * values from these: the summed line total, whether a journal header exists, the creator taken
 * from Audit, and two display names built from the date and supplier.
 */
using Models.Base.Resources;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using Models.ERP.Resources.PUR;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceModel
    {
        public int? PurchasesInvoiceCode { get; set; }

        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.SerialNoLabel))]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.SerialNoRequired))]
        public int PurchasesInvoiceSerial { get; set; }

        /// <summary>
        /// Null on an invoice raised without an order; IsPurchasesOrder tells whether an order is in play.
        /// </summary>
        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PurchasesOrderLabel))]
        public int? PurchasesOrderCode { get; set; }

        [Display(ResourceType = typeof(InventoryCommonRes), Name = nameof(InventoryCommonRes.SupplierLabel))]
        [Required(ErrorMessageResourceType = typeof(InventoryCommonRes), ErrorMessageResourceName = nameof(InventoryCommonRes.SupplierLabel))]
        public int SupplierCode { get; set; }


        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.CostCentersChartsLabel))]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CostCentersChartsLabel))]
        public int CostCenterChartCode { get; set; }

        [Display(ResourceType = typeof(PurchaseRes), Name = nameof(PurchaseRes.PaymentTermLabel))]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.PaymentTermLabel))]
        public int PaymentTermCode { get; set; }


        /// <summary>
        /// The DisplayFormat renders the date as year-month-day in edit fields as well as in
        /// display, because ApplyFormatInEditMode is set.
        /// </summary>
        [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.DateLabel))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = nameof(CommonRes.DateLabel))]
        public DateTime PurchasesInvoiceDate { get; set; }
        /// <summary>
        /// Both descriptions are optional but limited to 500 characters each, with separate
        /// max-length messages for English and Arabic.
        /// </summary>
        [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.JournalDescriptionLabel))]
        [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.DescriptionMaxLength))]
        public string DescriptionEn { get; set; }
        [Display(ResourceType = typeof(JournalHeaderRes), Name = nameof(JournalHeaderRes.JournalArabicDescriptionLabel))]
        [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.DescriptionArabicMaxLength))]
        public string DescriptionAr { get; set; }

        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.CurrencyLabel))]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CurrencyCodeRequired))]
        [Range(byte.MinValue, byte.MaxValue, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.CurrencyCodeRequired))]
        public byte CurrencyCode { get; set; }

        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.ExchangeRate))]
        public decimal ExchangeRate { get; set; }


        /// <summary>
        /// Tax slot 1 has a non-nullable code while slots 2 to 5 are nullable, so only the first
        /// slot always carries a tax type. Each code pairs with the value beside it and with the
        /// matching TaxNType navigation model below.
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

      public decimal InvoiceItemsDiscountValue { get; set; }
      public decimal InvoiceDiscountRate { get; set; }
        public decimal InvoiceDiscountValue { get; set; }

        public decimal TotalAdditionalCosts { get; set; }

        public decimal NetPrice { get; set; }
        public decimal TotalPrice { get; set; }

        public decimal PaidAmount { get; set; }

        public byte Status { get; set; }
        public DateTime StatusDate { get; set; }
        public int StatusBy { get; set; }

        public int ConstPurchasesOrderCode { get; set; }


        public bool IsPrint { get; set; }
        public PurchasesOrderModel PurchasesOrder { get; set; }

        public List<PurchasesInvoiceDetailModel> PurchasesInvoiceDetails { get; set; }
        public List<PurchasesInvoicePurchasesCostModel> PurchasesInvoicePurchasesCosts { get; set; }
        public List<PurchasesInvoiceJournalHeaderModel> PurchasesInvoiceJournalHeaders { get; set; }
        public PurchasesInvoiceDetailModel PurchasesInvoiceDetail { get; set; }
        public Common.PersonModel Supplier { get; set; }
        public GL.CostCenterChartModel CostCenterChart { get; set; }
        public PaymentTermModel PaymentTerm { get; set; }
        public GL.TaxesTypeModel Tax1Type { get; set; }
        public GL.TaxesTypeModel Tax2Type { get; set; }
        public GL.TaxesTypeModel Tax3Type { get; set; }
        public GL.TaxesTypeModel Tax4Type { get; set; }
        public GL.TaxesTypeModel Tax5Type { get; set; }
        /// <summary>
        /// PurchasesSetting carries TaxColumnsCountInPurchasesInvoice, whose 1-to-5 range matches
        /// the five tax slots on this model.
        /// </summary>
        public PurchasesSettingModel PurchasesSetting { get; set; }
        public bool IsEditable { get; set; }
        public int JournalHeaderCode { get; set; }
        /// <summary>
        /// True only for a positive JournalHeaderCode, so the default 0, or any negative value,
        /// means no journal header is linked.
        /// </summary>
        public bool IsJournalHeaderExist => JournalHeaderCode > 0;
        public bool IsDetails { get; set; }
        /// <summary>
        /// Sums TotalPrice over the invoice lines and converts the sum to double. It returns null
        /// rather than 0 when the list is null or empty, so callers can tell "no lines" from a zero
        /// total. Example: lines totalling 10.5 and 4.5 give 15.0.
        /// </summary>
        [Display(ResourceType =typeof(PurchaseRes), Name =nameof(PurchaseRes.TotalItemsPriceLabel))]
            public double? TotalItemsPrice
        {
            get
            {
                if (PurchasesInvoiceDetails != null && PurchasesInvoiceDetails.Count > 0)
                {
                    return Convert.ToDouble(PurchasesInvoiceDetails.Sum(p => p.TotalPrice));
                }
                return null;
            }
        }
        public bool IsPurchasesOrder { get; set; }

        /// <summary>
        /// No constructor sets Audit on this model, so it is null until assigned, and CreatedBy
        /// then returns null instead of throwing.
        /// </summary>
        public Base.CreateModifyModel Audit { get; set; }
        public int? CreatedBy => Audit?.CreatedBy;


        /// <summary>
        /// Null when Supplier is null. Otherwise it is the invoice date as yyyy-MM-dd followed
        /// directly by the supplier name with no separator; if the name itself is null, nothing
        /// follows the date.
        /// </summary>
        public string PurchasesInvoiceDisplayName
        {
            get
            {
                return Supplier == null ? null : $"{PurchasesInvoiceDate.ToString("yyyy-MM-dd")}{Supplier?.Name}";
            }
        }

        /// <summary>
        /// Same as PurchasesInvoiceDisplayName but with the supplier's Arabic_Name, so the two
        /// differ only in the name part.
        /// </summary>
        public string PurchasesInvoiceDisplayAr_Name
        {
            get
            {
                return Supplier == null ? null : $"{PurchasesInvoiceDate.ToString("yyyy-MM-dd")}{Supplier?.Arabic_Name}";
            }
        }
        public List<GL.CashTransactionInvoiceReturnModel> CashTransactionPurchasesInvoices { get; set; }

    }
}
