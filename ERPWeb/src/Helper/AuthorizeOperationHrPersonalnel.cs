namespace ERPWeb.Helper
{
    /// <summary>
    /// Privilege ids of the personnel operations checked in the action (from 42701).
    /// </summary>
    public enum AuthorizeOperationHrPersonalnel
    {
        AttendanceSheet = 42701,
        SaveAttendanceSheet = 42702
    }
}
