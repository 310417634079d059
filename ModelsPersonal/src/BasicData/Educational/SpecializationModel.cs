/*
 * Defines a specialization entry whose two names are checked by data annotations, with labels and
 * messages taken from PersonalCommonRes.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Personal.Resources;

namespace Models.Personal.BasicData.Educational
{
    public class SpecializationModel
    {
        public int? SpecializationCode { get; set; }
        /// <summary>
        /// Name is required and capped at 300 characters, so a 301-character value fails with the
        /// NameExceededMaxLength250 key.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        [MaxLength(300, ErrorMessageResourceName = "NameExceededMaxLength250", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        public string Name { get; set; }

        [Display(ResourceType = typeof(PersonalCommonRes), Name = "SerialLabel")]
        public string Serial { get; set; }

        /// <summary>
        /// Arabic_Name follows the same required and 300-character rules and shares the same
        /// overflow message key.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceName = "Arabic_NameRequired", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        [MaxLength(300, ErrorMessageResourceName = "NameExceededMaxLength250", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        public string Arabic_Name { get; set; }
    }
}
