/*
 * Holds one person group record: a nullable code, English and Arabic names each required and
 * capped at 250 characters, a row type, and a required accounts chart code with its list model.
 * Labels and messages come from the general ledger common resources, except the account label,
 * which comes from the person resources. The constructor creates the audit object, so Audit is
 * non-null on new instances.
 */
namespace Models.ERP.Common;
using Models.ERP.GL;
using System.ComponentModel.DataAnnotations;

public class PersonGroupModel
{
    #region Code 

    public int? PersonGroupCode { get; set; }

    [Display(Name = "NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameRequired")]
    [MaxLength(250, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "NameExceededMaxLength")]
    public string? Name { get; set; }

    [Display(Name = "Arabic_NameLabel", ResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameRequired")]
    [MaxLength(250, ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
    public string? Arabic_Name { get; set; }

    public int RowType { get; set; }

    /// <summary>
    /// Being nullable, an account code that was never posted stays null and Required rejects it;
    /// the AccountsChart object itself carries no validation.
    /// </summary>
    [Display(Name = "AccountNoCodeLabel", ResourceType = typeof(Resources.Common.PersonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "AccountsChartCodeRequired")]
    public int? AccountsChartCode { get; set; }
    public Models.ERP.GL.AccountsChartListModel AccountsChart { get; set; }


    #endregion


    #region Code Audit
    public Base.CreateModifyModel Audit { get; set; }

    public PersonGroupModel()
    {
        Audit = new Base.CreateModifyModel();
    }
    #endregion
}
