/*
 * Maps the DepartmentAppraisalElement table: a department with an optional section and position,
 * an appraisal category, and the evaluation type and period. It owns a list of
 * DepartmentAppraisalElementDetailModel lines, which the constructor starts empty so details can
 * be added at once. Required and Range messages resolve from DepartmentAppraisalElementRes keys.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("DepartmentAppraisalElement", Schema = "Appraisal")]
    [PrimaryKey("DepartmentAppraisalElementCode")]
    public class DepartmentAppraisalElementModel : IAuditModel
    {
        public int DepartmentAppraisalElementCode { get; set; }
        [Required(ErrorMessageResourceName = "DepartmentRequired", ErrorMessageResourceType = typeof(DepartmentAppraisalElementRes))]
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        /// <summary>
        /// An int cannot be null, so the default 0 passes Required. Range 1 to int.MaxValue rejects
        /// it with the same AppraisalCategoryRequired message, while any positive code passes.
        /// </summary>
        [Required(ErrorMessageResourceName = "AppraisalCategoryRequired", ErrorMessageResourceType = typeof(DepartmentAppraisalElementRes))]
        [Range(1, int.MaxValue, ErrorMessageResourceName = "AppraisalCategoryRequired", ErrorMessageResourceType = typeof(DepartmentAppraisalElementRes))]
        public int AppraisalCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        /// <summary>
        /// Every audit field here is nullable, whereas DepartmentEvaluationModel and
        /// AppraisalElementModel declare CreatedBy and CreationDate as non-nullable.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public List<DepartmentAppraisalElementDetailModel> DepartmentAppraisalElementDetails { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both stay null until assigned, unlike
        /// DepartmentAppraisalElementDetails.
        /// </summary>
        public List<string> SectionCodesList { get; set; }
        public List<string> PositionCodesList { get; set; }
        public int ElementTypeCode { get; set; }
        public int KpiElementsCount { get; set; }
        public int CompetencyElementsCount { get; set; }
        public DepartmentAppraisalElementModel()
        {
            DepartmentAppraisalElementDetails = new List<DepartmentAppraisalElementDetailModel>();
        }
    }
}
