/*
 * Defines the general ledger safe and tax type records and the search-filter models for ledger,
 * cash, expense-due and opening-balance screens. SafeModel and TaxesTypeModel carry required,
 * resource-localized names capped at 150 characters, an account code with its list model, and an
 * audit object their constructors create. The search models extend the quick search base either
 * directly or through SearchGeneralLedgerMasterModel, which adds year, branch, journal type, date,
 * amount, currency and year-month filters. SearchJournalHeaderModel turns typed serial text into
 * integer filters through ProcessSrchJournalHeaderSerialStr, which must run before those integer
 * filters are read.
 */
namespace Models.ERP.GL;
using System;
using System.ComponentModel.DataAnnotations;

public class SafeModel
{
    /// <summary>
    /// Creating Audit here keeps it non-null on every new safe.
    /// </summary>
    public SafeModel() 
    {
        Audit = new Base.CreateModifyModel();
    }
    public int? SafeCode { get; set; }

    [Display(Name = "NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(Name = "Arabic_NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    [Display(Name = "AccountsChartCodeLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "AccountsChartCodeRequired")]
    public int AccountsChartCode { get; set; }

    [Display(Name = "IsVisibleLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsVisible { get; set; }

    /// <summary>
    /// Range accepts 0 up to Double.MaxValue, so -1 fails with OverDraftValueNotValid while 0 and
    /// 5000 pass.
    /// </summary>
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "OverDraftValueLabel")]
    [Range(0, Double.MaxValue,
        ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "OverDraftValueNotValid")]
    [Display(Name = "OverDraftValueLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public double OverDraftValue { get; set; }

    /// <summary>
    /// A byte, so currency codes run from 0 to 255; the search models use byte? for the same code.
    /// </summary>
    [Display(Name = "CurrencyLabel", ResourceType = typeof(Models.ERP.Resources.GL.CashTransactionRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "CurrencyCodeRequired")]
    public byte CurrencyCode { get; set; }

    [Display(Name = "IsDefaultPurchasesLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsDefaultPurchases { get; set; }

    [Display(Name = "IsDefaultSalesLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsDefaultSales { get; set; }

    /// <summary>
    /// Account list model that goes with AccountsChartCode; it has no validation attributes.
    /// </summary>
    public AccountsChartListModel AccountsChart { get; set; }


    #region Code Audit
    public Base.CreateModifyModel Audit { get; set; }
    #endregion
}

/// <summary>
/// Adds a nullable currency filter to the quick search base, so the filter can be left unset,
/// unlike the byte on SafeModel.
/// </summary>
public class SafeSearchModel : Base.QuickSearchModel
{
    public byte? SrchCurrencyCode { get; set; }
}

/// <summary>
/// Inherits every ledger master filter and adds safe, bank account, supplier and customer filters.
/// </summary>
public class SearchCashTransactionInvoiceReturnModel : SearchGeneralLedgerMasterModel
{
    public int? SrchSafeCode { get; set; }
    public int? SrchBanksAccountCode { get; set; }
    public int? SrchSupplierCode { get; set; }
    public int? SrchCustomerCode { get; set; }
}
/// <summary>
/// Adds cash transaction type, a serial range, account filters and a posting flag to the ledger
/// master filters.
/// </summary>
public class SearchCashTransactionModel : SearchGeneralLedgerMasterModel
{
    public int? SrchCashTransactionTypeCode { get; set; }
    public int? SrchSerialFrom { get; set; }
    public int? SrchSerialTo { get; set; }
    public int? SrchSafeCode { get; set; }
    public int? SrchBanksAccountCode { get; set; }
    public int? SrchSupplierCode { get; set; }
    public int? SrchCustomerCode { get; set; }
    public int? SrchExpenseCode { get; set; }
    public int? SrchAccountsChartCode { get; set; }
    /// <summary>
    /// A plain bool, so it is always sent as true or false and can never be left unset.
    /// </summary>
    public bool IsPosting { get; set; }
    // The grid's serial columns, by whose names its sorts are swapped.
    public string CashTransactionSerialGridStr { get; set; }
    public int? YearMonth { get; set; }
    public int? CashTransactionSerial { get; set; }
}



/// <summary>
/// Extends the quick search base directly, so it has none of the ledger master filters and declares
/// its own branch, journal type and decimal amount range.
/// </summary>
public class SearchExpenseDueModel : Base.QuickSearchModel
{
    public DateTime? SrchExpenseDateFrom { get; set; }
    public DateTime? SrchExpenseDateTo { get; set; }
    public int? SrchDueAccountsChartCode { get; set; }
    public decimal? SrchFromAmount { get; set; }
    public decimal? SrchToAmount { get; set; }
    public int? SrchFinancialBranchCode { get; set; }
    public int? SrchJournalTypeCode { get; set; }
    public bool IsPosting { get; set; }
    // The grid's serial columns, by whose names its sorts are swapped.
    public string ExpenseDueSerialGridStr { get; set; }
    public int? YearMonth { get; set; }
    public int? ExpenseDueSerial { get; set; }
}
/// <summary>
/// Shared base for ledger searches, with every filter nullable so each can stay unset.
/// SrchYearMonth is also written by the parsing method of SearchJournalHeaderModel.
/// </summary>
public class SearchGeneralLedgerMasterModel : Base.QuickSearchModel
{
    public int? SrchFinancialYearCode { get; set; }
    public int? SrchFinancialBranchCode { get; set; }
    public int? SrchJournalTypeCode { get; set; }
    public DateTime? SrchDateFrom { get; set; }
    public DateTime? SrchDateTo { get; set; }
    public double? SrchAmountFrom { get; set; }
    public double? SrchAmountTo { get; set; }
    public byte? SrchCurrencyCode { get; set; }
    public int? SrchYearMonth { get; set; }
}
/// <summary>
/// Adds journal header serial, branch serial, actual number and status filters. The two Str
/// properties hold raw text that the method below splits into the integer filters.
/// </summary>
public class SearchJournalHeaderModel : SearchGeneralLedgerMasterModel
{
    public int? SrchJournalHeaderSerial { get; set; }
    public int? SrchJournalTypeFinancialBranchSerial { get; set; }
    public string? SrchActualNumber { get; set; }
    public int? SrchJournalStatus { get; set; }
    public string? SrchJournalTypeFinancialBranchSerialStr { get; set; }
    public string? SrchJournalHeaderSerialStr { get; set; }
    /// <summary>
    /// Splits each non-empty text filter on '-' with empty pieces dropped. Two pieces set
    /// SrchYearMonth and the serial, so "202401-15" gives 202401 and 15. Any other count parses the
    /// whole text as the serial and clears SrchYearMonth. The branch text is handled second, so
    /// when both texts are given, SrchYearMonth comes from the branch text. A null or empty text
    /// leaves its fields, including SrchYearMonth, unchanged.
    /// </summary>
    public void ProcessSrchJournalHeaderSerialStr()
    {
        if (!string.IsNullOrEmpty(SrchJournalHeaderSerialStr))
        {
            // RemoveEmptyEntries turns "202401--15" into two pieces as well. A leading dash as in
            // "-15" leaves one piece, which falls to the single-number branch and parses as -15.
            var parts = SrchJournalHeaderSerialStr.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 2)
            {
                // Each piece parses on its own, so "x-15" sets SrchYearMonth to null but still
                // sets the serial to 15.
                SrchYearMonth = int.TryParse(parts[0], out var yearMonth) ? yearMonth : null;
                SrchJournalHeaderSerial = int.TryParse(parts[1], out var serial) ? serial : null;
            }
            else
            {
                // Like the two-part branch, text that is not a number, such as "abc" or "1-2-3",
                // becomes null, so that filter is dropped.
                SrchJournalHeaderSerial = int.TryParse(SrchJournalHeaderSerialStr, out var singleSerial) ? singleSerial : null;
                SrchYearMonth = null;
            }
        }
        // Applies the same rules as the block above to the branch serial text.
        if (!string.IsNullOrEmpty(SrchJournalTypeFinancialBranchSerialStr))
        {
            var parts = SrchJournalTypeFinancialBranchSerialStr.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 2)
            {
                SrchYearMonth = int.TryParse(parts[0], out var yearMonth) ? yearMonth : null;
                SrchJournalTypeFinancialBranchSerial = int.TryParse(parts[1], out var serial) ? serial : null;
            }
            else
            {
                SrchJournalTypeFinancialBranchSerial = int.TryParse(SrchJournalTypeFinancialBranchSerialStr, out var singleSerial) ? singleSerial : null;
                SrchYearMonth = null;
            }
        }
    }
}

/// <summary>
/// Pairs a journal status code with its English and Arabic names.
/// </summary>
public class JournalStatus
{
    public int JournalStatusCode { get; set; }
    public string Arabic_Name { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Opening balance filters: one nullable code per account kind, plus a double amount range.
/// </summary>
public class SearchOpeningBalanceModel : Base.QuickSearchModel
{
    public int? SrchAccountsChartCode { get; set; }
    public Double? SrchFromAmount { get; set; }
    public Double? SrchToAmount { get; set; }
    public int? SrchFinancialBranchCode { get; set; }
    public int? SrchAccountsChartCategoryCode { get; set; }
    public int? SrchSupplierCode { get; set; }
    public int? SrchCustomerCode { get; set; }
    public int? SrchSafeCode { get; set; }
    public int? SrchBankAccountCode { get; set; }
    public int? SrchEmployeeCode { get; set; }
    public int? SrchExpenseCategoryCode { get; set; }
    public int? SrchExpenseCode { get; set; }
    public int? SrchFixedAssetCode { get; set; }
}
public class TaxesTypeModel
{
    /// <summary>
    /// Filling Audit here keeps it non-null on every new tax type.
    /// </summary>
    public TaxesTypeModel()
    {
        Audit = new Base.CreateModifyModel();
    }

    public int? TaxesTypeCode { get; set; }

    [Display(Name = "NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(Name = "Arabic_NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    [Display(Name = "TaxValueLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "TaxValueRequired")]
    public float TaxRate { get; set; }

    [Display(Name = "AccountsChartCodeLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "AccountsChartCodeRequired")]
    public int AccountsChartCode { get; set; }
    public GL.AccountsChartListModel AccountsChartNavigation { get; set; }

    [Display(Name = "IsVisibleLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsVisible { get; set; }

    /// <summary>
    /// Each invoice kind has a show flag and an integer effect value, and the model stores that
    /// integer as given, with no range check.
    /// </summary>
    [Display(Name = "IsShownInPurchasingInvoiceLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsShownInPurchasingInvoice { get; set; }

    [Display(Name = "EffectOnPurchasingInvoiceLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public int EffectOnPurchasingInvoice { get; set; }

    [Display(Name = "IsShownInSalesInvoiceLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public bool IsShownInSalesInvoice { get; set; }

    [Display(Name = "EffectOnSalesInvoiceLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    public int EffectOnSalesInvoice { get; set; }
    #region Code Audit
    public Base.CreateModifyModel Audit { get; set; }
    #endregion
}
