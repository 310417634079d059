/*
 * Row model for the Appraisal.EvaluationTypeCategory table, whose attributes name EvaluationTypes
 * as the master and EvaluationTypeCode as the foreign key. Each row attaches one appraisal
 * category to an evaluation type. It holds a mandatory flag and a percentage, plus competency and
 * KPI weights as doubles with no range checks here, and optional attendance-point and
 * calculation-method codes. The IsSelected, IsAdded, IsDeleted and IsStatusChanged flags and the
 * category name are stored like any other field.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [MasterTable("EvaluationTypes", "dbo")]
    [Table("EvaluationTypeCategory", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeCategoryCode")]
    [MasterTableForeignKey("EvaluationTypeCode")]
    public class EvaluationTypeCategoryModel : IAuditModel
    {
        public int EvaluationTypeCategoryCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public bool IsMandatory { get; set; }
        public double Percentage { get; set; }
        public double WeightCompetency { get; set; }
        public double WeightKPI { get; set; }
        public int? AttendancePointSetupCode { get; set; }
        public bool IgnoreHierarchyEvaluation { get; set; }
        public bool IsSelected { get; set; }
        public string AppraisalCategoryName { get; set; }
        public int DepartmentEvaluationCode { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsStatusChanged { get; set; }
        public bool IsAdded { get; set; }
        public short? CalculationMethodCode { get; set; }
        public bool IsCalculated { get; set; }
        public int CategoryTypeCode { get; set; }
    }
}
