/*
 * Holds one person record with its contact list, plus two search-filter models. PersonModel
 * requires a serial of letters, digits and hyphens, English and Arabic names up to 250 characters,
 * tax id and tax file numbers, a group code and an advance-payments account, while the main
 * account code is optional. Several of its messages and labels come from the supplier resources.
 * Both search classes extend the quick search base with nullable filters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.Common;
public class PersonModel
{
    /// <summary>
    /// New persons start active with an empty contact list, so contacts can be added without a null
    /// check.
    /// </summary>
    public PersonModel()
    {
        PersonContactData = new();
        IsActive = true;
    }
    public int? PersonCode { get; set; }


    /// <summary>
    /// The pattern admits only A-Z, a-z, 0-9 and '-', so "AB-12" passes while "AB 12" and "AB_12"
    /// fail. An empty serial passes the pattern and is caught by Required.
    /// </summary>
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.Common.SupplierRes),
        ErrorMessageResourceName = "MsgSupplierCodeRequired")]
    [RegularExpression("^[A-Za-z0-9-]*$",
        ErrorMessageResourceType = typeof(Models.ERP.Resources.GL.GenerlLedgerCommonRes),
        ErrorMessageResourceName = "MsgSpecialCharactersNotAllowed")]
    public string PersonSerial { get; set; }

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

    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.Common.SupplierRes),
        ErrorMessageResourceName = "MsgTaxIdNoRequired")]
    public string TaxIdNo { get; set; }

    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.Common.SupplierRes),
        ErrorMessageResourceName = "MsgTaxFileNoRequired")]
    public string TaxFileNo { get; set; }

    [Display(Name = "SupplierGroupLabel", ResourceType = typeof(Models.ERP.Resources.Common.PersonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.Common.SupplierRes),
        ErrorMessageResourceName = "MsgSupplierGroupRequired")]
    public int PersonGroupCode { get; set; }

    /// <summary>
    /// Unlike AdvancePaymentsAccountChartCode, this account code has no Required attribute, so it
    /// may stay null.
    /// </summary>
    [Display(Name = "AccountNoCodeLabel", ResourceType = typeof(Models.ERP.Resources.Common.PersonRes))]
    public int? AccountsChartCode { get; set; }

    public int RowType { get; set; }

    [Display(Name = "AdvancePaymentsAccountNoCode", ResourceType = typeof(Models.ERP.Resources.Common.PersonRes))]
    [Required(ErrorMessageResourceType = typeof(Models.ERP.Resources.Common.PersonRes),
        ErrorMessageResourceName = "AdvancePaymentsAccountNoCode")]
    public int? AdvancePaymentsAccountChartCode { get; set; }
    public bool IsActive { get; set; } 
    public List<PersonContactDataModel> PersonContactData { get; set; }
}
public class PersonSearch : Base.QuickSearchModel
{
    /// <summary>
    /// Kept as text, unlike the integer PersonCode on PersonModel.
    /// </summary>
    public string? SrchPersonCode { get; set; }

    public string? SrchPersonName { get; set; }

    public int? SrchPersonGroupCode { get; set; }

    public int? SrchAccountsChartCode { get; set; }

    public int? SrchRowType { get; set; }
}
/// <summary>
/// Adds only a row-type filter to the quick search base.
/// </summary>
public class SearchPersonModel : Base.QuickSearchModel
{
    public int? SrchRowType { get; set; }
}
