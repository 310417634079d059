/*
 * Maps the AppraisalElementSection table, tying an appraisal element to one section code, along
 * with a ForAllPosition flag. AppraisalElementModel keeps these rows in AppraisalElementSections.
 * The MasterTableForeignKey attribute names AppraisalElementCode, a property of this class.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalElementSection", Schema = "Appraisal")]
    [MasterTable("AppraisalElement", "dbo")]
    [PrimaryKey("AppraisalElementSectionCode")]
    [MasterTableForeignKey("AppraisalElementCode")]
    public class AppraisalElementSectionModel : IAuditModel
    {
        public int AppraisalElementSectionCode { get; set; }

        public int AppraisalElementCode { get; set; }

        public string SectionCode { get; set; }
        public bool ForAllPosition { get; set; }
        public bool IsSelected { get; set; }
        public string SectionName { get; set; }
    }
}
