/*
 * Stored Tage record in dbo.Arc_Tages keyed on TageCode, with audit columns. Name is required up
 * to 250 characters and Description is optional up to 500. ArcTageOutModel repeats these two
 * rules, so a change to either limit should be made in both.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    [Table("Arc_Tages", Schema = "dbo")]
    [PrimaryKey("TageCode")]
    public class TageModel : IAuditModel
    {
        public Int32? TageCode { get; set; }

        [Display(ResourceType = typeof(ArcTageRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(ArcTageRes), Name = "DescriptionLabel")]
        [MaxLength(500, ErrorMessageResourceType = typeof(ArcTageRes), ErrorMessageResourceName = "DescriptionExceededMaxLength")]
        public string Description { get; set; }

        /// <summary>
        /// CreatedBy and CreationDate are non-nullable, while the modification pair is nullable for
        /// records that were never edited.
        /// </summary>
        public Int32 CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime? ModificationDate { get; set; }

        public Int32? ModifiedBy { get; set; }
    }
}
