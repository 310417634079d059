/*
 * Describes a grade record whose display labels and validation messages come from
 * PersonalCommonRes resources, so data-annotation validation and UI labels follow the resource
 * culture. Name and Arabic_Name must be present and at most 150 characters.
 */
using Models.Personal.Resources;
using System.ComponentModel.DataAnnotations;

namespace Models.Personal.BasicData.Educational
{
    public class GradeModel
    {
        /// <summary>
        /// Nullable and unannotated, so a null code passes validation.
        /// </summary>
        public int? GradeCode { get; set; }

        [Display(ResourceType = typeof(PersonalCommonRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(PersonalCommonRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(PersonalCommonRes), ErrorMessageResourceName = "NameExceededMaxLength250")]
        public string Name { get; set; }

        /// <summary>
        /// Carries no Required or MaxLength, so null, empty or any length passes validation.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "SerialLabel")]
        public string Serial { get; set; }

        /// <summary>
        /// Has the same 150-character cap and message as Name, but its own required message.
        /// </summary>
        [Display(ResourceType = typeof(PersonalCommonRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(PersonalCommonRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(PersonalCommonRes), ErrorMessageResourceName = "NameExceededMaxLength250")]
        public string Arabic_Name { get; set; }
    }
}
