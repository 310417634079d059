namespace Models.PMS.PerformanceSystem
{
    /// <summary>
    /// A signature on an employee's competency approval (evaluation) of a competency setting.
    /// </summary>
    public class CompetencyApprovalSaveModel
    {
        public int? CompetencyApprovalSignCode { get; set; }
        public int CompetencyApprovalCode { get; set; }
        public int CompetencySettingCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
