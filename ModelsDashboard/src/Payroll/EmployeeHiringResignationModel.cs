namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// Hirings and resignations of one month of a year.
    /// </summary>
    public class EmployeeHiringResignationModel
    {
        public short Year { get; set; }
        public byte Period { get; set; }
        public string MonthName { get; set; }
        public int HiringCount { get; set; }
        public int ResignationsCount { get; set; }
    }
}
