namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Male and female active employees of one location.
    /// </summary>
    public class EmployeesSexChartModel
    {
        public int Male { get; set; }
        public int Female { get; set; }
        public string category { get; set; }
        public string categoryCode { get; set; }
    }
}
