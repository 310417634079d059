namespace ERPWeb.Areas.Personal
{
    /// <summary>
    /// Screen privilege ids the personnel screens check in the action (from 42601).
    /// </summary>
    public static class Enums
    {
        public enum Screen
        {
            Employee = 42601,
            EmployeeSaveImage = 42602,
            UpdateEmployeeData = 42603,
            UpdateAttendWorkingHours = 42604,
            SelfServiceRequests = 42605
        }
    }
}
