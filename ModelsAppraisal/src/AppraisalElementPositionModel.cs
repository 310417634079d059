/*
 * Holds one row of the AppraisalElementPosition table, tying an appraisal element to one position
 * code. AppraisalElementModel keeps these rows in AppraisalElementPositions. IsSelected,
 * PositionName and LevelName sit on the same object beside the keys.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalElementPosition", Schema = "Appraisal")]
    [MasterTable("AppraisalElement", "dbo")]
    [PrimaryKey("AppraisalElementPositionCode")]
    [MasterTableForeignKey("AppraisalElementCode")]
    public class AppraisalElementPositionModel : IAuditModel
    {
        public int AppraisalElementPositionCode { get; set; }

        public int AppraisalElementCode { get; set; }

        /// <summary>
        /// A string code, unlike the int element code.
        /// </summary>
        public string PositionCode { get; set; }
        public bool IsSelected { get; set; }
        public string PositionName { get; set; }
        public string LevelName { get; set; }
    }
}
