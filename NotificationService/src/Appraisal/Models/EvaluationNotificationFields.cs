namespace NotificationService.Appraisal.Models
{
    /// <summary>
    /// The values the evaluation mail templates can show: the evaluation, its period (yyyy-MM-dd) and,
    /// for a manager's notice, the employee it is about.
    /// </summary>
    public class EvaluationNotificationFields
    {
        public string EvaluationName { get; set; }
        public string EvaluationNameAR { get; set; }
        public string PeriodFromDate { get; set; }
        public string PeriodToDate { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNameAR { get; set; }
    }
}
