namespace Models.NotificationService
{
    /// <summary>
    /// Which employees a group may hold (0 permanent, 1 casual, 2 any, 3 those the user may see).
    /// </summary>
    public enum NotifEmployeesGroupEmployeeTypes : byte
    {
        Permanent = 0,
        Casual = 1,
        AllEmployees = 2,
        UserEmployees = 3
    }
}
