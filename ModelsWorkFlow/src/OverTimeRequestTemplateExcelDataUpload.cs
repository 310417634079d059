using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// One row of the overtime request upload file: the employee, the days and the minutes of overtime.
    /// </summary>
    public class OverTimeRequestTemplateExcelDataUpload
    {
        public int EmployeeId { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime RequestDateTo { get; set; }
        public double MinutesCount { get; set; }
        public DateTime ClientDateTime { get; set; }
        public string SectionCode { get; set; }
        public string CostCenter { get; set; }
        public int? TrackId { get; set; }
    }
}
