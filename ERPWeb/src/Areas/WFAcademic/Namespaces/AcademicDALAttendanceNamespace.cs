// Gives the namespace that the academic controllers import; no member of it is used.
namespace DAL.Attendance
{
    internal static class AcademicDALAttendanceNamespace
    {
    }
}
