/*
 * Holds one financial branch record for entry forms. It has a nullable code, English and Arabic
 * names each capped at 250 characters, and a branch serial capped at 50, and all three text fields
 * are required. Display labels and validation messages are looked up by key in the inventory
 * common resource class, so a renamed key there breaks the lookup. The constructor creates the
 * audit object, so Audit is non-null on any new instance.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.Common;
public class FinancialBranchModel
{
    public int? FinancialBranchCode { get; set; }


    [Display(Name = "NameLabel", ResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "NameRequired")]
    [MaxLength(250, ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(Name = "Arabic_NameLabel", ResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(250, ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    /// <summary>
    /// Required also rejects an empty or whitespace-only serial, because empty strings are not
    /// allowed by default.
    /// </summary>
    [Display(Name = "LabelBranchSerial", ResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "MsgBranchSerialRequired")]
    [MaxLength(50, ErrorMessageResourceType = typeof(Models.ERP.Resources.INV.InventoryCommonRes),
        ErrorMessageResourceName = "BranchSerialMaxLength")]
    public string? BranchSerial { get; set; }
    #region Code Audit
    public Base.CreateModifyModel Audit { get; set; }

    public FinancialBranchModel()
    {
        Audit = new Base.CreateModifyModel();
    }
    #endregion


}
