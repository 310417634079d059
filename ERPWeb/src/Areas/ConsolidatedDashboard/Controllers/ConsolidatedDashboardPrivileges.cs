namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    /// <summary>
    /// Privilege ids of the consolidated dashboard screens. They sit in the module's range
    /// (11002 to 12000) beside the ids its other screens check directly (11008 personnel, 11010
    /// payroll, 11013 employee statistics, 11016 notifications, 11021 total salaries, 11027
    /// monthly cost, 11029 turnover).
    /// </summary>
    public enum ConsolidatedDashboardPrivileges
    {
        ViewBranch = 11030,
        EditBranch = 11031,
        SaveBranch = 11032,
        BranchGroups = 11033,
        AddBranchGroups = 11034,
        EditBranchGroups = 11035,
        SaveBranchGroups = 11036,
        DeleteBranchGroups = 11037,
        BranchPrivileges = 11038,
        ViewCentralCostType = 11039,
        AddCentralCostType = 11040,
        EditCentralCostType = 11041,
        SaveCentralCostType = 11042,
        DeleteCentralCostType = 11043,
        ViewConsolidatedReport = 11044,
        ViewConsolidatedBranchesReport = 11045,
        ViewConsolidatedCostsOfEmployeesOnAGraph = 11046,
        ViewContractEmployeeStatistics = 11047,
        ViewEmployeeSalaryStatisticsBranch = 11048,
        ViewEmployeesDistributionBranch = 11049,
        ViewEmployeeCostDistributionBranch = 11050,
        ViewDailyPresenceOfTheBranch = 11051
    }
}
