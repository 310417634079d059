namespace Models.Attendance
{
    /// <summary>
    /// The search of the attendance reports: period, religion, nationality and year.
    /// </summary>
    public class SearchAttendance
    {
        public System.DateTime? SrchFromDate { get; set; }

        public System.DateTime? SrchToDate { get; set; }

        public int? SrchReligionCode { get; set; }

        public int? SrchNationalityCode { get; set; }

        public int? SrchYear { get; set; }
    }
}
