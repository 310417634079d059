/*
 * Validated form shape for a Tage, declared as an IAuditModel. It has the same Name and
 * Description rules as TageModel but none of its audit columns. Name is required and capped at 250
 * characters, and Description is optional up to 500.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class ArcTageOutModel : IAuditModel
    {
        public Int32? TageCode { get; set; }

        [Display(ResourceType = typeof(ArcTageRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(ArcTageRes), Name = "DescriptionLabel")]
        [MaxLength(500, ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "DescriptionExceededMaxLength")]
        public string Description { get; set; }
    }
}
