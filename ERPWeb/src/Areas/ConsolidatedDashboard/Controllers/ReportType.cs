namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    /// <summary>
    /// The consolidated branches reports the report service can fill; the value travels as the
    /// third field of the report's parameter.
    /// </summary>
    public enum ReportType
    {
        EmployeesBasicData = 1,
        BudgetAfterTaskForce = 2,
        TotalSalariesForEachPosition = 3,
        TotalSalariesForEachPositionLevel = 4,
        BudgetWithTaskForce = 5
    }
}
