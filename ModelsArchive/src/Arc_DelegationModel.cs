/*
 * Stored delegation record mapped to the dbo.Arc_Delegation table and keyed on DelegationId. It
 * combines the validated form fields with audit columns and two display names. Its validated
 * fields repeat those of ArcDelegationOutModel, so a rule changed here should be matched there.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    [Table("Arc_Delegation", Schema = "dbo")]
    [PrimaryKey("DelegationId")]
    public class Arc_DelegationModel : IAuditModel
    {
        public Int32? DelegationId { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "UserLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "UserRequired")]
        public int UserCode { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "DelegatorUserLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "DelegatorUserRequired")]
        public int DelegatorUserCode { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "FromDateLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "FromDateRequired")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public Nullable<DateTime> FromDate { get; set; }

        [Display(ResourceType = typeof(ArcDelegationRes), Name = "ToDateLabel")]
        [Required(ErrorMessageResourceType = typeof(ArcDelegationRes), ErrorMessageResourceName = "ToDateRequired")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public Nullable<DateTime> ToDate { get; set; }

        /// <summary>
        /// CreatedBy and CreationDate are non-nullable, while the modification pair is nullable so
        /// a record that was never edited can leave them empty.
        /// </summary>
        public Int32? ModifiedBy { get; set; }
        public Nullable<DateTime> ModificationDate { get; set; }
        public DateTime CreationDate { get; set; }
        public Int32 CreatedBy { get; set; }

        /// <summary>
        /// Display names shown beside UserCode and the delegation; they carry no validation
        /// attributes.
        /// </summary>
        public string UserName { get; set; }
        public string DelegationName { get; set; }
    }
}
