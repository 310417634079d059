namespace Models.ConsolidatedDashboard.Payroll
{
    /// <summary>
    /// The employee groups of the branches' salary statistics chart; the values are the chart's
    /// field codes (1 active, 2 hired in the period, 3 resigned without and 4 with salary
    /// adjustment), as on the payroll dashboard.
    /// </summary>
    public enum GeneratedEmployeesSalaryStatisticsTypes
    {
        ActiveEmployees = 1,
        NewEmployees = 2,
        ResignationWithOutSalaryAdjustment = 3,
        ResignationWithSalaryAdjustment = 4
    }
}
