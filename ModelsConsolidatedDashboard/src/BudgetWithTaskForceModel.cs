namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Staff figures of a central section in one branch: employees, actual and budget, hirings and resignations of the month, staff lent out to other branches, and the comma-separated codes of the branches they went to.
    /// </summary>
    public class BudgetWithTaskForceModel
    {
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public int EmpCount { get; set; }
        public int ActualCount { get; set; }
        public int BudgetCount { get; set; }
        public int EmpHiringCount { get; set; }
        public int EmpResignationCount { get; set; }
        public int TaskForceOutCount { get; set; }
        public string BranchTaskForceCodes { get; set; }
    }
}
