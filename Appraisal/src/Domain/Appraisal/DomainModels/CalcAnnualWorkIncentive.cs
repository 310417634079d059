/*
 * Records one employee's annual work incentive for an evaluation type, period and curve: the level
 * reached and its salary percentage, the share of the year worked, the salary, a calculated value
 * and a separately kept new value, plus audit stamps and a request flag. It has no navigation
 * properties, so each link is a bare code.
 */
using System;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// The annual work incentive calculated for one employee from his curve level.
    /// </summary>
    public class CalcAnnualWorkIncentive
    {
        public int CalcAnnualWorkIncentiveId { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EvaluationPeriodCode { get; set; }
        public int CurveCode { get; set; }
        public int EmployeeCode { get; set; }
        public int AppraisallevelCode { get; set; }
        public double IncentivePercentageForSalary { get; set; }
        /// <summary>
        /// A float while the salary and values are doubles; C# widens the float in mixed
        /// arithmetic, so 0.75f * 10000.0 yields the double 7500.0.
        /// </summary>
        public float DurationWorkDuringYear { get; set; }
        public double Salary { get; set; }
        public double CalculatedIncentiveValue { get; set; }
        /// <summary>
        /// Stored in its own field, so it can differ from CalculatedIncentiveValue; nothing here
        /// ties the two together.
        /// </summary>
        public double NewIncentiveValue { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public bool AddRequest { get; set; }
    }
}
