/*
 * Describes one level of the cost center chart by its serial, its English and Arabic names, two
 * digit counts, edit and delete flags and audit data. Both names are required and limited to 150
 * characters. Their labels and validation messages come from the general ledger resource class.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.ERP.Resources.GL;

namespace Models.ERP.GL;

public class CostCenterChartLevelModel {
    public int? CostCenterChartLevelCode { get; set; }
    public int CostCenterChartLevelSerial { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Arabic_NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes),  ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    /// <summary>
    /// PrevDigitsSum and NumberOfDigits are plain stored values; nothing here computes or checks
    /// them.
    /// </summary>
    public int PrevDigitsSum { get; set; }
    public int NumberOfDigits { get; set; }

    public bool IsEditable { get; set; }
    public bool IsDeletable { get; set; }

    /// <summary>
    /// Initialized to a new instance, so a newly built level carries audit data without explicit
    /// assignment.
    /// </summary>
    public CreateModifyModel Audit { get; set; } = new CreateModifyModel();
}
