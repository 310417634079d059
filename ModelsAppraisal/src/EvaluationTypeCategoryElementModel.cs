/*
 * Row model for the Appraisal.EvaluationTypeCategoryElements table, whose attributes name
 * EvaluationTypes as the master and EvaluationTypeCode as the foreign key. Each row ties an
 * appraisal category and an element to an evaluation type with a selection flag. It exposes the
 * three related models as virtual navigation properties.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [MasterTable("EvaluationTypes", "dbo")]
    [Table("EvaluationTypeCategoryElements", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeCategoryElementCode")]
    [MasterTableForeignKey("EvaluationTypeCode")]
    public class EvaluationTypeCategoryElementModel : IAuditModel
    {
        public int EvaluationTypeCategoryElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public bool IsSelected { get; set; }

        public virtual EvaluationTypeModel EvaluationType { get; set; }
        public virtual AppraisalCategoryModel AppraisalCategory { get; set; }
        public virtual AppraisalElementModel AppraisalElement { get; set; }
    }
}
