using System;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A date window of a repeated evaluation type, counted from an employee date.
    /// </summary>
    public class EvaluationRepeatDates
    {
        public int EvaluationRepeatDateCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int DateType { get; set; }
        public int StepNumber { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }
    }
}
