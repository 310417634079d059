/*
 * Maps the EmployeeEvaluationItem table: the target and actual value one evaluator records for one
 * appraisal element within an employee evaluation category. Alongside these it holds audit fields,
 * names, a sort number, a weight, a group code and two flags.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EmployeeEvaluationItem", Schema = "Appraisal")]
    [PrimaryKey("EmployeeEvaluationItemCode")]
    public class EmployeeEvaluationItemModel : IAuditModel
    {
        /// <summary>
        /// Nullable key, so an item can exist before any code is assigned.
        /// </summary>
        public int? EmployeeEvaluationItemCode { get; set; }

        public int EmployeeEvaluationCategoryCode { get; set; }

        public int AppraisalElementCode { get; set; }
        
        /// <summary>
        /// Both values here are double, while AppraisalElementModel stores TargetValue as int?.
        /// </summary>
        public double TargetValue { get; set; }

        public double ActualValue { get; set; }

        public int EvaluatedByEmpCode { get; set; }
        public int CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public string CreationDateHijri { get; set; }

        public int? ModifiedBy { get; set; }

        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string AppraisalElementName { get; set; }

        public string AppraisalCategoryName { get; set; }

        public string AppraisalElementDescName { get; set; }

        public int SortNumber { get; set; }

        /// <summary>
        /// Nullable, like AppraisalElementCategoryModel.ElementWeight, so a missing weight stays
        /// distinct from 0.
        /// </summary>
        public double? ElementWeight { get; set; }

        public int AppraisalElementGroupCode { get; set; }

        public int AppraisalCategoryCode { get; set; }
        public bool IsDisable { get; set; }
        public bool IsFromManger { get; set; }
    }
}
