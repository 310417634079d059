namespace Models.DALTATOWebClients
{
    /// <summary>
    /// The APIs a licensed module is served by, as ApiId values of the client's API list. Where a
    /// ClientApi key names the same back end, the code is that key's value.
    /// </summary>
    public enum APIsCodes
    {
        Payroll = ClientApi.Payroll,
        Appraisal = ClientApi.AppraisalService,
        Recruitment = ClientApi.Recruitment,
        Integration = ClientApi.Integration,
        Attendance = ClientApi.WebAppAttendance,
        ERPWeb = ClientApi.ERPWeb,
        Sales = ClientApi.SAL,
        Archive = ClientApi.ErpArchive,
        Assets = 101,
        Dashboard = 102,
        Recurring_Billing = 103
    }
}
