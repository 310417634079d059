namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    /// <summary>
    /// An employee evaluated in an appraisal setting, in a sub-evaluation.
    /// </summary>
    public class AppraisalSettingEmployeeModel
    {
        public int AppraisalSettingCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int? SubEvaluationCode { get; set; }
    }
}
