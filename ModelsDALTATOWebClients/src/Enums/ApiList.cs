namespace Models.DALTATOWebClients.Enums
{
    /// <summary>
    /// The API packages of the licence database, by ApiId.
    /// </summary>
    public enum ApiList
    {
        Utilities = 1,
        RecApi = 2,
        Transportation = 3,
        Mail = 4,
        SharedApi = 5,
        PayrollApi = 6,
        DashboardApi = 7,
        Loans = 8,
        EmployeeRequest = 9,
        AppraisalMg = 10
    }
}
