/*
 * Holds a promotion status for the Appraisal.PromotionStatus table, with required Arabic and
 * English names plus audit fields.
 */
#region #USING

using System;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.Appraisal
{
    [Table("PromotionStatus", Schema = "Appraisal")]
    [PrimaryKey("PromotionStatusCode")]
    public class PromotionStatusModel : IAuditModel
    {
        /// <summary>
        /// Nullable, so an unsaved status can have no code yet.
        /// </summary>
        public int? PromotionStatusCode { get; set; }

        /// <summary>
        /// Labels and error text are read from CurveRes. The limit here is 250 characters, so 250
        /// passes and 251 fails, while empty or whitespace-only text fails Required.
        /// </summary>
        [Display(ResourceType = typeof(Appraisal.Resources.CurveRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        /// <summary>
        /// Follows the same 250-character limit and the same CurveRes text as Arabic_Name.
        /// </summary>
        [Display(ResourceType = typeof(Appraisal.Resources.CurveRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Appraisal.Resources.CurveRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion

    }
}
