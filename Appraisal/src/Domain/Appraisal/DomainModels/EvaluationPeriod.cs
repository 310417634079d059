/*
 * A dated window of an evaluation type, with Gregorian and Hijri bounds, a byte status, a step
 * number and optional notification start and repetition rate, plus the months, evaluations and
 * element links that refer to it.
 */
using System;

using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{

    /// <summary>
    /// evaluation time
    /// </summary>
    public class EvaluationPeriod
    {

        public int EvaluationPeriodCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public DateTime PeriodFromDate { get; set; }
        public DateTime PeriodToDate { get; set; }

        public string PeriodFromDateHijri { get; set; }
        public string PeriodToDateHijri { get; set; }

        /// <summary>
        /// Status is a byte here, limited to 0 to 255, while the evaluation records use int for
        /// their status.
        /// </summary>
        public byte Status { get; set; }
        public int StepNumber { get; set; }
        public DateTime? StartNotificationDate { get; set; }
        public double? RepetitionRate { get; set; }


        public virtual EvaluationType EvaluationType { get; set; }
        public virtual ICollection<EvaluationPeriodMonth> EvaluationPeriodMonths { get; set; }
        public virtual ICollection<EmployeeEvaluation> EmployeeEvaluations { get; set; }
        public virtual ICollection<EvaluationTypeElementCategory> EvaluationTypeElementCategorys { get; set; }
        public virtual ICollection<EvaluationTypeEmployeeElement> EvaluationTypeEmployeeElements { get; set; }

    }
}
