/*
 * Editable project model validated by data annotations: serial number and both names are required
 * and capped at 250 characters, and a category code is required. Most labels and messages come
 * from ProjectDocumentRes; only the active label comes from ArchiveCommonRes.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class ProjectModel
    {
        /// <summary>
        /// Null when no project code has been assigned.
        /// </summary>
        public int? ProjectCode { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "SerialNoLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoExceededMaxLength")]
        public string SerialNo { get; set; }

        /// <summary>
        /// Unlike the category model, name messages here come from ProjectDocumentRes keys, so
        /// those keys must exist there.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "NameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "NameExceededMaxLengthMsg")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "ArabicNameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "ArabicNameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "ArabicNameExceededMaxLengthMsg")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "ActiveLabel")]
        public bool IsActive { get; set; }

        /// <summary>
        /// The category code is an int with no range check, so 0 passes these attributes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "CategoryLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "CategoryRequired")]
        public int CategoryCode { get; set; }
    }
}
