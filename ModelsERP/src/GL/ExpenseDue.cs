/*
 * Models an expense due document. Its header records an amount owed to a due account, with
 * currency, exchange rate, local equivalent, branch, journal type and journal descriptions.
 * ExpenseDueModel is the editing shape and holds the detail lines, attachments and posting data.
 * ExpenseDueGridModel is a flat list row that repeats most header fields and adds the due
 * account's names. The serial display strings combine the serial with the year-month or with the
 * date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.ERP.Resources.GL;

namespace Models.ERP.GL;

public class ExpenseDueModel {
    public int? ExpenseDueCode { get; set; }
    public int ExpenseDueSerial { get; set; }

    [Display(ResourceType = typeof(CashTransactionRes), Name = "DateLabel")]
    [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]

    public DateTime ExpenseDueDate { get; set; }

    /// <summary>
    /// Notes must be non-empty and is shown under the statement label.
    /// </summary>
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NotesRequired")]
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Statement")]
    public string? Notes { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "DueAccountsChartCode")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "DueAccountsChartCodeRequired")]
    public int DueAccountsChartCode { get; set; }

    [Display(ResourceType = typeof(CashTransactionRes), Name = "AmountLabel")]
    public decimal DueAmount { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExchangeRate")]
    public decimal ExchangeRate { get; set; }

    /// <summary>
    /// EqDueAmount is stored, not derived here from DueAmount and ExchangeRate, so whoever sets
    /// these values must keep them consistent.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "LocalAmount")]
    public decimal EqDueAmount { get; set; }
    /// <summary>
    /// Carries no label or validation; it is the key behind the FinancialYear navigation property.
    /// </summary>
    public int FinancialYearCode { get; set; }

    /// <summary>
    /// Both journal descriptions are optional, and each is limited to 500 characters.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "JournalHeaderDescription")]
    [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "DescriptionMaxLength")]
    public string? JournalDescription { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "JournalHeaderArabicDescription")]
    [MaxLength(500, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "DescriptionArabicMaxLength")]
    public string? JournalArabicDescription { get; set; }

    /// <summary>
    /// ExpenseDueSerialStr is stored separately and feeds neither computed serial string.
    /// </summary>
    public int? YearMonth { get; set; }
    public string? ExpenseDueSerialStr { get; set; }
    /// <summary>
    /// With YearMonth 3 and serial 42 this gives "03-42", and with YearMonth null it gives "42".
    /// The 00 format only pads to two digits, so 202403 prints whole as "202403-42".
    /// </summary>
    public string? ExpenseDueSerialGridStr => YearMonth.HasValue ? $"{YearMonth:00}-{ExpenseDueSerial}" : ExpenseDueSerial.ToString();
    /// <summary>
    /// Nullable so that Required can reject an unset currency; the range 0 to 255 matches the byte
    /// type's full span.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "CurrencyLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
    [Range(0, 255, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
    public byte? CurrencyCode { get; set; }

    [Display(ResourceType = typeof(JournalHeaderRes), Name = "FinancialBranchCodeLabel")]
    [Required(ErrorMessageResourceType = typeof(JournalHeaderRes), ErrorMessageResourceName = "FinancialBranchCodeRequired")]
    public int FromFinancialBranchCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "JournalTypeLabel")]
    [Required(ErrorMessageResourceType = typeof(JournalHeaderRes), ErrorMessageResourceName = "JournalTypeRequired")]
    public int JournalTypeCode { get; set; }
    /// <summary>
    /// Pads the serial to four digits and appends the yyyy-MM-dd date, so serial 7 starts "0007-".
    /// A serial above 9999 prints in full.
    /// </summary>
    public string DisplayData => $@"{ExpenseDueSerial:0000}-{ExpenseDueDate:yyyy-MM-dd}";
    public CreateModifyModel Audit { get; set; }

    public AccountsChartModel? DueAccountsChart { get; set; }
    public FinancialYearModel? FinancialYear { get; set; }
    public List<ExpenseDueDetailModel>? ExpenseDueDetails { get; set; }
    public List<AttachmentRowDto>? AttachmentRows { get; set; }
    public ExpenseDuesPostingModel? ExpenseDuesPosting { get; set; }
    /// <summary>
    /// A stored flag, set independently of whether ExpenseDuesPosting is loaded.
    /// </summary>
    public bool IsPosted { get; set; }
}

/// <summary>
/// Flat row for listing dues. It adds the due account's English and Arabic names as text and has no
/// detail lines or attachments. Its validation attributes mirror ExpenseDueModel and must be kept
/// in step by hand.
/// </summary>
public class ExpenseDueGridModel {
    public int? ExpenseDueCode { get; set; }
    public int ExpenseDueSerial { get; set; }
    public int FinancialYearCode { get; set; }
    public int? YearMonth { get; set; }
    public string? DueAccountsChartName { get; set; }
    public string? DueAccountsChartNameAr { get; set; }
    /// <summary>
    /// Uses the same serial-and-date format as ExpenseDueModel.DisplayData; this grid row has no
    /// year-month form of the serial.
    /// </summary>
    public string DisplayData => $@"{ExpenseDueSerial:0000}-{ExpenseDueDate:yyyy-MM-dd}";
    public CreateModifyModel Audit { get; set; }

    public AccountsChartModel? DueAccountsChart { get; set; }
    public FinancialYearModel? FinancialYear { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "CurrencyLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
    [Range(0, 255, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "CurrencyCodeRequired")]
    public byte? CurrencyCode { get; set; }

    [Display(ResourceType = typeof(JournalHeaderRes), Name = "FinancialBranchCodeLabel")]
    [Required(ErrorMessageResourceType = typeof(JournalHeaderRes), ErrorMessageResourceName = "FinancialBranchCodeRequired")]
    public int FromFinancialBranchCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "JournalTypeLabel")]
    [Required(ErrorMessageResourceType = typeof(JournalHeaderRes), ErrorMessageResourceName = "JournalTypeRequired")]
    public int JournalTypeCode { get; set; }

    [Display(ResourceType = typeof(CashTransactionRes), Name = "DateLabel")]
    [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
    public DateTime ExpenseDueDate { get; set; }

    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NotesRequired")]
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Statement")]
    public string? Notes { get; set; }

    /// <summary>
    /// Unlike in ExpenseDueModel, this due account code has no Required rule and uses the generic
    /// account label.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "AccountsChartCodeLabel")]
    public int DueAccountsChartCode { get; set; }

    [Display(ResourceType = typeof(CashTransactionRes), Name = "AmountLabel")]
    public decimal DueAmount { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExchangeRate")]
    public decimal ExchangeRate { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "LocalAmount")]
    public decimal EqDueAmount { get; set; }
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "IsPosting")]
    public bool IsPosted { get; set; }
}
