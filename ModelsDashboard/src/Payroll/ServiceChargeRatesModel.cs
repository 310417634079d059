namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// Service charge percentages of a payroll month (table Offset12).
    /// </summary>
    public class ServiceChargeRatesModel
    {
        public int PYear { get; set; }
        public int Period { get; set; }
        public double PerForG { get; set; }
        public double PerForNG { get; set; }
        public string MonthName { get; set; }
    }
}
