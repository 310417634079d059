/*
 * Editable category model whose attributes drive validation and labels: serial number and both
 * names are required and capped at 250 characters, and country and city are required. Labels and
 * messages are looked up by key in two resource classes.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class CategoryModel
    {
        /// <summary>
        /// Null when no code has been assigned; the other category models use a plain int.
        /// </summary>
        public int? CategoryCode { get; set; }

        /// <summary>
        /// MaxLength counts string characters, so a 251-character serial number fails with the
        /// SerialNoExceededMaxLength message.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "SerialNoLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoExceededMaxLength")]
        public string SerialNo { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "NameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "NameExceededMaxLengthMsg")]
        public string Name { get; set; }

        /// <summary>
        /// Same 250-character limit as Name, with its own message keys in ArchiveCommonRes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "ArabicNameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "ArabicNameRequiredMsg")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "ArabicNameExceededMaxLengthMsg")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "ActiveLabel")]
        public bool IsActive { get; set; }

        /// <summary>
        /// No range is set on the country and city codes, so zero or negative codes are not
        /// rejected by these attributes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "CountryLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "SelectCountryRequiredMsg")]
        public int CountryCode { get; set; }

        [Display(ResourceType = typeof(Resources.ArchiveCommonRes), Name = "DestinationLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ArchiveCommonRes), ErrorMessageResourceName = "SelectDestinationRequiredMsg")]
        public int CityCode { get; set; }
    }
}
