namespace NotificationService.Appraisal.Models
{
    using System;

    /// <summary>
    /// An evaluation period with what the evaluation jobs read of its evaluation type. Dapper fills it
    /// by column name.
    /// </summary>
    public class EvaluationPeriodRow
    {
        public int EvaluationPeriodCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public DateTime PeriodFromDate { get; set; }
        public DateTime PeriodToDate { get; set; }
        public byte Status { get; set; }
        public DateTime? StartNotificationDate { get; set; }
        public double? RepetitionRate { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? CurveCode { get; set; }
    }
}
