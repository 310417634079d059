/*
 * One employee's time-attendance evaluation record for a year, month, evaluation type and period.
 * It carries points, default points, counts and exemption data, plus audit fields and the
 * employee's display name. It implements IAuditModel and holds no logic.
 */
using Models.Base;
using System;

namespace Models.Appraisal
{
    public class TimeAttendanceEvaluationModel : IAuditModel
    {
        public int TimeAttendanceEvaluationCode { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int EmployeeCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        /// <summary>
        /// Points and DefaultPoints are doubles, while the count fields are ints.
        /// </summary>
        public double Points { get; set; }
        public bool Exemption { get; set; }
        public string Notes { get; set; }
        public int CategoryId { get; set; }
        public int CountInMonth { get; set; }
        public int ExemptionCount { get; set; }
        public double DefaultPoints { get; set; }
        /// <summary>
        /// The creation fields are non-nullable, while the modification fields are nullable, so a
        /// record that was never modified leaves ModifiedBy and ModificationDate null.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Hijri dates are kept as separate strings beside the DateTime values, and nothing in this
        /// class keeps each pair in agreement.
        /// </summary>
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string EmployeeName { get; set; }

    }
}
