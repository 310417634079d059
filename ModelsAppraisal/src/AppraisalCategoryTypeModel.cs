/*
 * Maps the AppraisalCategoryType table, which ties an appraisal category to one category type. The
 * MasterTableForeignKey attribute names AppraisalCategoryCode, which is also a property of this
 * class.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalCategoryType", Schema = "Appraisal")]
    [MasterTable("AppraisalCategory", "dbo")]
    [PrimaryKey("AppraisalCategoryTypeCode")]
    [MasterTableForeignKey("AppraisalCategoryCode")]
    public class AppraisalCategoryTypeModel : IAuditModel
    {
        public int AppraisalCategoryTypeCode { get; set; }

        public int AppraisalCategoryCode { get; set; }
        
        /// <summary>
        /// Int16, the same type as CategoryTypeModel.CategoryTypeCode.
        /// </summary>
        public Int16 CategoryTypeCode { get; set; }
    }
}
