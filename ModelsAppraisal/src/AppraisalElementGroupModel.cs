/*
 * Holds one element group for the Appraisal.AppraisalElementGroup table, with Arabic and English
 * names that must be present and at most 150 characters long. Labels and messages come from
 * AppraisalElementGroupRes, and AppraisalElementGroupName has no attributes.
 */
#region #USING

using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.Appraisal
{
    [Table("AppraisalElementGroup", Schema = "Appraisal")]
    [PrimaryKey("AppraisalElementGroupCode")]
    public class AppraisalElementGroupModel : IAuditModel
    {
        #region Properties

        /// <summary>
        /// Nullable, so an unsaved group can have no code yet.
        /// </summary>
        public int? AppraisalElementGroupCode { get; set; }

        /// <summary>
        /// Empty or whitespace-only text fails Required by default, and 151 characters fails
        /// MaxLength.
        /// </summary>
        [Display(ResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Appraisal.Resources.AppraisalElementGroupRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }






        public string AppraisalElementGroupName { get; set; }









        #endregion
    }
}
