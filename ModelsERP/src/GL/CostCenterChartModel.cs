/*
 * Describes a cost center node in a tree, where a node can point to its parent through ParentId
 * and, when loaded, through ParentNavigation. It carries a validated code and names, visibility
 * and main flags, its chart level's code and name, and whether adding beneath it is allowed.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations;
using Models.ERP.Resources.GL;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.ERP.GL;

public class CostCenterChartModel
{
    public int? CostCenterChartCode { get; set; }

    /// <summary>
    /// SerialNo is required and may hold only ASCII letters, digits and hyphens, so "CC-01" passes
    /// while "CC 01" and "CC_01" fail. The pattern's * also matches an empty string, which the
    /// Required rule then rejects.
    /// </summary>
    [Display(ResourceType = typeof(CostCenterChartRes), Name = "CostCenterCodeLabel")]
    [Required(ErrorMessageResourceType = typeof(CostCenterChartRes), ErrorMessageResourceName = "MsgSerialNoRequired")]
    [RegularExpression("^[A-Za-z0-9-]*$", ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "MsgSpecialCharactersNotAllowed")]
    public string? SerialNo { get; set; }


    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "Arabic_NameLabel")]
    [Required(ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(150, ErrorMessageResourceType = typeof(GenerlLedgerCommonRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "ParentLabel")]
    public int? ParentId { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "IsVisibleLabel")]
    public bool IsVisible { get; set; }

    [Display(ResourceType = typeof(GenerlLedgerCommonRes), Name = "IsMain")]
    public bool IsMain { get; set; }


    public int? CostCenterChartLevelCode { get; set; }
    public string? CostCenterChartLevelName { get; set; }
    public bool IsAddAllowed { get; set; }

    /// <summary>
    /// Initialized to a new instance, so audit data is present without explicit assignment.
    /// </summary>
    public CreateModifyModel Audit { get; set; } = new CreateModifyModel();
    public CostCenterChartModel? ParentNavigation { get; set; }
}
