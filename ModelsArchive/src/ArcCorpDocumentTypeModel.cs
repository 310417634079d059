/*
 * Models a document type in several shapes: an editable model whose data-annotation attributes
 * validate input and supply labels, a grid row, a short list entry, a by-id model with the same
 * fields but no validation, and two models linking a type to security group and user codes. Labels
 * and error texts are looked up by key name in resource classes, so each key named here must exist
 * in its resource class.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Models.Common;

namespace Models.Archive
{
    public class ArcCorpDocumentTypeModel
    {
        /// <summary>
        /// Null when no code has been assigned; the grid, list and security models use a plain int
        /// instead.
        /// </summary>
        public int? DocumentTypeCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings by default, and MaxLength fails
        /// past 250 characters, so a 251-character serial number gets the SerialNoExceededMaxLength
        /// message.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "SerialNoLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoExceededMaxLength")]
        public string SerialNo { get; set; }

        /// <summary>
        /// Name and Arabic_Name follow the same rules, with keys taken from ArchiveCommonRes
        /// instead of ProjectDocumentRes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "NameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "NameExceededMaxLengthMsg")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "ArabicNameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "ArabicNameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "ArabicNameExceededMaxLengthMsg")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "ActiveLabel")]
        public bool IsActive { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "AllowMultipleFileUploadsLabel")]
        public bool AllowMultipleFileUploads { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "StartAndEndDateLabel")]
        public bool StartAndEndDate { get; set; }

        /// <summary>
        /// No range is set, so null, zero or negative day counts all pass validation.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "DaysLabel")]
        public int? ExpiredReminderDays { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "IsReminderLabel")]
        public bool IsReminder { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "NeedApproveLabel")]
        public bool NeedApprove { get; set; }

        /// <summary>
        /// A plain list of user type codes; null, empty and duplicate entries are all accepted by
        /// the model.
        /// </summary>
        public List<int> UserTypes { get; set; }
    }

    public class ArcCorpDocumentTypeGridModel
    {
        public int DocumentTypeCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public bool AllowMultipleFileUploads { get; set; }
        public bool StartAndEndDate { get; set; }
        public int? ExpiredReminderDays { get; set; }
        public bool IsReminder { get; set; }
        public bool NeedApprove { get; set; }
    }
    /// <summary>
    /// A trimmed row carrying only the code, serial number, both names and two of the flags.
    /// </summary>
    public class ArcCorpDocumentTypeListModel
    {
        public int DocumentTypeCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool AllowMultipleFileUploads { get; set; }
        public bool StartAndEndDate { get; set; }
    }

    /// <summary>
    /// Same fields as the editable model but with no validation attributes.
    /// </summary>
    public class ArcCorpDocumentTypeByIdModel
    {
        public int? DocumentTypeCode { get; set; }
        public string SerialNo { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public bool AllowMultipleFileUploads { get; set; }
        public bool StartAndEndDate { get; set; }
        public int? ExpiredReminderDays { get; set; }
        public bool IsReminder { get; set; }
        public bool NeedApprove { get; set; }
        public List<int> UserTypes { get; set; }

    }
    /// <summary>
    /// Pairs the chosen group and user codes with full group and user model lists; the add model
    /// below keeps only the codes.
    /// </summary>
    public class DocumentTypeSecurityGroupAndUserModel
    {
        public int DocumentTypeCode { get; set; }
        public List<int> SecurityGroupCodeList { get; set; }
        public List<int> SecurityUserCodeList { get; set; }

        public List<SecurityGroupModel> ListSecurityGroup { get; set; }
        public List<SecurityUserModel> ListSecurityUser { get; set; }
    }
    public class DocumentTypeSecurityGroupAndUserAddModel
    {
        public int DocumentTypeCode { get; set; }
        public List<int> SecurityGroupCodeList { get; set; }
        public List<int> SecurityUserCodeList { get; set; }
    }
}
