/*
 * Carries one employee's annual work incentive figures for the Appraisal.CalcAnnualWorkIncentive
 * table. It mirrors the annual increase model, with incentive values in place of bonus values.
 * Nothing here validates or computes; the fields are plain data set by callers.
 * ListCalcAnnualWorkIncentive lets one instance carry a batch.
 */
#region #USING

using System;
using System.Collections.Generic;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Models.Appraisal
{
    [Table("CalcAnnualWorkIncentive", Schema = "Appraisal")]
    [PrimaryKey("CalcAnnualWorkIncentiveId")]
    public class CalculationAnnualWorkIncentiveModel : IAuditModel
    {
        public int? CalcAnnualWorkIncentiveId { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int AppraisallevelCode { get; set; }
        public int CurveCode { get; set; }
        public string Curvelevel { get; set; }
        public double Percentage { get; set; }
        public DateTime HiringDate { get; set; }
        public string PerformanceLevel { get; set; }
        public double IncentivePercentageForSalary { get; set; }
        public double AnnualBonusPercentage { get; set; }
        /// <summary>
        /// A float, unlike the double amounts, so it holds about seven significant digits.
        /// </summary>
        public float DurationWorkDuringYear { get; set; }
        public double? Salary { get; set; }
        public double CalculatedIncentiveValue { get; set; }
        public double NewIncentiveValue { get; set; }
        public double IncentivePercentage { get; set; }

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion

        /// <summary>
        /// Nullable here, unlike TrackCode on the annual increase model, so null and 0 stay
        /// distinct.
        /// </summary>
        public int? TrackCode { get; set; }
        public bool AddRequest { get; set; }

        /// <summary>
        /// Not initialised, so it stays null until a list is assigned.
        /// </summary>
        public List<CalculationAnnualWorkIncentiveModel> ListCalcAnnualWorkIncentive { get; set; }


    }
}
