/*
 * Defines an expense item in two shapes, one for entry forms and one flat shape for grids. Both
 * carry the same validated fields: English and Arabic names of at most 150 characters, a required
 * expense category, default and active flags, English and Arabic descriptions, and an account
 * code. The grid shape drops the audit data. In its place it adds text fields for the category in
 * Arabic and English and for the account name.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;

namespace Models.ERP.GL;

public class ExpenseModel {
    /// <summary>
    /// The constructor makes a new expense active and gives it audit data; ExpenseGridModel sets no
    /// such defaults.
    /// </summary>
    public ExpenseModel() {
        Audit = new CreateModifyModel();
        IsActive = true;
    }

    public int? ExpenseCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Arabic_NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExpensesCategoryCodeLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "ExpensesCategoryCodeRequired")]
    public int ExpensesCategoryCode { get; set; }

    [Display(ResourceType = typeof(CommonRes), Name = "MsgDefault")]
    public bool IsDefault { get; set; }

    /// <summary>
    /// Shown under the visibility label, so what the screen calls visible is IsActive here.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "IsVisibleLabel")]
    public bool IsActive { get; set; }

    [Display(ResourceType = typeof(ItemCardRes), Name = "DescriptionEnLabel")]
    public string? DescriptionEn { get; set; }

    [Display(ResourceType = typeof(ItemCardRes), Name = "DescriptionArLabel")]
    public string? DescriptionAr { get; set; }

    /// <summary>
    /// A plain int with no Required rule, so an unset account reads as 0.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "AccountsChartCodeLabel")]
    public int AccountsChartCode { get; set; }


    /// <summary>
    /// Set by the constructor; it has no initializer of its own.
    /// </summary>
    public CreateModifyModel Audit { get; set; }
}

/// <summary>
/// Row shape for expense lists. It repeats ExpenseModel's validated fields instead of inheriting
/// them, so a change to one class's rules must be repeated in the other.
/// </summary>
public class ExpenseGridModel {
    public int? ExpenseCode { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Arabic_NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExpensesCategoryCodeLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "ExpensesCategoryCodeRequired")]
    public int ExpensesCategoryCode { get; set; }

    [Display(ResourceType = typeof(CommonRes), Name = "MsgDefault")]
    public bool IsDefault { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "IsVisibleLabel")]
    public bool IsActive { get; set; }

    [Display(ResourceType = typeof(ItemCardRes), Name = "DescriptionEnLabel")]
    public string? DescriptionEn { get; set; }

    [Display(ResourceType = typeof(ItemCardRes), Name = "DescriptionArLabel")]
    public string? DescriptionAr { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "AccountsChartCodeLabel")]
    public int AccountsChartCode { get; set; }

    /// <summary>
    /// ExpensesCategoryAr and ExpensesCategoryen share the category label; choosing which one to
    /// show is left to the caller.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExpensesCategoryCodeLabel")]
    public string? ExpensesCategoryAr { get; set; }
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ExpensesCategoryCodeLabel")]
    public string? ExpensesCategoryen { get; set; }
    /// <summary>
    /// Account name text, shown under the same label as AccountsChartCode.
    /// </summary>
    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "AccountsChartCodeLabel")]
    public string? AccountChartName { get; set; }
}
