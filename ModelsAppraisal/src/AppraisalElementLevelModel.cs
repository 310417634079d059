/*
 * Maps one row of table Appraisal.AppraisalElementLevel, which attaches a level with Arabic and
 * English descriptions to an appraisal element. The attributes name AppraisalElement as the master
 * table, joined through AppraisalElementCode.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("AppraisalElementLevel", Schema = "Appraisal")]
    [PrimaryKey("AppraisalElementLevelCode")]
    [MasterTable("AppraisalElement", "dbo")]
    [MasterTableForeignKey("AppraisalElementCode")]
    public class AppraisalElementLevelModel : IAuditModel
    {

        public int AppraisalElementLevelCode { get; set; }
        public int AppraisalElementCode { get; set; }
        /// <summary>
        /// Stored as a byte, so a level code can only take values from 0 to 255.
        /// </summary>
        public byte LevelCode { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public bool IsSelected { get; set; }
        // for view only (non persistent)
        public string LevelName { get; set; }
    }
}
