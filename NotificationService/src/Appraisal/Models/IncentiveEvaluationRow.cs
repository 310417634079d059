namespace NotificationService.Appraisal.Models
{
    using System;

    /// <summary>
    /// An evaluated employee of a period as the incentive calculation reads it: the evaluation's result
    /// and the employee's hiring date.
    /// </summary>
    public class IncentiveEvaluationRow
    {
        public int EmployeeEvaluationCode { get; set; }
        public int EmployeeCode { get; set; }
        public double? Percentage { get; set; }
        public DateTime? HiringDate { get; set; }
    }
}
