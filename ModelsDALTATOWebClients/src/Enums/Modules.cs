namespace Models.DALTATOWebClients.Enums
{
    /// <summary>
    /// Module codes of the licence database that have an API package of their own.
    /// </summary>
    public enum Modules
    {
        Recruitment = 1,
        TransportationManagement = 2,
        Mail = 3,
        MyDashboard = 4,
        ERPSetup = 5,
        PayrollManagement = 6,
        Reports = 7,
        LoanMangement = 8,
        fingerprints = 9,
        Appraisal = 10
    }
}
