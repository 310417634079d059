namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Actual and budgeted staff of a central department in one branch, or one branch's share of them with its branch group.
    /// </summary>
    public class BudgetActualReportModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int ActualCount { get; set; }
        public int BudgetCount { get; set; }
        public int BranchGroupId { get; set; }
    }
}
