/*
 * Maps an evaluation type's element-category setup for one period, together with its detail rows.
 * The master and detail classes point at each other through navigation properties, and the detail
 * rows name EvaluationTypeElementCategory as their master table through
 * EvaluationTypeElementCategoryCode. A read-only property builds a localised period caption from
 * the period dates.
 */
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{

    [Table("EvaluationTypeElementCategory", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeElementCategoryCode")]
    public class EvaluationTypeElementCategoryModel : IAuditModel
    {
        public int? EvaluationTypeElementCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        /// <summary>
        /// Whether the setup has been sent to employees; the date beside it is nullable and stays
        /// null until one is recorded.
        /// </summary>
        public bool IsSentToEmployees { get; set; }
        public DateTime? SendToEmployeeDate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }


        // for view only (non persistent)
        public string EvaluationTypeName { get; set; }
        public DateTime? PeriodToDate { get; set; }
        public DateTime? PeriodFromDate { get; set; }
        /// <summary>
        /// Builds the "From &lt;date&gt; To &lt;date&gt;" caption from the localised CommonRes
        /// words, with each date formatted as yyyy-MM-dd. A null date formats as an empty string,
        /// so the caption keeps the From and To words with blank gaps.
        /// </summary>
        public string EvaluationPeriodName {
            get { return CommonRes.From  +" "+ string.Format("{0:yyyy-MM-dd}", PeriodFromDate) +" "+ CommonRes.To + " " + string.Format("{0:yyyy-MM-dd}", PeriodToDate); }
        }
        
        /// <summary>
        /// Not initialised here, so it is null until it is filled.
        /// </summary>
        public List<EvaluationTypeElementCategoryDetailModel> EvaluationTypeElementCategoryDetails { get; set; }


    }
    /// <summary>
    /// Detail row linking one appraisal element and category to the master setup. Beyond the keys,
    /// it carries display names, a description, an optional target value and employee fields.
    /// </summary>
    [Table("EvaluationTypeElementCategoryDetail", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeElementCategoryDetailCode")]
    [MasterTable("EvaluationTypeElementCategory", "dbo")]
    [MasterTableForeignKey("EvaluationTypeElementCategoryCode")]
    public class EvaluationTypeElementCategoryDetailModel : IAuditModel
    {
        public int EvaluationTypeElementCategoryDetailCode { get; set; }
        public int EvaluationTypeElementCategoryCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsSelected { get; set; }
        public string ElementName { get; set; }
        public string CategoryName { get; set; }
        public string ElementDescription { get; set; }
        /// <summary>
        /// Nullable, so an element can have no target.
        /// </summary>
        public int? TargetValue { get; set; }
        public string EmployeeName { get; set; }
        public int EmployeeCode { get; set; }
        
        /// <summary>
        /// Navigation back to the master setup and to the element and category rows; marked
        /// virtual, so derived types can override them.
        /// </summary>
        public virtual EvaluationTypeElementCategoryModel EvaluationTypeElementCategory { get; set; }
        public virtual AppraisalElementModel AppraisalElement { get; set; }
        public virtual AppraisalCategoryModel AppraisalCategory { get; set; }

    }
}
