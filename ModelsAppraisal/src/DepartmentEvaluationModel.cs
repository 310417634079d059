/*
 * Maps the DepartmentEvaluation table: a department, with an optional section and position,
 * evaluated by type and period, owning a list of DepartmentEvaluationCategoryModel rows that the
 * constructor starts empty. FillAddProperties copies the scope of a DepartmentEvaluationSearch
 * into a record, leaving the key, audit fields and category list as they are.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("DepartmentEvaluation", Schema = "Appraisal")]
    [PrimaryKey("DepartmentEvaluationCode")]
    public class DepartmentEvaluationModel : IAuditModel
    {
        public int? DepartmentEvaluationCode { get; set; }

        public string DepartmentCode { get; set; }

        public int EvaluationTypeCode { get; set; }

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }

        public string CreationDateHijri { get; set; }
        public string EvaluationTypeName { get; set; }

        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public List<DepartmentEvaluationCategoryModel> DepartmentEvaluationCategories { get; set; }

        public DepartmentEvaluationModel()
        {
            DepartmentEvaluationCategories = new List<DepartmentEvaluationCategoryModel>();
        }

        /// <summary>
        /// GetValueOrDefault turns an absent type or period into 0, and the three code strings are
        /// copied as they are, null included. Example: SrchEvaluationTypeCode null and
        /// SrchEvaluationPeriod 3 give EvaluationTypeCode 0 and EvaluationPeriodCode 3. A null
        /// search throws NullReferenceException on the first access.
        /// </summary>
        public void FillAddProperties(DepartmentEvaluationSearch search)
        {
            EvaluationTypeCode = search.SrchEvaluationTypeCode.GetValueOrDefault();
            EvaluationPeriodCode = search.SrchEvaluationPeriod.GetValueOrDefault();
            DepartmentCode = search.SrchDepartmentCode;
            SectionCode = search.SrchSectionCode;
            PositionCode = search.SrchPositionCode;
        }
    }
}
