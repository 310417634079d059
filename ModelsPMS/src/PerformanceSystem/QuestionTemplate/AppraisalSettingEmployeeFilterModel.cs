namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    /// <summary>
    /// An employee in (or out of) an appraisal setting, as its employee grids list them.
    /// </summary>
    public class AppraisalSettingEmployeeFilterModel
    {
        public int AppraisalSettingCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
    }
}
