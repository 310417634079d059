/*
 * Holds one contact entry of a person, linked by PersonCode. Validation requires the responsible
 * name and first phone, while the second phone, email, fax and position are optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.ERP.Common;

public class PersonContactDataModel
{
    public int PersonContactDataCode { get; set; }
    public int PersonCode { get; set; }
    [Required(ErrorMessageResourceType = typeof(Resources.Common.PersonRes),
        ErrorMessageResourceName = "MsgResponsiblePersonNameLabelRequired")]
    public string ResponsiblePersonName { get; set; }

    [Required(ErrorMessageResourceType = typeof(Resources.Common.PersonRes),
        ErrorMessageResourceName = "MsgPhone1Required")]
    public string Phone1 { get; set; }
    public string Phone2 { get; set; }
    /// <summary>
    /// EmailAddress lets null pass, so only a non-null value is format-checked.
    /// </summary>
    [EmailAddress]
    public string Email { get; set; }
    public string Fax { get; set; }
    public string Position { get; set; }
}
