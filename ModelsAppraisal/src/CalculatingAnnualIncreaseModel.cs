/*
 * Carries one employee's annual increase figures for the Appraisal.CalculatingAnnualIncrease
 * table: evaluation, curve and level codes, salary and bonus values. No validation attributes or
 * logic are present, so values stay as callers set them. ListCalculatingAnnualIncreases lets one
 * instance carry a batch of the same type, and AddRequest and TrackCode travel alongside.
 */
#region #USING

using System;
using System.Collections.Generic;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Models.Appraisal
{
    [Table("CalculatingAnnualIncrease", Schema = "Appraisal")]
    [PrimaryKey("CalculatingAnnualIncreaseId")]
    public class CalculatingAnnualIncreaseModel : IAuditModel
    {
        public int? CalculatingAnnualIncreaseId { get; set; }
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
        public double NewBonusValue { get; set; }
        public double AnnualBonusPercentage { get; set; }
        public float DurationWorkDuringYear { get; set; }
        /// <summary>
        /// Only Salary is nullable among the money fields, so a missing salary shows as null while
        /// bonus values default to 0.
        /// </summary>
        public double? Salary { get; set; }
        public double CalculatedBonusValue { get; set; }
        public double SalaryAfterBonus { get; set; }
        public double BonusPercentage { get; set; }

        #region Audit

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        #endregion

        public bool AddRequest { get; set; }

        public int TrackCode { get; set; }

        /// <summary>
        /// Not initialised, so it stays null until a caller assigns a list.
        /// </summary>
        public List<CalculatingAnnualIncreaseModel> ListCalculatingAnnualIncreases { get; set; }
    }
}
