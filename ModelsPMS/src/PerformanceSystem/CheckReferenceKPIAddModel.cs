namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// An employee's appraisal goal objective KPI checked against its reference, in an appraisal setting.
    /// </summary>
    public class CheckReferenceKPIAddModel
    {
        public int EmployeeCode { get; set; }
        public int? AppraisalSettingCode { get; set; }
        public int? AppraisalGoalObjectiveKPICode { get; set; }
    }
}
