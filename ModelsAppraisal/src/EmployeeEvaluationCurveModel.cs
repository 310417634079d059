/*
 * Heads an employee evaluation curve in the Appraisal.EmployeeEvaluationCurve table for one
 * evaluation type, period and curve, and holds its per-employee detail rows. The constructor
 * starts the details list empty, so rows can be added straight away.
 */
#region #USING

using System;
using System.Collections.Generic;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

#endregion

namespace Models.Appraisal
{
    [Table("EmployeeEvaluationCurve", Schema = "Appraisal")]
    [PrimaryKey("EmployeeEvaluationCurveCode")]
    public class EmployeeEvaluationCurveModel : IAuditModel
    {
        public EmployeeEvaluationCurveModel()
        {
            this.EmployeeEvaluationCurveDetails = new List<EmployeeEvaluationCurveDetailsModel>();
        }

        /// <summary>
        /// Nullable, so a curve not yet saved carries no code, while its details hold
        /// EmployeeEvaluationCurveCode as a plain int.
        /// </summary>
        public int? EmployeeEvaluationCurveCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int CurveCode { get; set; }

        public int CurveStatus { get; set; }

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion

        public List<EmployeeEvaluationCurveDetailsModel> EmployeeEvaluationCurveDetails { get; set; }
    }
}
