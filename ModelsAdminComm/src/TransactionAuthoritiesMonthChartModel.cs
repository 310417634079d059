namespace Models.AdminComm
{
    /// <summary>
    /// One month of the correspondence statistics chart: its name and the number of correspondences.
    /// </summary>
    public class TransactionAuthoritiesMonthChartModel
    {
        public string MonthName { get; set; }
        public int MonthCount { get; set; }
    }
}
