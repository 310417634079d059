/*
 * Holds one employee's line in an evaluation curve: organisation codes, evaluation percentage and
 * assigned level, plus audit fields and a Status code. EmployeeEvaluationCurveCode links the line
 * to its parent, which is also reachable through the virtual EmployeeEvaluationCurve property.
 */
#region #USING

using System;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

#endregion

namespace Models.Appraisal
{
    public class EmployeeEvaluationCurveDetailsModel
    {

        public int EmployeeEvaluationCurveDetailCode { get; set; }
        public int EmployeeEvaluationCurveCode { get; set; }
        public int EmployeeCode { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public double EvaluationPercentage { get; set; }
        public int AppraisallevelCode { get; set; }      

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion


        public int Status { get; set; }




        /// <summary>
        /// Null until assigned; nothing here keeps it in step with EmployeeEvaluationCurveCode.
        /// </summary>
        public virtual EmployeeEvaluationCurveModel EmployeeEvaluationCurve { get; set; }

    }
}
