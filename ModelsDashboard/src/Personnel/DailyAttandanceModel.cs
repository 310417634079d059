namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Attendance count of one vacation type (0 is present) in the searched days, with the type's colour as stored (a BGR number).
    /// </summary>
    public class DailyAttandanceModel
    {
        public int VacationCode { get; set; }
        public int CountOfEmployeeAttendance { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double MYColor { get; set; }
    }
}
