/*
 * Carries a purchase invoice return, tied by a required PurchasesInvoiceCode to its invoice and
 * following that invoice's header layout: validated serial, supplier, date, descriptions, currency
 * and rate, five tax code/value pairs, discount and price totals, status fields and navigation
 * models. Child lists hold return lines, journal headers and cash transactions. Read-only
 * properties derive the summed line total, journal-header presence, the creator from Audit, and
 * two display names from the return date and supplier.
 */
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.PUR;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Models.ERP.PUR
{
    public class PurchasesInvoiceReturnModel
    {
        public int? PurchasesInvoiceReturnCode { get; set; }
        [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = nameof(GenerlLedgerCommonRes.SerialNoLabel))]
        [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = nameof(GenerlLedgerCommonRes.SerialNoRequired))]

        public int PurchasesInvoiceReturnSerial { get; set; }
        /// <summary>
        /// The related invoice code is mandatory here, unlike the nullable order code on
        /// PurchasesInvoiceModel; PurchasesInvoice below holds the invoice model itself.
        /// </summary>
        [Display(ResourceType =typeof(PurchaseRes), Name =nameof(PurchaseRes.PurchasesInvoiceLabel))]
        [Required(ErrorMessageResourceType = typeof(PurchaseRes), ErrorMessageResourceName = nameof(PurchaseRes.PurchasesInvoiceLabel))]
        public int PurchasesInvoiceCode { get; set; }
        [Display(ResourceType = typeof(Resources.Common.PersonRes), Name = nameof(Resources.Common.PersonRes.SupplierLabel))]
        [Required(ErrorMessageResourceType = typeof(Resources.Common.PersonRes), ErrorMessageResourceName = nameof(Resources.Common.PersonRes.SupplierLabel))]
        public int SupplierCode { get; set; }
        /// <summary>
        /// Shown and edited in year-month-day form because ApplyFormatInEditMode is set on the
        /// DisplayFormat.
        /// </summary>
        [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.DateLabel))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(CommonRes), ErrorMessageResourceName = nameof(CommonRes.DateLabel))]
        public DateTime PurchasesInvoiceReturnDate { get; set; }
        /// <summary>
        /// Optional descriptions, each capped at 500 characters with its own max-length message.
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
        /// As on the invoice, only slot 1 has a non-nullable tax code and slots 2 to 5 may be
        /// empty. Each value sits beside its code, and the TaxNType models below hold the related
        /// records.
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
        /// Unlike the invoice model there is no items-discount or additional-costs total here; only
        /// the invoice-level discount rate and value are kept.
        /// </summary>
        public decimal InvoiceDiscountRate { get; set; }
        public decimal InvoiceDiscountValue { get; set; }


        public decimal NetPrice { get; set; }
        public decimal TotalPrice { get; set; }

        public decimal PaidAmount { get; set; }

        public byte Status { get; set; }
        public DateTime StatusDate { get; set; }
        public int StatusBy { get; set; }

        public int ConstPurchasesInvoiceCode { get; set; }
        public bool IsPrint { get; set; }
        public PurchasesInvoiceModel PurchasesInvoice { get; set; }

        public Common.PersonModel Supplier { get; set; }
        public PaymentTermModel PaymentTerm { get; set; }
        public TaxesTypeModel Tax1Type { get; set; }
        public TaxesTypeModel Tax2Type { get; set; }
        public TaxesTypeModel Tax3Type { get; set; }
        public TaxesTypeModel Tax4Type { get; set; }
        public TaxesTypeModel Tax5Type { get; set; }
        public List<PurchasesInvoiceReturnDetailModel> PurchasesInvoiceReturnDetails { get; set; }
        public List<PurchasesInvoiceReturnJournalHeaderModel> PurchasesInvoiceReturnJournalHeaders { get; set; }
        public List<GL.CashTransactionInvoiceReturnModel> CashTransactionPurchasesInvoiceReturns { get; set; }
        public PurchasesInvoiceReturnDetailModel PurchasesInvoiceReturnDetail { get; set; }
        /// <summary>
        /// The settings' TaxColumnsCountInPurchasesInvoice, ranged 1 to 5, lines up with the five
        /// tax slots.
        /// </summary>
        public PurchasesSettingModel PurchasesSetting { get; set; }
        public bool IsEditable { get; set; }
        public int JournalHeaderCode { get; set; }
        /// <summary>
        /// True only when JournalHeaderCode is positive; it is 0 by default, which means no journal
        /// header.
        /// </summary>
        public bool IsJournalHeaderExist => JournalHeaderCode > 0;
        /// <summary>
        /// Adds TotalPrice across the return lines and converts the sum to double. It yields null,
        /// not 0, when the list is null or has no items. Example: lines of 8 and 2 give 10.0.
        /// </summary>
        [Display(ResourceType =typeof(PurchaseRes), Name =nameof(PurchaseRes.TotalItemsPriceLabel))]
            public double? TotalItemsPrice
        {
            get
            {
                if (PurchasesInvoiceReturnDetails != null && PurchasesInvoiceReturnDetails.Count > 0)
                {
                    return Convert.ToDouble(PurchasesInvoiceReturnDetails.Sum(p => p.TotalPrice));
                }
                return null;
            }
        }


        /// <summary>
        /// This class does not create Audit, so it may be null; CreatedBy then returns null through
        /// the null-conditional access.
        /// </summary>
        public Base.CreateModifyModel Audit { get; set; }
        public int? CreatedBy => Audit?.CreatedBy;


        /// <summary>
        /// Null without a Supplier. Otherwise it is the return date as yyyy-MM-dd immediately
        /// followed by the supplier's English name, with nothing after the date if that name is
        /// null.
        /// </summary>
        public string PurchasesInvoiceReturnDisplayName
        {
            get
            {
                return Supplier == null ? null : $"{PurchasesInvoiceReturnDate.ToString("yyyy-MM-dd")}{Supplier?.Name}";
            }
        }

        /// <summary>
        /// Same pattern with Arabic_Name as the name part.
        /// </summary>
        public string PurchasesInvoiceReturnDisplayAr_Name
        {
            get
            {
                return Supplier == null ? null : $"{PurchasesInvoiceReturnDate.ToString("yyyy-MM-dd")}{Supplier?.Arabic_Name}";
            }
        }
        public bool IsDetails { get; set; }

    }

}
