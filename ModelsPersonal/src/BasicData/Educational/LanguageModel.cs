/*
 * Defines a language entry whose two names are checked by data annotations, with labels and error
 * texts read from PersonalCommonRes resource keys.
 */
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Personal.Resources;

namespace Models.Personal.BasicData.Educational
{
    public class LanguageModel
    {
        public int? LanguageCode { get; set; }
        /// <summary>
        /// Name must be present and at most 150 characters; an overlong value reports the
        /// NameExceededMaxLength message.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        [MaxLength(150, ErrorMessageResourceName = "NameExceededMaxLength", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        public string Name { get; set; }

        /// <summary>
        /// Serial carries only a label, so any value, including null, passes validation.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "SerialLabel")]
        public string Serial { get; set; }

        [Display(ResourceType = typeof(PersonalCommonRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceName = "Arabic_NameRequired", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        [MaxLength(150, ErrorMessageResourceName = "NameExceededMaxLength", ErrorMessageResourceType = typeof(PersonalCommonRes))]
        public string Arabic_Name { get; set; }
    }
}
