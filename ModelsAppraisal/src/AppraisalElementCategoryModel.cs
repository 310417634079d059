/*
 * Holds one row of the AppraisalElementCategory table, which pairs an appraisal element with a
 * category and gives the pair a sort position and an optional weight. AppraisalElementModel keeps
 * these rows in its AppraisalElementCategories list. The MasterTableForeignKey attribute names
 * AppraisalElementCode, which is a property here.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalElementCategory", Schema = "Appraisal")]
    [MasterTable("AppraisalElement", "dbo")]
    [PrimaryKey("AppraisalElementCategoryCode")]
    [MasterTableForeignKey("AppraisalElementCode")]
    public class AppraisalElementCategoryModel : IAuditModel
    {
        public int AppraisalElementCategoryCode { get; set; }

        public int AppraisalElementCode { get; set; }

        public int AppraisalCategoryCode { get; set; }
        
        public int SortNumber { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no weight at all, which is not the same as a weight of 0.
        /// </summary>
        public double? ElementWeight { get; set; }

        public bool IsSelected { get; set; }
        public string AppraisalCategoryName { get; set; }
        public bool DisableForManager { get; set; }
    }
}
