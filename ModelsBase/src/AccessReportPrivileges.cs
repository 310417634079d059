namespace Models.Base
{
    /// <summary>
    /// Privilege ids of the report and dashboard pages (from 7001).
    /// </summary>
    public enum AccessReportPrivileges
    {
        ViewRecruitDashboard = 7001
    }
}
