namespace BLL.Dashboard.GoogleDashboard
{
    /// <summary>
    /// Privilege ids of the general dashboard (beside the payroll dashboard pages' 9601...).
    /// </summary>
    public static class Authorization
    {
        public const int GeneralDashboardIndex = 9600;
    }
}
