using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// One row of an overtime (symphony) request posted for several people: the day, the hours and
    /// who it is for (RequestTypeCode 1 an employee by code, 2 a gender).
    /// </summary>
    public class OvertimeRequestEmployeeModel
    {
        public int RequestTypeCode { get; set; }
        public string EmployeeCodeStr { get; set; }
        public string GenderCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public bool IsNextDay { get; set; }
        public int HoursCount { get; set; }
        public double? HoursCountAfterFactor { get; set; }
        public int MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public int OvertimeTypeCode { get; set; }
        public double? Cost { get; set; }
    }
}
