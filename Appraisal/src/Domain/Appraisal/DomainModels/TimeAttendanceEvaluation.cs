/*
 * Attendance points for one employee in one month of an evaluation period, with default points,
 * counts, an exemption flag and count, notes and audit fields, related to other records by code
 * only.
 */
using System;

namespace Domain.Appraisal.DomainModels
{
    public class TimeAttendanceEvaluation
    {
        public int TimeAttendanceEvaluationCode { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int EmployeeCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public double Points { get; set; }
        /// <summary>
        /// Exemption and ExemptionCount are stored separately, so nothing here keeps the flag and
        /// the count consistent.
        /// </summary>
        public bool Exemption { get; set; }
        public string Notes { get; set; }
        public int CategoryId { get; set; }
        public int CountInMonth { get; set; }
        public int ExemptionCount { get; set; }
        public double DefaultPoints { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }



    }
}
