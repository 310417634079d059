/*
 * Maps table Appraisal.NotificationSettingManagerCategory, which links one manager notification
 * setting to one appraisal category, with navigation properties to both.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;


namespace Models.Appraisal
{
    [Table("NotificationSettingManagerCategory", Schema = "Appraisal")]
    [PrimaryKey("Id")]
    public class NotificationSettingManagerCategoryModel : IAuditModel
    {

        public int Id { get; set; }
        public int NotificationSettingManagerCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        
        /// <summary>
        /// Marked virtual, so derived types can override these navigation properties.
        /// </summary>
        public virtual AppraisalCategoryModel AppraisalCategory { get; set; }
        public virtual NotificationSettingManagerModel NotificationSettingManager { get; set; }

    }
}
