namespace Models.Attendance
{
    /// <summary>
    /// Privilege ids of the holidays map screen (from 42401).
    /// </summary>
    public enum AttendancePrivilegeIDs
    {
        View_HOLIDAYSMAP = 42401,
        Insert_HOLIDAYSMAP = 42402,
        Update_HOLIDAYSMAP = 42403,
        Delete_HOLIDAYSMAP = 42404
    }
}
