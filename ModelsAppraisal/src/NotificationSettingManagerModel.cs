/*
 * Maps a manager notification setting for one evaluation type, with start and end dates and a list
 * of the appraisal categories it covers.
 */
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("NotificationSettingManager", Schema = "Appraisal")]
    [PrimaryKey("NotificationSettingManagerCode")]
    public class NotificationSettingManagerModel : IAuditModel
    {
        
        public int NotificationSettingManagerCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public DateTime NotificationStartDate { get; set; }
        public DateTime NotificationEndDate { get; set; }

        /// <summary>
        /// Not initialised here, so it is null until the category links are assigned.
        /// </summary>
        public List<NotificationSettingManagerCategoryModel> NotificationSettingManagerCategories { get; set; }
    }
    
}
